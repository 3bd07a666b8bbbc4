/*
 * For self-referred, logged-in requests that supply a url value, writes out what
 * GetMainContentHelper.GetMainContent returns for it, then always ends the response.
 */
using System;
using Base.Fun;
using Base.Web;
using Web.UI.Admin.Manager;

public partial class Admin_AdminFun_GetWebContent : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (fun.IsSelfRefer() && Users.CheckLogin())
        {
            string url = Fetch.getpost("url");
            if (!string.IsNullOrEmpty(url))
            {
                Response.Write(GetMainContentHelper.GetMainContent(url));
            }
        }
        Response.End();
    }
}
