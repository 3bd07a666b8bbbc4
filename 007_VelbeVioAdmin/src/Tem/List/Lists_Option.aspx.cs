/*
 * Returns HTML option elements for a template drop-down. Unlike the other pages, it derives from
 * Page and makes its own checks. Output is written only for a self-referred POST from a logged-in
 * user whose id passes fun.pnumeric; otherwise the response is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.Log;
using Web.BLL.Admin.Manager;
using Web.Language;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 读取前台模板
    /// </summary>
    public partial class Lists_Option : System.Web.UI.Page
    {

        #region 页面事件

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {


            if (fun.IsSelfRefer())
            {
                if (fun.ispost())
                {
                    if (Web.UI.Admin.Manager.Users.CheckLogin())
                    {


                        // The request's id is held in action and passed on, with ListType and
                        // temId, to ViewOption.
                        string action = Fetch.getpost("id");
                        string temId = Fetch.getpost("temId");
                        string ListType = fun.IsZero(Fetch.getpost("ListType"));
                        if (fun.pnumeric(action))
                        {
                            Web.UI.Admin.Tem.List moduledata = new Web.UI.Admin.Tem.List();
                            // An option with an empty value and the localized prompt comes first,
                            // ahead of whatever ViewOption returns.
                            Response.Write("<option value=\"\">" + Language.getKeyValue("请选择") + "</option>" +
                                           moduledata.ViewOption(ListType, action, temId));
                        }
                    }
                }
            }
            // Reached on every path, so no page markup is ever sent.
            Response.End();
        }

        #endregion
    }
}
