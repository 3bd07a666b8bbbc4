/*
 * Renames a template class or moves it to another template group. A numeric id that resolves to an
 * existing class is required; otherwise the request ends with an error alert. Without the save
 * action, the stored Title and MdbId are copied into fields for the edit form. With it, the posted
 * title and mdbid are checked for emptiness and for duplicates, Modiy is called, and the flex1
 * grid reloads at this id. Every save outcome ends the request.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// ModiAdd
    /// </summary>
    public class Modi : Permissions
    {
        protected string action = "";
        protected string Title = "";
        protected string id="";
        protected string mdbid = "";
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            // Taken from the request first; on a non-save request it is replaced by the stored
            // group id.
            mdbid = Fetch.getpost("mdbid");
            if (fun.pnumeric(id))
            {
                var bll=new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class Class = bll.View(id);
                if (Class != null)
                {
                    if (action.Equals("save"))
                    {
                        // The length check runs on the value after NoSql.
                        Title = fun.NoSql(Fetch.post("Title"));
                        if (Title.Length > 0)
                        {
                            if (fun.NumericNoZero(mdbid))
                            {

                                // Path and the fourth argument are passed empty, so only the id,
                                // title and group come from this request.
                                Class = new Web.Model.Admin.Tem.Class(id, Title, "", "", mdbid);
                                //判断是否已经存在
                                if (bll.AddTrue(Class))
                                {
                                    // AddTrue receives the id along with the title and group; a
                                    // true result stops the save before Modiy.
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("标题名称存在相同项。"));
                                    Response.End();
                                    return;
                                }

                                //修改
                                if (bll.Modiy(Class))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                    Response.Write(GridReload.flexReload("flex1", id, true));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("模板失败！"));
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模板组所属没有选择。"));
                            }
                            Response.End();
                            return;
                        }
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：标题必须填写。"), "Title");
                        Response.End();
                        return;
                    }
                    // Reached only for non-save requests; the request keeps running, so the form
                    // renders with these values.
                    Title = Class.Title;
                    mdbid = Class.MdbId;
                    return;
                }
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                Response.End();
                return;
            }
            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }
    }
}
