/*
 * Writes select options for the extended styles of the numeric id. A prompt option with an empty
 * value comes first, then whatever ListSpread.ViewOption returns with an empty second argument. A
 * non-numeric id produces an empty body.
 */
using System;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.UI.Admin;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using Web.Language;
using Base.Fun;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    public partial class Lists_Option : Permissions
    {
        /// <summary>
        /// 加载扩展样式
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
          
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {

                    Web.UI.Admin.Tem.ListSpread l = new Web.UI.Admin.Tem.ListSpread();
                    Response.Write("<option value=\"\">"+Language.getKeyValue("请选择扩展样式")+"</option>" + l.ViewOption(id, ""));
                
            }
            Response.End();
        }
    }
}
