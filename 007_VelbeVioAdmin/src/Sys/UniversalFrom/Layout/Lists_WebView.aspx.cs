/*
 * Builds a preview of a saved form layout. The request must pass a same-site referrer check and a
 * login check. The layout is loaded by ID, and stylesheet and script tags are added that point
 * either at the configured JS domain or at local /Js paths. The generated form HTML is wrapped in
 * a FormViewHtml div. With action "web" the content is written as a complete HTML page and the
 * response ends. Otherwise content is left filled for the rest of the request.
 */
using System;
using System.Text;
using System.Web;
using Base.Fun;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Sys.UniversalFrom.Layout {
    public partial class Lists_WebView : System.Web.UI.Page {

        protected string ID = "", action = "";
        protected StringBuilder content = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e) {
            // When fun.IsSelfRefer returns false, the response ends empty before login or data
            // access happen.
            if (!fun.IsSelfRefer()) {
                Response.End();
                return;
            }
            // There is no else branch here. A failed login leaves ID, action and content empty and
            // writes nothing.
            if (Users.CheckLogin()) {
                ID = Fetch.getpost("ID");
                action = Fetch.getpost("action");
                if (fun.pnumeric(ID)) {
                    Web.Model.Admin.Content.Model_Layout modelField = Model_Layout.ReadID(ID);
                    // The loaded layout's ID must pass fun.pnumeric. Otherwise nothing is appended
                    // and no page is written, even for action "web".
                    if (fun.pnumeric(modelField.ID)) {
                        Web.Model.Admin.System.SiteInfo siteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // IsOpenSecondDomain equal to 1 prefixes all three URLs with JsDomainUrl.
                        // Any other value uses root-relative /Js/... paths.
                        if (siteInfo.IsOpenSecondDomain.Equals(1)) {
                            content.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"" + siteInfo.JsDomainUrl + "/Form/FormStyleSheet.css\" />\r\n");
                            content.Append("<script src=\"" + siteInfo.JsDomainUrl + "/FrontJS.js\" type=\"text/javascript\"></script>\r\n");
                            content.Append("<script src=\"" + siteInfo.JsDomainUrl + "/Form/FormJScript.js\" type=\"text/javascript\"></script>\r\n");
                        }else {
                            content.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"/Js/Form/FormStyleSheet.css\" />\r\n");
                            content.Append("<script src=\"/Js/FrontJS.js\" type=\"text/javascript\"></script>\r\n");
                            content.Append("<script src=\"/Js/Form/FormJScript.js\" type=\"text/javascript\"></script>\r\n");
                        }
                        content.Append("<div id=\"FormViewHtml\" style=\"padding-top:20px;\">");
                        // The layout's ModelID and Type choose which form HTML is generated. The
                        // other arguments are fixed for the preview.
                        content.Append(Web.UI.Admin.Arti.GetAddStrModel(modelField.ModelID,modelField.Type,"0",true,"0"));
                        content.Append("</div>");
                        if (action.Equals("web")) {
                            Response.Write("<html>");
                            Response.Write("<head>");
                            Response.Write("<style>");
                            Response.Write("body,input,select{font:12px Arial,\"simsu\",sans-serif;}\r\n"
                                + "body,ul,li{margin:0;padding:0}\r\nul{list-style-type:none}\r\nimg{border:0}\r\na{text-decoration:none}");
                            Response.Write("</style>");
                            Response.Write("</head>");
                            Response.Write("<body>");
                            Response.Write(content.ToString());
                            Response.Write("</body>");
                            Response.Write("</html>");
                            Response.End();
                        }
                    }
                }else {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
        }
    }
}
