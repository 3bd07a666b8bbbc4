/*
 * Shows one record of a custom form model in the View layout, and Arti.GetAddStrModel writes the
 * markup. The model id comes from modelID or the current URL, and the record id from id. If either
 * id fails the numeric check, a parameter error alert is written, and every path ends the
 * response.
 */
using System;
using Web.UI.Admin.Tem;
using Web.UI;
using Web.Model.Admin.Tem;
using Web.UI.Admin;
using Base.Fun;

using Web.Language;
using Web.BLL.Admin.Content;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Lists_View : Permissions
    {
        /// <summary>
        /// this.ID below reads this field, which holds the record id taken from the request.
        /// </summary>
        protected string ID = "";
        protected string modelID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            if (!modelID.pnumeric())
            {
                modelID = Web.UI.Admin.Content.Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (modelID.pnumeric())
            {
                ID = Fetch.getpost("id");
                if (ID.pnumeric())
                {
                    Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.View, this.ID, IsOperate, "0"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
                Response.End();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
