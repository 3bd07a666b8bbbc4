/*
 * Clears a category's content but keeps the category. It checks that the posted Classid is numeric
 * and that the user holds the category right, then loads the category. Arti.Del removes the
 * content and returns script text, which is wrapped in a script tag after the success alert. If
 * the category is not found, a not-found alert is written instead.
 */
namespace VelbeVio.Admin.Category
{
    using Base.Fun;
    using Web.UI;
    using Web.UI.Admin;
    using Web.UI.Admin.Content;
    using Web.UI.Admin.Manager;
    using Web.Language;
    using VelbeVio.Window;
    using System;

    public class Del_Clear : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string argClassId = Fetch.post("Classid");
            if (fun.pnumeric(argClassId))
            {
                // This overload checks the category's rights against the right that this page's
                // address needs (delete); the base class has checked the page's delete right.
                if (CatagroyPermissions.AddContent(argClassId, "0", false))
                {
                    Category category = new Category();
                    Web.Model.Admin.Category categoryModel = new Web.Model.Admin.Category();
                    // ViewOne fails when no category has this id; content is only deleted when it
                    // succeeds.
                    if (category.ViewOne(ref categoryModel, argClassId))
                    {
                        Server.ScriptTimeout = 900000;
                        string str = "";
                        // Arti.Del gets only the class id and "0", with empty strings for the
                        // other text arguments. Any script it returns comes back through str.
                        Web.UI.Admin.Arti.Del(argClassId, "", "0", "", true, out str);

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("栏目内容清空成功。"));
                        Response.Write(Model.RunFileName("Category", "0", "clearcon", argClassId, "", "", "", "", ""));
                        // The script tag is written only when Arti.Del returned text.
                        if (str.Length > 0)
                        {
                            Response.Write("<script type=\"text/javascript\">" + str + "</script>");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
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
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
