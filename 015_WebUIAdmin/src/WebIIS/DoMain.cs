using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using Base;
using Base.IO;
using Base.Fun;
using Base.Xml;
using Web.BLL;
using Web.Model;
using Web.UI.Admin;

namespace Web.UI.Admin.WebIIS
{
    using Dir = global::Base.IO.Dir;
    using Config = global::Base.Xml.Config;

    /// <summary>
    /// Instance methods share the DoMainBLL field, while every static method builds its own BLL
    /// object per call, so static calls keep no state between them.
    /// </summary>
    public class DoMain
    {
        /// <summary>
        /// One BLL object per DoMain instance, used by AddTrue, Modiy, Add, Del, StatusModiy,
        /// StatusFun, view and ViewList; the static members declare a local with the same name
        /// instead of using this field.
        /// </summary>
        Web.BLL.Admin.WebIIS.DoMain DoMainBLL = new Web.BLL.Admin.WebIIS.DoMain();

        /// <summary>
        /// 是否添加成功
        /// </summary>
        /// <param name="DoMainModel"></param>
        /// <returns></returns>
        public bool AddTrue(Web.Model.Admin.WebIIS.DoMain DMModel)
        { 
            // The starting value never survives, because both branches below overwrite it.
            bool AddTrue = true;
            // An ID accepted by fun.pnumeric sends the check to ExistID, any other ID to Exist;
            // the method returns true when the chosen call reports a count above zero, and false
            // for zero or a negative count.
            if (Base.Fun.fun.pnumeric(DMModel.ID))
            {
                AddTrue = (DoMainBLL.ExistID(DMModel) > 0);
            }
            else
            {
                AddTrue = (DoMainBLL.Exist(DMModel) > 0);
            }
            return AddTrue;
        }

