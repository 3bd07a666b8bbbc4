/*
 * Prepares the template list page for one class, passed in as id. It settles the page number. With
 * action "view", it also sets permission flags for the spread-CSS and front-template pages, an
 * optional page recalculated from listid, and the table name. For every action it then loads the
 * class to fill its name, a JavaScript class list, the mdbid and the IsUser and IsClassCss flags
 * the markup reads. A bad or unknown class id ends with an error alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.IO;
using Base.Log;
using VelbeVio.Window;
using Web.BLL;
using Web.Language;
using Web.Model;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     文件管理
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        /// <summary>
        ///     分页
        /// </summary>
        protected string page = "";

        /// <summary>
        ///     操作类型
        /// </summary>
        protected string action = "";

        /// <summary>
        ///     所属分类ID
        /// </summary>
        protected string classid = "";

        /// <summary>
        ///     分类列表
        /// </summary>
        protected string ClassList = "";

        /// <summary>
        ///     所属分类名称
        /// </summary>
        protected string classname = "";

        /// <summary>
        ///     是否为会员专用模板
        /// </summary>
        protected string mdbid = "0";


        /// <summary>
        ///     所属数据
        /// </summary>
        protected string listid = "";

        /// <summary>
        ///     视图CSS文件是否存在 false 不存在 true 存在
        /// </summary>
        protected bool IsClassCss = true;

        /// <summary>
        ///     推广Css权限限制
        /// </summary>
        protected bool SpreadIsView = false;

        /// <summary>
        ///     前台模板权限限制
        /// </summary>
        protected bool TemIsView = false;


        /// <summary>
        ///     数据表名称
        /// </summary>
        protected string TableName = "";

        /// <summary>
        ///     会员权限
        /// </summary>
        protected bool IsUser = false;

        #region 页面事件

        /// <summary>
        ///     页面加载事件
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            classid = Fetch.getpost("id");
            if (fun.pnumeric(classid))
            {
                // A missing or non-numeric posted page falls back to "1".
                page = Fetch.post("page");
                if (!fun.pnumeric(page))
                {
                    page = "1";
                }
                action = Fetch.getpost("action");

                if (action.Equals("view"))
                {
                    // Both flags come from whether the current user may open those two list pages,
                    // checked as files under the admin directory.
                    SpreadIsView = Users.CheckPermission(
                        Management.GetDirectory() + "Tem/Spread/Lists.aspx",
                        AdminFileType.File);
                    TemIsView = Users.CheckPermission(Management.GetDirectory() + "Tem/Tem/Lists.aspx", AdminFileType.File);

                    //所属数据ID
                    listid = Fetch.getpost("listid");
                    if (fun.pnumeric(listid))
                    {
                        // When a listid passing fun.pnumeric is given, page is replaced with what
                        // GetPage returns for that listid. The call uses the site page size and
                        // the filter " ClassID=" plus classid, for example " ClassID=5".
                        page = Web.UI.Admin.Tem.List.GetPage(SiteInfo.GetPageSize(), " ClassID=" + classid, listid);
                    }

                    TableName = TablePrefix.GetTableName("Tem_Tem_List");
                }

                // Runs for every action, so both the view request and the plain request need the
                // class to exist.
                Web.UI.Admin.Tem.Class dclass = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class modelclass = dclass.View(classid);
                if (modelclass != null)
                {
                    classname = modelclass.Title;
                    ClassList = dclass.ViewJavaScript();
                    mdbid = modelclass.MdbId;
                    // Only the exact string "-1" sets IsUser; any other MdbId leaves it false.
                    if (mdbid.Equals("-1"))
                    {
                        IsUser = true;
                    }
                    // Checks <physical root>Template/<class path>/Style/All.css; for example,
                    // class path Blue gives Template/Blue/Style/All.css.
                    if (!File.isexist(Management.RealDirectory("Template/" + modelclass.Path + "/Style/All.css")))
                    {
                        //不存在css文件
                        IsClassCss = false;
                    }
                }
                else
                {
                    //参数传递错误
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            else
            {
                //参数传递错误
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }

        #endregion
    }
}
