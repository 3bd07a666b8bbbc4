/*
 * Handles the admin form that creates a page record. When the action parameter is "save", it reads
 * the posted fields and builds a content string. That string holds fixed sections for the info
 * navigation, record header, first page, last page, page list, message form and custom CSS. It
 * stores the title and content through the Page business object, then writes an alert and a grid
 * reload script and ends the response. On any other request it only loads the site settings, which
 * may set WebTemPath.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Web.UI;
using Web.Language;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Manager.Page
{
    public class Add : Permissions
    {
        /// <summary>
        /// Filled from Fetch.getpost in Page_Load; only the exact, case-sensitive value "save"
        /// takes the save path, and anything else, including an empty value, falls through to the
        /// settings lookup.
        /// </summary>
        public string action = "";
        /// <summary>
        /// Fixed template folder; nothing in this class changes it.
        /// </summary>
        public string TemPath = "/Template/";
        /// <summary>
        /// Stays empty unless a non-save request finds IsOpenSecondDomain equal to 1 in the site
        /// settings, in which case it takes ModelDomainUrl.
        /// </summary>
        public string WebTemPath = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                // The title and pagecss go through fun.NoCon, the *Name text fields through
                // fun.NoSql, and the display and position flags through fun.IsZero; a new field
                // should follow the same pattern for its kind.
                string title = fun.NoCon(Fetch.post("title"));//标题
                string content = "";
                //基本信息
                string PinfoPage = fun.IsZero(Fetch.post("PinfoPage"));//基本信息导航显示
                string PinfoPageWz = fun.IsZero(Fetch.post("PinfoPageWz"));//基本信息导航显示
                string Pcurrent = fun.IsZero(Fetch.post("Pcurrent"));//基本信息当前样式
                string Pcurrent_0 = fun.IsZero(Fetch.post("Pcurrent_0"));//基本信息当前样式
                string Pcurrent_1 = fun.IsZero(Fetch.post("Pcurrent_1"));//基本信息当前样式
                string Pcurrent_0Name = fun.NoSql(Fetch.post("Pcurrent_0Name"));//基本信息当前样式
                string Pcurrent_1Name = fun.NoSql(Fetch.post("Pcurrent_1Name"));//基本信息当前样式
                string Ppage = fun.IsZero(Fetch.post("Ppage"));//基本信息其他页面样式 
                string Ppage_0 = fun.IsZero(Fetch.post("Ppage_0")); //基本信息其他页面样式 
                string Ppage_1 = fun.IsZero(Fetch.post("Ppage_1")); //基本信息其他页面样式 
                string Ppage_0Name = fun.NoSql(Fetch.post("Ppage_0Name")); //基本信息其他页面样式 
                string Ppage_1Name = fun.NoSql(Fetch.post("Ppage_1Name")); //基本信息其他页面样式 
                //记录首页
                string PinfoRecord = fun.IsZero(Fetch.post("PinfoRecord"));//记录首页导航显示
                string PinfoRecordWz = fun.IsZero(Fetch.post("PinfoRecordWz"));//记录首页导航显示
                string Precord = fun.IsZero(Fetch.post("Precord"));//记录首页导航样式
                string Precord_0 = fun.IsZero(Fetch.post("Precord_0"));//记录首页导航样式
                string Precord_1 = fun.IsZero(Fetch.post("Precord_1"));//记录首页导航样式
                string Precord_2 = fun.IsZero(Fetch.post("Precord_2"));//记录首页导航样式
                string Precord_0Name = fun.NoSql(Fetch.post("Precord_0Name"));//记录首页导航样式
                string Precord_1Name = fun.NoSql(Fetch.post("Precord_1Name"));//记录首页导航样式
                string Precord_2Name = fun.NoSql(Fetch.post("Precord_2Name"));//记录首页导航样式
                string PTotal = fun.IsZero(Fetch.post("PTotal"));//记录首页统计
                string PTotal_0 = fun.IsZero(Fetch.post("PTotal_0"));//记录首页统计
                string PTotal_1 = fun.IsZero(Fetch.post("PTotal_1"));//记录首页统计
                string PTotal_0Name = fun.NoSql(Fetch.post("PTotal_0Name"));//记录首页统计
                string PTotal_1Name = fun.NoSql(Fetch.post("PTotal_1Name"));//记录首页统计
                //基本信息导航
                content += "<PinfoPage orderid=\"" + PinfoPageWz + "\" display=\"" + PinfoPage + "\">\r\n";
                content += "    <Pcurrent display=\"" + Pcurrent + "\">\r\n";
                content += "        <page display=\"" + Pcurrent_0 + "\">" + Pcurrent_0Name + "</page>\r\n";
                content += "        <page display=\"" + Pcurrent_1 + "\">" + Pcurrent_1Name + "</page>\r\n";
                content += "    </Pcurrent>\r\n";
                content += "    <Ppage display=\"" + Ppage + "\">\r\n";
                content += "        <page display=\"" + Ppage_0 + "\">" + Ppage_0Name + "</page>\r\n";
                content += "        <page display=\"" + Ppage_1 + "\">" + Ppage_1Name + "</page>\r\n";
                content += "    </Ppage>\r\n";
                content += "</PinfoPage>\r\n\r\n";
                //记录
                content += "<PinfoRecord orderid=\"" + PinfoRecordWz + "\" display=\"" + PinfoRecord + "\">\r\n";
                // Inside PinfoRecord the PTotal block is written before Precord, the reverse of
                // the order in which these fields were read above.
                content += "    <PTotal display=\"" + PTotal + "\">\r\n";
                content += "        <page display=\"" + PTotal_0 + "\">" + PTotal_0Name + "</page>\r\n";
                content += "        <page display=\"" + PTotal_1 + "\">" + PTotal_1Name + "</page>\r\n";
                content += "    </PTotal>\r\n";
                content += "    <Precord display=\"" + Precord + "\">\r\n";
                content += "        <page display=\"" + Precord_0 + "\">" + Precord_0Name + "</page>\r\n";
                content += "        <page display=\"" + Precord_1 + "\">" + Precord_1Name + "</page>\r\n";
                content += "        <page display=\"" + Precord_2 + "\">" + Precord_2Name + "</page>\r\n";
                content += "    </Precord>\r\n";
                content += "</PinfoRecord>\r\n\r\n";
                //首页
                string PIndex = fun.IsZero(Fetch.post("PIndex"));//首页
                // Read with Fetch.getpost, like PEnd_View, while the neighbouring fields use
                // Fetch.post.
                string PIndex_View = fun.IsZero(Fetch.getpost("PIndex_View"));//首页
                string PIndexEnd = fun.IsZero(Fetch.post("PIndexEnd"));//首页 尾部
                string PIndexEndName = fun.NoSql(Fetch.post("PIndexEndName"));//首页 尾部
                string PIndexType = fun.IsZero(Fetch.post("PIndexType"));//首页类型 页
                string PIndexWz = fun.IsZero(Fetch.post("PIndexWz"));//首页 位置
                string PIndex_0 = fun.IsZero(Fetch.post("PIndex_0"));//首页
                string PIndex_1 = fun.IsZero(Fetch.post("PIndex_1"));//首页
                string PIndex_0Name = fun.NoSql(Fetch.post("PIndex_0Name"));//首页
                string PIndex_1Name = fun.NoSql(Fetch.post("PIndex_1Name"));//首页
                // PIndex and PEnd are the only sections that also carry Type and view attributes,
                // and PIndex adds an end child before its two page entries.
                content += "<PIndex orderid=\"" + PIndexWz + "\" display=\"" + PIndex + "\" Type=\"" + PIndexType + "\" view=\"" + PIndex_View + "\">\r\n";
                content += "    <end display=\"" + PIndexEnd + "\">" + PIndexEndName + "</end>\r\n";
                content += "    <page display=\"" + PIndex_0 + "\">" + PIndex_0Name + "</page>\r\n";
                content += "    <page display=\"" + PIndex_1 + "\">" + PIndex_1Name + "</page>\r\n";
                content += "</PIndex>\r\n";
                //末页
                string PEnd = fun.IsZero(Fetch.post("PEnd"));//末页
                string PEnd_View = fun.IsZero(Fetch.getpost("PEnd_View"));//末页
                string PEndType = fun.IsZero(Fetch.post("PEndType"));//末页 类型 页
                string PEndWz = fun.IsZero(Fetch.post("PEndWz"));//末页 位置
                string PEnd_0 = fun.IsZero(Fetch.post("PEnd_0"));//末页
                string PEnd_1 = fun.IsZero(Fetch.post("PEnd_1"));//末页
                string PEnd_0Name = fun.NoSql(Fetch.post("PEnd_0Name"));//末页
                string PEnd_1Name = fun.NoSql(Fetch.post("PEnd_1Name"));//末页
                content += "<PEnd orderid=\"" + PEndWz + "\" display=\"" + PEnd + "\" Type=\"" + PEndType + "\" view=\"" + PEnd_View + "\">\r\n";
                content += "    <page display=\"" + PEnd_0 + "\">" + PEnd_0Name + "</page>\r\n";
                content += "    <page display=\"" + PEnd_1 + "\">" + PEnd_1Name + "</page>\r\n";
                content += "</PEnd>\r\n";
                //分页列表
                string Ppagelist = fun.IsZero(Fetch.post("Ppagelist"));//分页列表
                string PpagelistType = fun.IsZero(Fetch.post("PpagelistType"));//分页列表 类型 页
                string PpagelistWz = fun.IsZero(Fetch.post("PpagelistWz"));//分页列表 位置
                string AllPage = fun.IsZero(Fetch.post("AllPage"));//分页列表 总共页
                string Pstate_0 = fun.IsZero(Fetch.post("Pstate_0"));//分页列表 当前页
                string Pstate_1 = fun.IsZero(Fetch.post("Pstate_1"));//分页列表 当前页
                string Pstate_0Name = fun.NoSql(Fetch.post("Pstate_0Name"));//分页列表 当前页
                string Pstate_1Name = fun.NoSql(Fetch.post("Pstate_1Name"));//分页列表 当前页
                content += "<Ppagelist orderid=\"" + PpagelistWz + "\" display=\"" + Ppagelist + "\" Type=\"" + PpagelistType + "\">\r\n";
                // AllPage is written as an empty element whose only data is its display flag.
                content += "    <AllPage display=\"" + AllPage + "\"></AllPage>\r\n";
                content += "    <page display=\"" + Pstate_0 + "\">" + Pstate_0Name + "</page>\r\n";
                content += "    <page display=\"" + Pstate_1 + "\">" + Pstate_1Name + "</page>\r\n";
                content += "</Ppagelist>\r\n";
                //留言板
                string Pform = fun.IsZero(Fetch.post("Pform"));//留言板
                string PformWz = fun.IsZero(Fetch.post("PformWz"));//留言板 位置
                string Pgo = fun.NoSql(Fetch.post("Pgo"));//黝板 
                string PgoMess = fun.NoSql(Fetch.post("PgoMess"));//黝板 
                string Pform_0 = fun.IsZero(Fetch.post("Pform_0"));//留言板
                string Pform_1 = fun.IsZero(Fetch.post("Pform_1"));//留言板
                string Pform_2 = fun.IsZero(Fetch.post("Pform_2"));//留言板
                string Pform_0Name = fun.NoSql(Fetch.post("Pform_0Name"));//留言板
                string Pform_1Name = fun.NoSql(Fetch.post("Pform_1Name"));//留言板
                content += "<Pform orderid=\"" + PformWz + "\" display=\"" + Pform + "\">\r\n";
                // The pgo element takes its display flag from Pform_2 and its text from Pgo, mes
                // holds PgoMess with no display attribute, and the two pmes entries follow.
                content += "    <pgo display=\"" + Pform_2 + "\">" + Pgo + "</pgo>\r\n";
                content += "    <mes>" + PgoMess + "</mes>\r\n";
                content += "    <pmes display=\"" + Pform_0 + "\">" + Pform_0Name + "</pmes>\r\n";
                content += "    <pmes display=\"" + Pform_1 + "\">" + Pform_1Name + "</pmes>\r\n";
                content += "</Pform>\r\n";
                string pagecss = fun.NoCon(Fetch.post("pagecss"));//自定义CSS
                // The custom CSS becomes the text of PageCss, the last section in the content.
                content += "<PageCss>" + pagecss;
                content += "</PageCss>\r\n";
                // By this point content always holds the section markup, so a blank title is what
                // sends the request to the error branch.
                if (title.Length > 0 && content.Length > 0)
                {
                    // The new model carries only Title and Content; it is passed by ref, so
                    // pageModel.ID read after Add holds whatever value Add leaves in it.
                    Web.Model.Admin.Manager.Page pageModel = new Web.Model.Admin.Manager.Page();
                    pageModel.Title = title;
                    pageModel.Content = content;
                    Web.UI.Admin.Manager.Page pageBll = new Web.UI.Admin.Manager.Page();
                    if (pageBll.Add(ref pageModel))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        // On success the alert is followed by the flexReload script for the grid
                        // flex1, built from the new ID and SiteInfo.MaxPage and written straight
                        // into the response.
                        Response.Write(GridReload.flexReload("flex1", pageModel.ID, SiteInfo.MaxPage, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数没有填写。"));
                }
                // Ends the response for every save outcome, so none of the normal page markup is
                // sent after the alert output.
                Response.End();
            }
            else
            {
                // Non-save requests only read the site settings; WebTemPath changes only when
                // IsOpenSecondDomain is exactly 1.
                Web.Model.Admin.System.SiteInfo siteModel = new SiteInfo().GetInfo();
                if (siteModel.IsOpenSecondDomain == 1)
                { WebTemPath = siteModel.ModelDomainUrl; }
            }
        }
    }
}
