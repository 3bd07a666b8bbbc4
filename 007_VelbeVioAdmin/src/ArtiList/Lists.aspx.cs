/*
 * Sets up the article list grid for one content model. It reads the site's page size and upload
 * paths, then lets Model.ViewA resolve modelID and the tab markup. When action is "view" it builds
 * two script fragments from the permission flags IsDel, IsPush, IsModi, IsRecycle, IsAdd and
 * IsExport. One is onrowchecked, which holds links for selected rows. The other is MoreString, a
 * list of menu item objects. It then reads the user's saved sort column and direction through
 * Model_View. Other actions take the sort from the request. Every request ends by building
 * SearchStr and falling back to sorting by ID descending.
 */
using System;
using System.Text;
using Base.Fun;
using Base.Log;
using Base.Conn;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using VelbeVio.Window;
using Web.UI;
using System.Data;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Lists : Permissions
    {
        /// <summary>
        /// These fields are protected so the page markup can embed them in its grid script.
        /// </summary>
        protected string action = "", page = "", SearchStr = "";
        protected string sortname = "", sortorder = "";
        protected string TabA = "";
        protected string Type = "0", modelID = "0";
        protected string PageSize = "15";
        protected string UploadUrl = "", UploadWebUrl = "", WebPathUrl = "";
        /// <summary>
        /// MoreString holds comma-separated JavaScript object literals. onrowchecked holds a whole
        /// property, onrowchecked:"…", so quotes inside it are written as \\\" to reach the browser
        /// as \".
        /// </summary>
        protected StringBuilder MoreString = new StringBuilder(),onrowchecked=new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
            PageSize = siteinfo.PageSize;
            // Only when IsOpenSecondDomain equals 1 are the upload path and picture domain
            // exposed; otherwise both stay empty.
            if (siteinfo.IsOpenSecondDomain.Equals(1))
            {
                UploadUrl = siteinfo.UpFilePath;
                UploadWebUrl = siteinfo.PicDomainUrl;
            }
            Type = fun.IsZero(Fetch.getpost("Type"));
            Web.UI.Admin.Content.Model m =new Web.UI.Admin.Content.Model();
            // ViewA takes modelID by ref and may replace the requested value. That happens before
            // the numeric check below.
            TabA = m.ViewA(Type,ref modelID,false);

            page = Fetch.post("page");
            // page is read from the POST only; a missing or non-numeric value becomes "1".
            if (!fun.pnumeric(page)) page = "1";
            action = Fetch.getpost("action");
            if (action.Equals("view"))
            {
                // When GetDirectory returns "/", the preview link is absolute, built on the site's
                // WebUrl; otherwise it is the site-relative path.
                if (Management.GetDirectory().Equals("/"))
                {
                    WebPathUrl = siteinfo.WebUrl + "TemResolve/ViewContent.aspx";
                }
                else
                {
                    WebPathUrl = "/TemResolve/ViewContent.aspx";
                }
                // A non-numeric modelID ends the response before any script is built.
                if (!fun.pnumeric(modelID))
                {
                    WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：获取模型ID错误。"));
                    Response.End();
                }
                // The prefix onrowchecked:" is 14 characters long. The Length > 20 checks below
                // therefore mean a link already follows it, and only then is a " | " separator
                // added.
                onrowchecked.Append("onrowchecked:\"");
                if (IsDel)
                {
                    onrowchecked.Append("<a href=\\\"\\\" onclick=\\\"GridDel($('#flex1'),'ArtiList/Del.aspx?Type=" + Type + "&ModelID=" + modelID + "');return false;\\\">" + Web.Language.Language.getKeyValue("删除") + "</a>");
                }
                if (IsPush)
                {
                    onrowchecked.Append((onrowchecked.Length > 20 ? " | " : "") + "<a href=\\\"\\\" onclick=\\\"TSClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + ");return false;\\\">" + Web.Language.Language.getKeyValue("推送") + ".</a>");
                    // This second push link always follows the first, so its separator is
                    // unconditional.
                    onrowchecked.Append(" | <a href=\\\"\\\" onclick=\\\"TSSpecial('ArtiList','" + Type + "',0,$('#flex1')," + modelID + ");return false;\\\">" + Web.Language.Language.getKeyValue("推送") + "[A].</a>");
                }
                if (IsModi)
                {
                    onrowchecked.Append((onrowchecked.Length > 20 ? " | " : "") + "<a href=\\\"\\\" onclick=\\\"MoveClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + ");return false;\\\">" + Web.Language.Language.getKeyValue("移动") + ".</a>");
                }
                // Push items come first in the menu, so they need no leading comma. Later items
                // add one only when MoreString is already non-empty.
                if (IsPush)
                {
                    MoreString.Append("{ text: '" + Web.Language.Language.getKeyValue("推送到...") + "', ico: 'images/icon/page_copy.png', cmd: function() { TSClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + "); }}");
                    MoreString.Append(",{ text: '" + Web.Language.Language.getKeyValue("推送链接到...") + "', ico: 'images/icon/page_link.png', cmd: function() { TSSpecial('ArtiList','" + Type + "',0,$('#flex1')," + modelID + "); }}");
                }
                if (IsModi)
                {
                    MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ text: '" + Web.Language.Language.getKeyValue("移动到...") + "', ico: 'images/icon/chart_org_inverted.png', cmd: function() { MoveClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + "); }}");
                }
                // The recycle bin entry needs the IsRecycle permission and a non-empty
                // GetModelName result for "isdel" in this model.
                if (IsRecycle && Web.UI.Admin.Content.Model_Field.GetModelName(modelID, "isdel", "").Length > 0)
                {
                    MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ line: true },{ text: '" + Web.Language.Language.getKeyValue("回收站") + "', ico: 'images/icon/bin.png', cmd: function() { AjaxFun('ArtiList/Recycle.aspx', 'action=view&Type=" + Type + "&modelID=" + modelID + "', ' ', '.Rnr');}}");
                }
                // This "my documents" toggle is always added. It reloads the grid with
                // velbevio_ismy=1 when j is falsy and with an empty filter otherwise. Because it
                // is always there, MoreString is never empty after this line.
                MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ line: true },{ text: '" + Web.Language.Language.getKeyValue("我的文档") + "',selected:false, cmd: function(j) {var objGrid=$('#flex1'); if(!j){objGrid.flexReload(null,null,null,'velbevio_ismy=1');}else{objGrid.flexReload(null,null,null,'');}; }}");
                // Keyword extraction needs the IsAdd permission and a "keyword" field. Its row
                // link starts on a new line with <br/> instead of a separator.
                if (IsAdd && Web.UI.Admin.Content.Model_Field.GetModelName(modelID, "keyword", "").Length>0)
                {
                    MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ line: true },{ text: '" + Web.Language.Language.getKeyValue("提取关键词") + "', ico: 'images/icon/text_list_numbers.png', cmd: function(j) { AjaxFun('ArtiList/Add_KeyWords.aspx', 'Type=" + Type + "&modelID=" + modelID + "', '" + Web.Language.Language.getKeyValue("正在提取关键词，请稍候......") + "'); }}");
                    onrowchecked.Append("<br/><a href=\\\"\\\" title=\\\"" + Web.Language.Language.getKeyValue("提取关键词") + "\\\" onclick=\\\"var ID = GridReadID($('#flex1'));if (ID) {AjaxFun('ArtiList/Add_KeyWords.aspx', 'Type=" + Type + "&modelID=" + modelID + "&ID='+ID, '" + Web.Language.Language.getKeyValue("正在提取关键词，请稍候......") + "');};return false;\\\">" + Web.Language.Language.getKeyValue("关键词") + "</a>");
                }
                if (IsExport)
                {
                    // This entry begins with a bare comma, which is valid because the line above
                    // always left MoreString non-empty. The menu version exports the selected ids,
                    // and the save URL carries the grid's current page.
                    MoreString.Append(",{ line: true },{ text: '" + Web.Language.Language.getKeyValue("导出") + "', ico: 'images/icon/xls.png', cmd: function() { CreateWindow('ArtiList/Export.aspx?modelID=" + modelID + "&Type=" + Type + "&id='+GridReadID($('#flex1'),true),'" + Web.Language.Language.getKeyValue("导出") + "', 'ArtiList/Export.aspx?modelID=" + modelID + "&Type=" + Type + "&page='+$('#flex1').flexPage()+'&action=save', 500, 300, 'FieldFormExport__'); }}");
                    onrowchecked.Append("| <a href=\\\"\\\" title=\\\"" + Web.Language.Language.getKeyValue("导出") + "\\\" onclick=\\\"CreateWindow('ArtiList/Export.aspx?modelID=" + modelID + "&Type=" + Type + "&id='+GridReadID($('#flex1'),true),'" + Web.Language.Language.getKeyValue("导出") + "', 'ArtiList/Export.aspx?modelID=" + modelID + "&Type=" + Type + "&page='+$('#flex1').flexPage()+'&action=save', 500, 300, 'FieldFormExport__');return false;\\\">" + Web.Language.Language.getKeyValue("导出") + "</a>");
                }
                // This closes the quoted property and adds a trailing comma so the next grid
                // option can follow in the markup.
                onrowchecked.Append("\",");

                //插入栏目设置
                Web.UI.Admin.Content.Model_View mv = new Web.UI.Admin.Content.Model_View();
                Web.Model.Admin.Content.Model_View mvi = new Web.Model.Admin.Content.Model_View();
                // The saved list view is looked up by Type, ListType "1", the current UserID,
                // modelID as ClassID, and IsType "3".
                mvi.Type = Type; mvi.ListType = "1"; mvi.UserID = UserID; mvi.ClassID = modelID; mvi.IsType = "3";
                mvi = mv.View(mvi);
                // A numeric Field is a field id, and it is turned into that field's name for the
                // sort column. For any other value sortname stays empty and the ID fallback at the
                // end applies.
                if (fun.pnumeric(mvi.Field))
                {
                    Web.Model.Admin.Content.Model_Field mf = Web.UI.Admin.Content.Model_Field.GetInfo(modelID, mvi.Field);
                    sortname = mf.FieldName;
                }
                // A Width of "0" means ascending and any other value means descending.
                if (mvi.Width.Equals("0"))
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
                // Outside the view action, the sort column and direction come straight from the
                // request.
                sortname = Fetch.getpost("sortname");
                sortorder = Fetch.getpost("sortorder");
            }
            SearchStr = Web.UI.Admin.Arti.SearchStr(modelID, Type);
            // An empty sortname forces "ID desc" and replaces whatever sortorder was set above.
            if (sortname.Length == 0) { sortname = "ID"; sortorder = "desc"; }
        }
    }
}
