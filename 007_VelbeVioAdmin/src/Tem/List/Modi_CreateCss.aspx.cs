/*
 * Generates the front-end CSS file for one or more templates, given as a comma-separated id list.
 * Each id is rendered in demo mode with YQcssCreate set. Its CSS is collected and written as
 * <id>.Css under the Style directory of the parent template folder. Failures are logged and
 * gathered per id so the rest still run, and the closing alert lists the ids that failed. If the
 * whole list fails the check, nothing is done.
 */
using System;
using Base.Fun;
using Base.IO;
using CmsHtml;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     生成模板Css样式
    /// </summary>
    public partial class Modi_CreateCss : Web.UI.Permissions
    {

        /// <summary>
        ///     页面加载事件
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string tempid = Fetch.getpost("id");
     
            // Commas are stripped only for this check: "4,9" is tested as "49" and then split.
            if (fun.pnumeric(tempid.Replace(",", "")))
            {

                //执行时间
                Server.ScriptTimeout = 90000;
                string[] Array = tempid.Split(',');
                string tstid = "";
                for (int i = 0; i < Array.Length; i++)
                {
                    // Empty or non-numeric entries, such as the empty one in "4,,9", are skipped
                    // without being reported.
                    if (fun.pnumeric(Array[i]))
                    {
                        Html reads = new Html();
                        try
                        {
                            reads.TemId = Array[i];
                            reads.IsDemo = 1;
                            reads.YQcssCreate = "1";
                            string Slist = reads.CreateHtml();
                            string css = reads.Css();
                            //生成的页面总是链接此样式表，没有样式时也写出文件
                            if (css.Length == 0)
                            {
                                css = " ";
                            }
                            //解析模板路径

                            Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();

                            //获取解析
                            string tempath = list.ReadParentPath(Array[i]);
                            // An empty parent path skips the write without counting the id as
                            // failed.
                            if (tempath.Length > 0)
                            {
                                //创建CSS文件
                                string cssContent = File.SystemCode(Slist);
                                // createfile gets the CSS text, the path /Template/<parent
                                // path>/Style/<id>.Css and the File.SystemCode result of the
                                // rendered page. For example, id 9 under Blue writes
                                // /Template/Blue/Style/9.Css.
                                Web.UI.File.createfile(css,
                                                              "/Template/" + tempath + "/Style/" + Array[i] + ".Css",
                                                              cssContent, 0);
                            }
                        }
                        catch (Exception eor)
                        {
                            // Each failed id is appended with a trailing comma; for example,
                            // failures 4 and 9 give "4,9,".
                            tstid += Array[i] + ",";
                            Base.Error.Error.WriteError(eor);
                        }
                        finally
                        {
                            // Runs on both success and failure, so every Html instance is
                            // disposed.
                            reads.Dispose();
                        }
                    }
                }
                if (tstid.Length > 0)
                {
                    // The trailing comma is cut off, so "4,9," is shown as 4,9.
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("部分生成成功，错误模板ID：") + tstid.Substring(0, tstid.Length - 1) + "。");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板前台样式生成成功。"));
                }
                Response.End();
            }
        }
    }
}
