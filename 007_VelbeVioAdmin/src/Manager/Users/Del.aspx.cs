/*
 * Deletes the administrators named by the id request value and answers only with an alert script.
 * The id must pass fun.pnumericArray, and the Users helper's IsAdmin check must succeed before Del
 * runs. Response.End stops the page's own markup from following the alert.
 */
using System;
using Web.UI;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Manager.Users
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            //判断管理员是否存在
            string GroupNumber = Fetch.getpost("id");
            if (fun.pnumericArray(GroupNumber))
            {
                Web.UI.Admin.Manager.Users au = new Web.UI.Admin.Manager.Users();
                //判断是否为超级管理员
                if (au.IsAdmin(GroupNumber))
                {
                    //删除用户
                    if (au.Del(GroupNumber))
                    {
                        // Only the success alert passes true as the first argument; every failure
                        // alert uses the message-only overload.
                        WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("删除成功！"));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：删除之后就没有超级管理员了。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }//end fun

    }//end class
}
