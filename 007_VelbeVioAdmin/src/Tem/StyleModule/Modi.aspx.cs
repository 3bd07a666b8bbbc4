/*
 * Loads a saved style module and answers the request with a script block that fills an admin edit
 * form with the module's fields. The module id comes from the "id" parameter, or from a
 * list-spread record found by "spid", which takes precedence when it resolves. The encoded
 * "action" value prefixes every element id, so the script targets whichever form instance asked.
 * When the module has a Path, extra help, demo, image and script buttons are bound or hidden
 * depending on whether matching template folders exist.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Web.Language;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.UI;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Modi 的摘要说明
    /// </summary>
    public partial class Modi : Permissions
    {
        /// <summary>
        /// When neither id nor spid yields an id that fun.pnumeric accepts, nothing is written and
        /// the page renders normally instead of ending the response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

       
            string id = Fetch.getpost("id");
            string spid = Fetch.getpost("spid");
            // action is JavaScript-string-encoded because it is concatenated into jQuery selectors
            // inside script strings.
            string action = HttpUtility.JavaScriptStringEncode(Fetch.getpost("action"));

            Web.Model.Admin.Tem.ListSpread mLSpread=new Web.Model.Admin.Tem.ListSpread();
            // A spread found by spid overrides any id passed directly, e.g. id=5&spid=9 edits the
            // module linked to spread 9; if spread 9 is missing, id 5 is used.
            if (fun.pnumeric(spid))
            {
                ListSpread LLSpread = new ListSpread();
                mLSpread = LLSpread.View(spid);
                if (mLSpread != null)
                {
                    id = mLSpread.StyleModuleId;
                }
            }


            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();

                Web.Model.Admin.Tem.StyleModule Model = UList.View(id);

                if (Model != null)
                {
                    string title = Model.Title;
                    

                    string itemhtml = Model.Item;
                    string alterstyle = Model.AlterItem;
                    string footerstyle = Model.FooterItem;
                    string headerstyle = Model.HeaderItem;
                    string seperstyle = Model.SeparItem;
                    string nostyle = Model.NoItem;
                    string js = Model.Css;
                    
                    string mdbid = Model.Mdbid;

                    string istem = Model.IsTem;

                    System.Text.StringBuilder Str = new System.Text.StringBuilder();
                    Str.Append("<script type=\"text/javascript\">");
                    Str.Append("$('#" + action + "Title').val('" + HttpUtility.JavaScriptStringEncode(title) + "');");
                    Str.Append("$('#" + action + "T11_0').attr('value','" + HttpUtility.JavaScriptStringEncode(mdbid) + "');");
                    // Only the exact string "1" checks the T11_1 box; any other value leaves it as
                    // the form set it.
                    if (istem.Equals("1"))
                    {
                        Str.Append("$('#" + action + "T11_1').attr(\"checked\",true);");
                    }
                    // The six template fields go to T11_2 through T11_7 in the order item,
                    // alternate, empty, separator, header, footer, which differs from the order
                    // they were read above.
                    Str.Append("InsertAtCaret($('#" + action + "T11_2').get(0),'" + JScript.htmltojavascript(Base.Fun.fun.FNoCon(itemhtml)) + "',true);");
                    Str.Append("InsertAtCaret($('#" + action + "T11_3').get(0),'" + JScript.htmltojavascript(Base.Fun.fun.FNoCon(alterstyle)) + "',true);");
                    Str.Append("InsertAtCaret($('#" + action + "T11_4').get(0),'" + JScript.htmltojavascript(Base.Fun.fun.FNoCon(nostyle)) + "',true);");
                    Str.Append("InsertAtCaret($('#" + action + "T11_5').get(0),'" + JScript.htmltojavascript(Base.Fun.fun.FNoCon(seperstyle)) + "',true);");
                    Str.Append("InsertAtCaret($('#" + action + "T11_6').get(0),'" + JScript.htmltojavascript(Base.Fun.fun.FNoCon(headerstyle)) + "',true);");
                    Str.Append("InsertAtCaret($('#" + action + "T11_7').get(0),'" + JScript.htmltojavascript(Base.Fun.fun.FNoCon(footerstyle)) + "',true);");
                    // Css is written with htmltojavascript but without fun.FNoCon, unlike the six
                    // template fields.
                    Str.Append("$('#" + action + "T14').val('" + JScript.htmltojavascript(js) + "');");

                    // The extra tool buttons are only touched for modules with a Path; otherwise
                    // the script leaves them in their initial state.
                    if (!string.IsNullOrEmpty(Model.Path))
                    {
                        Str.Append("$('#" + action + "VierLabelItem').show();");
                        Str.Append("$('#" + action + "VierLabelItemHelp').bind('click',function(){StyleModuleWHelpView('" + Model.Path + "','" + Model.IsSysid + "')});");
                        Str.Append("$('#" + action + "VierLabelItemView').bind('click',function(){StyleModuleWHelpDemo('http://styles.example/Library/" + Model.Path + "/Demo/');});");

                        // For Path "abc", the button opens DirImgWin on the URL-encoded
                        // "/Template/Images/StyleModule/abc/" only when that directory exists on
                        // disk; otherwise it is hidden.
                        if (Base.IO.Dir.IsDir(Base.Fun.Management.RealDirectory("/Template/Images/StyleModule/" + Model.Path + "/")))
                        {
                            Str.Append("$('#" + action + "VierLabelItemImages').bind('click',function(){DirImgWin(null,'0','&UploadPath=" + Server.UrlEncode("/Template/Images/StyleModule/" + Model.Path + "/") + "');;});");
                        }
                        else
                        {
                            Str.Append("$('#" + action + "VierLabelItemImages').hide();");
                        }

                        // Same check as the image button, against the module's folder under
                        // /Template/Js/StyleModule.
                        if (Base.IO.Dir.IsDir(Base.Fun.Management.RealDirectory("/Template/Js/StyleModule/" + Model.Path + "/")))
                        {
                            Str.Append("$('#" + action + "VierLabelItemJs').bind('click',function(){DirImgWin(null,'0','&UploadPath=" + Server.UrlEncode("/Template/Js/StyleModule/" + Model.Path + "/") + "');;});");
                        }
                        else
                        {
                            Str.Append("$('#" + action + "VierLabelItemJs').hide();");
                        }
                    }

                    Str.Append("</script>");

                    Response.Write(Str.ToString());
                }
                else
                {
                    // A numeric id with no matching module yields a localized alert instead of the
                    // form script.
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                }

                // Ending here makes the script or the alert the whole response for both outcomes.
                Response.End();
            }


        }
    }
}
