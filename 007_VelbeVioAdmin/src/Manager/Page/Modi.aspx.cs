/*
 * Edits one stored pagination-style record, chosen by a numeric id, in two modes selected by the
 * posted action. On "save", each section's posted fields are read in turn and appended to a
 * StringBuilder as an XML-like fragment with PinfoPage, PinfoRecord, PIndex, PEnd, Ppagelist,
 * Pform and PageCss elements. That text becomes the record's Content, with the title, through
 * Modiy, and a changed CSS value also updates the CSS time and regenerates the CSS. Any other
 * action reads the stored Content back through Config.ReadConfig into the same public fields. The
 * page markup reads these fields, and PageList uses the Wz fields that Page_Load has set to order
 * its preview cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Language;
using Base.Page;
namespace VelbeVio.Admin.Manager.Page
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// Only the exact value "save" selects the save branch; any other value, including empty,
        /// shows the edit form filled from the stored record.
        /// </summary>
        public string action = "";
        /// <summary>
        /// The record id from the request; it must pass fun.pnumeric before any lookup is made.
        /// </summary>
        public string id = "";
        /// <summary>
        /// The record title, written on save and shown in the form; an empty posted title blocks
        /// the save.
        /// </summary>
        public string title = "";
        /// <summary>
        /// The PinfoPage group holds the display flag and the Wz value that become the PinfoPage
        /// element's display and orderid attributes.
        /// </summary>
        public string PinfoPage = "";
        public string PinfoPageWz = "";
        /// <summary>
        /// Pcurrent and Ppage are the two children of PinfoPage; each has its own display flag and
        /// two page entries, a flag plus a Name text.
        /// </summary>
        public string Pcurrent = "";
        public string Pcurrent_0 = "";
        public string Pcurrent_1 = "";
        public string Pcurrent_0Name = "";
        public string Pcurrent_1Name = "";
        public string Ppage = "";
        public string Ppage_0 = "";
        public string Ppage_1 = "";
        public string Ppage_0Name = "";
        public string Ppage_1Name = "";
        /// <summary>
        /// The PinfoRecord group holds Precord, with three page entries, and PTotal, with two,
        /// under one display flag and Wz value.
        /// </summary>
        public string PinfoRecord = "";
        public string PinfoRecordWz = "";
        public string Precord = "";
        public string Precord_0 = "";
        public string Precord_1 = "";
        public string Precord_2 = "";
        public string Precord_0Name = "";
        public string Precord_1Name = "";
        public string Precord_2Name = "";
        public string PTotal = "";
        public string PTotal_0 = "";
        public string PTotal_1 = "";
        public string PTotal_0Name = "";
        public string PTotal_1Name = "";

        //首尾页
        public string PIndex = "";
        /// <summary>
        /// PIndex also carries Type and view attributes and an extra end element; PIndexEnd is its
        /// display flag and PIndexEndName its text.
        /// </summary>
        public string PIndex_View = "";
        public string PIndexEnd = "";
        public string PIndexEndName = "";
        public string PIndexType = "";
        public string PIndexWz = "";
        public string PIndex_0 = "";
        public string PIndex_1 = "";
        public string PIndex_0Name = "";
        public string PIndex_1Name = "";

        /// <summary>
        /// PEnd has the same attributes as PIndex but no end element.
        /// </summary>
        public string PEnd = "";
        public string PEnd_View = "";
        public string PEndType = "";
        public string PEndWz = "";
        public string PEnd_0 = "";
        public string PEnd_1 = "";
        public string PEnd_0Name = "";
        public string PEnd_1Name = "";

        /// <summary>
        /// Ppagelist holds an AllPage display flag and two Pstate page entries.
        /// </summary>
        public string Ppagelist = "";
        public string PpagelistType = "";
        public string PpagelistWz = "";
        public string AllPage = "";
        public string Pstate_0 = "";
        public string Pstate_0Name = "";
        public string Pstate_1 = "";
        public string Pstate_1Name = "";

        /// <summary>
        /// Pform's Pgo text becomes the go element's text and, in PageList, the label on the submit
        /// button; PgoMess becomes the mes element.
        /// </summary>
        public string Pform = "";
        public string PformWz = "";
        public string Pgo = "";
        public string PgoMess = "";

        /// <summary>
        /// The CSS text stored between the PageCss tags.
        /// </summary>
        public string pagecss = "";
        public string Pform_0 = "";
        public string Pform_1 = "";
        public string Pform_2 = "";
        public string Pform_0Name = "";
        public string Pform_1Name = "";
        /// <summary>
        /// Stays empty unless the edit branch finds that the site's second domain is switched on.
        /// </summary>
        public string WebTemPath = "";
        /// <summary>
        /// A fixed template path, set here and not reassigned in Page_Load.
        /// </summary>
        public string TemPath = "/TemPlate/";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            // A non-numeric id skips both branches and ends with the parameter-error alert further
            // down.
            if (fun.pnumeric(id))
            {
                // Collects the serialised content; only the save branch appends to it.
                StringBuilder sb = new StringBuilder();
                Web.UI.Admin.Manager.Page p = new Web.UI.Admin.Manager.Page();
                // A null result means no record has this id, which leads to the not-found alert
                // and the end of the response.
                Web.Model.Admin.Manager.Page info = p.View(id);
                if (info != null)
                {
                    if (action.Equals("save"))
                    {
                        // The title goes through fun.NoCon, the flag and position fields through
                        // fun.IsZero, and the free-text Name fields through fun.NoSql, each kind
                        // always through the same helper.
                        title = fun.NoCon(Fetch.post("title"));
                        PinfoPage = fun.IsZero(Fetch.post("PinfoPage"));
                        PinfoPageWz = fun.IsZero(Fetch.post("PinfoPageWz"));
                        Ppage = fun.IsZero(Fetch.post("Ppage"));
                        Ppage_0 = fun.IsZero(Fetch.post("Ppage_0"));
                        Ppage_1 = fun.IsZero(Fetch.post("Ppage_1"));
                        Ppage_0Name = fun.NoSql(Fetch.post("Ppage_0Name"));
                        Ppage_1Name = fun.NoSql(Fetch.post("Ppage_1Name"));

                        Pcurrent = fun.IsZero(Fetch.post("Pcurrent"));
                        Pcurrent_0 = fun.IsZero(Fetch.post("Pcurrent_0"));
                        Pcurrent_1 = fun.IsZero(Fetch.post("Pcurrent_1"));
                        Pcurrent_0Name = fun.NoSql(Fetch.post("Pcurrent_0Name"));
                        Pcurrent_1Name = fun.NoSql(Fetch.post("Pcurrent_1Name"));

                        PTotal = fun.IsZero(Fetch.post("PTotal"));
                        PTotal_0 = fun.IsZero(Fetch.post("PTotal_0"));
                        PTotal_1 = fun.IsZero(Fetch.post("PTotal_1"));
                        PTotal_0Name = fun.NoSql(Fetch.post("PTotal_0Name"));
                        PTotal_1Name = fun.NoSql(Fetch.post("PTotal_1Name"));

                        PinfoRecord = fun.IsZero(Fetch.post("PinfoRecord"));
                        PinfoRecordWz = fun.IsZero(Fetch.post("PinfoRecordWz"));
                        Precord = fun.IsZero(Fetch.post("Precord"));
                        Precord_0 = fun.IsZero(Fetch.post("Precord_0"));
                        Precord_1 = fun.IsZero(Fetch.post("Precord_1"));
                        Precord_2 = fun.IsZero(Fetch.post("Precord_2"));
                        Precord_0Name = fun.NoSql(Fetch.post("Precord_0Name"));
                        Precord_1Name = fun.NoSql(Fetch.post("Precord_1Name"));
                        Precord_2Name = fun.NoSql(Fetch.post("Precord_2Name"));

                        // Posted values are joined straight into the attribute and text positions.
                        // For example, PinfoPageWz "0" and PinfoPage "1" give the line <PinfoPage
                        // orderid="0" display="1">.
                        sb.Append("<PinfoPage orderid=\"" + PinfoPageWz + "\" display=\"" + PinfoPage + "\">\r\n");
                        sb.Append("    <Pcurrent display=\"" + Pcurrent + "\">\r\n");
                        sb.Append("        <page display=\"" + Pcurrent_0 + "\">" + Pcurrent_0Name + "</page>\r\n");
                        sb.Append("        <page display=\"" + Pcurrent_1 + "\">" + Pcurrent_1Name + "</page>\r\n");
                        sb.Append("    </Pcurrent>\r\n");
                        sb.Append("    <Ppage display=\"" + Ppage + "\">\r\n");
                        sb.Append("        <page display=\"" + Ppage_0 + "\">" + Ppage_0Name + "</page>\r\n");
                        sb.Append("        <page display=\"" + Ppage_1 + "\">" + Ppage_1Name + "</page>\r\n");
                        sb.Append("    </Ppage>\r\n");
                        sb.Append("</PinfoPage>\r\n\r\n");

                        // The record section follows the page section; append order fixes the
                        // element order in the stored Content.
                        sb.Append("<PinfoRecord orderid=\"" + PinfoRecordWz + "\" display=\"" + PinfoRecord + "\">\r\n");
                        sb.Append("    <Precord display=\"" + Precord + "\">\r\n");
                        sb.Append("        <page display=\"" + Precord_0 + "\">" + Precord_0Name + "</page>\r\n");
                        sb.Append("        <page display=\"" + Precord_1 + "\">" + Precord_1Name + "</page>\r\n");
                        sb.Append("        <page display=\"" + Precord_2 + "\">" + Precord_2Name + "</page>\r\n");
                        sb.Append("    </Precord>\r\n");
                        sb.Append("    <PTotal display=\"" + PTotal + "\">\r\n");
                        sb.Append("        <page display=\"" + PTotal_0 + "\">" + PTotal_0Name + "</page>\r\n");
                        sb.Append("        <page display=\"" + PTotal_1 + "\">" + PTotal_1Name + "</page>\r\n");
                        sb.Append("    </PTotal>\r\n");
                        sb.Append("</PinfoRecord>\r\n\r\n");

                        // Each later section reads its posted fields just before appending its own
                        // element, so the sections stay in this fixed order.
                        PIndex = fun.IsZero(Fetch.post("PIndex"));
                        PIndex_View = fun.IsZero(Fetch.post("PIndex_View"));
                        PIndexEnd = fun.IsZero(Fetch.post("PIndexEnd"));
                        PIndexEndName = fun.NoSql(Fetch.post("PIndexEndName"));
                        PIndexType = fun.IsZero(Fetch.post("PIndexType"));
                        PIndexWz = fun.IsZero(Fetch.post("PIndexWz"));
                        PIndex_0 = fun.IsZero(Fetch.post("PIndex_0"));
                        PIndex_1 = fun.IsZero(Fetch.post("PIndex_1"));
                        PIndex_0Name = fun.NoSql(Fetch.post("PIndex_0Name"));
                        PIndex_1Name = fun.NoSql(Fetch.post("PIndex_1Name"));
                        // PIndex is the only section with an end element, placed before its two
                        // page entries.
                        sb.Append("<PIndex orderid=\"" + PIndexWz + "\" display=\"" + PIndex + "\" Type=\"" + PIndexType + "\" view=\"" + PIndex_View + "\">\r\n");
                        sb.Append("    <end display=\"" + PIndexEnd + "\">" + PIndexEndName + "</end>\r\n");
                        sb.Append("    <page display=\"" + PIndex_0 + "\">" + PIndex_0Name + "</page>\r\n");
                        sb.Append("    <page display=\"" + PIndex_1 + "\">" + PIndex_1Name + "</page>\r\n");
                        sb.Append("</PIndex>\r\n");

                        PEnd = fun.IsZero(Fetch.post("PEnd"));
                        PEnd_View = fun.IsZero(Fetch.post("PEnd_View"));
                        PEndType = fun.IsZero(Fetch.post("PEndType"));
                        PEndWz = fun.IsZero(Fetch.post("PEndWz"));
                        PEnd_0 = fun.IsZero(Fetch.post("PEnd_0"));
                        PEnd_1 = fun.IsZero(Fetch.post("PEnd_1"));
                        PEnd_0Name = fun.NoSql(Fetch.post("PEnd_0Name"));
                        PEnd_1Name = fun.NoSql(Fetch.post("PEnd_1Name"));
                        // The same four attributes as PIndex, followed by just the two page
                        // entries.
                        sb.Append("<PEnd orderid=\"" + PEndWz + "\" display=\"" + PEnd + "\" Type=\"" + PEndType + "\" view=\"" + PEnd_View + "\">\r\n");
                        sb.Append("    <page display=\"" + PEnd_0 + "\">" + PEnd_0Name + "</page>\r\n");
                        sb.Append("    <page display=\"" + PEnd_1 + "\">" + PEnd_1Name + "</page>\r\n");
                        sb.Append("</PEnd>\r\n");

                        Ppagelist = fun.IsZero(Fetch.post("Ppagelist"));
                        PpagelistType = fun.IsZero(Fetch.post("PpagelistType"));
                        PpagelistWz = fun.IsZero(Fetch.post("PpagelistWz"));
                        AllPage = fun.IsZero(Fetch.post("AllPage"));
                        Pstate_0 = fun.IsZero(Fetch.post("Pstate_0"));
                        Pstate_1 = fun.IsZero(Fetch.post("Pstate_1"));
                        Pstate_0Name = fun.NoSql(Fetch.post("Pstate_0Name"));
                        Pstate_1Name = fun.NoSql(Fetch.post("Pstate_1Name"));
                        // AllPage is written as an empty element that carries only its display
                        // flag.
                        sb.Append("<Ppagelist orderid=\"" + PpagelistWz + "\" display=\"" + Ppagelist + "\" Type=\"" + PpagelistType + "\">\r\n");
                        sb.Append("    <AllPage display=\"" + AllPage + "\"></AllPage>\r\n");
                        sb.Append("    <page display=\"" + Pstate_0 + "\">" + Pstate_0Name + "</page>\r\n");
                        sb.Append("    <page display=\"" + Pstate_1 + "\">" + Pstate_1Name + "</page>\r\n");
                        sb.Append("</Ppagelist>\r\n");

                        Pform = fun.IsZero(Fetch.post("Pform"));
                        PformWz = fun.IsZero(Fetch.post("PformWz"));
                        Pgo = fun.NoSql(Fetch.post("Pgo"));
                        PgoMess = fun.NoSql(Fetch.post("PgoMess"));
                        Pform_0 = fun.IsZero(Fetch.post("Pform_0"));
                        Pform_1 = fun.IsZero(Fetch.post("Pform_1"));
                        Pform_2 = fun.IsZero(Fetch.post("Pform_2"));
                        Pform_0Name = fun.NoSql(Fetch.post("Pform_0Name"));
                        Pform_1Name = fun.NoSql(Fetch.post("Pform_1Name"));
                        // The pgo element's display flag comes from Pform_2, while the two pmes
                        // elements use Pform_0 and Pform_1; mes has no display attribute.
                        sb.Append("<Pform orderid=\"" + PformWz + "\" display=\"" + Pform + "\">\r\n");
                        sb.Append("    <pgo display=\"" + Pform_2 + "\">" + Pgo + "</pgo>\r\n");
                        sb.Append("    <mes>" + PgoMess + "</mes>\r\n");
                        sb.Append("    <pmes display=\"" + Pform_0 + "\">" + Pform_0Name + "</pmes>\r\n");
                        sb.Append("    <pmes display=\"" + Pform_1 + "\">" + Pform_1Name + "</pmes>\r\n");
                        sb.Append("</Pform>\r\n");

                        pagecss = fun.NoCon(Fetch.post("pagecss"));
                        // The form posts the CSS it showed as oldpagecss, so after a successful
                        // save a changed CSS value can be detected by comparing the two.
                        string oldcss = fun.NoCon(Fetch.post("oldpagecss"));
                        // PageCss has no attributes; the CSS text sits between its tags.
                        sb.Append("<PageCss>" + pagecss);
                        sb.Append("</PageCss>\r\n");

                        // Every section above is appended whenever this point is reached, so sb is
                        // never empty here and only an empty title reaches the parameter-error
                        // alert.
                        if (title.Length > 0 && sb.Length > 0)
                        {
                            // The id from the request is set again on the loaded record before it
                            // is saved.
                            info.ID = id;
                            info.Title = title;
                            info.Content = sb.ToString();
                            // Modiy returns false on failure, which shows the failure alert and
                            // saves nothing further.
                            if (p.Modiy(info))
                            {
                                // CSS work runs only after a successful save and only when the CSS
                                // text changed: the CSS time is updated first, then CreateCss is
                                // called with "5" and this id.
                                if (!oldcss.Equals(pagecss))
                                {
                                    p.ModiCssTime(info.ID);
                                    Web.UI.Admin.Tem.List.CreateCss("5", id);
                                }
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                // After the success alert, a script reloads the flex1 grid with
                                // this record's ID.
                                Response.Write("<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + info.ID + "');</script>");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数没有填写。"));
                        }
                        // All three save outcomes end the response here, so the edit form markup
                        // is never rendered after a save attempt.
                        Response.End();
                    }
                    else
                    {
                        title = info.Title;
                        // Config.ReadConfig parses the Content that the save branch wrote and
                        // exposes each value as a property of the same name.
                        Config ReadConfig = new Config();
                        ReadConfig.ReadConfig(info.Content);
                        PinfoPage = ReadConfig.PinfoPage;
                        // Only the two Wz values of the page and record sections pass through
                        // fun.IsZero when read back; every other value is copied as read.
                        PinfoPageWz = fun.IsZero(ReadConfig.PinfoPageWz);
                        Pcurrent = ReadConfig.Pcurrent;
                        Pcurrent_0 = ReadConfig.Pcurrent_0;
                        Pcurrent_1 = ReadConfig.Pcurrent_1;
                        Pcurrent_0Name = ReadConfig.Pcurrent_0Name;
                        Pcurrent_1Name = ReadConfig.Pcurrent_1Name;
                        Ppage = ReadConfig.Ppage;
                        Ppage_0 = ReadConfig.Ppage_0;
                        Ppage_1 = ReadConfig.Ppage_1;
                        Ppage_0Name = ReadConfig.Ppage_0Name;
                        Ppage_1Name = ReadConfig.Ppage_1Name;

                        PinfoRecord = ReadConfig.PinfoRecord;
                        PinfoRecordWz = fun.IsZero(ReadConfig.PinfoRecordWz);
                        Precord = ReadConfig.Precord;
                        Precord_0 = ReadConfig.Precord_0;
                        Precord_1 = ReadConfig.Precord_1;
                        Precord_2 = ReadConfig.Precord_2;
                        Precord_0Name = ReadConfig.Precord_0Name;
                        Precord_1Name = ReadConfig.Precord_1Name;
                        Precord_2Name = ReadConfig.Precord_2Name;

                        PTotal = ReadConfig.PTotal;
                        PTotal_0 = ReadConfig.PTotal_0;
                        PTotal_1 = ReadConfig.PTotal_1;
                        PTotal_0Name = ReadConfig.PTotal_0Name;
                        PTotal_1Name = ReadConfig.PTotal_1Name;

                        PIndex = ReadConfig.PIndex;
                        PIndex_View = ReadConfig.PIndex_View;
                        PIndexEnd = ReadConfig.PIndexEnd;
                        PIndexEndName = ReadConfig.PIndexEndName;
                        PIndexType = ReadConfig.PIndexType;
                        PIndexWz = ReadConfig.PIndexWz;
                        PIndex_0 = ReadConfig.PIndex_0;
                        PIndex_1 = ReadConfig.PIndex_1;
                        PIndex_0Name = ReadConfig.PIndex_0Name;
                        PIndex_1Name = ReadConfig.PIndex_1Name;

                        PEnd = ReadConfig.PEnd;
                        PEnd_View = ReadConfig.PEnd_View;
                        PEndType = ReadConfig.PEndType;
                        PEndWz = ReadConfig.PEndWz;
                        PEnd_0 = ReadConfig.PEnd_0;
                        PEnd_1 = ReadConfig.PEnd_1;
                        PEnd_0Name = ReadConfig.PEnd_0Name;
                        PEnd_1Name = ReadConfig.PEnd_1Name;

                        Ppagelist = ReadConfig.Ppagelist;
                        PpagelistType = ReadConfig.PpagelistType;
                        PpagelistWz = ReadConfig.PpagelistWz;
                        AllPage = ReadConfig.AllPage;
                        Pstate_0 = ReadConfig.Pstate_0;
                        Pstate_1 = ReadConfig.Pstate_1;
                        Pstate_0Name = ReadConfig.Pstate_0Name;
                        Pstate_1Name = ReadConfig.Pstate_1Name;

                        Pform = ReadConfig.Pform;
                        PformWz = ReadConfig.PformWz;
                        Pgo = ReadConfig.Pgo;
                        PgoMess = ReadConfig.PgoMess;
                        Pform_0 = ReadConfig.Pform_0;
                        Pform_1 = ReadConfig.Pform_1;
                        Pform_2 = ReadConfig.Pform_2;
                        Pform_0Name = ReadConfig.Pform_0Name;
                        // The source property is spelled pform_1Name, unlike its neighbours.
                        Pform_1Name = ReadConfig.pform_1Name;

                        pagecss = ReadConfig.PageCss;

                        // The site settings are read only to decide WebTemPath.
                        Web.Model.Admin.System.SiteInfo info_site = new Web.UI.Admin.System.SiteInfo().GetInfo();

                        // Only the value 1 sets WebTemPath to the model domain URL; any other
                        // value leaves it empty.
                        if (info_site.IsOpenSecondDomain == 1)
                        {
                            WebTemPath = info_site.ModelDomainUrl;
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
        /// <summary>
        /// Builds the HTML preview row. Each section's cell is written into the slot at int.Parse
        /// of its Wz field, and the slots are then joined from 0 to 5, so the Wz values set the
        /// left-to-right order. For example, PIndexWz "0" and PinfoPageWz "2" put the PIndex cell
        /// first and PinfoPage third. Each Wz value must parse as an integer from 0 to 5. When two
        /// sections share a value, the one assigned later replaces the earlier cell.
        /// </summary>
        public string PageList()
        {
            // Six slots for the six sections, all starting empty, so a slot that no section claims
            // adds nothing to the output.
            string[] listout = new string[6] { "", "", "", "", "", "" };
            StringBuilder list = new StringBuilder();
            // The page numbers and record counts in these cells are literal; only the labels come
            // from Language.getKeyValue, whose text is filled through its {0} and {1} markers.
            listout[int.Parse(PinfoPageWz)] = "<th id=\"PinfoPage\"><span class=\"PinfoPage\"><span class=\"Pcurrent\">" + string.Format(Language.getKeyValue("第{0}页"), "<b>7</b>") + "</span><span class=\"Ppage\">" + string.Format(Language.getKeyValue("共{0}页"), "<b>11</b>") + "</span></span></th>";
            listout[int.Parse(PinfoRecordWz)] = "<th id=\"PinfoRecord\"><span class=\"PinfoRecord\"><span class=\"Precord\">" + string.Format(Language.getKeyValue("第{0}到{1}条记录"), "<b>70</b>", "<b>80</b>") + "</span><span class=\"PTotal\">" + string.Format(Language.getKeyValue("共{0}记录"), "<b>633</b>") + "</span></span></th>";
            // The PIndexEnd separator is emitted hidden with display:none.
            listout[int.Parse(PIndexWz)] = "<th id=\"PIndex\"><span class=\"PIndex\"><a class=\"Pindex\" href=\"\" onclick=\"return false;\">" + string.Format(Language.getKeyValue("首页"), "") + "</a><a class=\"Pprev\" href=\"\" onclick=\"return false;\">" + Language.getKeyValue("上一页") + "</a></span><span class=\"PIndexEnd\" style=\"display:none;\">|</span></th>";
            // The link marked with the Pmodern class is followed by the AllPage span; the Pstate
            // spans wrap the whole list.
            listout[int.Parse(PpagelistWz)] = "<th id=\"Ppagelist\"><span class=\"Ppagelist\"><span class=\"Pstate\">" + Language.getKeyValue("第") + "</span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">1</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">2</a></span><span>...</span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">5</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">6</a></span><span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" onclick=\"return false;\">7</a><span class=\"AllPage\">/77</span></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">8</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">9</a></span><span>...</span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">76</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">77</a></span><span class=\"Pstate\">" + Language.getKeyValue("页") + "</span></span></th>";
            listout[int.Parse(PEndWz)] = "<th id=\"PEnd\"><span class=\"PEnd\"><a class=\"Pnext\" href=\"\" onclick=\"return false;\">" + Language.getKeyValue("下一页") + "</a><a class=\"Pend\" href=\"\" onclick=\"return false;\">" + Language.getKeyValue("尾页") + "</a></span></th>";
            // The jump box's key-up and paste handlers strip non-digits from its value; the submit
            // button's label is the only field value used in any cell.
            listout[int.Parse(PformWz)] = "<th id=\"Pform\"><span class=\"Pform\"><span class=\"Pmes1\">" + Language.getKeyValue("跳转到：") + "</span><input type=\"text\" value=\"7\" name=\"PageV\" class=\"Pbd\" onkeyup=\"this.value=this.value.replace(/\\D/g, '');\" onafterpaste=\"this.value=this.value.replace(/\\D/g, '');\"><span class=\"Pmes2\">" + Language.getKeyValue("页") + "</span><input type=\"submit\" class=\"Pgo\" value=\"" + Pgo + "\" iconok=\"OK\"></span></th>";
            // Joining in slot order turns the Wz positions into the cell order.
            for (int i = 0; i < listout.Length; i++)
            {
                list.Append(listout[i]);
            }
            return list.ToString();
        }
    }
}
