/*
 * Prepares the category tree list page. It reads the user's rights on the content pages and the
 * category type, and asks Category.View for the tree HTML. View may change ClassID by ref, so the
 * requested id is kept in AddClassID first. It also sets whether static generation is on and the
 * base URL for previews.
 */
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using System;
using Web.Model;
using Web.Model.Admin.System;
using Web.UI.Admin.Manager;
using Web.Model.Admin;

namespace VelbeVio.Admin.Category
{
    public class Lists : Permissions
    {
        /// <summary>
        /// True only when the site's IsCreateHtml setting equals 1.
        /// </summary>
        protected bool IsCreate = true;
        protected string Html = "";
        protected string ClassID = "";
        protected string NoTreeList = "";
        protected string AddClassID = "";
        protected string WebPathUrl = "";
        protected bool ArtiIsView;   //栏目内容查看权限
        protected bool ArtiIsAdd;
        protected bool ArtiIsDel;
        /// <summary>
        /// Parsed with Int32.Parse from the request value after fun.IsZero.
        /// </summary>
        protected int cateType;
        protected Category_Type ctModel = new Category_Type();

        protected void Page_Load(object sender, EventArgs e)
        {
            ArtiIsView = Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", AdminFileType.View);
            ArtiIsAdd = Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Add.aspx", AdminFileType.Add);
            ArtiIsDel = Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Del.aspx", AdminFileType.Del);


            SiteInfo model = new Web.UI.Admin.System.SiteInfo().GetInfo(); 
            NoTreeList = fun.IsZero(Fetch.getpost("NoTreeList"));
            ClassID = fun.IsZero(Fetch.getpost("ClassID"));
            cateType = Int32.Parse(fun.IsZero(Fetch.getpost("cateType")));
            ctModel = Web.UI.Admin.CategoryType.getCateType(cateType + "", 0);
            if (!(model.IsCreateHtml.Equals(1)))
            {
                IsCreate = false;
            }
            Web.UI.Admin.Category category = new Web.UI.Admin.Category();
            // Copied before View, because View takes ClassID by ref and may change it.
            AddClassID = ClassID;
            Html = category.View(this.cateType, this.NoTreeList, ref ClassID);
            // When the management directory is "/", the preview URL is prefixed with the site's
            // WebUrl; otherwise it is a root-relative path.
            if (Base.Fun.Management.GetDirectory().Equals("/"))
            {
                WebPathUrl = model.WebUrl + "TemResolve/ViewContent.aspx?action=cate"; 
            }
            else
            {
                WebPathUrl = "/TemResolve/ViewContent.aspx?action=cate";
            }
        }
    }
}
