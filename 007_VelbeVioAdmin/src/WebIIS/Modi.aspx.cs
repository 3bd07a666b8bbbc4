/*
 * Edits the name, domain and FTP settings of one site record chosen by numeric id. Without
 * action=save it loads the record into the protected fields for the form. With save it checks the
 * IIS site name when Setup's IsCreate is "1" and probes the FTP account. It then updates the IIS
 * binding and bound URLs if the name or domain changed, and stores the record through dm.Modiy.
 * Each IIS step runs inside an imp session opened by beginIMP and closed by endIMP. Every save
 * path ends the response after writing an alert or a script.
 */
using System;
using Base.Fun;
using Web.UI.Admin.WebIIS;
using Web.Language;
using Base.IIS;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Ftp;
using Web.UI;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// The markup reads these fields; they hold the stored record on a plain load and the
        /// posted values on save.
        /// </summary>
        protected string WebName = "";
        protected string DoMainName = "";
        protected string action = "";
        protected string id = "";
        protected string FtpIP = "";
        protected string FtpUName = "";
        protected string FtpUPass = "";
        protected string FtpPort = "";
        protected string FtpPassive = "";
        protected string FtpPath = "";
        protected string DelSourceFile = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");//获取ID
            action = Fetch.getpost("action");//获取操作
                                     // 如果参数正常，对非添加模式进行初始化
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    // IsNext stays false when the IIS name check fails; then nothing is probed or
                    // saved, and only the alert already written is sent.
                    bool IsNext = false;
                    //站点名判断
                    Setup st = new Setup();
                    // The IIS name check and, later, the IIS rename run only when sm.IsCreate is
                    // "1".
                    Web.Model.Admin.WebIIS.Setup sm = st.view();
                    DoMain dm = new DoMain();
                    //获取当前信息.
                    Web.Model.Admin.WebIIS.DoMain dmm = dm.view(id);
                    if (dmm == null)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        // Response.End stops the request here, so a null dmm is never used below.
                        Response.End();
                    }
                    // The new name is read before the IIS check because that check compares it
                    // with the stored name.
                    WebName = fun.NoSql(Fetch.post("webname"));//获取新的站点名称
                    if (sm.IsCreate.Equals("1"))
                    {
                        //检测站点名称是否存在.
                        imp im = new imp(sm.UserName, sm.UserPassWord, sm.DoMain);
                        if (im.beginIMP())
                        {

                            // An empty number means the stored site name was not found on this
                            // host IP, which blocks the save.
                            string webnum = getiisinfo.GetWebSiteNum(fun.FNoSql(dmm.WebName), fun.GetHostIp());
                            if (webnum == string.Empty)
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误，未检测到站点信息。"));
                            }
                            else
                            {
                                // Only a changed name is looked up; finding a site with it means
                                // the name is taken.
                                if (!WebName.Equals(dmm.WebName))
                                {
                                    webnum = getiisinfo.GetWebSiteNum(fun.FNoSql(WebName), fun.GetHostIp());
                                    if (webnum != string.Empty)
                                    {
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误，站点名称已经存在。"));
                                    }
                                    else
                                        IsNext = true;//新站点名称可用
                                }
                                else
                                {
                                    IsNext = true;//如果名称没修改.
                                }
                            }
                            im.endIMP();
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：管理员登录失败，请检查。"));
                        }
                    }
                    else
                        IsNext = true;//站点非自动建立


                    if (IsNext)
                    {
                        FtpIP = fun.NoCon(Fetch.post("FtpIP"));
                        FtpUName = fun.NoCon(Fetch.post("FtpUName"));
                        FtpUPass = fun.NoCon(Fetch.post("FtpUPass"));
                        FtpPort = fun.NoCon(Fetch.post("FtpPort"));
                        // A port that fun.pnumeric rejects falls back to "21" before int.Parse
                        // uses it below.
                        if (!fun.pnumeric(FtpPort))
                            FtpPort = "21";

                        FtpPassive = fun.NoCon(Fetch.post("FtpPassive"));
                        FtpPath = fun.NoCon(Fetch.post("FtpPath"));
                        // Backslashes become slashes and the path is wrapped in slashes, e.g.
                        // "web\site" becomes "web/site" and then "/web/site/"; an empty path
                        // becomes "/".
                        FtpPath = FtpPath.Replace("\\", "/").Replace("//", "/");
                        if (!FtpPath.StartsWith("/"))
                            FtpPath = "/" + FtpPath;
                        if (!FtpPath.EndsWith("/"))
                            FtpPath = FtpPath + "/";
                        DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile"));

                        string Err = "";
                        // The FTP probes run only when IP, user name and password are all given;
                        // otherwise Err stays empty and the settings are saved untested.
                        if (!(string.IsNullOrEmpty(FtpIP) || string.IsNullOrEmpty(FtpUName) || string.IsNullOrEmpty(FtpUPass)))
                        {
                            // ScriptTimeout is in seconds and is raised so that a slow FTP server
                            // does not cut the request short.
                            Server.ScriptTimeout = 90000;
                            // The last constructor argument is true when FtpPassive is "0".
                            FTP tp = new FTP(FtpIP, FtpUName, FtpUPass, int.Parse(FtpPort), (FtpPassive.Equals("0")) ? true : false);
                            // Uploading Banner.aspx from the management directory to the FTP root
                            // tests write access, and the file is deleted whether the upload
                            // succeeded or not.
                            if (!tp.Upload("", Management.RealManagementDirectory() + "Banner.aspx"))
                            {
                                tp.DeleteFileName("", "Banner.aspx");
                                Err = tp.StrErrormessage;
                            }
                            else
                            {
                                tp.DeleteFileName("", "Banner.aspx");
                            }

                            if (string.IsNullOrEmpty(Err))
                            {
                                // The folder probe runs only after the upload probe passed:
                                // VelbeVioAutoCreateDir is created and then removed to test folder
                                // rights.
                                if (!tp.MakeDir("VelbeVioAutoCreateDir"))
                                {
                                    Err = tp.StrErrormessage;
                                }
                                else
                                {
                                    tp.delDir("VelbeVioAutoCreateDir");
                                }
                            }
                            tp = null;
                        }

                        // Any probe error stops the save and shows the FTP message together with a
                        // hint about the connection.
                        if (!string.IsNullOrEmpty(Err))
                        {
                            WindowsReturn.WindowsReturnAlert(false, Err + "<br/>" + Language.getKeyValue("请检查输入的信息是否正确或服务器是否可以外链FTP（防火墙等）"), true);
                            Response.End();
                        }
                        else
                        {
                            // The domain name is read only after the probes pass, because it is
                            // needed only for the comparison and the save below.
                            DoMainName = fun.NoSql(Fetch.post("domainname"));
                            // The name and domain checks here are case-sensitive.
                            if (!WebName.Equals(dmm.WebName) || !DoMainName.Equals(dmm.DoMainName))
                            {
                                if (sm.IsCreate.Equals("1"))
                                {
                                    imp im = new imp(sm.UserName, sm.UserPassWord, sm.DoMain);
                                    if (im.beginIMP())
                                    {
                                        //修改站点名称域名
                                        getiisinfo.webdomain(fun.GetHostIp(), fun.FNoSql(dmm.WebName), fun.FNoSql(WebName), DoMainName, sm.PostValue);
                                    }
                                    im.endIMP();
                                }
                                //如果域名变化.
                                if (!DoMainName.ToLower().Equals(dmm.DoMainName.ToLower()))
                                {
                                    //更新所有栏目的生成绑定域名...//更新所有相关信息的生成域名.
                                    Server.ScriptTimeout = 9000000;
                                    // Bound URLs hold the domain with its scheme, as NoTable.Domain.GetDomain gives it.
                                    string OldWebDomain = Web.UI.Admin.WebIIS.DoMain.getDoMainWebPath(id), NewWebDomain = (dmm.IsHttps.Equals(1) ? "" : "http://") + DoMainName;
                                    //更新栏目
                                    Web.UI.Admin.Category.ModiyDoMain(" DoMainID=" + id, dmm.ID, OldWebDomain, dmm.Path, dmm.ID, NewWebDomain, dmm.Path);
                                    //更新专题
                                    Web.UI.Admin.Special.ModiyDoMain(" DoMainID=" + id, dmm.ID, OldWebDomain, dmm.Path, dmm.ID, NewWebDomain, dmm.Path);
                                }
                                // The URL rewrite above compares domains without case, so
                                // "Example.com" to "example.com" rewrites no bound URLs; the IIS
                                // update and this message still run because the case-sensitive
                                // check saw a change.
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("站点信息修改成功，如栏目绑定此域名，请生成栏目及内容。"));
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                            }

                            // The posted values replace the stored ones only after the alert is
                            // written, and dm.Modiy then saves the record.
                            dmm.DoMainName = DoMainName;
                            dmm.WebName = WebName;
                            dmm.FtpIP = FtpIP;
                            dmm.FtpUName = FtpUName;
                            dmm.FtpUPass = FtpUPass;
                            dmm.FtpPort = FtpPort;
                            dmm.FtpPassive = FtpPassive;
                            dmm.FtpPath = FtpPath;
                            dmm.DelSourceFile = DelSourceFile;
                            dm.Modiy(dmm);
                            // The script returned by GridReload.flexReload for grid flex1 and this
                            // id follows the alert.
                            Response.Write(GridReload.flexReload("flex1", id, true));
                        }
                    }
                    // Every save path ends here, including the case where IsNext stayed false.
                    Response.End();
                }
                else
                {
                    //读取当前站点信息
                    DoMain dm = new DoMain();
                    // Plain load: the stored record fills the form fields.
                    Web.Model.Admin.WebIIS.DoMain dmm = dm.view(id);
                    if (dmm != null)
                    {
                        WebName = dmm.WebName;
                        DoMainName = dmm.DoMainName;
                        FtpIP = dmm.FtpIP;
                        FtpUName = dmm.FtpUName;
                        FtpUPass = dmm.FtpUPass;
                        FtpPort = dmm.FtpPort;
                        // A stored port that fun.pnumeric rejects is shown as "21".
                        if (!fun.pnumeric(FtpPort))
                            FtpPort = "21";

                        FtpPassive = dmm.FtpPassive;
                        FtpPath = dmm.FtpPath;
                        DelSourceFile = dmm.DelSourceFile;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                    }
                }
            }
            else
            {
                // A non-numeric id ends the request before any record is read.
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
