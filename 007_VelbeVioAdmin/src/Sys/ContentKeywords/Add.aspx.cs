/*
 * Adds content keywords in bulk when action is "save": the posted Title holds one keyword per
 * line. Each line is checked with IsExist and, if new, stored with Add. Title is required, and Url
 * is required when Type is "0". After the loop a single alert reports how many were added and
 * which already existed, and grid flex1 is reloaded.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Web.Language;
using Base.Fun;
using VelbeVio.Window;
namespace VelbeVio.Admin.Sys.ContentKeywords
{
    public partial class Add : Permissions
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string title = Fetch.getpost("Title");
                string replacecount = fun.IsZero(Fetch.getpost("ReplaceCount"));
                string type = fun.IsZero(Fetch.getpost("Type"));
                string url = Fetch.getpost("Url");
                string target = Fetch.getpost("Target");
                if (string.IsNullOrEmpty(title))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：关键字必须填写。"));
                }
                else if (type.Equals("0")&&string.IsNullOrEmpty(url))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：链接地址必须填写。"));
                }
                else
                {

                    // Splitting on both CR and LF with empty entries removed means "a\r\nb\r\n"
                    // yields just "a" and "b", whatever line ending the browser sends.
                    string[] strnews = title.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    int succount = 0;
                    string Titlestr = "";
                    // One model is reused for every line; the five posted fields are reassigned at
                    // the top of each pass before it goes by ref to IsExist and Add.
                    Web.Model.Admin.System.ContentKeyword keyword = new Web.Model.Admin.System.ContentKeyword();
                    Web.UI.Admin.System.ContentKeyword contentKeyword = new Web.UI.Admin.System.ContentKeyword();

                    foreach (string strnew in strnews)
                    {
                        keyword.Title = strnew;
                        keyword.ReplaceCount = int.Parse(replacecount);
                        keyword.Type = int.Parse(type);
                        keyword.Url = url;
                        keyword.Target = int.Parse(target);
                        if (contentKeyword.IsExist(ref keyword))
                        {
                            // Existing keywords build up as "a,b," and the trailing comma is
                            // trimmed when the list is shown.
                            Titlestr += strnew + ",";
                        }
                        else
                        {
                            if (contentKeyword.Add(ref keyword))
                            {
                                succount++;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(Titlestr))
                    {
                        // The alert counts as success only if at least one keyword was added; with
                        // 0 added and duplicates found it shows as a failure.
                        WindowsReturn.WindowsReturnAlert(succount > 0, string.Format(Language.getKeyValue("成功添加关键字：{0}个。"), succount.ToString()) + "<br/><font color=\"red\">" + Language.getKeyValue("以下关键字已经存在：") + "</font><br/>" + Titlestr.TrimEnd(new char[] { ',' }) + "<br/>&nbsp;");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                    }
                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                }
                // Ends only save requests; other requests render the empty form.
                Response.End();
            }
        }

        #endregion
    }
}
