/*
 * Installs a plugin when action equals "two", passing the PlusFile value to
 * Plus.Management.Install. On success it shows an alert, reloads the flex1 grid and refreshes the
 * left navigation for the menu ID from MenuClass.GetPlusID. On failure it shows the Error text
 * that Install fills in, or a generic message when that text is empty. Any other action value lets
 * the page render normally.
 */
using System;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Add : Permissions
    {
        protected string action = "";
        protected string IsType = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            //判断操作
            if (action.Equals("two"))
            {
                string MobileName = Fetch.getpost("PlusFile");
                // An empty PlusFile skips Install entirely and reports a parameter error.
                if (MobileName.Length>0)
                {
                    string Error = "";
                    Web.UI.Admin.Plus.Management pa = new Web.UI.Admin.Plus.Management();
                    // Install reports failure both through its return value and through the Error
                    // text passed by ref; when that text is present it is shown instead of the
                    // generic message.
                    if (pa.Install(MobileName, ref Error))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("插件安装成功。"));
                        Response.Write(GridReload.flexReload("flex1", true));
                        Response.Write("<script type=\"text/javascript\">AjaxFun(\"Left.aspx\", \"id=" + MenuClass.GetPlusID() + "\", \"\", \".l_nav\");</script>");
                    }
                    else if(!string.IsNullOrEmpty(Error))
                    {
                        WindowsReturn.WindowsReturnAlert(Error);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：插件安装失败。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
                // The response ends only inside the install branch, so the alert scripts are not
                // followed by the page markup.
                Response.End();
            }
        }//end fun

    }//end class
}