        /// <summary>
        /// 创建虚拟网站
        /// </summary>
        /// <param name="path"></param>
        /// <param name="webname"></param>
        /// <param name="srvip"></param>
        /// <param name="domainname"></param>
        /// <param name="post"></param>
        /// <param name="UserName"></param>
        /// <param name="DoMain"></param>
        /// <param name="UserPassWord"></param>
        /// <returns></returns>
        public static bool CreateSite(string path,string webname,string srvip,string domainname,string post,string UserName,string DoMain,string UserPassWord)
        {
            // The path goes through Base.Fun.Management.RealDirectory before reaching addsite, and
            // the outcome is read only from the Re property of the new addsite object; no other
            // member of it is used here.
            Base.IIS.addsite iis = new Base.IIS.addsite(Base.Fun.Management.RealDirectory(path), webname, srvip, domainname, post, UserName, DoMain, UserPassWord);
            return iis.Re;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="DoMainModel"></param>
        public void Modiy(Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            // Unlike Add, this does no path normalization, InWebRoot check, logging or IIS work;
            // the model goes straight to Update.
            DoMainBLL.Update(DoMainModel);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="DoMainModel">域名实体类</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            // istrue is cleared only when CreateSite fails or the insert yields no valid ID; the
            // copy, redirect and config steps further down never change it.
            bool istrue = true;
            // The log entry is written before any check, so a request later refused by InWebRoot
            // is still logged as an add.
            Base.Log.Log.Add(Base.Log.LogType.添加记录, "WebIIS_DoMain");

            //逻辑业务层
            Setup setuplogic = new Setup();
            // The Setup record decides whether IIS is touched (IsCreate) and supplies the port
            // value and the credentials used by CreateSite, imp and the rollback.
            Web.Model.Admin.WebIIS.Setup setup = setuplogic.view();

            // Holds the CreateSite result; it stays true when no IIS site is requested, so the
            // rollback at the insert-failure branch only runs for a site this call made.
            bool IisSiteTrue=true; //IIS添加状态
            // Gates the database insert; it mirrors IisSiteTrue only when CreateSite actually ran,
            // so records that skip IIS creation are always inserted.
            bool IisSiteTrueMess = true; //IIS添加信息

            //命令确定的路径 走\
            DoMainModel.Path = DoMainModel.Path.Replace("\\", "/");
            // Worked example: Path "site\a" becomes "site/a" from the Replace above, then
            // "/site/a" here and "/site/a/" at the suffix step; because the model is passed by
            // ref, the caller sees this normalized value.
            if(!DoMainModel.Path.StartsWith("/"))
            {
                DoMainModel.Path = "/" + DoMainModel.Path;
            }
            //补全最后一个/
            if (!DoMainModel.Path.EndsWith("/")) { DoMainModel.Path = DoMainModel.Path + "/"; }
            // The web root that all site folders hang from; every site path below is built by
            // appending the normalized Path to this string.
            string webpath = Base.Fun.Management.RealDirectory();
            // Rejects a Path that resolves outside the web root, for example "/../x/", before any
            // folder is made, IIS is called or the database is written.
            if (!InWebRoot(webpath, DoMainModel.Path))
            {
                // Returns false with nothing created; only the log entry from the start of the
                // method remains.
                return false;
            }

            // The site folder exists before CreateSite runs and before the insert, whether or not
            // either later succeeds.
            Dir.CheckDir(webpath + DoMainModel.Path); //检查是否有网站的目录，没有则建立一个

            //取得本地IP
            string IpAddress = Base.Fun.fun.GetHostIp();
            // An IIS site is created only when Setup.IsCreate is "1" and the record is not a main
            // domain (IsDoMain other than "1"); slashes are turned back into backslashes for
            // CreateSite, so "/site/a/" is passed as "\site\a\".
            if ((((setup.IsCreate.Equals("1")) && (DoMainModel.IsDoMain != "1"))))
            {
                // The local host IP from GetHostIp is the address the new site is bound to, and it
                // is reused later when the site is deleted by name.
                IisSiteTrue = CreateSite(DoMainModel.Path.Replace("/", "\\"), DoMainModel.WebName, IpAddress, DoMainModel.DoMainName, setup.PostValue, setup.UserName, setup.DoMain, setup.UserPassWord);
                // Links the insert gate to the IIS result, so a failed CreateSite skips the insert
                // and the method returns false.
                IisSiteTrueMess = IisSiteTrue;
            }
            //创建IIS信息成功
            if (IisSiteTrueMess)
            {
                // Insert returns the stored model and replaces the ref argument, so the caller
                // gets the new ID; an ID that fun.pnumeric rejects is treated as a failed insert.
                DoMainModel = DoMainBLL.Insert(DoMainModel); //域名信息加入数据库
                // A failed insert means the IIS site, if one was created above, would have no
                // record, so the branch below deletes it again.
                if (!Base.Fun.fun.pnumeric(DoMainModel.ID))
                {
                    // The result becomes false, yet the folder created earlier is left in place.
                    istrue = false;//不成功
                    //创建站点成功并且删除登记失败需要置成功状态
                    if ((((setup.IsCreate.Equals("1")) && (DoMainModel.IsDoMain != "1"))))
                    {

                        // Rollback runs only when CreateSite succeeded in this call; the site is
                        // removed by its fun.FNoSql-processed WebName on the same host IP used to
                        // create it.
                        if (IisSiteTrue)
                        {
                            //分配权限
                            Base.IIS.imp iim = new Base.IIS.imp(setup.UserName, setup.UserPassWord, setup.DoMain);
                            // The IIS deletion is attempted only when beginIMP returns true; if it
                            // returns false the orphaned site remains and nothing further is
                            // tried.
                            if (iim.beginIMP())
                            {
                                Base.IIS.getiisinfo getiip = new Base.IIS.getiisinfo();
                                //删除失败回滚站点
                                getiip.DeleteWebSiteByName(fun.FNoSql(DoMainModel.WebName), IpAddress);
                            }
                            // endIMP is called whether or not beginIMP succeeded.
                            iim.endIMP();
                        }
                    }
                    //域名信息插入失败不删除站点却插入站点则错误
                }
                else
                {
                    //检测文件，建立文件

                    Dir.CheckDir(webpath + DoMainModel.Path);
                    // Only non-main records get a copy of the runtime files, their own Web.Config
                    // and the IIS redirect; main-domain records get only the folder and the
                    // CreateConSole call below.
                    if (DoMainModel.IsDoMain != "1")//并非是主域名写系统文件
                    //目录中无网站则网站不生成
                    {

                        // Bin, Plus and Plus/DefaultReWriter are created first, because the copies
                        // below target these folders.
                        Dir.CheckDir(webpath + DoMainModel.Path + "Bin"); //检查是否有Bin的目录，没有则建立一个
                        Dir.CheckDir(webpath + DoMainModel.Path + "Plus");
                        Dir.CheckDir(webpath + DoMainModel.Path + "Plus/DefaultReWriter");
                        // The rewrite page from the root Plus/DefaultReWriter folder is copied
                        // into the site's matching folder created just above.
                        Base.IO.File.CopyFile(webpath + "Plus/DefaultReWriter/DefaultReWriter.aspx", webpath + DoMainModel.Path + "Plus/DefaultReWriter/");//重写文件 DefaultReWriter.aspx
                        // The whole root Bin folder is copied into the site's Bin before
                        // CreateDoMainDelFile runs on it, so that call sees the copied files.
                        Dir.CopyDir(webpath + "Bin/", webpath + DoMainModel.Path + "Bin");//剥离dll文件,复制em后台文件
                        // Runs after the Bin copy and works on the site's Bin folder path.
                        NoTable.DelFile.CreateDoMainDelFile(webpath + DoMainModel.Path + "Bin");//生成文件
                        // The root Web.Config is copied first, because the Config object further
                        // down opens and edits this copy, not the root file.
                        Base.IO.File.CopyFile(webpath + "Web.Config", webpath + DoMainModel.Path);//剥离Web.config文件
                        // Error pages are copied from the web root beside the site's Web.Config.
                        Base.IO.File.CopyFile(webpath + "404.html", webpath + DoMainModel.Path);//404页面
                        // The error pages copied here are among the files that Del removes again.
                        Base.IO.File.CopyFile(webpath + "500.html", webpath + DoMainModel.Path);//500页面  

                        //重定向网站
                        if (setup.IsCreate.Equals("1"))
                        {
                            //分配权限
                            Base.IIS.imp iim = new Base.IIS.imp(setup.UserName, setup.UserPassWord, setup.DoMain);
                            // The redirect is attempted only when beginIMP succeeds, and endIMP is
                            // called either way.
                            if (iim.beginIMP())
                            {
                                // HttpRedirect receives the web root with trailing '/' and '\'
                                // trimmed and the remaining slashes turned into backslashes, plus
                                // the host IP, the site Path and the domain name.
                                Base.IIS.getiisinfo getiip = new Base.IIS.getiisinfo();
                                // Any exception from HttpRedirect is swallowed, so a failed
                                // redirect does not change the result or undo the insert.
                                try
                                {
                                    //重定向地址 不走\
                                    getiip.HttpRedirect(webpath.TrimEnd(new char[] { '/' }).TrimEnd(new char[] { '\\' }).Replace("/", "\\"), IpAddress, DoMainModel.Path, DoMainModel.DoMainName);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            //建立权限文件
                            iim.endIMP();
                        }
                        //计算域名的级数

                        int DependNum = DirNum(DoMainModel.Path);
                        // DirNum turns the Path into a depth, for example "/a/b/" gives 2, which
                        // is written to HtmlPathDepth in the site's copied Web.Config.
                        Config config = new Config(webpath + DoMainModel.Path + "/Web.Config");
                        config.modifyElement("HtmlPathDepth", DependNum.ToString()); //创建路径级数
                        // FtpFile is set to "1" only when FtpIP, FtpUName and FtpUPass are all
                        // non-empty; any missing value writes "0".
                        config.modifyElement("FtpFile", ((!string.IsNullOrEmpty(DoMainModel.FtpIP) && !string.IsNullOrEmpty(DoMainModel.FtpUName) && !string.IsNullOrEmpty(DoMainModel.FtpUPass))) ? "1" : "0");//生成Ftp信息
                        // The element edits are only persisted by this save; without it the copied
                        // Web.Config keeps the root values.
                        config.saveConfigDoc();
                        config = null;
                    }
                    //域名展示位置+路径是否存在
                    CreateConSole(DoMainModel.Type, webpath, DoMainModel.FtpIP, DoMainModel.FtpUName, DoMainModel.FtpUPass, DoMainModel.FtpPort, DoMainModel.FtpPassive, DoMainModel.FtpPath, true, true, ((DoMainModel.DelSourceFile == "1") ? true : false), DoMainModel.Path, DoMainModel.Path, DoMainModel.OssName); //创建域名FTP文件信息\
                }
            }
            else
            {
                // CreateSite failed, so nothing was inserted and only the folder created earlier
                // remains.
                istrue = false;
            }
            // True only when the insert produced a valid ID; the outcome of the file copies,
            // redirect and config edits is not reflected here.
            return istrue;

        }

        /// <summary>
        /// 获取域名地址
        /// </summary>
        /// <param name="doMainId"></param>
        /// <returns></returns>
        public static string getDoMainWebPath(string doMainId)
        {
            string DomainPath = "";
            // A fresh DoMain instance is created, so the read goes through its own BLL object.
            DoMain DoMainLogic = new DoMain();
            Web.Model.Admin.WebIIS.DoMain DoMain = DoMainLogic.view(doMainId);
            // A missing record or an empty DoMainName returns "".
            if (DoMain != null && DoMain.DoMainName.Length > 0)
            {
                DomainPath = (DoMain.IsHttps.Equals(1) ? "" : "http://") + DoMain.DoMainName;
            }
            return DomainPath;
        }

        /// <summary>
        /// 获取域名地址
        /// </summary>
        /// <param name="doMainId"></param>
        /// <returns></returns>
        public static string getDoMainWebPathNoHttp(string doMainId)
        {
            string DomainPath = "";
            DoMain DoMainLogic = new DoMain();
            Web.Model.Admin.WebIIS.DoMain DoMain = DoMainLogic.view(doMainId);
            if (DoMain != null && DoMain.DoMainName.Length > 0)
            {
                // Protocol-relative form: DoMainName "site1" becomes "//site1", with no IsHttps
                // check.
                DomainPath = "//" + DoMain.DoMainName;
            }
            return DomainPath;
        }

        /// <summary>
        /// 目录是否位于网站根目录之内
        /// </summary>
        private static bool InWebRoot(string webpath, string path)
        {
            // Any failure to resolve either path counts as outside the root.
            try
            {
                // 路径按本机的分隔符比较（Mono 下 GetFullPath 返回 "/" 分隔的路径）
                char s = global::System.IO.Path.DirectorySeparatorChar;
                // Separators are converted to the native one before GetFullPath; an empty webpath
                // falls back to "."; trailing separators of either kind are trimmed and exactly
                // one native separator is appended.
                string root = global::System.IO.Path.GetFullPath((string.IsNullOrEmpty(webpath) ? "." : webpath).Replace('\\', s)).TrimEnd('\\', '/') + s;
                // Leading separators are stripped so the path is appended under root instead of
                // replacing it, and GetFullPath collapses ".." segments; with root "C:\web\",
                // "/site/" resolves to "C:\web\site\" and "/../x/" to "C:\x\".
                string full = global::System.IO.Path.GetFullPath(root + (path ?? "").Replace('/', s).Replace('\\', s).TrimStart(s)).TrimEnd(s) + s;
                // Both strings end with one separator, so a sibling such as "C:\web2\" cannot
                // match root "C:\web\"; an empty path equals root and passes.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Invalid characters or other GetFullPath errors land here and are treated as
                // outside the root.
                return false;
            }
        }

        /// <summary>
        /// 获取域名当前目录级数
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int DirNum(string path)
        {
            // Worked example: "\a\b\" becomes "/a/b/", then "a/b", which splits into 2 segments,
            // so the result is 2.
            path=path.Replace("\\","/");
            // A single Replace pass collapses each "//" pair into one slash.
            path=path.Replace("//","/");
            path=path.Trim(new char[]{'/'});
            int DependNum = 0;
            if (path.Contains("/"))
            {
                // The depth is the number of '/'-separated segments left after trimming.
                DependNum = (path.Split('/')).Length;
            }
            else
            {
                // A path with no inner slash, including an empty one, counts as depth 1.
                DependNum = 1;
            }
            return DependNum;
        }

        

        /// <summary>
        /// 删除站点
        /// </summary>
        /// <param name="id"></param>
        public bool Del(string id)
        {
            bool istrue = true;
            // Logged before the read, so an unknown id is still logged as a delete.
            Base.Log.Log.Add(Base.Log.LogType.删除记录, "WebIIS_DoMain");
            // An id with no record skips everything and returns true.
            Web.Model.Admin.WebIIS.DoMain DoMainModel = DoMainBLL.Read(id);
            if (DoMainModel != null)
            {
                // The database row is removed first; IIS and file cleanup happen only after this
                // delete reports at least one row.
                if (DoMainBLL.Delete(id) > 0)
                {
                    //逻辑业务层
                    Setup setuplogic = new Setup();
                    // The Setup record decides whether IIS cleanup runs; when IsCreate is not "1"
                    // the method returns true after the row delete alone.
                    Web.Model.Admin.WebIIS.Setup setup = setuplogic.view();

                    //分配权限（只在自动创建IIS网站时）
                    if (setup.IsCreate.Equals("1"))
                    {
                    // These credentials are the same ones Add uses to create and roll back sites.
                    Base.IIS.imp iim = new Base.IIS.imp(setup.UserName, setup.UserPassWord, setup.DoMain);
                    // When beginIMP returns false nothing on disk or in IIS is touched and the
                    // method returns false, even though the row is already deleted.
                    if (iim.beginIMP())
                    {
                        Base.IIS.getiisinfo getiip = new Base.IIS.getiisinfo(); //处理IIS类
                        // The site is removed by its fun.FNoSql-processed WebName on the local
                        // host IP, the same key Add uses.
                        getiip.DeleteWebSiteByName(fun.FNoSql(DoMainModel.WebName), Base.Fun.fun.GetHostIp()); //删除网站
                        //站点目录
                        string webpath = Base.Fun.Management.RealDirectory();


                        // The redirect is reissued with an empty domain name, and any exception is
                        // swallowed; here the root only has trailing separators trimmed, with no
                        // backslash conversion as in Add.
                        try
                        {
                            //重定向地址 不走\
                            getiip.HttpRedirect(webpath.TrimEnd(new char[] { '\\' }).TrimEnd(new char[] { '/' }), Base.Fun.fun.GetHostIp(), DoMainModel.Path, "");
                        }
                        catch
                        {
                        }
                        // Files are deleted only when the stored Path still resolves inside the
                        // web root; only Bin, the two error pages and Web.Config are removed, not
                        // the whole site folder.
                        if (InWebRoot(webpath, DoMainModel.Path))
                        {
                            Base.IO.Dir.DelDir(webpath + DoMainModel.Path + "Bin");//剥离dll文件

                            Base.IO.File.DelFile(webpath + DoMainModel.Path + "404.html");//剥离404.html文件
                            Base.IO.File.DelFile(webpath + DoMainModel.Path + "500.html");//剥离500.html文件
                            Base.IO.File.DelFile(webpath + DoMainModel.Path + "Web.Config");//剥离config文件
                        }
                    }
                    else
                    {
                        // beginIMP failed, so the IIS site and the copied files remain.
                        istrue = false;
                    }
                    //建立权限文件
                    iim.endIMP();
                    }
                }
                else
                {
                    // The row delete reported no rows, so nothing else is attempted.
                    istrue = false;
                }
            }
            return istrue;
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        public void StatusModiy(string id,string status)
        {
            // Writes the given status straight to the database with no IIS call; note the BLL
            // takes status before id.
            DoMainBLL.SetStatus(status, id);
        }


        /// <summary>
        /// 站点禁用与开启
        /// </summary>
        /// <param name="id"></param>
        public string StatusFun(string id)
        {
            Base.Log.Log.Add(Base.Log.LogType.修改的状态, "WebIIS_DoMain");
            string retVal = "";
            // The IIS command is the opposite of the stored state: "Start" by default and "Stop"
            // when Status is "1".
            string status = "Start";
            //域名模型;
            Web.Model.Admin.WebIIS.DoMain DoMainModel = DoMainBLL.Read(id);
            // The record must exist, because its Status is read here without a null check.
            if (DoMainModel.Status.Equals("1"))
            {
                status = "Stop";
            }

            //逻辑业务层
            Setup setuplogic = new Setup();
            Web.Model.Admin.WebIIS.Setup setup = setuplogic.view();


            // IIS is used only for records whose DoMainName is not "mainsite" and when Setup's
            // UserName, UserPassWord and DoMain are all non-empty; IsCreate is not consulted here.
            if ((((DoMainModel.DoMainName != "mainsite") && !string.IsNullOrEmpty(setup.UserName) && !string.IsNullOrEmpty(setup.UserPassWord) && !string.IsNullOrEmpty(setup.DoMain))))
            {
                //分配权限
                Base.IIS.imp iim = new Base.IIS.imp(setup.UserName, setup.UserPassWord, setup.DoMain);
                // If beginIMP fails, neither IIS nor the database changes and the method returns
                // "".
                if (iim.beginIMP())
                {
                    Base.IIS.getiisinfo getiip = new Base.IIS.getiisinfo(); //处理IIS类
                    // The database is flipped only after WebSiteStatus reports success, so the
                    // stored status follows the IIS site.
                    if (getiip.WebSiteStatus(fun.FNoSql(DoMainModel.WebName), Base.Fun.fun.GetHostIp(), status))
                    {
                        DoMainBLL.SetStatus(DoMainModel.Status.Equals("1") ? "0" : "1", id);
                        // Returns the new status, for example a stored "1" gives "0".
                        retVal = (DoMainModel.Status == "1") ? "0" : "1";
                    }
                    //建立权限文件
                    iim.endIMP();
                }
            }
            else
            {
                // For "mainsite" or when credentials are missing, only the database status is
                // flipped, with no IIS call.
                DoMainBLL.SetStatus(DoMainModel.Status.Equals("1") ? "0" : "1", id);
                retVal = (DoMainModel.Status == "1") ? "0" : "1";
            }
            // "" means the IIS path was taken and either beginIMP or WebSiteStatus failed;
            // otherwise it is the new status "0" or "1".
            return retVal;
        }

        /// <summary>
        /// 近一个模型
        /// </summary>
        /// <param name="id">模型号</param>
        /// <returns></returns>
        public Web.Model.Admin.WebIIS.DoMain view(string id)
        {
            // Returns whatever Read gives for the id, which callers such as getDoMainWebPath check
            // for null.
            return DoMainBLL.Read(id);
        }

        /// <summary>
        /// 视图
        /// </summary>
        /// <returns></returns>
        public string ViewList(string webname, string doaminname, string path)
        {
            // The page size comes from SiteInfo.GetPageSize; the three filters are passed to the
            // BLL unchanged and its string is returned as is.
            return DoMainBLL.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), webname, doaminname, path);
        }

        /// <summary>
        /// 输出select
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static string ViewOption(string id, string Type,string ClassId)
        {
            Web.BLL.Admin.WebIIS.DoMain DoMainBLL = new Web.BLL.Admin.WebIIS.DoMain(); //处理类
            StringBuilder strOption = new StringBuilder();
            // Both ClassId and id go through fun.IsZero before use, so the selection test below
            // compares against the processed id.
            ClassId = fun.IsZero(ClassId);
            id = fun.IsZero(id); //id
            List<Web.Model.Admin.WebIIS.DoMain> list = new List<Web.Model.Admin.WebIIS.DoMain>();
            //系统域名
            if (Type.Equals("1"))
            {
                // Type "1" reads through ReadList_Special; any other Type, including "", reads
                // through ReadList_Category.
                list = DoMainBLL.ReadList_Special(ClassId, id);
            }
            else
            {
                list = DoMainBLL.ReadList_Category(ClassId, id);
            }
            foreach (Web.Model.Admin.WebIIS.DoMain DoMainModel in list)
            {
                // Records named "mainsite" never appear as options.
                if (DoMainModel.DoMainName != "mainsite")
                {
                    // Each option shows WebName, a state word chosen by Status "1" in braces, and
                    // DoMainName in brackets; the option whose ID equals id gets the selected
                    // attribute.
                    strOption.Append("<option value=\"" + DoMainModel.ID + "\"" + (id.Equals(DoMainModel.ID) ? "selected" : "") + ">" + DoMainModel.WebName + "{" + ((DoMainModel.Status.Equals("1")) ? "打开" : "关闭") + "}[" + DoMainModel.DoMainName + "]</option>");
                }
            }
            // An empty list yields "", with no placeholder option.
            return strOption.ToString();
        }

        /// <summary>
        /// 输出select
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string ViewOption(string id)
        {
            // Same output as the filtered overload, but over every record from ReadList with no
            // type or class filter.
            Web.BLL.Admin.WebIIS.DoMain DoMainBLL = new Web.BLL.Admin.WebIIS.DoMain(); //处理类
            id = fun.IsZero(id); //id
            StringBuilder strOption = new StringBuilder();

            // Order follows ReadList; no sorting is done here.
            List<Web.Model.Admin.WebIIS.DoMain> list = DoMainBLL.ReadList();
            foreach (Web.Model.Admin.WebIIS.DoMain DoMainModel in list)
            {
                if (DoMainModel.DoMainName != "mainsite")
                {
                    strOption.Append("<option value=\"" + DoMainModel.ID + "\"" + (id.Equals(DoMainModel.ID) ? "selected" : "") + ">" + DoMainModel.WebName + "{" + ((DoMainModel.Status.Equals("1")) ? "打开" : "关闭") + "}[" + DoMainModel.DoMainName + "]</option>");
                }
            }
            return strOption.ToString();
        }

        /// <summary>
        /// 域名列表
        /// </summary>
        /// <returns></returns>
        public static List<Web.Model.Admin.WebIIS.DoMain> ViewDataTable()
        {
            Web.BLL.Admin.WebIIS.DoMain DoMainBLL = new Web.BLL.Admin.WebIIS.DoMain();
            // Returns the full list, including any "mainsite" record.
            return DoMainBLL.ReadList();
        }


        /// <summary>
        /// 替换可能的文件配置
        /// </summary>
        public static void CopyWebConfig()
        {
            Web.BLL.Admin.WebIIS.DoMain DoMainBLL = new Web.BLL.Admin.WebIIS.DoMain();
            List<Web.Model.Admin.WebIIS.DoMain> list = DoMainBLL.ReadList();
            // Each site's Web.Config is rebuilt from the current root copy below.
            string webpath = Base.Fun.Management.RealDirectory();

            //读出域名设置WEB目录且替换
            foreach (Web.Model.Admin.WebIIS.DoMain DoMainModel in list)
            {
                // "mainsite" records and any Path resolving outside the web root are skipped.
                if (DoMainModel.DoMainName != "mainsite" && InWebRoot(webpath, DoMainModel.Path))
                {
                    // Overwrites the site's Web.Config with the root one, so earlier per-site
                    // edits are replaced.
                    Base.IO.File.CopyFile(webpath + "Web.Config", webpath + DoMainModel.Path);
                    //计算域名的级数
                    Config config = new Config(webpath + DoMainModel.Path + "Web.Config");
                    // Only HtmlPathDepth is rewritten here; unlike Add, FtpFile is not set, so it
                    // keeps whatever the root Web.Config holds.
                    config.modifyElement("HtmlPathDepth", DirNum(DoMainModel.Path).ToString()); //创建路径级数
                    config.saveConfigDoc();
                    config = null;
                    // int.Parse throws on an ID that is not an integer, which ends the loop for
                    // the remaining records.
                    File.createfile(int.Parse(DoMainModel.ID),DoMainModel.Path + "Web.Config");

                }
            }
        }

        /// <summary>
        /// 自动找到域名的控制台，输出后台应用程序主要方法
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="IsDel">是否删除</param>
        /// <param name="FileList"></param>
        public static void CreateConSole(string WebPath, string DoMainID, List<string> FileList)
        {
            //删除才会有文件操作
            if (FileList.Count > 0)
            {
                // Each path is queued as a file creation: IsDel false becomes IsCreate true
                // through the four-argument overload; a null list throws at the Count check.
                foreach (string filepath in FileList)
                {
                    CreateConSole(WebPath, DoMainID, false, filepath);
                }
            }
        }


        /// <summary>
        /// 自动找到域名的控制台，输出后台应用程序主要方法
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="IsDel"></param>
        /// <param name="FilePath"></param>
        public static string CreateConSole(string DoMainID, bool IsDel, string FilePath)
        {
            // Fills in the web root before delegating to the overload that takes it.
            string WebPath = Base.Fun.Management.RealDirectory();
            return CreateConSole(WebPath, DoMainID, IsDel, FilePath);
        }

        /// <summary>
        /// 自动找到域名的控制台，输出后台应用程序主要方法
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="IsDel"></param>
        /// <param name="FilePath"></param>
        public static string CreateConSole(string WebPath, string DoMainID, bool IsDel, string FilePath)
        {
            // IsDir is always false here and IsCreate is the inverse of IsDel.
            return CreateConSole(WebPath, DoMainID, false, (IsDel) ? false : true, FilePath);
        }
        /// <summary>
        ///生成文件控制台
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="IsDir"></param>
        /// <param name="IsDel"></param>
        /// <param name="FilePath"></param>
        public static void CreateConSole(string DoMainID, bool IsDir, bool IsCreate, string FilePath)
        {
            // Same root fill-in for the overload that takes IsDir and IsCreate directly.
            string WebPath = Base.Fun.Management.RealDirectory();
            CreateConSole(WebPath, DoMainID, IsDir, IsCreate, FilePath);
        }



        /// <summary>
        /// 路径转物理路径  //首先是域名  域名地址->域名路径
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static string FilePath(string WebFilePath)
        {
            string FilePath = WebFilePath;
            // The input is returned unchanged when no enabled main-domain record matches.
            Web.BLL.Admin.WebIIS.DoMain DoMainLogic = new Web.BLL.Admin.WebIIS.DoMain();
            List<Web.Model.Admin.WebIIS.DoMain> domainlist = DoMainLogic.ReadList();
            if (domainlist.Count > 0)
            {
                //目标域名的集合
                List<Web.Model.Admin.WebIIS.DoMain> TargetDomainList = domainlist.FindAll(delegate(Web.Model.Admin.WebIIS.DoMain dm)
                {
                    // Candidates are enabled main-domain records whose DoMainName prefixes the
                    // input, ignoring case; a record with an empty DoMainName matches any input
                    // here.
                    return dm.Status.Equals("1") && dm.IsDoMain == "1" && WebFilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase);
                });
                if (TargetDomainList.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain DoMainModel = null;
                    //只有一条记录
                    if (TargetDomainList.Count == 1)
                    {
                        // With one candidate no depth comparison is made, so an empty-named record
                        // can be chosen and is then refused at the final check.
                        DoMainModel = TargetDomainList[0];
                    }
                    else
                    {
                        int len = 0;
                        int ll = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in TargetDomainList)
                        {
                            // The prefix test repeats the filter and is always true for
                            // candidates.
                            if (WebFilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Depth is the number of '/'-separated parts of DoMainName; for
                                // names "site1" and "site1/blog" and input "site1/blog/a.html" the
                                // second wins with 2 parts against 1.
                                ll = dm.DoMainName.Split(new char[] { '/' }).Length;
                                // The strict comparison keeps the first record on a tie.
                                if (ll > len)
                                {
                                    DoMainModel = dm;
                                    len = ll;
                                }
                            }
                        }
                    }
                    // Only a chosen record with a non-empty DoMainName changes the result;
                    // fun.Replace is then given the input, that name and the record's Path.
                    if (DoMainModel != null && DoMainModel.DoMainName.Length > 0)
                    {
                        FilePath = fun.Replace(WebFilePath, DoMainModel.DoMainName, DoMainModel.Path);
                    }
                }
            }
            return FilePath;
        }

