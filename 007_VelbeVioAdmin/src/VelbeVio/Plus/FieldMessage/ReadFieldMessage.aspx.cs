/*
 * Returns the option HTML for a single model field, built by Model_Field.ReadOptionsHtml from the
 * form, field, model and query values in the request. The request must pass fun.IsSelfRefer;
 * otherwise an empty body is written. The response always ends right after the write, so none of
 * the page markup follows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI.Admin;
using Web.Model.Admin;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Web.BLL;

namespace VelbeVio.Plus.FieldMessage
{
    public class ReadFieldMessage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string txt = "";
            if (fun.IsSelfRefer())
            {
                // Most values are URL-decoded after Fetch.getpost, while otherurl, FieldI and view
                // are passed on as read.
                string FormName = HttpUtility.UrlDecode(Fetch.getpost("FormName"));
                string FieldName = HttpUtility.UrlDecode(Fetch.getpost("FieldName"));
                string FieldValue = HttpUtility.UrlDecode(Fetch.getpost("FieldValue"));
                string FormQuerystring = HttpUtility.UrlDecode(Fetch.getpost("FormQuerystring"));
                string FieldID = HttpUtility.UrlDecode(Fetch.getpost("FieldID"));
                string ModelID = HttpUtility.UrlDecode(Fetch.getpost("ModelID"));
                string otherurl = Fetch.getpost("otherurl");
                string FieldI = Fetch.getpost("FieldI");
                // view is parsed as an integer and cast to Model_Layout.TypeLayout, so a missing
                // or non-integer value makes int.Parse throw.
                Web.Model.Admin.Content.Model_Layout.TypeLayout view = (Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(Fetch.getpost("view"));
                txt = Web.UI.Admin.Content.Model_Field.ReadOptionsHtml(FormName, FieldName, FieldValue, FormQuerystring, ModelID, FieldID, FieldI, otherurl, view);
            }
            Response.Write(txt);
            Response.End();
        }
    }
}
