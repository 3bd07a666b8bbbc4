/*
 * Prepares the advanced search markup for one content model. ModelID and Type are read through
 * Fetch.getpost, and the markup from Arti.SearchStrAll is kept in SearchStrAll for the page to
 * render. If ModelID fails Fun.fun.pnumeric, or the model yields no search markup, an alert is
 * shown and the response ends.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.BLL;
using Web.UI.Admin.Content;
using System.Web.UI.WebControls;
using Web.Model.BasicEnum;
using Web.Model.Admin.Content;
using Web.Model;
using Fun = Base.Fun;
using Language = Web.Language;
namespace VelbeVio.Admin.ArtiList
{
    public partial class Lists_Search : Permissions
    {
        protected string SearchStrAll = "";
        protected string ModelID = "";
        protected string Type = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            ModelID = Fetch.getpost("ModelID");
            Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            if (Fun.fun.pnumeric(ModelID))
            {
                SearchStrAll = Web.UI.Admin.Arti.SearchStrAll(ModelID, Type);
                // An empty result means the model has no advanced search items, so the page stops
                // rather than render an empty form.
                if (SearchStrAll.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：没有高级搜索项。"));
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
        }
    }
}
