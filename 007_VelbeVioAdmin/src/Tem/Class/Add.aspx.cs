/*
 * Handles the save post that creates a template class, whose Path names a directory under
 * Template. Checks run in order — title, path, group id, reserved words, duplicates — and the
 * first failure sends its alert. On success, the class is added and the flex1 grid reloads at the
 * new id. Every save response ends the request; any other action falls through to render the form
 * with action and mdbid available to the markup.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// ModiAdd
    /// </summary>
    public class Add : Permissions
    {
        protected string action = "";
        protected string mdbid;

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            // Read on every request so the form can show it; on save it must be a non-zero number.
            mdbid = Fetch.getpost("mdbid");
            if (action.Equals("save"))
            {
                // Title and Path are read with Fetch.post and passed through NoSql, while action
                // and mdbid use getpost.
                string Title = fun.NoSql(Fetch.post("Title"));
                string Path = fun.NoSql(Fetch.post("Path"));
                if (Title.Length > 0)
                {
                    if (Path.Length > 0)
                    {
                        if (fun.NumericNoZero(mdbid))
                        {
                            // The test lowercases Path and looks for substrings, so any path
                            // containing "velbevio", "system" or "labeljs" anywhere, such as
                            // "MySystemSkin", is rejected.
                            if (Path.ToLower().IndexOf("velbevio") != -1 || Path.ToLower().IndexOf("system") != -1 || Path.ToLower().IndexOf("labeljs") != -1)
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：使用了系统保留字。"));
                            }
                            else
                            {
                                var bll = new Web.UI.Admin.Tem.Class();
                                // The empty first argument and "1" are passed positionally; the id
                                // is not known until Add fills it in.
                                Web.Model.Admin.Tem.Class model = new Web.Model.Admin.Tem.Class("",Title,Path,"1",mdbid);
                                //判断是否已经存在
                                if (bll.AddTrue(model))
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("存在相同项，请检查目录或名称。"));
                                }
                                else
                                {
                                    // Add takes the model by ref, so model.Id holds the new
                                    // record's id for the flexReload call below.
                                    if (bll.Add(ref model))
                                    {
                                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                                        Response.Write(GridReload.flexReload("flex1", model.Id,true));
                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                                    }
                                }
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模板组所属没有选择。"));
                        }
                    }
                    else
                    {
                        // The second argument names the form field the alert refers to, Path here
                        // and Title below.
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：目录必须填写。"), "Path");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("标题必须填写。"), "Title");
                }
                // Reached by every save outcome, so no page markup follows the alert scripts.
                Response.End();
                return;
            }
        }
    }
}
