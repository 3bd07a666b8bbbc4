/*
 * Edits a third-party login entry read with View(id) and accepted only when its ID equals the
 * request id. On action "save", it passes title, openid and openkey through fun.NoCon, writes them
 * with Update, and on success sends an alert and a reload script for grid flex1. Without save, the
 * loaded tlModel is left for the markup. Errors alert and end the response.
 */
using System;
using WebLogin.DAL;
using WebLogin.Model;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace WebUser.Admin.User.Three
{
    public partial class Modi : Web.UI.Permissions
    {
        protected String action = "";
        protected String id = "";
        protected WebLogin.Model.ThreeLogin tlModel = new WebLogin.Model.ThreeLogin();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {

                WebLogin.DAL.ThreeLogin tlBLL = new WebLogin.DAL.ThreeLogin();
                tlModel = tlBLL.View(id);
                // A record whose ID differs from the request id is treated as not found.
                if (tlModel.ID.Equals(id))
                {
                    if (action.Equals("save"))
                    {
                        tlModel.Title = fun.NoCon(Fetch.getpost("title"));
                        String openID = fun.NoCon(Fetch.getpost("openid"));
                        String openKey = fun.NoCon(Fetch.getpost("openkey"));
                        Boolean ReAuthorization = false;//是否重置授权
                        // ReAuthorization is set when either credential differs from its stored
                        // value. The comparison has to happen here, before the fields are
                        // overwritten below.
                        if (tlModel.OpenID.Equals(openID) == false
                             || tlModel.OpenKey.Equals(openKey) == false)
                        {
                            ReAuthorization = true;
                        }
                        tlModel.OpenID = openID;
                       tlModel.OpenKey = openKey;
                        // An entry missing either credential is forced closed with IsOpen "0".
                        // When both are present, IsOpen keeps its stored value.
                        if(tlModel.OpenID.Length==0||tlModel.OpenKey.Length==0)
                        {
                            tlModel.IsOpen = "0";
                        }
                       tlModel.ID = id;
                        if (tlBLL.Update(tlModel) > 0)
                        {
                            if (ReAuthorization)
                            {
                                // This second Update, called with id and three empty strings, runs
                                // only after the main update succeeds and only when a credential
                                // changed.
                                tlBLL.Update(id, "", "", "");
                            }
                            WindowsReturn.WindowsReturnAlert(true, "成功：修改成功。");
                            Response.Write(GridReload.flexReload("flex1", id, true));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                        }
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关信息内容。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
