/*
 * Empties a category of its content while keeping the category itself. The posted Specialid must
 * be numeric, and the caller needs permission on it. The record must also load through ViewOne.
 * The delete then removes all of the category's data, and the related files are rebuilt with the
 * "clearcon" action. Any script text returned by the delete is sent to the browser.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Special
{
    public partial class Del_Clear : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string specialid = Fetch.post("Specialid");
            if (fun.pnumeric(specialid))
            {
                // This overload takes no ref flags because only the yes/no answer is needed here.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(specialid, "1", false))
                {
                    Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
                    Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                    // ViewOne fills model by reference; false means no such category, which gives
                    // the not-found alert.
                    if (spe.ViewOne(ref model, specialid))
                    {
                        //处理任务
                        Server.ScriptTimeout = 900000;

                        //与分类池
                        string specialIdlist = "";
                        //删除本分类下所有数据
                        Web.UI.Admin.Arti.Del(specialid, "", "1", "", true, out specialIdlist);
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("栏目内容清空成功。"));
                        //生成关联文件
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "clearcon", specialid, "", "", "", "", ""));

                        // specialIdlist is set by Arti.Del through its out parameter and is
                        // emitted as JavaScript only when non-empty.
                        if (specialIdlist.Length > 0)
                        {
                            Response.Write("<script type=\"text/javascript\">" + specialIdlist + "</script>");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            // Reached from every branch, so the page itself never renders.
            Response.End();
        }
    }
}
