/*
 * Prepares the advanced search page for a custom form model, with the model id taken from modelID
 * or the current URL. SearchStrAll is filled from Arti.SearchStrAll for the markup. An empty
 * result, or no resolvable model id, writes an error alert and ends the response, so the page
 * never renders without search items.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Content;
using Web.UI;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Lists_Search : Permissions
    {
        protected string SearchStrAll = "";
        protected string ModelID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            ModelID = Fetch.getpost("modelID");
            if (!ModelID.pnumeric())
            {
                ModelID = Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (ModelID.pnumeric())
            {
                SearchStrAll = Web.UI.Admin.Arti.SearchStrAll(ModelID, "");
                if (SearchStrAll.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：没有高级搜索项。"));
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
