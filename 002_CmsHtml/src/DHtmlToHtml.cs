/*
 * Renders a template file to HTML for the current request and caches the result according to the
 * DhtmlCacheTime setting, in minutes. DhtmlFile turns the request URL into a cache key and then
 * looks for a fresh copy: in the ASP.NET cache for 1 to 5 minutes, in a static file under
 * /FileCache above 5 minutes, and nowhere at 0 or below. On a miss it calls ReadHtml, which
 * renders through Html and stores the output under the key or file path that DhtmlFile computed,
 * so the two methods must agree on both. GoToUrl handles the missing-template and error redirects,
 * and every path ends with Response.End.
 */
using System;
using System.Web;
using Base.Fun;
using Base;
using Base.Time;
using System.Text;
using System.IO;

namespace CmsHtml
{
    public class DHtmlToHtml
    {

        /// <summary>
        /// 读取模板，转换后缓存
        /// </summary>
        private static string ReadHtml(HttpContext context, string path, string strurl,string strPer,int DhtmlCacheTime,string FileName,ref string FileCode)
        {
            // showtml stays empty if reading or rendering throws before CreateHtml returns, and
            // the caller treats an empty result as nothing rendered.
            string showtml = "";
            Html myhtml=new Html();
            try
            {
                // The Html settings are applied before TemContent is loaded and CreateHtml runs;
                // FileCode is read back afterwards as the page's encoding name.
                myhtml.IsDemo = 1;
                myhtml.FileName = path;
                myhtml.IsNoGoUrl = false;
                myhtml.TemContent = Base.IO.File.ReadFile(path);
                showtml = myhtml.CreateHtml();
                FileCode = myhtml.FileCode;

                // Output is stored only when it is non-empty, caching is on, and the renderer did
                // not set IsSession, so session-dependent pages are rendered on every request.
                if (showtml.Length > 0 && DhtmlCacheTime > 0 && !myhtml.IsSession)
                {
                    // The 5-minute threshold must match DhtmlFile: above it FileName is the mapped
                    // /FileCache path, and at or below it strurl is already the MD5 key that
                    // DhtmlFile looks up.
                    if (DhtmlCacheTime > 5)
                    {
                        SaveFileName.SaveFile(FileName, showtml, FileCode);
                    }
                    else
                    {
                        // Both entries depend on the template file, so editing the template evicts
                        // them early; otherwise they expire a fixed time after insertion, e.g. 3
                        // minutes when the setting is 3.
                        context.Cache.Insert(strurl, showtml, new System.Web.Caching.CacheDependency(path), System.DateTime.Now.AddMinutes(DhtmlCacheTime), System.Web.Caching.Cache.NoSlidingExpiration);
                        // The encoding is kept under the key plus "_FileCode" so that a cache hit
                        // can restore ContentEncoding without rendering again.
                        context.Cache.Insert(strurl + "_FileCode", FileCode, new System.Web.Caching.CacheDependency(path), System.DateTime.Now.AddMinutes(DhtmlCacheTime), System.Web.Caching.Cache.NoSlidingExpiration);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                // Runs whether or not rendering threw, so the Html instance is disposed on every
                // path.
                myhtml.Dispose();
            }
            return showtml;
        }


        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="path">模板绝对路径</param>
        public static void DhtmlFile(HttpContext context, string path)
        {
            // The URL-decoded current request URL becomes the source of the cache key.
            DhtmlFile(context, path, context.Server.UrlDecode(Base.Fun.Fetch.CurrentUrl_Http));
        }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="path">模板绝对路径</param>
        public static void DhtmlFile(HttpContext context, string path,string strurl)
        {


            // A missing template skips all caching and goes to the DhtmlNoFileUrl redirect.
            if (Base.IO.File.isexist(path))
            {
                // The setting text passes through fun.IsZero before int.Parse, and int.Parse
                // throws if the result is not an integer. Values 1 to 5 select the memory cache,
                // values above 5 the file cache, and 0 or less turns caching off.
                int DhtmlCacheTime = int.Parse(fun.IsZero(fun.getapp("DhtmlCacheTime")));

                context.Response.ContentType = "text/html";
                // Browser expiry uses the same number of minutes as the server-side cache.
                context.Response.ExpiresAbsolute = DateTime.Now.AddMinutes(DhtmlCacheTime);
                context.Response.Expires = DhtmlCacheTime;

                // Stripping the scheme lets http and https requests share one key; a leading "//"
                // left by a protocol-relative URL is removed as well.
                strurl = strurl.Replace("http://", "").Replace("https://", "");
                if (strurl.StartsWith("//"))
                {
                    strurl = strurl.Substring(2);

                }
                //检测静态缓存是否有更新1：表示正常判断    0:表示直接读取不管文件有没有
                bool Pan = true;
                // cache=false in the URL turns off Pan, so any cached copy is discarded and the
                // page is rendered again; the marker is removed so it does not change the key.
                if (strurl.Contains("cache=false"))
                {
                    Pan = false;
                    strurl = strurl.Replace("#cache=false", "").Replace("&cache=false", "").Replace("?cache=false", "");
                }
                string PicString = "";
               
                // Moves the query into PicString, or the fragment when there is no query; only the
                // text between the first and second separator is kept.
                if (strurl.Contains("?"))
                {
                    string[] tempval = strurl.Split('?');
                    strurl = tempval[0];
                    PicString = tempval[1];
                }
                else if (strurl.Contains("#"))
                {
                    string[] tempval = strurl.Split('#');
                    strurl = tempval[0];
                    PicString = tempval[1];
                }
                strurl = strurl.Replace(".", "_").TrimEnd('/') + "/";
                string strval = "";
                string cfileurl1 = "";
                string sFileCode="";
                bool IsLook = false;
                // Stays empty unless the file-cache branch runs; ReadHtml receives it as the path
                // to save to.
                string oHtmlFile=""; 
                 //缓存5分钟以下的存到缓存中，5分钟以上的存到静态文件
                if (DhtmlCacheTime > 0)
                {
                   
                    if (DhtmlCacheTime > 5)
                    {

                        // With a query, the file name is the MD5 of the query with "&" and "="
                        // removed, so "id=5&p=2" hashes "id5p2". Characters 0-1, 6-7 and 12-13 of
                        // the digest form three nested folders, so the digest must have at least
                        // 14 characters.
                        if (PicString.Length > 0)
                        {
                            PicString = Md5.MD5(PicString.Replace("&", "").Replace("=", ""));
                            cfileurl1 = "/FileCache/" + strurl + PicString.Substring(0, 2) + "/" + PicString.Substring(6, 2) + "/" + PicString.Substring(12, 2) + "/Index_" + PicString + ".html";
                        }
                        else
                        {
                            // Without a query, the page is stored as Index.html directly in the
                            // key's folder.
                            cfileurl1 = "/FileCache/" + strurl + "Index.html";
                        }
                        oHtmlFile = context.Server.MapPath(cfileurl1);
                        // The file is accepted only if Pan is on, its date parses, TimeBad between
                        // that date and now is within DhtmlCacheTime, and the two-date TimeBad
                        // check of the template date against the file date returns true.
                        if (System.IO.File.Exists(oHtmlFile))
                        {
                            if (Pan)
                            {
                                //调用静态文件
                                string cfiletime = Base.IO.File.ReadFileDate(oHtmlFile);
                                if (fun.IsDate(cfiletime))
                                {
                                    if (Base.Time.Time.TimeBad(cfiletime, System.DateTime.Now.ToString()) <= DhtmlCacheTime)
                                    {
                                        //检测使用静态文件的时间是否比原模板的时间小
                                        string ofiletime = Base.IO.File.ReadFileDate(path);
                                        if (Base.Time.Time.TimeBad(System.DateTime.Parse(ofiletime), System.DateTime.Parse(cfiletime)))
                                        {
                                            IsLook = true;
                                        }
                                    }
                                }
                            }
                            //如果没有读取到
                            if (!IsLook)
                            {
                               
                                // A file that fails any check is deleted and cfileurl1 is cleared,
                                // so the page is rendered again and ReadHtml writes a new file at
                                // the same path.
                                cfileurl1 = "";
                                Base.IO.File.DelFile(oHtmlFile);
                            }
                        }
                    }
                    else
                    {
                        // The memory-cache key is the MD5 of key plus query, and this hashed
                        // strurl is also what ReadHtml receives, so its Cache.Insert uses the same
                        // keys.
                        strurl = Md5.MD5(strurl + PicString);
                            
                        if (context.Cache[strurl] != null)
                        {

                            // With cache=false, both entries are removed instead of read, which
                            // forces a new render.
                            if (Pan)
                            {


                                strval = context.Cache[strurl] as string;
                                sFileCode = context.Cache[strurl + "_FileCode"] as string;
                                IsLook = true;
                                
                            }
                            else
                            {
                                context.Cache.Remove(strurl);
                                context.Cache.Remove(strurl + "_FileCode");
                            }
                        }
                       

                    }
                }
                // On a file-cache hit strval stays empty, and the WriteFile branch below sends the
                // file itself.
                if (!IsLook)
                {
                    strval = ReadHtml(context, path, strurl, PicString, DhtmlCacheTime, oHtmlFile, ref sFileCode);
                }
              
                if (strval.Length > 0)
                {
                    // Encoding.GetEncoding throws for an unknown name; the exception is caught and
                    // the response keeps its default encoding.
                    if (sFileCode.Length > 0)
                    {
                        try
                        {
                            context.Response.ContentEncoding = Encoding.GetEncoding(sFileCode);
                        }
                        catch (System.Exception ex)
                        {

                        }
                    }
                    context.Response.Write(strval);
                    // Marks a freshly rendered or memory-cached page as cacheable by shared
                    // caches.
                    context.Response.AppendHeader("Cache-Control", "public");
                }
                else
                {
                    // cfileurl1 is non-empty here after a file-cache hit, or when no cached file
                    // existed and rendering returned nothing; in the second case the file is
                    // absent and DhtmlErrorFileUrl is used.
                    if (cfileurl1.Length > 0)
                    {
                        if (System.IO.File.Exists(oHtmlFile))
                            try
                            {
                                // WriteFile gets the virtual path cfileurl1, while the existence
                                // check used the mapped path oHtmlFile.
                                context.Response.WriteFile(cfileurl1);
                            }
                            catch (System.Exception ex)
                            {
                            }
                        else
                        {
                            GoToUrl(fun.getapp("DhtmlErrorFileUrl"));
                        }
                    }
                }


            }
            else
            {
               
                GoToUrl(Base.Fun.fun.getapp("DhtmlNoFileUrl"));
            }
            // Response.End closes every outcome, including those where GoToUrl has just set a
            // redirect.
            context.Response.End();
        }
        /// <summary>
        /// Does nothing for an empty setting. "301:/new.html" gives a 301 status with Location
        /// "/new.html", and any other value goes through Response.Redirect. It works on
        /// HttpContext.Current rather than on a passed context.
        /// </summary>
        private static void GoToUrl(string Url)
        {
            if (Url.Length > 0)
            {
                if (Url.StartsWith("301:"))
                {
                    HttpContext.Current.Response.Status = "301 Moved Permanently";
                    HttpContext.Current.Response.AddHeader("Location", Url.Substring(4));
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Url);
                }
            }
        }
    }
}
