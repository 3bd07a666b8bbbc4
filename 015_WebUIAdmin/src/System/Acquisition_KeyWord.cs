/*
 * Keeps a list of keyword pairs (OldTitle to NewTitle) cached under the "AcqKeyWords" key and
 * applies them to content. ReadList serves the list from the cache and loads it from the BLL on a
 * miss. ClearCache drops that entry and refills it. DownWWWKeyWords and Del call ClearCache after
 * writing, so ReplaceKeyWords, which reads through ReadList, sees the new list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using Base;
using static Base.Conn.Json;
using Base.Fun;
using Base.Time;
using Base.Xml;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.Language;
namespace Web.UI.Admin.System
{
    public class Acquisition_KeyWord
    {
        /// <summary>
        /// 清除关键词缓存
        /// </summary>
        public static void ClearCache()
        {
            // The entry is dropped and then reloaded from the BLL at once, so the next ReadList is
            // served from the cache.
            Base.Cache.Cache ca = new Base.Cache.Cache();
            ca.clear("AcqKeyWords");
            Web.BLL.Admin.System.Acquisition_KeyWord bll = new Web.BLL.Admin.System.Acquisition_KeyWord();
            List<Web.Model.Admin.System.Acquisition_KeyWord> data = bll.ReadList();
            ca.GetObject("AcqKeyWords", data, SiteInfo.CacheTime);
            ca.Dispose();
        }

        /// <summary>
        /// 下载WWW的关键词
        /// </summary>
        public static void DownWWWKeyWords()
        {
            // The request sends this host's IP and domain as URL-encoded query values. The reply
            // is read as text with one pair per line.
            string url = "http://live.vendor.example/cms/KeyWords.aspx?IP=" + HttpUtility.UrlEncode(Base.Fun.fun.GetHostIp()) + "&DoMain=" + HttpUtility.UrlEncode(Fetch.GetDoMain());
            string str = Base.Web.WebContent.Read(url);
            // Splitting on both CR and LF and removing empty entries handles CRLF and LF line
            // endings alike.
            string[] rows = str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Web.BLL.Admin.System.Acquisition_KeyWord bll = new Web.BLL.Admin.System.Acquisition_KeyWord();
            Web.Model.Admin.System.Acquisition_KeyWord kwModel = new Web.Model.Admin.System.Acquisition_KeyWord();
            if (rows.Length > 0)
            {
                // Existing pairs are taken from the cache, so each row is checked for a duplicate
                // without a query per row.
                List<Web.Model.Admin.System.Acquisition_KeyWord> olds = ReadList();
                foreach (string row in rows)
                {
                    if (row.Length > 0)
                    {
                        // Columns are split on a literal double bar. For example "foo||bar||5"
                        // gives OldTitle foo, NewTitle bar and OrderID 5, while "foo||bar" gets
                        // the default OrderID 100. A row with fewer than two columns or an empty
                        // side is skipped.
                        string[] cols = Regex.Split(row, @"\|\|");
                        if (cols.Length >= 2)
                        {
                            kwModel.OldTitle = cols[0];
                            kwModel.NewTitle = cols[1];
                            if (kwModel.OldTitle.Length > 0 && kwModel.NewTitle.Length > 0)
                            {
                                if (cols.Length >= 3)
                                {
                                    kwModel.OrderID = cols[2];
                                }
                                else
                                {
                                    kwModel.OrderID = "100";
                                } 

                                // A row is skipped only when both OldTitle and NewTitle match an
                                // existing entry; the same OldTitle with a different NewTitle is
                                // still inserted.
                                if (olds.Count > 0 && olds.Find(kw => kw.NewTitle == kwModel.NewTitle && kw.OldTitle == kwModel.OldTitle) != null)
                                {
                                    continue;
                                }
                                
                                bll.Insert(kwModel);
                            }
                        }
                    }
                }
            }
            // The cache is refreshed even when the feed had no rows.
            ClearCache();
        }

        /// <summary>
        /// 读取自动关键词
        /// </summary>
        /// <returns></returns>
        public static List<Web.Model.Admin.System.Acquisition_KeyWord> ReadList()
        {
            Base.Cache.Cache ca = new Base.Cache.Cache();
            // Passing null with a time of 0 reads the entry; on a miss the list is loaded and
            // stored for SiteInfo.CacheTime.
            List<Web.Model.Admin.System.Acquisition_KeyWord> lists = ca.GetObject("AcqKeyWords", null, 0) as List<Web.Model.Admin.System.Acquisition_KeyWord>;
            if (lists == null)
            {
                Web.BLL.Admin.System.Acquisition_KeyWord bll = new Web.BLL.Admin.System.Acquisition_KeyWord();
                lists = bll.ReadList();
                ca.GetObject("AcqKeyWords", lists, SiteInfo.CacheTime);
            }
            ca.Dispose();
            return lists;
        }

        /// <summary>
        /// 替换自动关键词
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        public static string ReplaceKeyWords(string Content)
        {
            if (!string.IsNullOrEmpty(Content))
            {
                List<Web.Model.Admin.System.Acquisition_KeyWord> ztList = ReadList();
                // Pairs are applied in list order, each one on the output of the one before. With
                // the pairs a to b and then b to c, the text "a" ends as "c". Null or empty
                // content is returned unchanged.
                foreach (Web.Model.Admin.System.Acquisition_KeyWord o in ztList)
                {
                    Content = Content.Replace(o.OldTitle, o.NewTitle);
                }
            }
            return Content;
        }
        /// <summary>
        /// 显示关键词
        /// </summary>
        /// <returns></returns>
        public static string View()
        {
            Web.BLL.Admin.System.Acquisition_KeyWord bll = new Web.BLL.Admin.System.Acquisition_KeyWord();
            // The filter values come from the request and pass through fun.NoCon before the BLL
            // builds the page.
            string oldtitle = fun.NoCon(Fetch.getpost("oldtitle"));
            string newtitle = fun.NoCon(Fetch.getpost("newtitle"));
            return bll.View(SiteInfo.GetPageSize(), oldtitle, newtitle);
        }
        /// <summary>
        /// 删除关键词
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool Del(string ids)
        {
            Web.BLL.Admin.System.Acquisition_KeyWord bll = new Web.BLL.Admin.System.Acquisition_KeyWord();
            // The result is true when the BLL reports more than zero deleted rows; the cache is
            // refreshed either way.
            bool flag = bll.Delete(ids) > 0;
            ClearCache();
            return flag;
        }

    }
}
