/*
 * Writes a scrolling HTML block describing a style's relationships. It lists an extended-style
 * section when SpID names a spread record and a base style-module section when a numeric id was
 * posted. Response.End closes the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Language;
using Base.Fun;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_Log 的摘要说明
    /// </summary>
    public partial class Lists_Log : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string html = "";
            string id = Fetch.getpost("id");
            // Sid keeps the posted id, because id may be replaced by the spread's StyleModuleId
            // below.
            string Sid = id;

            string spid = Fetch.getpost("SpID");

            if (fun.pnumeric(spid))
            {
                ListSpread LSpread = new ListSpread();
                Web.Model.Admin.Tem.ListSpread mLSpread = LSpread.View(spid);
                if (mLSpread != null)
                {
                    html +="<b>[" + Base.Fun.fun.pnumericArray("扩展样式") + "]</b>"+ Relationship.ListSpreadView(spid,mLSpread.ListId);
                    // id becomes the extension's base style module, so the base section describes
                    // the module the extension points at.
                    id = mLSpread.StyleModuleId;
                }
            }

            // The test is on Sid, the posted id. The base section therefore needs a numeric id in
            // the request even when SpID supplied another one.
            if (fun.pnumeric(Sid))
            {
                string styleh =Relationship.StyleModuleView(id);

                // The two line breaks are added whenever styleh is non-empty, before the
                // base-module heading.
                html = html + (string.IsNullOrEmpty(styleh) ? "" : "<br/><br/>") + "<b>[" + Language.getKeyValue("基础样式模块") + "]</b>" + styleh;
            }



            // The output is a fixed 330px scrolling block, with a not-recorded message when both
            // sections are empty.
            Response.Write("<div style='height:330px;overflow-y:auto;overflow-x:hidden;text-align:left;padding:10px;'>");
            if (!string.IsNullOrEmpty(html))
            {
                Response.Write(html);
            }
            else
            {
                Response.Write(Language.getKeyValue("未记录"));
            }
            Response.Write("</div>");

            Response.End();
        }
    }
}
