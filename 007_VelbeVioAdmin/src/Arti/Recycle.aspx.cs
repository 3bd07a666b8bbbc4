/*
 * Prepares settings for the recycle list of one category or special. After classID passes
 * pnumeric, it loads the page size and upload URLs from the site configuration and checks
 * content-add permission. On the "view" action it validates the model, then loads column sizes,
 * the user's operation flags, the saved sort order and the search strings. Other actions take
 * sortname and sortorder from the request, and the sort falls back to ID descending when no field
 * name results.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.Model.Admin.Manager;
using Web.Model.BasicEnum;
using VelbeVio.Window;
namespace VelbeVio.Admin.Arti
{
    public partial class Recycle : Web.UI.Permissions
    {
        protected string action = "";
        protected string page = "";
        protected string SearchStr = "", sortname = "", sortorder = "", SearchStrAll = "", classID = "", NoTreeList = "";
        protected string Type = "0";
        /// <summary>
        /// PageSize "15" holds only until the site configuration is read, and the upload URLs stay
        /// empty unless second domains are enabled.
        /// </summary>
        protected string ArtiID = "", PageSize = "15", UploadWebUrl = "", UploadUrl = "";
        protected string ModelID = "";
        protected string tableName = "";
        protected Dictionary<string, Model_Layout_Size> wz = new Dictionary<string, Model_Layout_Size>();
        protected void Page_Load(object sender, EventArgs e)
        {
            classID = Fetch.getpost("classID");
            ArtiID = Fetch.getpost("ArtiID");
            NoTreeList = Fetch.getpost("NoTreeList");
            Type = fun.IsZero(Fetch.getpost("Type"));

            if (fun.pnumeric(classID))
            {
                SiteInfo config = new Web.UI.Admin.System.SiteInfo().GetInfo();
                PageSize = config.PageSize;
                // Upload URLs are taken only when IsOpenSecondDomain equals 1.
                if (config.IsOpenSecondDomain.Equals(1))
                {
                    UploadUrl = config.UpFilePath;
                    UploadWebUrl = config.PicDomainUrl;
                }
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true))
                {
                    page = Fetch.post("page");
                    // A missing or non-numeric page falls back to "1".
                    if (!fun.pnumeric(page))
                    {
                        page = "1";
                    }

                    action = Fetch.getpost("action");
                    if (action.Equals("view"))
                    {

                        ModelID = Web.UI.Admin.Arti.GetModelID(Type, classID, "");
                        if (!fun.pnumeric(ModelID))
                        {
                            WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：获取模型ID错误。"));
                            // Response.End aborts the request, so the rest of the view setup does
                            // not run after either model error.
                            Response.End();
                        }
                        else  if (string.IsNullOrEmpty(Web.UI.Admin.Content.Model.GetModelName(ModelID)))
                        {
                            if(Type.Equals("0"))
                            {
                             WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：模型已经被删除，请更换栏目的模型。"));
                            }
                            else
                            {
                              WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：模型已经被删除，请重新建立栏目。"));
                            }
                             Response.End();
                        }
                        wz = Web.UI.Admin.Arti.WinSizeMess(Type, classID, "", UserRoles);




                        // This overload fills the inherited IsOperate, IsAdd, IsModi, IsDel and
                        // IsAudit flags by ref.
                        Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit);
                        Model_View view = new Model_View();
                        view.Type = Type;
                        view.ListType = "0";
                        view.UserID = UserID;
                        view.ClassID = classID;
                        // IsType "3" with ListType "0" selects the sort record that
                        // Operate_Visible stores on "orderby", with Field as the field id and
                        // Width as the order.
                        view.IsType = "3";
                        Web.UI.Admin.Content.Model_View bll = new Web.UI.Admin.Content.Model_View();
                        view = bll.View(view);
                        // The stored field id is turned into the model's field name; if no numeric
                        // id is stored, sortname stays empty.
                        if (fun.pnumeric(view.Field))
                        {
                            Model_Field field = Web.UI.Admin.Content.Model_Field.GetInfo(ModelID, view.Field);
                            sortname = field.FieldName;
                        }
                        sortorder = view.Width;
                        SearchStr = Web.UI.Admin.Arti.SearchStrArti(classID, Type);
                        SearchStrAll = Web.UI.Admin.Arti.SearchStrArtiAll(classID, Type);
                    }
                    else
                    {
                        sortname = Fetch.getpost("sortname");
                        sortorder = Fetch.getpost("sortorder");
                    }
                    // When sortname is empty both values are replaced, so a stored order of "asc"
                    // without a field still ends as ID desc.
                    if (sortname.Length == 0)
                    {
                        sortname = "ID";
                        sortorder = "desc";
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：您没有此栏目权限。"));
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
