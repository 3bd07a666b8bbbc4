/*
 * Saves or shows the settings for automatic IIS site creation: domain, administrator name,
 * password, the IsCreate switch and a port value. On save with IsCreate "1", all of these must be
 * filled in, the credentials must pass beginIMP, and on IIS versions below 7 the current host is
 * registered through getiisinfo.SetWebSiteDhtml. The settings are then stored with Setup.Add.
 * Without action=save the protected fields are filled from the stored settings.
 */
using System;
using System.Web.UI;
using Base.Fun;
using Base.IIS;
using Base.Error;
using Web.UI;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.WebIIS
{
    public class Add_Setup : Permissions
    {
        protected string action = "";
        protected string username = "";
        protected string domain = "";
        protected string userpass = "";
        /// <summary>
        /// Defaults kept until a save or the stored settings replace them.
        /// </summary>
        protected string IsCreate = "0";
        protected string PostValue = "80";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                username = fun.NoCon(Fetch.post("UserName"));
                domain = fun.NoCon(Fetch.post("domain"));
                userpass = fun.NoCon(Fetch.post("UserPassWord"));
                IsCreate = fun.IsZero(Fetch.post("IsCreate"));
                PostValue = fun.IsZero(Fetch.post("PostValue"));
                // Checks stop at the first failure in the order domain, user name, password, then
                // a non-numeric port, and the alert names that field.
                if (IsCreate.Equals("1"))
                {
                    if (string.IsNullOrEmpty(domain))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                            Web.Language.Language.getKeyValue("错误：域没有填写。"), "domain");
                        Response.End();
                        return;
                    }
                    if (string.IsNullOrEmpty(username))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                            Web.Language.Language.getKeyValue("错误：管理员名称没有填写。"), "UserName");
                        Response.End();
                        return;
                    }
                    if (string.IsNullOrEmpty(userpass))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                            Web.Language.Language.getKeyValue("错误：管理员密码没有填写。"), "UserPassWord");
                        Response.End();
                        return;
                    }
                    if (!fun.pnumeric(PostValue))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                            Web.Language.Language.getKeyValue("错误：端口没有填写。"), "PostValue");
                        Response.End();
                        return;
                    }
                }
                if (IsCreate.Equals("1"))
                {
                    var impc = new imp(username, userpass, domain);
                    // A failed login still calls endIMP before the alert.
                    if (!impc.beginIMP())
                    {
                        impc.endIMP();
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                            Web.Language.Language.getKeyValue("错误：管理员登录失败，请检查。"));
                        Response.End();
                        return;
                    }
                    string  Iishost = fun.Replace(fun.Replace(Server.UrlDecode(Fetch.CurrentUrl_Http), "http://", ""), "https://", "");
                    int d = Iishost.IndexOf("/");
                    if (d != -1)
                        Iishost = Iishost.Substring(0, d);
                    
                    try
                    {
                        if (getiisinfo.GetIISVersion() < 7)
                            getiisinfo.SetWebSiteDhtml(Iishost, "localhost");
                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged and does not stop the save.
                        Base.Error.Error.WriteError(ex);
                    }
                    impc.endIMP();
                }

                // The settings are saved even when IsCreate is not "1"; in that case no field was
                // checked.
                var setupBll = new Setup();
                var setup = new Web.Model.Admin.WebIIS.Setup {DoMain = domain, UserName = username, UserPassWord = userpass, IsCreate = IsCreate, PostValue = PostValue};
                if (setupBll.Add(setup))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                        Web.Language.Language.getKeyValue("成功：配置权限成功。"));
                    Response.End();
                }
                else
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                        Web.Language.Language.getKeyValue("错误：配置权限失败。"));
                Response.End();
                return;
            }

            var BLL = new Setup();
            var model = BLL.view();
            domain = model.DoMain;
            username = model.UserName;
            userpass = model.UserPassWord;
            IsCreate = model.IsCreate;
            PostValue = model.PostValue;
        }
    }
}
