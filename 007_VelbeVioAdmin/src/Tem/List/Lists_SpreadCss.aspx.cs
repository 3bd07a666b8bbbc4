/*
 * Returns a single rule block from a template's SpAll.Css. The template's folder comes from
 * ReadPath(id). When cssname is given, the file is read and cut down with a regular expression to
 * the text for that name, which is written as the body. An id that fails fun.pnumeric, or an empty
 * folder, ends with an error alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     读取css文件推广CSS
    /// </summary>
    public partial class Lists_SpreadCss : Web.UI.Permissions
    {

        /// <summary>
        ///     文件ID
        /// </summary>
        protected string id;

        /// <summary>
        ///     文件名称
        /// </summary>
        protected string cssname = "";

        /// <summary>
        ///     文件内容
        /// </summary>
        protected string csscontent = "";

        /// <summary>
        ///     页面加载
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            cssname = Fetch.getpost("cssname");

            id = Fetch.getpost("id");

            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List spAllCss = new Web.UI.Admin.Tem.List();
                string cssPath = spAllCss.ReadPath(id);
                if (cssPath.Length > 0)
                {
                    // With an empty cssname nothing is written, and the page goes on to render
                    // with csscontent empty.
                    if (cssname.Length > 0)
                    {
                        csscontent = File.ReadFile(Management.RealDirectory("Template/" + cssPath + "/Style/SpAll.Css"));
                        // For cssname btn the pattern is .btn[^}]+}: any one character, then btn,
                        // then every character up to and including the first closing brace. The
                        // result is whatever RegExpListValue returns for it.
                        csscontent = Regxp.RegExpListValue(csscontent,
                                                           "." + cssname + "[^}]+}");
                        Response.Write(csscontent);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            else
            {
                //参数传递错误
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
