/*
 * Renders a list template as a demo page with SQL timing switched on, then adds a timing report
 * and an editable parameter form to it. After checking that the request refers back to this site
 * and that the posted listid is numeric, the page runs the template through Html.CreateHtml,
 * reading parameters either from the posted form or from the list's Parameter.yq file. It then
 * turns the recorded SQL and label timings into HTML, grouped by template, and builds input fields
 * for the GET/POST values the template used. Both fragments go to the client-side ListTimeSqlView
 * call, which is injected before </body> along with the template's stylesheet.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.System;
using Web.UI.Admin.Tem;
using Base.IO;
using Base.Fun;
using Web.Language;
using CmsHtml;
using CmsHtml.Model;
using Web.UI.Html;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_SqlTime : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The whole page only responds to requests that pass IsSelfRefer; any other request
            // gets no output from this handler.
            if (fun.IsSelfRefer())
            {
                string listid = Fetch.getpost("listid");
                if (fun.pnumeric(listid))
                {
                    Web.UI.Admin.Tem.List _List = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List List = _List.View(listid);
                    if (List != null)
                    {
                        string NewWebRealPath = Management.RealDirectory();
                        string ListPath = _List.ReadPath(listid);
                        string ListParentPath = _List.ReadParentPath(listid);
                        string css = "";
                        Html Html = new Html();
                        Html.IsDemo = 1;
                        Html.IsWebCreate = false;
                        // IsDemo, a fixed file name and IsWebCreate = false keep the render in
                        // preview mode, and IsSqlTime makes the renderer record the per-query
                        // timings read below.
                        Html.FileName = "1.dhtml";
                        Html.IsSqlTime = true;
                        Html.TemContentPath = ListParentPath;
                        // WebGetValue=1 is posted by the hidden field in the form built below, so
                        // resubmitting that form re-runs the template with the edited values
                        // instead of the saved Parameter.yq defaults.
                        if (Fetch.getpost("WebGetValue").Equals("1"))
                        {
                            Html.SetQuerystring = Fetch.FormQueryString();
                        }
                        else
                        {
                            Html.SetQuerystring = File.ReadFile(NewWebRealPath + "Template/" + ListPath + "/Parameter.yq");
                        }
                        Html.TemId = listid;
                        string _html = Html.CreateHtml();
                        long WebRunTime = Html.WebRunTime;
                        long DhtmlWebRunTime = Html.DhtmlWebRunTime;
                        System.Text.StringBuilder RunText = new System.Text.StringBuilder();
                        System.Text.StringBuilder Querystr = new System.Text.StringBuilder();
                        // The #sqltime# and #sqlcount# placeholders stay in the text until the
                        // very end, because the totals are only known once every entry has been
                        // walked.
                        RunText.Append("<br/><br/><b>" + Language.getKeyValue("页面总使用时间：") + "：<span class=\"red\">" + WebRunTime + "<span>" + Language.getKeyValue("毫秒") + "</b><br/><b>" + Language.getKeyValue("非静态区块时间") + "：<span class=\"red\">" + DhtmlWebRunTime + "<span>" + Language.getKeyValue("毫秒") + "</b><br/>" + string.Format(Language.getKeyValue("运行时间说明"), "#sqltime#", "#sqlcount#") + "<br/>");
                        Dictionary<string, SqlTime> RunTimeList = Html.SqlRunTimeList();
                        Dictionary<string, string> GetPostList = Html.GetSqlGetPost();
                        long sqltime = 0;
                        int sqlcount = 0;
                        if (RunTimeList.Count > 0)
                        {
                            Web.BLL.Admin.Tem.Tem _Tem = new Web.BLL.Admin.Tem.Tem();
                            string TemIsJs = "";
                            // "-1" marks that no group is open yet, so the first entry opens a
                            // fieldset without closing a previous one.
                            string TempID = "-1";
                            foreach (string key in RunTimeList.Keys)
                            {
                                // Consecutive entries with the same TemID share one fieldset; a
                                // change of TemID closes the open group and starts a new legend.
                                if (!TempID.Equals(RunTimeList[key].TemID))
                                {
                                    if (TempID != "-1")
                                    {
                                        // "<hr/></li>" is 10 characters, so removing 5 characters
                                        // at Length-10 deletes only the "<hr/>" of the group's
                                        // last item and keeps "</li>".
                                        if (RunText.ToString().EndsWith("<hr/></li>"))
                                        {
                                            RunText = RunText.Remove(RunText.Length - 10, 5);
                                        }
                                        RunText.Append("</ol></fieldset>");
                                    }

                                    RunText.Append("<fieldset style=\"margin:15px 0;\">");
                                    RunText.Append("<legend>");
                                    // The legend depends on the entry: a numeric TemID shows the
                                    // template id, its title and the JS mode read from
                                    // IsJs_{id}.yq. Otherwise a label starting with & is shown as
                                    // a block, and anything else as a variable.
                                    if (fun.pnumeric(RunTimeList[key].TemID))
                                    {
                                        TemIsJs = File.ReadFile(NewWebRealPath + "Template/Velbevio_Tem/IsJs_" + RunTimeList[key].TemID + ".yq");
                                        RunText.Append(RunTimeList[key].TemID + "：" + _Tem.ReadTitle(RunTimeList[key].TemID) + "【" + Web.UI.Admin.Tem.Tem.GetIsJs(TemIsJs) + "】");
                                    }
                                    else if (RunTimeList[key].Label.StartsWith("&"))
                                    {
                                        RunText.Append(Language.getKeyValue("区块") + "：");
                                    }
                                    else
                                    {
                                        RunText.Append(Language.getKeyValue("变量") + "：");
                                    }
                                    RunText.Append("</legend><ol>");
                                }

                                // Indentation follows nesting depth; for example, Depth 2 gives
                                // padding-left of 60px.
                                RunText.Append("<li style=\"padding-left:" + 30 * RunTimeList[key].Depth + "px\">");
                                // Labels starting with & are template tags, not queries, so only
                                // the other entries add to the SQL time and count shown in the
                                // summary.
                                if (!RunTimeList[key].Label.StartsWith("&"))
                                {
                                    RunText.Append("SQL：<span class=\"blue\">" + RunTimeList[key].Label + "</span><br/>");
                                    sqltime += RunTimeList[key].Time;
                                    sqlcount++;
                                }
                                else
                                {
                                    RunText.Append(Language.getKeyValue("标签") + "：" + RunTimeList[key].Label + "<br/>");
                                }
                                RunText.Append(Language.getKeyValue("时间") + "：<span class=\"red\">" + RunTimeList[key].Time + "</span>" + Language.getKeyValue("毫秒") + "<hr/></li>");
                                TempID = RunTimeList[key].TemID;
                            }
                            // Closes the last group, which the loop itself never closes because no
                            // later TemID change follows it.
                            if (!RunText.ToString().EndsWith("</fieldset>"))
                            {
                                RunText.Append("</ol></fieldset>");
                            }
                        }
                        if (GetPostList.Count > 0)
                        {
                            Querystr.Append("<fieldset style=\"margin:15px 0;\"><legend>" + Language.getKeyValue("表单项") + "</legend><input type=\"hidden\" value=\"1\" name=\"WebGetValue\"/><table border=\"0\">");
                            foreach (string key in GetPostList.Keys)
                            {
                                // Keys and values are HTML-encoded because they come from the
                                // request or the saved parameters and are written into markup and
                                // attributes.
                                Querystr.Append("<tr><td>" + HttpUtility.HtmlEncode(key) + "：</td><td><input type=\"text\" size=\"50\" value=\"" + HttpUtility.HtmlAttributeEncode(GetPostList[key]) + "\" name=\"" + HttpUtility.HtmlAttributeEncode(key) + "\"/></td></tr>");
                            }
                            Querystr.Append("</table></fieldset>");
                        }
                        // The collected CSS is read before Dispose releases the renderer.
                        css = Html.Css();
                        Html.Dispose();
                        Web.Model.Admin.System.SiteInfo SiteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        string CssUrl = "/Template/";                        
                        // With a second domain enabled, the stylesheet URL is built from the model
                        // domain instead of the site-relative /Template/ path.
                        if (SiteInfo.IsOpenSecondDomain.Equals(1))
                        {
                            CssUrl = SiteInfo.ModelDomainUrl;
                        }
                        // All.css is imported only when the rendered CSS does not already
                        // reference it, the list does not opt out through IsNoClassCss, and the
                        // file exists on disk.
                        if (!css.Contains(CssUrl + ListParentPath + "/Style/All.css") && !List.IsNoClassCss.Equals("1") && File.isexist(NewWebRealPath + "Template/" + ListParentPath + "/Style/All.css"))
                        {
                            css = "@import url(" + CssUrl + ListParentPath + "/Style/All.css);\r\n" + css;
                        }
                        // Both fragments are converted into JavaScript string literals for
                        // ListTimeSqlView, with the placeholders replaced by the final totals at
                        // this point.
                        _html = fun.Replace(_html, "</body>", "<script src=\"../../js/Module.js\" type=\"text/javascript\"></script><script type=\"text/javascript\">" + (RunText.Length > 0 ? "ListTimeSqlView(" + listid + ",\"" + JScript.htmltojavascriptNoD(Querystr.ToString()) + "\",\"" + JScript.htmltojavascriptNoD(RunText.ToString().Replace("#sqltime#", sqltime.ToString()).Replace("#sqlcount#", sqlcount.ToString())) + "\");" : "") + "</script>\r\n</body>");
                        if (!string.IsNullOrEmpty(css.Trim()))
                        {
                            _html = fun.Replace(_html, "</body>", "<style type=\"text/css\" >" + css + "</style>\r\n</body>");
                        }
                        Response.Write(_html);
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
                // Ends the response on every branch inside the self-refer check, so no other page
                // output follows the rendered HTML or the alert.
                Response.End();
            }
        }
    }
}
