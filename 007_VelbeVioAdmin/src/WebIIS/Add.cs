/*
 * Adds a site binding record from posted fields, checking in order: name, domain and path are
 * filled, AddTrue finds no matching record, the FTP account works when IP, user and password are
 * given, and, when the saved setup has IsCreate "1", no IIS site already has the name. Only after
 * these checks does BLL.Add store the record, after which a grid reload for the new ID is written.
 * Without action=save the page only checks that automatic site creation, if enabled, has its
 * credentials configured.
 */
using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using Base.Fun;
using Base.IIS;
using Base.Ftp;
using Web.UI;
using Web.UI.Admin.System;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.WebIIS
{
    public class Add : Permissions
    {
        protected string action = "";

        #region 加载

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string webname = fun.NoSql(Fetch.post("webname"));
                string domainname = fun.NoSql(Fetch.post("domainname"));
                string path = fun.NoSql(Fetch.post("Path"));
                string FtpIP = fun.NoCon(Fetch.post("FtpIP"));//ftp IP
                string FtpUName = fun.NoCon(Fetch.post("FtpUName")); //FTP 用户名
                string FtpUPass = fun.NoCon(Fetch.post("FtpUPass"));//Ftp 密码
                string FtpPort = fun.NoCon(Fetch.post("FtpPort"));//ftp端口
                // A missing or non-numeric port falls back to the FTP default 21 before int.Parse
                // below.
                if (!fun.pnumeric(FtpPort))
                    FtpPort = "21";
                string FtpPassive = fun.NoCon(Fetch.post("FtpPassive"));//ftp模式
                string FtpPath = fun.NoCon(Fetch.post("FtpPath")); //Ftp路径
                string DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile")); //刷新删除远程文件

                if (webname.Length > 0)
                {
                    if (domainname.Length > 0)
                    {
                        if (path.Length > 0)
                        {
                            // Both paths are turned into forward-slash form with a leading and
                            // trailing slash, e.g. "web\site" becomes "/web/site/"; a single
                            // Replace pass turns "//" into "/".
                            path = path.Replace("\\", "/").Replace("//", "/");
                            if (!path.StartsWith("/"))
                                path = "/" + path;
                            if (!path.EndsWith("/"))
                                path = path + "/";
                            FtpPath = FtpPath.Replace("\\", "/").Replace("//", "/");
                            if (!FtpPath.StartsWith("/"))
                                FtpPath = "/" + FtpPath;
                            if (!FtpPath.EndsWith("/"))
                                FtpPath = FtpPath + "/";
                            string[] str = Regex.Split(domainname, "//");
                            if (str.Length > 1)
                                domainname = str[1];
                            var BLL = new DoMain();
                            var model = new Web.Model.Admin.WebIIS.DoMain
                            {
                                WebName = webname,
                                DoMainName = domainname,
                                Path = path,
                                FtpIP = FtpIP,
                                FtpUName = FtpUName,
                                FtpUPass = FtpUPass,
                                FtpPort = FtpPort,
                                FtpPassive = FtpPassive,
                                FtpPath = FtpPath,
                                DelSourceFile = DelSourceFile
                            };

                            // A matching record stops the request before any FTP test or insert.
                            if (BLL.AddTrue(model)) //判断目录是否已经存在
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false,
                                    Web.Language.Language.getKeyValue("存在相同项，请检查目录、名称、域名。"));
                                Response.End();
                                return;
                            }


                            string returnerror = "";
                            if (!string.IsNullOrEmpty(FtpIP) && !string.IsNullOrEmpty(FtpUName) && !string.IsNullOrEmpty(FtpUPass))
                            {
                                // The timeout is raised before the FTP calls so they are not cut
                                // off by the default script timeout.
                                Server.ScriptTimeout = 90000;
                                // Passive mode is used when FtpPassive is "0". The test uploads
                                // Banner.aspx from the management directory and deletes it, then
                                // creates and removes VelbeVioAutoCreateDir, so file and directory
                                // rights are both checked; the first failure's StrErrormessage
                                // becomes returnerror.
                                var dr = new FTP(FtpIP, FtpUName, FtpUPass, int.Parse(FtpPort), FtpPassive.Equals("0"));
                                if (!dr.Upload("", Management.RealManagementDirectory() + "Banner.aspx"))
                                    returnerror = dr.StrErrormessage;
                                else dr.DeleteFileName("", "Banner.aspx");
                                if (string.IsNullOrEmpty(returnerror))
                                {
                                    if (!dr.MakeDir("VelbeVioAutoCreateDir"))
                                        returnerror = dr.StrErrormessage;
                                    else dr.delDir("VelbeVioAutoCreateDir");
                                }
                                dr = null;
                            }
                            // Any FTP error stops the request before the setup check and the
                            // insert.
                            if (!string.IsNullOrEmpty(returnerror))
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, returnerror, true);
                                Response.End();
                                return;
                            }

                            
                            var setupBll = new Setup();
                            var setup = setupBll.view();
                            bool IsImpTrue = false;
                            // With automatic creation off, IsImpTrue is set directly and no IIS
                            // name check runs.
                            if (setup.IsCreate.Equals("1"))
                            {
                                var imp = new imp(setup.UserName, setup.UserPassWord, setup.DoMain);
                                // beginIMP with the saved setup credentials must succeed before
                                // the IIS query; endIMP follows the query whatever its result.
                                if (imp.beginIMP())
                                {
                                    // A non-empty result from GetWebSiteNum for this name on this
                                    // host means the site name is taken, and the add is refused.
                                    string webSiteNum = getiisinfo.GetWebSiteNum(fun.FNoSql(webname), fun.GetHostIp());

                                    if (webSiteNum != string.Empty)
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false,
                                            Web.Language.Language.getKeyValue("错误：站点名称已经存在。"));
                                    }
                                    else
                                        IsImpTrue = true;

                                    imp.endIMP();
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false,
                                        Web.Language.Language.getKeyValue("错误：管理员登录失败，请检查。"));
                                }
                            } else IsImpTrue = true;

                            if (IsImpTrue)
                            {
                                // Add fills model.ID through ref, and the grid reload below uses
                                // it to locate the new row.
                                if (BLL.Add(ref model))
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                                        Web.Language.Language.getKeyValue("添加成功！"));
                                    Response.Write("<script type=\"text/javascript\">$('#flex1').flexReload(null,'" +
                                                   model.ID + "');</script>");
                                }
                                else
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("添加失败！"));
                            }

                        }
                        else
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：路径必须填写。", "Path");
                    }
                    else
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：绑定域名必须填写。", "DomainName");
                }
                else
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：网站名称没有填写。", "webname");
                // Every save outcome ends here.
                Response.End();
                return;
            }
            var setupBll2 = new Setup();
            var setup2 = setupBll2.view();

            //是否可以自动创建网站
            if (setup2.IsCreate.Equals("1"))
            {
                // With automatic creation enabled, an empty user name, password or domain in the
                // setup blocks the form with an alert.
                if (setup2.UserName.Length == 0 || setup2.UserPassWord.Length == 0 || setup2.DoMain.Length == 0)
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, "错误：还没有配置权限。");
                    Response.End();
                    return;
                }
            }
        }

        #endregion
    }
}
