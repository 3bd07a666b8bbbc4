/*
 * Adds a publishing target record for the main site, FTP or OSS according to the posted type, from
 * a required path and connection fields whose posted names end with that type. It refuses a
 * duplicate through AddTrue, tests the connection through DoMain.FtpFileUpFile when IP, user and
 * password are present, and then stores the record with BLL.Add and writes a grid reload.
 */
using System;
using System.Web.UI;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.WebIIS
{
    public class Add_MainSite : Permissions
    {
        protected string action = "";

        #region 加载

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string domainname = fun.NoSql(Fetch.post("domainname"));
                string path = fun.NoSql(Fetch.post("Path"));
                string type = fun.IsZero(Fetch.post("type"));
                // webname is built from the raw path before it is normalised: type "0" with path
                // "a" gives "FTP：a" while Path becomes "/a/"; any other type gives the OSS prefix.
                string webname = (type.Equals("0") ? "FTP：" : "OSS：") + path;
                // Connection fields are read with type appended, e.g. type "1" reads FtpIP1 and
                // OssName1, while FtpPath and DelSourceFile have no suffix.
                string FtpIP = fun.NoCon(Fetch.post("FtpIP"+type));//ftp IP
                string FtpUName = fun.NoCon(Fetch.post("FtpUName" + type)); //FTP 用户名
                string FtpUPass = fun.NoCon(Fetch.post("FtpUPass" + type));//Ftp 密码
                string FtpPort = fun.NoCon(Fetch.post("FtpPort" + type));//ftp端口
                string OssName = fun.NoCon(Fetch.post("OssName" + type));//Oss
                if (!fun.pnumeric(FtpPort))
                    FtpPort = "21";
                string FtpPassive = fun.NoCon(Fetch.post("FtpPassive" + type));//ftp模式
                string FtpPath = fun.NoCon(Fetch.post("FtpPath")); //Ftp路径
                string DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile")); //刷新删除远程文件
                
                if (path.Length > 0)
                {
                    // Same form as the site add page: forward slashes with one leading and one
                    // trailing slash.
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

                    var BLL = new DoMain();
                    var model = new Web.Model.Admin.WebIIS.DoMain
                    {
                        WebName = webname,
                        DoMainName = domainname,
                        Status = "1",
                        Path = path,
                        FtpIP = FtpIP,
                        FtpUName = FtpUName,
                        FtpUPass = FtpUPass,
                        FtpPort = FtpPort,
                        FtpPassive = FtpPassive,
                        FtpPath = FtpPath,
                        OssName = OssName,
                        IsDoMain = "1",//协议头
                        DelSourceFile = DelSourceFile//发布删除远程文件
                    };

                    if (BLL.AddTrue(model))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false,
                            Web.Language.Language.getKeyValue("存在相同项，请检查目录。"));
                        Response.End();
                        return;
                    }
                    string returnerror = "";
                    // The timeout is raised whether or not a connection test follows.
                    Server.ScriptTimeout = 90000;

                    //上传测试文件
                    if (!string.IsNullOrEmpty(FtpIP) && !string.IsNullOrEmpty(FtpUName) && !string.IsNullOrEmpty(FtpUPass))
                    {
                        var domainfile = new Web.Model.Admin.WebIIS.FtpMessage();
                        domainfile.FtpID = model.ID;
                        domainfile.FtpIP = FtpIP;
                        domainfile.FtpPassive = FtpPassive;
                        // The remote target for the test file comes from DoMain.FtpPathFormat
                        // given the file name, the local path and the remote root.
                        domainfile.FtpPath = DoMain.FtpPathFormat("Banner.aspx", model.Path, FtpPath);
                        domainfile.FtpPort = FtpPort;
                        domainfile.Type = int.Parse(type);
                        domainfile.OssName = OssName;
                        domainfile.IsDir = "0";
                        domainfile.IsCreate = "1";
                        domainfile.FtpUName = FtpUName;
                        domainfile.FtpUPass = FtpUPass;
                        domainfile.FilePath = Management.RealManagementDirectory() + "Banner.aspx";
                        // The test sends Banner.aspx with IsCreate "1" and, only if that succeeds,
                        // repeats the call with IsCreate "0"; either call may fill returnerror.
                        if (DoMain.FtpFileUpFile(domainfile, 1, ref returnerror))
                        {
                            domainfile.IsCreate = "0";
                            DoMain.FtpFileUpFile(domainfile, 1, ref returnerror);
                        }
                    }

                    if (!string.IsNullOrEmpty(returnerror))
                    {
                        // The error text passes through fun.NoSql before it is shown.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, fun.NoSql(returnerror), true);
                        Response.End();
                        return;
                    }

                    if (BLL.Add(ref model))
                    {
                        // A path of "/" gets a separate success message for the main-site
                        // directory.
                        if (path.Equals("/"))
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                                Web.Language.Language.getKeyValue("成功：添加成功；因为是主站目录，后台目录也同步了，如FTP不需要请手动删除掉。"), true);
                        else
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                                Web.Language.Language.getKeyValue("添加成功！"));

                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", model.ID, true));
                    }
                    else
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("添加失败！"));
                }
                else
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：路径必须填写。"), "Path");
                // Ends every save request; without action=save nothing is written.
                Response.End();
            }
        }

        #endregion
    }
}
