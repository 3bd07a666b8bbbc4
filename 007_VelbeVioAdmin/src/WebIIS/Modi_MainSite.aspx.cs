/*
 * Edits the upload settings of one site record chosen by numeric id. Without action=save it copies
 * the record into the protected fields for the form. With save it reads the posted settings and
 * tests them by pushing Banner.aspx through DoMain.FtpFileUpFile and then removing it. It then
 * stores the settings with dm.Modiy. Site name, domain and path are only shown and are never
 * changed here.
 */
using System;
using Base.Fun;
using Web.UI.Admin.WebIIS;
using Web.Language;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Ftp;
using Web.UI;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Modi_MainSite : Web.UI.Permissions
    {
        protected string WebName = "";
        protected string DoMainName = "";
        protected string WebPath = "";
        protected string action = "";
        protected string id = "";
        protected string FtpIP = "";
        protected string FtpUName = "";
        protected string FtpUPass = "";
        protected string FtpPort = "";
        protected string FtpPassive = "";
        protected string FtpPath = "";
        protected string DelSourceFile = "";
        /// <summary>
        /// Type is both the stored site type and the suffix of several posted field names.
        /// </summary>
        protected string Type = "";
        protected string OssName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");//获取ID
            action = Fetch.getpost("action");//获取操作
                                     // 如果参数正常，对非添加模式进行初始化
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    DoMain dm = new DoMain();
                    //获取当前信息.
                    Web.Model.Admin.WebIIS.DoMain dmm = dm.view(id);
                    if (dmm == null)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        // Response.End stops the request, so a null dmm is never used below.
                        Response.End();
                    }
                    Type = fun.IsZero(Fetch.post("type"));//站点类型.
                    // Fields are read by name plus Type, e.g. Type "2" reads FtpIP2 and FtpUName2,
                    // while FtpPath and DelSourceFile have no suffix.
                    FtpIP = fun.NoCon(Fetch.post("FtpIP" + Type));
                    FtpUName = fun.NoCon(Fetch.post("FtpUName" + Type));
                    FtpUPass = fun.NoCon(Fetch.post("FtpUPass" + Type));
                    FtpPort = fun.NoCon(Fetch.post("FtpPort" + Type));
                    OssName = fun.NoCon(Fetch.post("OssName" + Type));
                    if (!fun.pnumeric(FtpPort))
                        FtpPort = "21";

                    FtpPassive = fun.IsZero(Fetch.post("FtpPassive" + Type));
                    FtpPath = fun.NoCon(Fetch.post("FtpPath"));
                    // Example: "web\site" becomes "web/site" and then "/web/site/"; an empty path
                    // becomes "/".
                    FtpPath = FtpPath.Replace("\\", "/").Replace("//", "/");
                    if (!FtpPath.StartsWith("/"))
                        FtpPath = "/" + FtpPath;
                    if (!FtpPath.EndsWith("/"))
                        FtpPath = FtpPath + "/";
                    DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile"));
                    string Err = "";
                    // The test runs only when IP, user name and password are all given; otherwise
                    // Err stays empty and the settings are saved untested.
                    if (!(string.IsNullOrEmpty(FtpIP) || string.IsNullOrEmpty(FtpUName) || string.IsNullOrEmpty(FtpUPass)))
                    {
                        Server.ScriptTimeout = 90000;
                        Web.Model.Admin.WebIIS.FtpMessage ffm = new Web.Model.Admin.WebIIS.FtpMessage();
                        ffm.FtpID = dmm.ID;
                        ffm.FtpIP = FtpIP;
                        ffm.FtpPassive = FtpPassive;
                        // DoMain.FtpPathFormat builds the remote target from the file name, the
                        // record's path and the posted FtpPath.
                        ffm.FtpPath = DoMain.FtpPathFormat("Banner.aspx", dmm.Path, FtpPath);
                        ffm.FtpPort = FtpPort;
                        ffm.Type = int.Parse(Type);
                        ffm.OssName = OssName;
                        ffm.IsDir = "0";
                        ffm.IsCreate = "1";
                        ffm.FtpUName = FtpUName;
                        ffm.FtpUPass = FtpUPass;
                        ffm.FilePath = Management.RealManagementDirectory() + "Banner.aspx";

                        //第一步试着传
                        if (DoMain.FtpFileUpFile(ffm, 1, ref Err))
                        {
                            //第二步删除
                            ffm.IsCreate = "0";
                            // The removal call runs only after a successful upload; Err is passed
                            // by reference to both calls, so a message from either call blocks the
                            // save.
                            DoMain.FtpFileUpFile(ffm, 1, ref Err);
                        }
                    }

                    if (!string.IsNullOrEmpty(Err))
                    {
                        // Err passes through fun.NoSql before it is shown in the alert.
                        WindowsReturn.WindowsReturnAlert(false, fun.NoSql(Err) + "<br/>" + Language.getKeyValue("请检查输入的信息是否正确或服务器是否可以外链FTP（防火墙等）"), true);
                        Response.End();
                    }
                    else
                    {
                        //更新新的信息.
                        dmm.FtpIP = FtpIP;
                        dmm.FtpUName = FtpUName;
                        dmm.FtpUPass = FtpUPass;
                        dmm.FtpPort = FtpPort;
                        dmm.FtpPassive = FtpPassive;
                        dmm.FtpPath = FtpPath;
                        dmm.DelSourceFile = DelSourceFile;
                        dmm.OssName = OssName;
                        dmm.Type = int.Parse(Type);
                        // IsDoMain is set to "1" on every successful save.
                        dmm.IsDoMain = "1";
                        //更新
                        dm.Modiy(dmm);

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                        // The reload script for grid flex1 and this id follows the success alert.
                        Response.Write(GridReload.flexReload("flex1", id, true));
                    }
                    Response.End();
                }
                else
                {
                    //读取当前站点信息
                    DoMain dm = new DoMain();
                    Web.Model.Admin.WebIIS.DoMain dmm = dm.view(id);
                    if (dmm != null)
                    {
                        WebName = dmm.WebName;
                        DoMainName = dmm.DoMainName;
                        // WebPath is loaded only for display; the save branch neither reads nor
                        // changes it.
                        WebPath = dmm.Path;
                        FtpIP = dmm.FtpIP;
                        FtpUName = dmm.FtpUName;
                        FtpUPass = dmm.FtpUPass;
                        FtpPort = dmm.FtpPort;
                        if (!fun.pnumeric(FtpPort))
                            FtpPort = "21";

                        FtpPassive = dmm.FtpPassive;
                        FtpPath = dmm.FtpPath;
                        OssName = dmm.OssName;
                        // Type is kept as an int in the record and becomes a string for the form.
                        Type = dmm.Type.ToString();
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
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
