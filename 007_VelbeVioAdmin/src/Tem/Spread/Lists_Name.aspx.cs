/*
 * Writes the display label of one extended style record, in the form "[module title]css name", for
 * the numeric spid. Nothing is written when spid is not numeric, the record is missing or its
 * style module is missing, so callers get an empty body.
 */
using System;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.UI.Admin;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using Base.Fun;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    public partial class Lists_Name : Permissions
    {
        /// <summary>
        /// 读取扩展样式名称
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        { 
      
      
            string spid = Fetch.getpost("spid");
            if (fun.pnumeric(spid))
            {

                Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                Web.Model.Admin.Tem.ListSpread lmm = ls.View(spid);
                if (lmm != null)
                {
                    Web.UI.Admin.Tem.StyleModule sm = new Web.UI.Admin.Tem.StyleModule();
                    Web.Model.Admin.Tem.StyleModule smm = sm.View(lmm.StyleModuleId);
                    if (smm != null)
                    {
                        // This is the same label format as the Type reply in Add.aspx.
                        Response.Write("[" + smm.Title + "]" + lmm.CssName);
                    }
                }
            }
            Response.End();

        }
    }
}
