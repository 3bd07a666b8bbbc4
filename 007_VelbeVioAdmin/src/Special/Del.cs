/*
 * Deletes a category and its content, after checking the caller's permission on that category. The
 * SpecialId is read from the posted form only. A non-empty result from the delete counts as
 * success. On success, the related generated files are rebuilt and the result is written out.
 * Every branch ends the response.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.Special
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string SpecialId = Fetch.post("SpecialId");
            if (fun.pnumeric(SpecialId))
            {
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(SpecialId, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    //处理任务
                    Server.ScriptTimeout = 900000;

                    Web.UI.Admin.Special spe = new Web.UI.Admin.Special();

                    string result = spe.Del(SpecialId);
                    //此处返回栏目信息
                    if (result.Length > 0)
                    {
                        //生成关联文件
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "del", SpecialId, "", "", "", "", ""));

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除栏目及栏目内容成功。"));
                        Response.Write(result);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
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
            Response.End();
        }
    }
}
