/*
 * Prepares a model's advanced search form by storing the output of Arti.SearchStrAll in
 * SearchStrAll for the page to render. An empty result, or a non-numeric model ID, ends the
 * response with an alert instead.
 */
using System;
using System.Web;
using VelbeVio.Window;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using Web.Language;
using Web.Model.BasicEnum;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.Arti
{
    public class Lists_Search : Permissions
    {
        protected string SearchStrAll = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string ModelID = fun.IsZero(Fetch.getpost("ModelID"));
            string type = fun.IsZero(Fetch.getpost("Type"));

            if (fun.pnumeric(ModelID))
            {
                // Type has already passed through fun.IsZero, so a missing value reaches
                // SearchStrAll in that normalized form.
                SearchStrAll = Web.UI.Admin.Arti.SearchStrAll(ModelID, type);
                if (SearchStrAll.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("错误：没有高级搜索项。"));
                    Response.End();
                    // Returning after Response.End keeps anything after it in this method from
                    // running.
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
