/*
 * Returns an HTML fragment for one form field, built by Model_Field.ReadOptionsHtml from posted
 * form, field and model values, then ends the response so only that fragment is sent. Nothing is
 * built unless the request passes fun.IsSelfRefer, is a post and Users.CheckLogin succeeds;
 * otherwise the body is empty.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.AdminFun
{
	public class ReadFieldMessage : System.Web.UI.Page
	{
        protected void Page_Load(object sender, EventArgs e)
        {
           string FieldHtml = "";
            if (fun.IsSelfRefer())
            {
                if (fun.ispost() && Users.CheckLogin())
                {
                    // These six values are URL-decoded before use, while FieldI and otherurl below
                    // are taken as posted.
                    string FormName = HttpUtility.UrlDecode(Fetch.getpost("FormName"));
                    string FieldName = HttpUtility.UrlDecode(Fetch.getpost("FieldName"));
                    string FieldValue = HttpUtility.UrlDecode(Fetch.getpost("FieldValue"));
                    string FormQuerystring = HttpUtility.UrlDecode(Fetch.getpost("FormQuerystring"));
                    string FieldID = HttpUtility.UrlDecode(Fetch.getpost("FieldID"));
                    string ModelID = HttpUtility.UrlDecode(Fetch.getpost("ModelID"));
                    string FieldI = Fetch.getpost("FieldI");
                    string otherurl = Fetch.getpost("otherurl");
                    // The posted view value must be an integer; int.Parse throws on an empty or
                    // non-numeric value before any HTML is written.
                    Web.Model.Admin.Content.Model_Layout.TypeLayout ViewByType = (Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(Fetch.getpost("view"));
                    FieldHtml = Web.UI.Admin.Content.Model_Field.ReadOptionsHtml(FormName, FieldName, FieldValue, FormQuerystring, ModelID, FieldID, FieldI, "0", ViewByType);
                }
            }
			Response.Write(FieldHtml);
			Response.End();
        }
	}
}
