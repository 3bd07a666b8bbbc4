/*
 * Writes a script that opens the add-article window for the posted category or special, using the
 * "add" entry of WinSizeMess's layout sizes for the current user's roles.
 */
using System;
using System.Collections.Generic;
using Base;
using Base.Fun;
using System.Web;
using System.Web.UI.HtmlControls;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.Arti
{
    public class Add_One:Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type=Fetch.post("Type");
            string ClassID=Fetch.post("ClassID");
            string AddType=Fetch.post("AddType");
            Dictionary<string, Model_Layout_Size> scale = Web.UI.Admin.Arti.WinSizeMess(Type, ClassID, "0", base.UserRoles);
            // The scale["add"] lookup throws KeyNotFoundException if WinSizeMess returns no "add"
            // key.
            Response.Write("<script type=\"text/javascript\">CategoryAddArti(" + JsValue(ClassID) + ", " + JsValue(Type) + ", '', '', '&AddType=" + HttpUtility.JavaScriptStringEncode(AddType) + "', " + scale["add"].WinWidth + ", " + scale["add"].WinHeight + ", " + scale["add"].WinMove + ")</script>");
            Response.End();
        }

        /// <summary>
        /// Integers that parse under the invariant culture are emitted bare, e.g. "12" becomes 12;
        /// anything else, including empty, is quoted and escaped, e.g. abc becomes 'abc'.
        /// </summary>
        private static string JsValue(string s)
        {
            long n;
            if (long.TryParse(s, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out n))
                return n.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return "'" + HttpUtility.JavaScriptStringEncode(s) + "'";
        }
    }
}
