/*
 * Deletes a site binding by id, then removes that binding from categories and specials using the
 * domain name and path read before the deletion.
 */
using System;
using System.Web.UI;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Admin.WebIIS
{
    /// <summary>
    /// 网站的绑定删除
    /// </summary>
    public class Del : Permissions
    {
        /// <summary>
        /// 处理页面
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumericArray(id))
            {
                var BLL = new DoMain();
                var model = BLL.view(id);
                // An id with no record writes no message before the response ends.
                if (model != null)
                {
                    // The record is read before Del because DelDomain and DelDoMain still need its
                    // name and path once the row is gone.
                    if (BLL.Del(id))
                    {
                        Server.ScriptTimeout = 900000; //设置最大超时时间
                        Web.UI.Admin.Category.DelDomain(id, model.DoMainName, model.Path);
                        Web.UI.Admin.Special.DelDoMain(id, model.DoMainName, model.Path);
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,
                            Web.Language.Language.getKeyValue("删除成功，如有栏目绑定了此域名，请重新生成栏目及栏目内容。"));
                    }
                    else
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(
                            Web.Language.Language.getKeyValue("删除出错，请手动删除IIS网站。"));
                }
            }
            else
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }
    }
}
