/*
 * Prepares the field list for one content model, covering its type, name, paging, an optional
 * reorder and whether full-text search is open. A posted OrderID is passed to SetOrder during
 * Page_Load, before the page renders. A modelID that fails fun.pnumeric ends the request with a
 * parameter error.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Base.DataBase;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.Content.Model_Field
{
    public partial class Lists : Permissions


    {
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected string page = "";
        protected string action = "";
        protected string modelID = "";
        protected string modelName = "";
        protected string OrderID = "";
        protected string Sql = "";

        protected bool IsOpen = false;

        protected bool SortIsView = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");

            if (fun.pnumeric(modelID))
            {
                // Lowercased, so "View" and "view" both enable the sort permission check.
                action = Fetch.getpost("action").ToLower();
                Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                if (action.Equals("view"))
                {
                    SortIsView = Users.CheckPermission(
                        Management.GetDirectory() + "Content/Model_Sort/Lists.aspx", AdminFileType._btype_view);
                }

                modelName = Web.UI.Admin.Content.Model.GetModelName(modelID);

                OrderID = fun.NoCon(Fetch.post("OrderID"));
                // Reordering happens on any request that posts a non-empty OrderID, whatever the
                // action.
                if (!string.IsNullOrEmpty(OrderID))
                {
                    Web.UI.Admin.Content.Model_Field.SetOrder(OrderID, modelID);
                }
                page = Fetch.post("page");
                // Falls back to page "1" when the posted value fails fun.pnumeric.
                if (fun.pnumeric(page) == false)
                {
                    page = "1";
                }
                FullText FullTextSearch = new FullText();
                IsOpen = FullTextSearch.IsOpen();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
