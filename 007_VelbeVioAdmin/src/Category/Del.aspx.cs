/*
 * Deletes a category and its content. The posted Classid must be numeric, and the category's
 * permission flags are loaded by CatagroyPermissions.AddContent. The delete goes ahead only when
 * that call succeeds and sets IsDel. Category.Del returns script text: a non-empty result means
 * success and is written to the response after the success alert. An empty result gives a failure
 * alert. Every branch ends with Response.End.
 */
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.Language;
using System;

namespace VelbeVio.Admin.Category
{
    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string argClassId = Fetch.post("Classid");
            if (fun.pnumeric(argClassId))
            {
                // AddContent fills the inherited permission flags by ref for this category, so
                // IsDel below is the category-level right.
                if (CatagroyPermissions.AddContent(argClassId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    if (IsDel)
                    {
                        // The script timeout is raised because the delete covers the category and
                        // its content.
                        Server.ScriptTimeout = 900000;
                        Web.UI.Admin.Category category = new Web.UI.Admin.Category();
                        // The permission flags are passed so that the returned tree script
                        // reflects the user's rights.
                        string str = category.Del(argClassId, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder);
                        if (str.Length > 0)
                        {
                            Response.Write(Model.RunFileName("Category", "0", "del", argClassId, "", "", "", "", ""));
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除栏目及栏目内容成功。"));
                            Response.Write(str);
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                        }
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
