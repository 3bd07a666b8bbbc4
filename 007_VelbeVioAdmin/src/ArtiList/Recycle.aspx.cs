/*
 * Sets up the recycle listing of a content model: page size, upload URLs, model tab markup, search
 * markup and the initial sort. Model.ViewA returns the tab markup into TabA and may change modelID
 * through its ref parameter, so the sort and search steps use the id it leaves behind. With action
 * "view", the sort comes from the saved view for this user and model. Otherwise it is taken from
 * the request, and an empty sort name falls back to ID descending.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.BLL;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Fun = Base.Fun;
using Language = Web.Language;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Recycle : Permissions
    {
        protected string action = "";
        protected string page = "";
        protected string SearchStr = "";
        protected string sortname = "";
        protected string sortorder = "";
        protected string TabA = "";
        protected string Type = "0";
        protected string modelID = "0";
        protected string PageSize = "15";

        protected string UploadUrl = "";
        protected string UploadWebUrl = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            Web.Model.Admin.System.SiteInfo SiteMess = new Web.UI.Admin.System.SiteInfo().GetInfo();
            PageSize = SiteMess.PageSize;
            // Upload paths are only set when the second-domain switch equals 1; otherwise both
            // stay empty.
            if (SiteMess.IsOpenSecondDomain.Equals(1))
            {
                UploadUrl = SiteMess.UpFilePath;
                UploadWebUrl = SiteMess.PicDomainUrl;
            }
            Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            Web.UI.Admin.Content.Model mb = new Web.UI.Admin.Content.Model();
            TabA = mb.ViewA(Type, ref modelID, true);
            // The page number is read with Fetch.post only and defaults to "1" when it fails the
            // check.
            page = Fetch.post("page");
            if (!Fun.fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            if (action.Equals("view"))
            {
                if (!Fun.fun.pnumeric(modelID))
                {
                    WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：获取模型ID错误。"));
                    // Response.End aborts the request, so the view lookup below is not reached
                    // with a bad model id.
                    Response.End();
                }
                Web.UI.Admin.Content.Model_View mview_d = new Web.UI.Admin.Content.Model_View();
                Web.Model.Admin.Content.Model_View mview = new Web.Model.Admin.Content.Model_View();
                mview.Type = Type;
                mview.ListType = "1";
                mview.UserID = UserID;
                mview.ClassID = modelID;
                // The saved view is looked up by Type, ListType "1", IsType "3", the user, and the
                // model id placed in ClassID.
                mview.IsType = "3";
                mview = mview_d.View(mview);
                if (Fun.fun.pnumeric(mview.Field))
                {
                    Web.Model.Admin.Content.Model_Field field = Web.UI.Admin.Content.Model_Field.GetInfo(modelID, mview.Field);
                    sortname = field.FieldName;
                }
                // The saved view's Width value carries the sort direction: "0" means ascending,
                // and any other value means descending.
                if (mview.Width.Equals("0"))
                {
                    sortorder = "asc";
                }
                else
                {
                    sortorder = "desc";
                }
            }
            else
            {
                sortname = Fetch.getpost("sortname");
                sortorder = Fetch.getpost("sortorder");
            }
            SearchStr = Web.UI.Admin.Arti.SearchStr(modelID, Type);
            // When neither the view nor the request supplied a sort field, the list sorts by ID
            // descending. This replaces any sortorder that was sent without a sortname.
            if (sortname.Length == 0)
            {
                sortname = "ID";
                sortorder = "desc";
            }
        }
    }
}
