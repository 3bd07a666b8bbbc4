/*
 * Deletes a content keyword by ID when it exists. Keywords with IsSys 0 are deleted at once. For
 * IsSys 1 the first request only writes a confirm dialog; confirming posts back here with
 * action=del and then reloads grid flex1, and that second request takes the delete branch.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    public partial class Del : Permissions
    {             
        #region [ PageLoad ] 
        
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(id))
            {
                ContentKeyword contentKeyword = new ContentKeyword();
                Web.Model.Admin.System.ContentKeyword ckey = contentKeyword.View(id);
                if (ckey != null)
                {
                    // Action "del" bypasses the IsSys test, which is how the confirmed request
                    // gets through.
                    if (ckey.IsSys == 0||action.Equals("del"))
                    {
                        if (contentKeyword.Del(id))
                        {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                        }
                    }
                    else if(ckey.IsSys==1)
                    {  
                        // IsSys values other than 0 and 1 without action "del" match neither
                        // branch and produce no output.
                        Response.Write("<script type=\"text/javascript\">Dialog.confirm(\"" + Language.getKeyValue("系统自动提取添加是否手动删除？") + "\", function(){AjaxFun('System/ContentKeywords/Del.aspx','action=del&id=" + id + "','',function(){"+ VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false)+"});}, null, 300, 50, '" + Language.getKeyValue("确定") + "', '" + Language.getKeyValue("取消") + "');</script>");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                }
            }
            // Runs for every request, so an ID that fun.pnumeric rejects gets an empty response.
            Response.End();
        }
        
        #endregion
    }
}
