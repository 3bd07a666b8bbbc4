/*
 * Writes, as plain text, the formatted file URL of a category (Type "0") or a special (any other
 * Type). When its bound domain record exists and has a name, that domain with an http or https
 * scheme is merged in by Arti.UrlDoMain.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.System;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.Arti
{
    public class Lists_GetUrl : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string ClassID = Fetch.getpost("ClassID");
            string Type = Fetch.getpost("Type");
            string str = "";
            // This default is replaced by the DoMain lookup in both branches; the result is used
            // only when it is numeric.
            string DoMainID = "0";
            if (Type.Equals("0"))
            {
                str = Web.UI.Admin.Category.GetClassFormatFileName(ClassID);
                DoMainID = Web.UI.Admin.Category.DoMain(ClassID);
            }
            else
            {
                str = Web.UI.Admin.Special.GetSpecialFormatFileName(ClassID);
                DoMainID = Web.UI.Admin.Special.DoMain(ClassID);
            }

            if (str.Length > 0)
            {
                string DoMain = "";
                if (fun.pnumeric(DoMainID))
                {
                    Web.UI.Admin.WebIIS.DoMain doMain = new Web.UI.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain view = doMain.view(DoMainID);
                    if (view != null)
                    {
                        DoMain = view.DoMainName;
                        if (DoMain.Length > 0)
                        {
                            DoMain = ((view.IsHttps.Equals(1)) ? "https://" : "http://") + DoMain;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(DoMain))
                {
                    str = Web.UI.Admin.Arti.UrlDoMain(str, DoMain);
                }             
            }
            // An empty result is still written, so the caller receives an empty body instead of an
            // error.
            Response.Write(str);
            Response.End();
        }
    }
}
