/*
 * Serves the article list for one category or special, both as the full admin page and as the
 * grid's data requests. Page_Load checks that classID is numeric and that the user may add content
 * to it, then loads the site settings. With action=view it validates the content model and loads
 * layout, list fields, workflow, saved sort, search strings, menu and permission data. It also
 * builds two JavaScript fragments, MoreString and onrowchecked, for the page markup to embed.
 * Every permitted request then calls ShowPageLists, and any action other than view writes that
 * result straight out and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Model;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Content;
using System.Text;
using Web.UI.Admin.Manager;
using Base.Fun;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 功能：显示文章列表
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        /// <summary>
        /// Only "view" gives the full page build; any other value, empty included, makes the
        /// request return just the list content, with the sort read from the request.
        /// </summary>
        protected string action = "";
        protected string page = "";
        protected string SearchStr = "";
        protected string sortname = "";
        protected string sortorder = "";
        protected string SearchStrAll = "";
        //栏目ID
        protected string classID = "";
        //栏目类型：0-栏目，1-专题
        protected string Type = "0";
        //树形菜单
        protected string CategoryMenu = "";
        //栏目说明
        protected string CategorySameGrade = "";
        //文章列表树格式
        protected string NoTreeList = "";
        //操作权限
        protected string IsPrivileges = "";
        //工作流
        protected string WorkFlowID = "0";
        //关联文章ID
        protected string ArtiID = "";
        protected string FieldID = "";
        protected string recycle = "";
        /// <summary>
        /// Copied from the site settings whenever classID is numeric; stays 0 otherwise.
        /// </summary>
        protected int IsCreateHtml = 0;
        /// <summary>
        /// Default rows per page; replaced by the site's PageSize once classID passes the numeric
        /// check.
        /// </summary>
        protected string PageSize = "15";
        protected string UploadWebUrl = "";
        protected string UploadUrl = "";
        //属性
        protected Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size> wz = new Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size>();
        //模型
        protected string ModelID = "";
        //模板路径
        protected string WebPathUrl = "";
        //操作权限
        protected StringBuilder MoreString = new StringBuilder();
        //修改列表标题
        protected StringBuilder onrowchecked = new StringBuilder();
        /// <summary>
        /// Filled only in view mode, when FieldID is not numeric and IsModi is set.
        /// </summary>
        protected string FieldModelStr = "";
        //排序
        protected bool OrderID = false;
        //内容
        protected string ArtiContent = "";
        //栏目别名
        protected string TableName = "";
        //文章类型判断条件
        protected Web.Model.Admin.Category_Type ctModel = new Web.Model.Admin.Category_Type();
        //是否返回树形菜单
        protected bool IsNoReturnTree = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.NoTreeList = fun.IsZero(Fetch.getpost("NoTreeList"));
            this.classID = Fetch.getpost("classID");
            this.FieldID = Fetch.getpost("FieldID");
            this.ArtiID = Fetch.getpost("ArtiID");
            this.recycle = Fetch.getpost("recycle");
            this.Type = fun.IsZero(Fetch.getpost("Type"));
            // Only the exact value "1" sets the flag; an absent or any other value leaves it
            // false.
            this.IsNoReturnTree = Fetch.getpost("IsNoReturnTree").Equals("1");
            // All work below needs a numeric classID; otherwise an alert is returned and the
            // response ends, so every field keeps its default.
            if (fun.pnumeric(this.classID))
            {
                Web.Model.Admin.System.SiteInfo si = new Web.UI.Admin.System.SiteInfo().GetInfo();
                this.PageSize = si.PageSize;
                this.IsCreateHtml = si.IsCreateHtml;           
                // Upload path and picture domain are only taken when the second-domain switch
                // equals 1; otherwise both stay empty strings.
                if (si.IsOpenSecondDomain == 1)
                {
                    this.UploadUrl = si.UpFilePath;
                    this.UploadWebUrl = si.PicDomainUrl;
                }      
                // This three-argument check gates the whole list, view and data requests alike;
                // failing it sends the permission alert and ends the response before any list is
                // read.
                if (CatagroyPermissions.AddContent(this.classID, this.Type, true))
                {
                    // A non-numeric or empty page falls back to "1". The value is passed by ref
                    // into ShowPageLists at the end, which may change it.
                    this.page = Fetch.post("page");
                    if (!fun.pnumeric(this.page))
                    {
                        this.page = "1";
                    }
                    this.action = Fetch.getpost("action");
                    //获取前台模板URL
                    if (this.action.Equals("view"))
                    {
                        //获取模板路径
                        if (Management.GetDirectory().Equals("/"))
                        {
                            this.WebPathUrl = si.WebUrl + "TemResolve/ViewContent.aspx"; ;
                        }
                        else
                        {
                            this.WebPathUrl = "/TemResolve/ViewContent.aspx";
                        }
                        // ModelID decides which fields and layout apply. A non-numeric result
                        // aborts. A numeric one whose model name comes back empty is treated as a
                        // removed model, and the message tells the user to change the model for a
                        // category (Type "0") or to rebuild a special otherwise.
                        this.ModelID = Web.UI.Admin.Arti.GetModelID(this.Type, this.classID, this.FieldID);
                        this.ctModel = Web.UI.Admin.CategoryType.getCateType(Web.UI.Admin.Category.GetCateType(this.classID).ToString(), int.Parse(this.Type));
                        if (!fun.pnumeric(this.ModelID))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：获取模型ID错误。"));
                            // Response.End stops the request, so the steps below only run with a
                            // model that exists.
                            Response.End();
                        }
                        else if (string.IsNullOrEmpty(Web.UI.Admin.Content.Model.GetModelName(this.ModelID)))
                        {
                            if (this.Type.Equals("0"))
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型已经被删除，请更换栏目的模型。"));
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型已经被删除，请重新建立栏目。"));
                            }
                            Response.End();
                        }
                        //初始文章属性
                        this.wz = Web.UI.Admin.Arti.WinSizeMess(this.Type, classID, FieldID, base.UserRoles);
                        // Column fields and workflow are only loaded for the normal list; a
                        // numeric FieldID marks the field sub-list, which skips both. The workflow
                        // id comes from category data when Type is "0" and from special data
                        // otherwise.
                        if (!fun.pnumeric(this.FieldID))
                        {
                            if (IsModi)
                            {
                                //显示列表字段
                                this.FieldModelStr =Web.UI.Admin.Arti.ReadFieldModel(this.Type, this.classID, this.ModelID);
                            }
                            //工作流
                            if (this.Type.Equals("0"))
                            {
                                this.WorkFlowID = Web.UI.Admin.Category.GetWorkFlowID(this.classID);
                            }
                            else
                            {
                                this.WorkFlowID = Web.UI.Admin.Special.GetWorkFlowID(this.classID);
                            }

                        }

                        //操作权限
                        CatagroyPermissions.AddContent(this.classID, this.Type, true, ref this.IsOperate, ref this.IsAdd, ref this.IsModi, ref this.IsDel, ref this.IsAudit, ref this.IsOrder, ref this.IsPush);
                        //显示字段、宽度、是否可排序、排序字段
                        Web.Model.Admin.Content.Model_View m = new Web.Model.Admin.Content.Model_View();
                        // The ref call just above refreshes IsOperate, IsAdd, IsModi, IsDel,
                        // IsAudit, IsOrder and IsPush, which the menu and toolbar steps below
                        // read.
                        m.Type = this.Type;
                        // ListType "2" asks for the saved view of a field sub-list and "0" for the
                        // normal list, both with IsType "3"; View returns the stored setting for
                        // this user and class.
                        if (fun.pnumeric(this.FieldID))
                        {
                            m.ListType = "2";
                        }
                        else
                        {
                            m.ListType = "0";
                        }
                        m.UserID = base.UserID;
                        m.ClassID = this.classID;
                        m.IsType = "3";
                        Web.UI.Admin.Content.Model_View bll = new Web.UI.Admin.Content.Model_View();
                        m = bll.View(m);
                        // m.Field holds a field id; when it is numeric it is resolved through the
                        // model to its FieldName, which becomes the sort column. The Width value
                        // of the same record is used as the sort direction.
                        if (fun.pnumeric(m.Field))
                        {
                            Web.Model.Admin.Content.Model_Field mf = Web.UI.Admin.Content.Model_Field.GetInfo(this.ModelID, m.Field);
                            this.sortname = mf.FieldName;
                        }
                        this.sortorder = m.Width;
                        //搜索
                        SearchStr = Web.UI.Admin.Arti.SearchStrArti(this.classID, this.Type);
                        // Two search fragments are produced for the same class: the basic form and
                        // the full form.
                        SearchStrAll = Web.UI.Admin.Arti.SearchStrArtiAll(this.classID, this.Type);
                        //基本数据
                        if (this.Type.Equals("0"))
                        {
                            //树形菜单
                            this.CategoryMenu = Web.UI.Admin.Category.CategoryMenu(this.classID);
                            //介绍
                            this.CategorySameGrade = Web.UI.Admin.Category.CategorySameGrade(this.classID);
                            //操作权限
                            this.IsPrivileges = Web.UI.Admin.Category.GetIsPrivileges(this.classID);
                        }
                        else
                        {
                            // Specials (any Type other than "0") take menu, description and
                            // privilege flag from special data instead of category data.
                            this.CategoryMenu = Web.UI.Admin.Special.SpecialMenu(this.classID);
                            this.CategorySameGrade = Web.UI.Admin.Special.SpecialSameGrade(this.classID);
                            this.IsPrivileges = Web.UI.Admin.Special.GetIsPrivileges(this.classID);
                        }
                        //排序
                        if (base.SuperAdmin || this.IsPrivileges.Equals("1"))
                        {
                            // Ordering is only looked up for superadmins or when the class's
                            // privilege flag is "1"; otherwise OrderID stays false.
                            this.OrderID = Web.UI.Admin.Arti.GetOrderID(this.classID, this.Type, "");
                        }
                        //操作权限
                        if (base.SuperAdmin || (this.IsPrivileges.Equals("1") && IsOperate))
                        {
                            //属性操作//色调等
                            this.MoreString.Append(Web.UI.Admin.Arti.ShowPropertyButton(this.classID, this.Type));
                        }
                        //键值
                        this.onrowchecked.Append("onrowchecked:\"");
                        // onrowchecked is JavaScript property text. It was opened with
                        // onrowchecked:" and is closed by the ", appended after the export step,
                        // so every link added in between must stay inside that string.
                        if (base.SuperAdmin)
                        {
                              // Each \\\" in these C# literals writes a backslash and a quote, so
                              // the HTML attribute quotes stay escaped inside the JavaScript
                              // string. The grid selector is flex plus classID, an underscore and
                              // Type: classID 12 with Type 0 gives #flex12_0, the id every link
                              // and menu item here uses.
                              this.onrowchecked.Append("<a href=\\\"\\\" onclick=\\\"GridDel($('#flex" + this.classID + "_" + this.Type + "'),'Arti/Del.aspx?Type=" + this.Type + "&ClassID=" + this.classID + "');return false;\\\">" + Language.getKeyValue("删除") + "</a>");
                            // The property link is only offered when ShowPropertyButton has
                            // already put property items into MoreString.
                            if(this.MoreString.Length>0)
                            this.onrowchecked.Append(" | <a href=\\\"\\\" onclick=\\\"GridModiy($('#flex" + this.classID + "_" + this.Type + "'), 'Arti/Operate.aspx?Type=" + this.Type + "&classid=" + this.classID + "', '" + Language.getKeyValue("设置属性") + "', 'Arti/Operate.aspx?action=save&Type=" + this.Type + "&classid=" + this.classID + "', 300, 200, 'ArtiOperate', null, null, null, null, null, null,'1');return false;\\\">" + Language.getKeyValue("设置属性") + "</a>");
                            this.onrowchecked.Append(" | <a href=\\\"\\\" onclick=\\\"GridModiy($('#flex" + this.classID + "_" + this.Type + "'), 'Arti/Modi_AddUser.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "', '" + Language.getKeyValue("修改【录入人】") + "', 'Arti/Modi_AddUser.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "&action=save', 300, 300, 'ArtiModi_AddUser',null,null,null,null,null,null,1);return false;\\\">" + Language.getKeyValue("修改录入人") + "</a>");
                       // MoreString is a comma-separated list of menu item object literals. The
                       // leading comma is only added when something is already in it, so the first
                       // item never starts with one.
                       this.MoreString.Append((this.MoreString.Length > 0 ? "," : "") + "{ text: '" + Language.getKeyValue("修改录入人") + "', ico: 'images/icon/user_edit.png', cmd: function() { GridModiy($('#flex" + this.classID + "_" + this.Type + "'), 'Arti/Modi_AddUser.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "', '" + Language.getKeyValue("修改【录入人】") + "', 'Arti/Modi_AddUser.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "&action=save', 300, 300, 'ArtiModi_AddUser',null,null,null,null,null,null,1);} }");
                        }
                        if (IsPush)
                        {
                            // onrowchecked already holds its opening text here, so its Length is
                            // never 0 and the <br/> is always written before the push links.
                            this.onrowchecked.Append((this.onrowchecked.Length>0?"<br/>":"")+"<a href=\\\"\\\" onclick=\\\"TSClass('Arti','" + this.Type + "'," + this.classID + ",$('#flex" + this.classID + "_" + this.Type+ "'));return false;\\\">" + Language.getKeyValue("推送") + ".</a>");
                            this.onrowchecked.Append("| <a href=\\\"\\\" onclick=\\\"TSSpecial('Arti','" + this.Type + "'," + this.classID + ",$('#flex" + this.classID + "_" + this.Type+ "'));return false;\\\">" + Language.getKeyValue("推送") + "[A].</a>");
                        }
                        if (IsModi)
                        {
                            // The move row link needs IsModi; the move menu item below is added
                            // for every user who reaches this point.
                            this.onrowchecked.Append("| <a href=\\\"\\\" onclick=\\\"MoveClass('Arti','" + this.Type + "'," + this.classID + ",$('#flex" + this.classID + "_" + this.Type + "'));return false;\\\">" + Language.getKeyValue("移动") + ".</a>");
                        }
                        // The separator item { line: true } is only written when earlier items
                        // exist. The next two items start with a comma and rely on this one being
                        // present.
                        this.MoreString.Append((this.MoreString.Length > 0 ? ",{ line: true }," : "") + "{ text: '" + Language.getKeyValue("推送到...") + "', ico: 'images/icon/page_copy.png', cmd: function() { TSClass('Arti','" + this.Type + "'," + this.classID + ",$('#flex" + this.classID + "_" + this.Type + "')); }}");
                        this.MoreString.Append(",{ text: '" + Language.getKeyValue("推送链接到...") + "', ico: 'images/icon/page_link.png', cmd: function() { TSSpecial('Arti','" + this.Type + "'," + this.classID + ",$('#flex" + this.classID + "_" + this.Type + "')); }}");
                        this.MoreString.Append(",{ text: '" + Language.getKeyValue("移动到...") + "', ico: 'images/icon/chart_org_inverted.png', cmd: function() { MoveClass('Arti','" + this.Type + "'," + this.classID + ",$('#flex" + this.classID + "_" + this.Type + "')); }}");
                        //回收站
                        if (this.IsRecycle && Web.UI.Admin.Content.Model_Field.GetModelName(this.ModelID, "isdel", "").Length > 0)
                        {
                            // Offered only with IsRecycle and when the model has an isdel field,
                            // detected by a non-empty GetModelName result.
                            this.MoreString.Append(",{ line: true },{ text: '" + Language.getKeyValue("回收站") + "', ico: 'images/icon/bin.png', cmd: function() { AjaxFun('Arti/Recycle.aspx', 'action=view&Type=" + this.Type + "&ClassID=" + this.classID + "', ' ', '.Rnr'); }}");
                        }
                        //我的文档
                        this.MoreString.Append(",{ line: true },{ text: '" + Language.getKeyValue("我的文档") + "',selected:false, cmd: function(j) {var objGrid=$('#flex" + this.classID + "_" + this.Type + "'); if(!j){objGrid.flexReload(null,null,null,'velbevio_ismy=1');}else{objGrid.flexReload(null,null,null,'');}; }}");
                        //提取关键词
                        if (this.IsAdd && Web.UI.Admin.Content.Model_Field.GetModelName(this.ModelID, "keyword", "").Length > 0)
                        {
                            // Keyword extraction needs IsAdd and a keyword field in the model. The
                            // menu item runs it for the class through a progress window, while the
                            // row link sends the selected row id and does nothing when no id is
                            // read.
                            this.MoreString.Append(",{ line: true },{ text: '" + Language.getKeyValue("提取关键词") + "', ico: 'images/icon/text_list_numbers.png', cmd: function(j) { progressWinAlert('Arti/Add_KeyWords.aspx', 'Type=" + this.Type + "&ClassID=" + this.classID + "', '" + Language.getKeyValue("正在提取关键词，请稍候......") + "'); }}");
                            this.onrowchecked.Append("| <a href=\\\"\\\" title=\\\"" + Language.getKeyValue("提取关键词") + "\\\" onclick=\\\"var ID = GridReadID($('#flex" + this.classID + "_" + this.Type + "'));if (ID) {AjaxFun('Arti/Add_KeyWords.aspx', 'Type=" + this.Type + "&ClassID=" + this.classID + "&ID='+ID, '" + Language.getKeyValue("正在提取关键词，请稍候......") + "');};return false;\\\">" + Language.getKeyValue("关键词") + "</a>");
                        }
                        //格式化HTML
                        if (this.IsFormat)
                        {
                            // The format link starts on a new line and ends with a separator.
                            // Without formatting, the else branch writes only the line break, so
                            // the export link always begins a new line.
                            this.onrowchecked.Append("<br/><a href=\\\"\\\" title=\\\"" + Language.getKeyValue("格式化html") + "\\\" onclick=\\\"var ID = GridReadID($('#flex" + this.classID + "_" + this.Type + "'));if (ID) {AjaxFun('Arti/ForMat.aspx', 'Type=" + this.Type + "&ClassID=" + this.classID + "&ID='+ID, '" + Language.getKeyValue("正在格式化，请稍候......") + "');};return false;\\\">" + Language.getKeyValue("格式化") + "</a> | ");
                            this.MoreString.Append(",{ line: true },{ text: '" + Language.getKeyValue("格式化html") + "', ico: 'images/icon/text_signature.png', cmd: function(j) { var ID = GridReadID($('#flex" + this.classID + "_" + this.Type + "'),true);progressWinAlert('Arti/Format.aspx', 'Type=" + this.Type + "&ClassID=" + this.classID + "&ID='+ID, '" + Language.getKeyValue("正在格式化，请稍候......") + "'); }}");
                        }
                        else
                        {
                            this.onrowchecked.Append("<br/>");
                        }
                        //导出
                        if (this.IsExport)
                        {
                            // Export opens a window with the selected ids and, for saving, the
                            // grid's current page taken from flexPage.
                            this.MoreString.Append(",{ line: true },{ text: '" + Language.getKeyValue("导出") + "', ico: 'images/icon/xls.png', cmd: function() { CreateWindow('Arti/Export.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "&id='+GridReadID($('#flex" + this.classID + "_" + this.Type + "'),true),'" + Language.getKeyValue("导出") + "', 'Arti/Export.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "&page='+$('#flex" + this.classID + "_" + this.Type + "').flexPage()+'&action=save', 500, 300, 'FieldFormExport__'); }}");
                            this.onrowchecked.Append("<a href=\\\"\\\" title=\\\"" + Language.getKeyValue("导出") + "\\\" onclick=\\\"CreateWindow('Arti/Export.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "&id='+GridReadID($('#flex" + this.classID + "_" + this.Type + "'),true),'" + Language.getKeyValue("导出") + "', 'Arti/Export.aspx?ClassID=" + this.classID + "&Type=" + this.Type + "&page='+$('#flex" + this.classID + "_" + this.Type + "').flexPage()+'&action=save', 500, 300, 'FieldFormExport__');return false;\\\">" + Language.getKeyValue("导出") + "</a>");
                        }
                        // Closes the string opened before the superadmin step; the trailing comma
                        // lets the page continue the object literal after it.
                        this.onrowchecked.Append("\",");

                    }
                    else
                    {
                        // Data requests from the grid carry their own sort column and direction.
                        this.sortname = Fetch.getpost("sortname");
                        this.sortorder = Fetch.getpost("sortorder");
                    }
                    //设置默认值
                    if (this.sortname.Length == 0)
                    {
                        // With no sort column, from a saved view without a numeric field or from a
                        // request without sortname, the list falls back to ID descending. A given
                        // direction is only replaced together with an empty column.
                        this.sortname = "ID";
                        this.sortorder = "desc";
                    }
                    //显示文章列表
                    this.ArtiContent = Web.UI.Admin.Arti.ShowPageLists(this.classID, this.recycle.Equals("1") ? true : false, this.Type, this.FieldID, this.ArtiID, this.sortname, this.sortorder, ref this.page, ref this.TableName);
                    // Data requests end here with the list content as the whole response; in view
                    // mode ArtiContent is kept for the page markup.
                    if (!this.action.Equals("view"))
                    {
                        Response.Write(this.ArtiContent);
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此栏目权限。"));
                    Response.End();
                    return;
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