        /// <summary>
        /// 路径转物理路径
        /// </summary>
        /// <param name="FilePath">物理地址</param>
        /// <param name="Path">域名地址物理</param>
        /// <param name="WebPath">域名真实WEB地址</param>
        public static void WebFilePath(string FilePath, ref string Path, ref string WebPath)
        {
            // Path and WebPath are left as the caller passed them unless a record is chosen.
            Web.BLL.Admin.WebIIS.DoMain DoMainLogic = new Web.BLL.Admin.WebIIS.DoMain();
            List<Web.Model.Admin.WebIIS.DoMain> domainlist = DoMainLogic.ReadList();
            if (domainlist.Count > 0)
            {
                //目标域名的集合
                List<Web.Model.Admin.WebIIS.DoMain> TargetDomainList = domainlist.FindAll(delegate(Web.Model.Admin.WebIIS.DoMain dm)
                {
                    // Candidates are enabled main-domain records whose Path prefixes FilePath,
                    // ignoring case.
                    return dm.Status.Equals("1") && dm.IsDoMain == "1" && FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase);
                });
                if (TargetDomainList.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain DoMainModel = null;
                    //只有一条记录
                    if (TargetDomainList.Count == 1)
                    {
                        DoMainModel = TargetDomainList[0];
                    }
                    else
                    {
                        int len = 0;
                        int ll = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in TargetDomainList)
                        {
                            if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // The deepest Path wins; "/blog/" splits into 3 parts, beating "/"
                                // with 2, and ties keep the first.
                                ll = dm.Path.Split(new char[] { '/' }).Length;
                                if (ll > len)
                                {
                                    DoMainModel = dm;
                                    len = ll;
                                }
                            }
                        }
                    }
                    // Both ref values are set from the chosen record only when its DoMainName is
                    // non-empty.
                    if (DoMainModel != null && DoMainModel.DoMainName.Length > 0)
                    {
                        Path = DoMainModel.Path;
                        WebPath = DoMainModel.DoMainName;
                    }
                }
            }
        }

        /// <summary>
        /// 路径转物理路径  //首先是域名路径->域名地址
        /// </summary>
        /// <param name="Path">WEB物理地址</param>
        /// <param name="WebPath">参考域名真实WEB地址</param>
        public static string WebFilePath(string FilePath)
        {
            // Reverse of FilePath: maps a path under a main-domain record's Path to an address
            // under its DoMainName.
            string WebFilePath = FilePath;
            Web.BLL.Admin.WebIIS.DoMain DoMainLogic = new Web.BLL.Admin.WebIIS.DoMain();
            List<Web.Model.Admin.WebIIS.DoMain> domainlist = DoMainLogic.ReadList();
            if (domainlist.Count > 0)
            {
                //目标域名的集合
                List<Web.Model.Admin.WebIIS.DoMain> TargetDomainList = domainlist.FindAll(delegate(Web.Model.Admin.WebIIS.DoMain dm)
                {
                    // The same candidate rule as the ref overload: enabled main-domain records
                    // whose Path prefixes the input.
                    return dm.Status.Equals("1") && dm.IsDoMain == "1" && FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase);
                });
                if (TargetDomainList.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain DoMainModel = null;
                    //只有一条记录
                    if (TargetDomainList.Count == 1)
                    {
                        DoMainModel = TargetDomainList[0];
                    }
                    else
                    {
                        int len = 0;
                        int ll = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in TargetDomainList)
                        {
                            if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // The deepest Path wins by '/'-separated part count, and ties keep
                                // the first.
                                ll = dm.Path.Split(new char[] { '/' }).Length;
                                if (ll > len)
                                {
                                    DoMainModel = dm;
                                    len = ll;
                                }
                            }
                        }
                    }
                    if (DoMainModel != null && DoMainModel.DoMainName.Length > 0)
                    {
                        // DoMainName is stripped of trailing slashes and the fun.Replace output of
                        // leading ones, so exactly one '/' joins them.
                        WebFilePath = DoMainModel.DoMainName.TrimEnd(new char[] { '/' }) + "/" + fun.Replace(FilePath, DoMainModel.Path, "/").TrimStart(new char[] { '/' });
                    }
                }
            }
            // When nothing matches, the input comes back unchanged.
            return WebFilePath;
        }

        /// <summary>
        /// 自动找到域名的控制台，输出后台应用程序主要方法 //处理可能的文件重定向
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="IsDel"></param>
        /// <param name="FileList"></param>
        public static string CreateConSoleMainSite(string WebPath, string WherePath, bool IsDir, bool IsCreate, string FilePath)
        {
            // Returns FilePath unchanged unless the chosen record has a URL-form DoMainName and a
            // create or delete branch below rewrites it.
            string CreateFilePath = FilePath;
            Web.BLL.Admin.WebIIS.DoMain DoMainLogic = new Web.BLL.Admin.WebIIS.DoMain();
            List<Web.Model.Admin.WebIIS.DoMain> domainlist = DoMainLogic.ReadList();

            if (domainlist.Count > 0)
            {
                List<Web.Model.Admin.WebIIS.DoMain> TargetDomainList = new List<Web.Model.Admin.WebIIS.DoMain>();


                // A non-empty WherePath narrows candidates to enabled main-domain records whose
                // Path equals it, ignoring case; an empty one keeps every enabled main-domain
                // record.
                if (WherePath.Length > 0)
                {
                    TargetDomainList = domainlist.FindAll(delegate(Web.Model.Admin.WebIIS.DoMain dm)
                    {
                        return dm.Path.Equals(WherePath, StringComparison.CurrentCultureIgnoreCase) && dm.Status.Equals("1") && dm.IsDoMain == "1";
                    });
                }
                else
                {
                    TargetDomainList = domainlist.FindAll(delegate(Web.Model.Admin.WebIIS.DoMain dm)
                    {
                        return dm.Status.Equals("1") && dm.IsDoMain == "1";
                    });
                }
                if (TargetDomainList.Count > 0)
                {
                    int len = 0;
                    int ll = 0;
                    Web.Model.Admin.WebIIS.DoMain DoMainModel = null;
                    foreach (Web.Model.Admin.WebIIS.DoMain dm in TargetDomainList)
                    {
                        // With WherePath set, the first candidate whose Path prefixes WherePath is
                        // taken, with no depth comparison.
                        if (WherePath.Length > 0)
                        {
                            if (WherePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                DoMainModel = dm;
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Without WherePath, a URL-form FilePath (containing "://" or starting
                            // with "//") is matched against DoMainName, anything else against
                            // Path, and the deepest match wins with ties keeping the first.
                            if (FilePath.Contains("://") || FilePath.StartsWith("//"))
                            {
                                if (FilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    ll = dm.DoMainName.Split(new char[] { '/' }).Length;
                                    if (ll > len)
                                    {
                                        DoMainModel = dm;
                                        len = ll;
                                    }
                                }
                            }
                            else
                            {
                                if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    ll = dm.Path.Split(new char[] { '/' }).Length;
                                    if (ll > len)
                                    {
                                        DoMainModel = dm;
                                        len = ll;
                                    }
                                }
                            }
                        }
                    }

                    if (DoMainModel != null)
                    {
                        if (DoMainModel.DoMainName.Length > 0)
                        {
                            // Only a URL-form DoMainName triggers the path rewriting below.
                            if (DoMainModel.DoMainName.Contains("://") || DoMainModel.DoMainName.StartsWith("//"))
                            {

                                if (IsCreate)
                                {
                                    // For creation, the result is the URL form built as in
                                    // WebFilePath: trimmed DoMainName, one '/', then the
                                    // fun.Replace output without leading slashes.
                                    CreateFilePath = DoMainModel.DoMainName.TrimEnd(new char[] { '/' }) + "/" + fun.Replace(FilePath, DoMainModel.Path, "/").TrimStart(new char[] { '/' });
                                }
                                else
                                {
                                    // For deletion only URL-form input is rewritten: the returned
                                    // path goes through fun.Replace with DoMainName and the
                                    // record's Path, while the queued FilePath goes through
                                    // fun.Replace with DoMainName and the record's FtpPath.
                                    if (FilePath.Contains("://") || FilePath.StartsWith("//"))  //如果是删除则的将传入的值 & 域名格式化  //修改域名则参数1转整理成域名路径
                                    {
                                        CreateFilePath = fun.Replace(FilePath, DoMainModel.DoMainName, DoMainModel.Path);
                                        FilePath = fun.Replace(FilePath, DoMainModel.DoMainName, DoMainModel.FtpPath); //替换域名
                                        // When DelSourceFile is not "1" the returned path is "",
                                        // even though the FTP request below is still queued.
                                        if (!DoMainModel.DelSourceFile.Equals("1"))
                                        {
                                            CreateFilePath = "";
                                        }
                                    }
                                }
                            }
                        }
                        // This test is false only when FilePath both contains "://" and starts
                        // with "//"; in every other case the request may be queued.
                        if (!FilePath.Contains("://") || !FilePath.StartsWith("//"))
                        {
                            // A request is queued only when FtpIP, FtpUName and FtpUPass are all
                            // non-empty, with the record's Path as the prefix to remove.
                            if (!string.IsNullOrEmpty(DoMainModel.FtpIP) && !string.IsNullOrEmpty(DoMainModel.FtpUName) && !string.IsNullOrEmpty(DoMainModel.FtpUPass))
                            {
                                CreateConSole(DoMainModel.Type, WebPath, DoMainModel.FtpIP, DoMainModel.FtpUName, DoMainModel.FtpUPass, DoMainModel.FtpPort, DoMainModel.FtpPassive, DoMainModel.FtpPath, IsDir, IsCreate, ((DoMainModel.DelSourceFile == "1") ? true : false), FilePath, DoMainModel.Path, DoMainModel.OssName); //创建域名FTP文件信息\
                            }
                        }
                    }
                }
            }
            return CreateFilePath;
        }

        /// <summary>
        /// 自动找到域名的控制台，输出后台应用程序主要方法 //处理可能的文件重定向
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="IsDel">是否删除</param>
        /// <param name="FileList"></param>
        public static string CreateConSole(string WebPath, string DoMainID, bool IsDir, bool IsCreate, string FilePath)
        {
            // The input is returned unchanged except on the main-site branch.
            string CreateFilePath = FilePath;
            // An empty or null FilePath does nothing and is returned as given.
            if (!string.IsNullOrEmpty(FilePath))
            {
                // An ID accepted by fun.pnumeric is read directly; any other ID is handled as the
                // main site by path matching.
                if (Base.Fun.fun.pnumeric(DoMainID))
                {
                    Web.BLL.Admin.WebIIS.DoMain DoMainLogic = new Web.BLL.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain DoMainModel = DoMainLogic.Read(DoMainID);
                    // A missing record, or one without FtpIP, FtpUName and FtpUPass, queues
                    // nothing.
                    if (DoMainModel != null && !string.IsNullOrEmpty(DoMainModel.FtpIP) && !string.IsNullOrEmpty(DoMainModel.FtpUName) && !string.IsNullOrEmpty(DoMainModel.FtpUPass))
                    {
                        // The record's Path is passed as RemoveDirPath, so the folder part under
                        // it decides the remote folder.
                        CreateConSole(DoMainModel.Type, WebPath, DoMainModel.FtpIP, DoMainModel.FtpUName, DoMainModel.FtpUPass, DoMainModel.FtpPort, DoMainModel.FtpPassive, DoMainModel.FtpPath, IsDir, IsCreate, ((DoMainModel.DelSourceFile == "1") ? true : false), FilePath, DoMainModel.Path, DoMainModel.OssName); //创建域名FTP文件信息\
                    }
                }
                else //主站点的参数
                {
                    // The main-site lookup runs with an empty WherePath and may return a rewritten
                    // or "" path.
                    CreateFilePath = CreateConSoleMainSite(WebPath, "", IsDir, IsCreate, FilePath);
                }
            }
            return CreateFilePath;
        }


        /// <summary>
        /// 生成后台文件
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="FileList"></param>
        public static string CreateConSole(string DoMainID, string FilePath)
        {
            //删除才会有文件操作
            return CreateConSole(DoMainID, false, FilePath);
        }


        /// <summary>
        /// 生成后台文件
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="FileList"></param>
        public static void CreateConSole(string DoMainID, bool IsDir, bool IsCreate, List<string> FileList)
        {
            //删除才会有文件操作
            if (FileList.Count > 0)
            {
                // Each path is passed with the same IsDir and IsCreate, through the overload that
                // fills in the web root; a null list throws at the Count check.
                foreach (string filepath in FileList)
                {
                    CreateConSole(DoMainID, IsDir, IsCreate, filepath);
                }
            }
        }

        /// <summary>
        /// 生成可能的Ftp文件路径
        /// </summary>
        /// <param name="DirFilePath">文件目录</param>
        /// <param name="RemoveDirPath">删除目录内容</param>
        /// <param name="FtpPath">目标Ftp文件根路径</param>
        public static string FtpPathFormat(string DirFilePath, string RemoveDirPath, string FtpPath)
        {
            //统一转换为/路径
            string path = DirFilePath.Replace("\\", "/").Replace("//", "/");
            //移除目录
            if (RemoveDirPath.Length > 0)
            {
                //移除目录开始字符串
                path = fun.Replace(DirFilePath, RemoveDirPath, "/");
            }

            //如果包含目录 
            if (path.Contains("/"))
            {
                // Only the folder part left by Base.IO.Dir.ReMoveFileName is appended to FtpPath;
                // a path without '/' leaves FtpPath as given.
                path = Base.IO.Dir.ReMoveFileName(path);//移除文件名
                // An empty folder part appends nothing.
                if (!string.IsNullOrEmpty(path))
                {
                    FtpPath = FtpPath + "/" + path;
                }
            }
            // One Replace pass collapses "//" pairs and turns backslashes into forward slashes.
            FtpPath = FtpPath.Replace("\\", "/").Replace("//", "/"); //格式化可能的路径
            return FtpPath;
        }

        /// <summary>
        /// 创建FTP命令行到制定文件 //输入判断文件
        /// </summary>
        /// <param name="Dir">是否是目录</param>
        /// <param name="IsCreate">是否创建</param>
        /// <param name="DelSourceFile">是否删除源文件</param>
        /// <param name="DirFilePath">向FTP生成的文件路径目录</param>
        /// <param name="RemoveDirPath">移除的目录开始部分</param>
        public static void CreateConSole(int Type, string WebPath, string FtpIP, string FtpUName, string FtpUPass, string FtpPort, string FtpPassive, string FtpPath, bool IsDir, bool IsCreate, bool DelSourceFile, string DirFilePath, string RemoveDirPath, string OssName)
        {
            //删除则根据文件名称来判断目标FTP的路径，创建则根据文件域名判断目标文件FTP路径
            if (IsCreate)
            {
                //目录时不应该移除多年目录
                if (!IsDir)
                {
                    // Only file creation derives the remote folder from the local path; directory
                    // requests and deletions keep the FtpPath given.
                    FtpPath = FtpPathFormat(DirFilePath, RemoveDirPath, FtpPath);
                }
                // Creation turns the relative path into a local one under WebPath, while deletion
                // leaves DirFilePath as passed.
                DirFilePath = WebPath + DirFilePath; //正确的目录应该加入登录目录
                DirFilePath = DirFilePath.Replace("\\", "/").Replace("//", "/");
            }
            // FtpPath always ends with exactly one '/': "root/a//" becomes "root/a/", is trimmed
            // to "root/a" and gets "/" back, and "" becomes "/".
            FtpPath = FtpPath.Replace("//", "/").TrimEnd(new char[] { '/' }) + "/";//格式化目标FTP地址
            // The key:"value"; layout uses the same keys that ftpmessage reads back; IsDir,
            // IsCreate and DelFile are written as "1" or "0", and Error starts at "0".
            string fileconsole =
            "Type:\"" + Type + "\";OssName:\"" + OssName + "\";FtpIP:\"" + FtpIP + "\";FtpUName:\"" + FtpUName + "\";FtpUPass:\"" + FtpUPass + "\";FtpPort:\"" + FtpPort + "\";FtpPassive:\"" + FtpPassive + "\";FtpPath:\"" + FtpPath + "\";IsDir:\"" + (IsDir ? "1" : "0") + "\";IsCreate:\""
            + (IsCreate ? "1" : "0") + "\";DelFile:\"" + (DelSourceFile ? "1" : "0") + "\";FilePath:\"" + DirFilePath + "\";" +
            "Error:\"0\";";
            // The request is handed to CreateConSoleFile under the same WebPath that prefixed the
            // local path.
            CreateConSoleFile(WebPath, fileconsole);
        }


        /// <summary>
        /// 创建FTP命令行到临时文件
        /// </summary>
        public static void CreateConSoleFile(string WebPath, string FileContent)
        {
            // The file name is the MD5 of the plain request text, so identical requests map to the
            // same file; the text is written through Encrypt.Basic_Encrypt before Bin/FtpCmd.exe
            // is started with WebPath and that file path as its arguments.
            string Path = WebPath + "FtpFile/" + Base.Fun.Md5.MD5(FileContent) + ".txt";

            //加密文件
            Base.IO.File.createfile(Encrypt.Basic_Encrypt(FileContent), Path);
            //执行Ftp中的控制台执行文件

            Base.Process.ProcessFun ProcessLogic = new Base.Process.ProcessFun();
            //启动域名对应的文件执行器
            ProcessLogic.RunExe(WebPath + "Bin/FtpCmd.exe", WebPath + " " + Path);

        }

        /// <summary>
        /// 生成文件
        /// </summary>
        /// <param name="path">文件目录</param>
        private static void FtpDir(Base.Ftp.FTP FTP, Web.Model.Admin.WebIIS.FtpMessage ftp, string ftppath, string path)
        {
            // Only a path containing ":/" is walked; any other path uploads nothing and creates no
            // remote folder.
            if (path.Contains(":/"))
            {
                // Subfolder names and file names are read separately, so files are sent before
                // descending.
                List<string> dir = Base.IO.Dir.ReadDir(path);
                List<string> dirfile = Base.IO.Dir.ReadDirFile(path, true);
                foreach (string file in dirfile)
                {
                    // Each file goes to ftp.FtpPath plus the relative folder; failed uploads are
                    // not counted, so they do not affect FtpFileUpFile's result.
                    if (FTP.Upload(ftp.FtpPath + ftppath, path + file))
                    {
                        //删除原文件
                        if (ftp.DelFile.Equals("1"))
                        {
                            // The local file is removed only after a successful upload and only
                            // when DelFile is "1".
                            Base.IO.File.DelFile(path + file);
                        }
                    }
                }

                foreach (string s in dir)
                {
                    // The remote subfolder is created before recursing; both the remote and local
                    // paths are normalized to single forward slashes and stripped of a leading
                    // '/'.
                    FTP.MakeDir((ftp.FtpPath + ftppath + "/" + s + "/").Replace("\\", "/").Replace("//", "/").TrimStart(new char[] { '/' }));
                    // The local path keeps its drive part, so ":/" remains and the recursion
                    // continues into each level.
                    FtpDir(FTP, ftp, (ftppath + "/" + s + "/").Replace("\\", "/").Replace("//", "/").TrimStart(new char[] { '/' }), (path + "/" + s + "/").Replace("\\", "/").Replace("//", "/").TrimStart(new char[] { '/' }));
                }
            }
        }

        /// <summary>
        /// 创建FTP目录
        /// </summary>
        /// <param name="FTP"></param>
        /// <param name="FtpPath"></param>
        /// <returns></returns>
        private static bool CreateDir(Base.Ftp.FTP FTP, string FtpPath)
        {
            // An empty or null FtpPath makes no calls and returns true.
            bool istrue = true;
            if (!string.IsNullOrEmpty(FtpPath))
            {
                // Each prefix is created in turn: "a/b/c" calls MakeDir for "a", "a/b" and
                // "a/b/c".
                string[] dirs = FtpPath.Split(new char[] { '/' });
                string path = dirs[0];
                istrue = FTP.MakeDir(path); //创建目录1
                for (int i = 1; i < dirs.Length; i++)
                {
                    // Empty segments, such as those from "a//b" or a trailing '/', are skipped.
                    if (!string.IsNullOrEmpty(dirs[i]))
                    {
                        path = path + "/" + dirs[i];
                        istrue = FTP.MakeDir(path);//创建目录2
                    }

                }
            }
            // Only the result of the last MakeDir call is returned; earlier failures are
            // overwritten.
            return istrue;
        }

        /// <summary>
        /// FTP信息序列化
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        public static Web.Model.Admin.WebIIS.FtpMessage ftpmessage(string Content)
        {
            // Each field is read by its key with RegExpValue and stripped of double quotes; Type
            // and Error go through fun.IsZero and int.Parse, which throws on non-integer text, and
            // FtpFile catches that.
            return new Web.Model.Admin.WebIIS.FtpMessage()
            {
                Type = int.Parse(fun.IsZero(Base.Fun.Regxp.RegExpValue(Content, "Type").Trim(new char[] { '"' }))),
                FtpIP = Base.Fun.Regxp.RegExpValue(Content, "FtpIP").Trim(new char[] { '"' }),
                FtpUName = Base.Fun.Regxp.RegExpValue(Content, "FtpUName").Trim(new char[] { '"' }),
                FtpUPass = Base.Fun.Regxp.RegExpValue(Content, "FtpUPass").Trim(new char[] { '"' }),
                FtpPort = Base.Fun.Regxp.RegExpValue(Content, "FtpPort").Trim(new char[] { '"' }),
                FtpPassive = Base.Fun.Regxp.RegExpValue(Content, "FtpPassive").Trim(new char[] { '"' }),
                FtpPath = Base.Fun.Regxp.RegExpValue(Content, "FtpPath").Trim(new char[] { '"' }),
                IsDir = Base.Fun.Regxp.RegExpValue(Content, "IsDir").Trim(new char[] { '"' }),
                IsCreate = Base.Fun.Regxp.RegExpValue(Content, "IsCreate").Trim(new char[] { '"' }),
                DelFile = Base.Fun.Regxp.RegExpValue(Content, "DelFile").Trim(new char[] { '"' }),
                FilePath = Base.Fun.Regxp.RegExpValue(Content, "FilePath").Trim(new char[] { '"' }),
                FtpID = Base.Fun.Regxp.RegExpValue(Content, "FtpID").Trim(new char[] { '"' }),
                OssName = Base.Fun.Regxp.RegExpValue(Content, "OssName").Trim(new char[] { '"' }),
                Error = int.Parse(fun.IsZero(Base.Fun.Regxp.RegExpValue(Content, "Error")).Trim(new char[] { '"' }))
            };
        }

        /// <summary>
        /// 创建FTP文件的日志
        /// </summary>
        /// <param name="ftp"></param>
        public static bool FtpFileUpFile(Web.Model.Admin.WebIIS.FtpMessage ftp, int RetryNum, ref string errorMess)
        {
            StringBuilder errstr = new StringBuilder();
            bool isTrue = true;
            // Retries while the attempt failed and Error is at most RetryNum; with RetryNum 3 and
            // Error starting at 0, failures raise Error to 1, 2, 3 and 4, so there are up to four
            // attempts.
            do
            {
                // Each attempt starts as a success; only the failure paths below clear it.
                isTrue = true;
                try
                {

                    // Type 0 uses FTP and Type 1 uses OSS; any other Type does nothing and counts
                    // as success.
                    switch (ftp.Type)
                    {
                        case 0:
                            // The port is parsed with int.Parse, so non-numeric text throws into
                            // the retry handler; FtpPassive "1" passes false as the last argument
                            // and any other value passes true.
                            Base.Ftp.FTP FTP = new Base.Ftp.FTP(ftp.FtpIP, ftp.FtpUName, ftp.FtpUPass, int.Parse(ftp.FtpPort), (ftp.FtpPassive.Equals("1") ? false : true));
                            //如果时文件
                            if (ftp.IsDir.Equals("0"))
                            {
                                //生成文件先生成目录
                                if (ftp.IsCreate.Equals("1"))
                                {
                                    // The result of CreateDir is ignored; a failed upload is what
                                    // marks the attempt as failed.
                                    CreateDir(FTP, ftp.FtpPath);
                                    //上传文件
                                    if (FTP.Upload(ftp.FtpPath, ftp.FilePath))
                                    {
                                        //删除原文件
                                        if (ftp.DelFile.Equals("1"))
                                        {
                                            // The local file is removed only after a successful
                                            // upload and only when DelFile is "1".
                                            Base.IO.File.DelFileNoDir(ftp.FilePath);
                                        }
                                    }
                                    else
                                    {
                                        //记录错误信息
                                        if (!errstr.ToString().Contains(FTP.StrErrormessage + "\r\n-------------------------------------\r\n"))
                                        {
                                            // The FTP error text and its separator are added only
                                            // if that exact text is not already present, so
                                            // repeated identical failures show once.
                                            errstr.Append(FTP.StrErrormessage);
                                            errstr.Append("\r\n-------------------------------------\r\n");
                                        }
                                        // Raising Error here both counts toward RetryNum and
                                        // drives the loop condition.
                                        ftp.Error += 1;
                                        isTrue = false;
                                    }
                                }
                                else
                                {
                                    // The delete result is not checked, so a file deletion counts
                                    // as success unless it throws.
                                    FTP.DeleteFileName(ftp.FtpPath, ftp.FilePath); //删除文件
                                }
                            }
                            else //如果是目录则循环目录获取其中文件
                            {
                                // The remote folder is FtpPath plus FilePath, with "//" collapsed
                                // and leading slashes removed.
                                string FtpDirPath = (ftp.FtpPath + "/" + ftp.FilePath).Replace("//", "/").TrimStart(new char[] { '/' });
                                if (ftp.IsCreate.Equals("1"))
                                {
                                    CreateDir(FTP, FtpDirPath);//建立文件夹
                                    // Upload failures inside FtpDir are not counted, so a folder
                                    // upload is reported as success unless something throws.
                                    FtpDir(FTP, ftp, "", ftp.FilePath);
                                }
                                else
                                {
                                    // The folder delete result is not checked either.
                                    FTP.DeleteDir(FtpDirPath);//删除文件夹
                                }
                            }
                            break;
                        case 1:
                            // For OSS, FtpIP, FtpUName and FtpUPass are used as the endpoint,
                            // access key id and secret, and OssName as the bucket.
                            Aliyun.OSS.OssClient client = new Aliyun.OSS.OssClient(ftp.FtpIP, ftp.FtpUName, ftp.FtpUPass);
                            //如果时文件
                            if (ftp.IsDir.Equals("0"))
                            {
                                //生成文件先生成目录
                                if (ftp.IsCreate.Equals("1"))
                                {

                                    // The object key is FtpPath plus the local file name, with
                                    // leading slashes trimmed; success is judged by a non-empty
                                    // RequestId.
                                    var response = client.PutObject(ftp.OssName, (ftp.FtpPath + Base.IO.File.GetFileName(ftp.FilePath)).TrimStart(new char[] { '/' }), ftp.FilePath);
                                    if (!string.IsNullOrEmpty(response.RequestId))
                                    {
                                        //删除原文件
                                        if (ftp.DelFile.Equals("1"))
                                        {
                                            Base.IO.File.DelFileNoDir(ftp.FilePath);
                                        }
                                    }
                                    else
                                    {
                                        ftp.Error += 1;
                                        isTrue = false;
                                    }
                                }
                                else
                                {
                                    // Deletion uses the same key rule as the upload, and its
                                    // result is not checked.
                                    client.DeleteObject(ftp.OssName, (ftp.FtpPath + Base.IO.File.GetFileName(ftp.FilePath)).TrimStart(new char[] { '/' })); //删除文件
                                }
                            }
                            // Folder requests for OSS do nothing and count as success.
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Every exception counts toward RetryNum; its details are only recorded once
                    // Error reaches RetryNum, so with RetryNum 3 the third and later failures are
                    // recorded.
                    ftp.Error += 1;
                    if (ftp.Error >= RetryNum)
                    {
                        errstr.Append(Web.Language.Language.getKeyValue("异常信息") + ":" + e.Message + "\r\n");
                        errstr.Append(Web.Language.Language.getKeyValue("错误源") + ":" + e.Source + "\r\n");
                        errstr.Append(Web.Language.Language.getKeyValue("堆栈信息") + ":" + e.StackTrace + "\r\n");
                        errstr.Append("-------------------------------------\r\n");
                    }
                    isTrue = false;
                }
            } while ((isTrue == false) && (ftp.Error <= RetryNum));
            // All collected messages go back through errorMess, including those from attempts that
            // a later retry fixed.
            errorMess = errstr.ToString();
            return isTrue;
        }
        /// <summary>
        /// 创建FTP文件的日志
        /// </summary>
        /// <param name="Content"></param>
        public static bool FtpFile(string WebPath, string Content, int RetryNum)
        {
            string errstr = "";
            bool isTrue = true;
            // Empty or null content returns true with no work and no logging.
            if (!string.IsNullOrEmpty(Content))
            {
                // If decryption or parsing throws, this default message is processed instead.
                Web.Model.Admin.WebIIS.FtpMessage ftp = new Web.Model.Admin.WebIIS.FtpMessage();
                try
                {
                    Content = Base.Fun.Encrypt.Basic_Decrypt(Content);
                    ftp = ftpmessage(Content);
                }
                catch (Exception)
                {
                    //不处理 可能的序列化错误
                }
                if (ftp != null)
                {
                    // FtpFileUpFile runs the retry loop and raises ftp.Error, which decides the
                    // logging below.
                    isTrue = FtpFileUpFile(ftp, RetryNum, ref errstr);

                    //错误操作达到了重试次数则标注 
                    Web.BLL.Admin.WebIIS.FtpLog FtpLog = new Web.BLL.Admin.WebIIS.FtpLog();
                    // A request that is still failing at the retry limit is logged, updating the
                    // row named by a numeric FtpID or inserting a new one; a success with a
                    // numeric FtpID deletes that row instead.
                    if (ftp.Error >= RetryNum && !isTrue)
                    {
                        Web.Model.Admin.WebIIS.FtpLog Log = new Web.Model.Admin.WebIIS.FtpLog();
                        Log.IsDir = ftp.IsDir; //类型
                        Log.IsCreate = ftp.IsCreate;
                        // The stored name drops the web root: with WebPath "C:\web\" and FilePath
                        // "C:/web/a/b.html" the name becomes "/a/b.html".
                        Log.Name = ftp.FilePath.Replace(WebPath.Replace("\\", "/"), "/"); //文件名称
                        Log.addTime = DateTime.Now.ToString();
                        Log.ErrorMess = errstr;
                        // The decrypted request text is stored with the log entry.
                        Log.FtpContent = Content;
                        //原本数据为空
                        if (!fun.pnumeric(ftp.FtpID))
                        {
                            FtpLog.Insert(Log);
                        }
                        else //存在数据则更新
                        {
                            Log.id = ftp.FtpID;
                            FtpLog.Update(Log);
                        }
                        // Once the failure is logged the result becomes true, so the caller treats
                        // the request as handled.
                        isTrue = true;

                    }
                    else if (fun.pnumeric(ftp.FtpID))
                    {
                        //相关的删除掉
                        FtpLog.Delete(ftp.FtpID);
                    }

                }
            }
            // False only when the transfer failed without reaching the retry limit.
            return isTrue;
        }
    }
}
