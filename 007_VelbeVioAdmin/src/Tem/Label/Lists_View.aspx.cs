/*
 * Writes the output of Label.ReadView for six flags, each true only when its posted value is
 * exactly "1". As a plain Page, it checks on its own that the request passes IsSelfRefer, is a
 * post, passes Key.ContinuePage and comes from a logged-in user. If any check fails, the response
 * is empty.
 */
using System;
using Base.Fun;
using Web.UI;
using Base.IO;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Label
{
    /// <summary>
    /// Lists_View
    /// </summary>
    public class Lists_View : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && fun.ispost() && Base.PassKey.Key.ContinuePage() && Users.CheckLogin())
            {
                string ListObj = Fetch.getpost("ListObj");
                string NavigateObj = Fetch.getpost("NavigateObj");
                string SeoObj = Fetch.getpost("SeoObj");
                string IfObj = Fetch.getpost("IfObj");
                string ForObj = Fetch.getpost("ForObj");
                string ORObj = Fetch.getpost("ORObj");
                Response.Write(Web.UI.Admin.Tem.Label.ReadView(ListObj.Equals("1"), NavigateObj.Equals("1"), SeoObj.Equals("1"), IfObj.Equals("1"), ForObj.Equals("1"), ORObj.Equals("1")));
            }
            Response.End();
        }
    }
}
