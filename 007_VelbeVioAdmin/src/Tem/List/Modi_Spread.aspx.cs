/*
 * Returns an HTML fragment for extending a style module: it shows the module's title and
 * highlighted CSS plus fields for a new style name and content. When action is "save", it only
 * echoes the posted CssContent back in a script alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;
using csscreate;
using Web.UI;
using Web.Model.Admin.Manager;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_Spread : Web.UI.Permissions
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save")) {
                // JavaScriptStringEncode keeps quotes and line breaks in the posted text from
                // ending the alert's string literal.
                Response.Write("<script language=\"\">alert('" + HttpUtility.JavaScriptStringEncode(Fetch.post("CssContent")) + "')</script>");              
            } else {
                string yid = Fetch.getpost("yid");
                // A yid that is not numeric writes nothing; only the response end below runs.
                if (fun.pnumeric(yid))
                {
                    Web.UI.Admin.Tem.StyleModule StyleModuleBll = new Web.UI.Admin.Tem.StyleModule();
                    Web.Model.Admin.Tem.StyleModule StyleModuleModel = StyleModuleBll.View(yid);
                    if (StyleModuleModel != null)
                    {
                        csscreate.csscreate CssCreateBll = new csscreate.csscreate();
                        // The hidden CssParent field carries yid, and CssName and CssContent are
                        // the fields that a later post with action "save" sends back.
                        Response.Write("<div><div style=\"padding:10px 0px;\">" + StyleModuleModel.Title + "</div><div class=\"CssStyle\" style=\"height:100px;overflow:auto;\">" + CssCreateBll.brightstring(StyleModuleModel.Css) + "</div><div><div style=\"padding:10px 0px;\">" + Language.getKeyValue("扩展样式名") + "：<input type=\"hidden\" name=\"CssParent\" value=\"" + yid + "\" /> <input type=\"text\" name=\"CssName\" size=\"50\" maxlength=\"100\" />&nbsp;" + Language.getKeyValue("（都为必填项）") + "</div><div><textarea width=\"98%\" height=\"100px\" style=\"width:98%;height:100px;\" name=\"CssContent\"></textarea></div></div></div>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    }
                }
            }
            // Ends the response in every branch so that only the fragment or script is returned.
            Response.End();
        }
        #endregion
    }
}
