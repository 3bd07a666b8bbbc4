/*
 * Holds the display settings for a pager. These cover the current page, the page count, the record
 * range, the total, the first and previous links, the next and last links, the page list and the
 * jump form, with each part's display flags, orderid values and label texts. Each field starts
 * with a built-in default. ReadConfig loads XML from a template file, from a default file beside
 * the assembly, or from a string of XML passed directly, and then reassigns every field from it.
 */
using System;
using System.Reflection;
using System.IO;
using System.Web;
using Base.Fun;
using Base.IO;
using Base.Cache;
using Base.Xml;

namespace Base.Page
{
    public class Config
    {
        /// <summary>
        /// All values are kept as strings, exactly as ReadConfig reads them from attributes and
        /// node text.
        /// </summary>
        public string PinfoPage = "1";
        public string PinfoPageWz = "0";
        public string Pcurrent = "0";
        public string Pcurrent_0 = "0";
        public string Pcurrent_1 = "0";
        /// <summary>
        /// Label texts placed around the current page number. Pcurrent_0 and Pcurrent_1 hold the
        /// display values of the same two page nodes.
        /// </summary>
        public string Pcurrent_0Name = "第";
        public string Pcurrent_1Name = "页";
        //**********
        public string Ppage = "1";
        public string Ppage_0 = "1";
        public string Ppage_1 = "1";
        public string Ppage_0Name = "共";
        public string Ppage_1Name = "页";
        //**********
        public string PinfoRecord = "1";
        public string PinfoRecordWz = "1";
        public string Precord = "0";
        public string Precord_0 = "0";
        public string Precord_1 = "0";
        public string Precord_2 = "0";
        //**********
        public string Precord_0Name = "第";
        public string Precord_1Name = "至";
        public string Precord_2Name = "条记录";

        public string PTotal = "1";
        public string PTotal_0 = "1";
        public string PTotal_1 = "1";
        public string PTotal_0Name = "共";
        public string PTotal_1Name = "记录";
        //**********
        public string PIndex = "1";
        public string PIndex_View = "0";
        public string PIndexType = "0";
        public string PIndexEnd = "0";
        /// <summary>
        /// Text of the PIndex/end node; PIndexEnd holds that node's display value.
        /// </summary>
        public string PIndexEndName = "|";

        public string PIndexWz = "1";
        public string PIndex_0 = "1";
        public string PIndex_1 = "1";
        public string PIndex_0Name = "首页";
        public string PIndex_1Name = "上一页";
        //**********
        public string PEnd = "1";
        public string PEnd_View = "0";
        public string PEndType = "0";
        public string PEndWz = "3";
        public string PEnd_0 = "1";
        public string PEnd_1 = "1";
        public string PEnd_0Name = "下一页";
        public string PEnd_1Name = "尾页";
        //**********
        public string Ppagelist = "1";
        public string PpagelistType = "1";
        public string PpagelistWz = "2";
        public string AllPage = "0";
        public string Pstate_0 = "1";
        public string Pstate_0Name = "第";
        public string Pstate_1 = "1";
        public string Pstate_1Name = "页";
        //**********
        public string Pform = "1";
        public string PformWz = "4";
        public string Pgo = "go";
        public string PgoMess = "请重新输入，跳转页码不正确。";
        public string Pform_0 = "0";
        public string Pform_0Name = "跳转到：";
        public string Pform_1 = "0";
        public string pform_1Name = "页";
        /// <summary>
        /// Display value of the Pform/pgo node, whose own text goes to Pgo.
        /// </summary>
        public string Pform_2 = "1";

        /// <summary>
        /// Loaded from the PageCss node text after FNoSql; empty by default.
        /// </summary>
        public string PageCss = "";
        #region 读取配置文件 模板读取
        /// <summary>
        /// Gives the folder of the executing assembly with a trailing backslash.
        /// </summary>
        private string GetAssemblyPath()
        {
            string FilePath = Assembly.GetExecutingAssembly().CodeBase;
            FilePath = FilePath.Substring("file:///".Length, FilePath.Length - "file:///".Length).Replace("/", "\\");
            return Path.GetDirectoryName(FilePath) + "\\";
        }
        /// <summary>
        /// FilePath may be empty, a string of XML, a full path containing a colon, or a bare
        /// template name.
        /// </summary>
        public void ReadConfig(string FilePath)
        {
            if (FilePath.Length == 0)
            {
                // With no path given, DefaultPage.xml beside the assembly is used.
                FilePath = this.GetAssemblyPath() + "DefaultPage.xml";
            }
            string readconfig = "";
            // A value holding both < and > is treated as the XML text itself, not as a path.
            if (FilePath.Contains("<") && FilePath.Contains(">"))
            {
                readconfig = FilePath;
            }
            else
            {
                if (!FilePath.Contains(":"))
                {
                    // A bare name such as list becomes MapPath() + /Template/System/Page/list.yq.
                    FilePath = Management.MapPath() + "/Template/System/Page/" + FilePath + ".yq";
                }
                // When the file is missing, nothing is loaded and every default stays.
                if (FilePath.isexist())
                {
                    Cache.Cache ca = new Cache.Cache();
                    // The cache key is the MD5 of the path. A path containing a colon is read as a
                    // physical path; any other is mapped through Server.MapPath.
                    readconfig = ca.GetFile(Md5.MD5(FilePath), FilePath.Contains(":") ? FilePath : HttpContext.Current.Server.MapPath(FilePath));
                    ca.Dispose();
                }
            }
            // Once any text is found, every field of the class is reassigned from whatever
            // XmlHelper returns, so the defaults survive only when no config text is found.
            if (readconfig.Length > 0)
            {
                //读取配置文件
                Xml.XmlHelper xmc = new Xml.XmlHelper("", readconfig);
                PinfoPageWz = xmc.GetAttributeValue("PinfoPage", "orderid");
                PinfoPage = xmc.GetAttributeValue("PinfoPage", "display");
                Pcurrent = xmc.GetAttributeValue("PinfoPage/Pcurrent", "display");
                // The index picks one of the repeated page nodes; 0 is the first.
                Pcurrent_0 = xmc.GetAttributeValue("PinfoPage/Pcurrent/page", 0, "display");
                Pcurrent_0Name = xmc.GetValue("PinfoPage/Pcurrent/page", 0);
                Pcurrent_1 = xmc.GetAttributeValue("PinfoPage/Pcurrent/page", 1, "display");
                Pcurrent_1Name = xmc.GetValue("PinfoPage/Pcurrent/page", 1);
                Ppage = xmc.GetAttributeValue("PinfoPage/Ppage", "display");
                Ppage_0 = xmc.GetAttributeValue("PinfoPage/Ppage/page", 0, "display");
                Ppage_0Name = xmc.GetValue("PinfoPage/Ppage/page", 0);
                Ppage_1 = xmc.GetAttributeValue("PinfoPage/Ppage/page", 1, "display");
                Ppage_1Name = xmc.GetValue("PinfoPage/Ppage/page", 1);
                PinfoRecordWz = xmc.GetAttributeValue("PinfoRecord", "orderid");
                PinfoRecord = xmc.GetAttributeValue("PinfoRecord", "display");
                PTotal = xmc.GetAttributeValue("PinfoRecord/PTotal", "display");
                PTotal_0 = xmc.GetAttributeValue("PinfoRecord/PTotal/page", 0, "display");
                PTotal_0Name = xmc.GetValue("PinfoRecord/PTotal/page", 0);
                PTotal_1 = xmc.GetAttributeValue("PinfoRecord/PTotal/page", 1, "display");
                PTotal_1Name = xmc.GetValue("PinfoRecord/PTotal/page", 1);
                Precord = xmc.GetAttributeValue("PinfoRecord/Precord", "display");
                Precord_0 = xmc.GetAttributeValue("PinfoRecord/Precord/page", 0, "display");
                Precord_0Name = xmc.GetValue("PinfoRecord/Precord/page", 0);
                Precord_1 = xmc.GetAttributeValue("PinfoRecord/Precord/page", 1, "display");
                Precord_1Name = xmc.GetValue("PinfoRecord/Precord/page", 1);
                Precord_2 = xmc.GetAttributeValue("PinfoRecord/Precord/page", 2, "display");
                Precord_2Name = xmc.GetValue("PinfoRecord/Precord/page", 2);
                //PfirstPage
                PIndex = xmc.GetAttributeValue("PIndex", "display");
                PIndexWz = xmc.GetAttributeValue("PIndex", "orderid");
                // Type, view, orderid and display are separate attributes of the same PIndex node.
                PIndexType = xmc.GetAttributeValue("PIndex", "Type");
                PIndex_View = xmc.GetAttributeValue("PIndex", "view");
                PIndexEnd = xmc.GetAttributeValue("PIndex/end", "display");
                PIndexEndName = xmc.GetValue("PIndex/end");
                PIndex_0 = xmc.GetAttributeValue("PIndex/page", 0, "display");
                PIndex_0Name = xmc.GetValue("PIndex/page", 0);
                PIndex_1 = xmc.GetAttributeValue("PIndex/page", 1, "display");
                PIndex_1Name = xmc.GetValue("PIndex/page", 1);

                //Pend
                PEnd = xmc.GetAttributeValue("PEnd", "display");
                PEndWz = xmc.GetAttributeValue("PEnd", "orderid");
                PEndType = xmc.GetAttributeValue("PEnd", "Type");
                PEnd_View = xmc.GetAttributeValue("PEnd", "view");
                PEnd_0 = xmc.GetAttributeValue("PEnd/page", 0, "display");
                PEnd_0Name = xmc.GetValue("PEnd/page", 0);
                PEnd_1 = xmc.GetAttributeValue("PEnd/page", 1, "display");
                PEnd_1Name = xmc.GetValue("PEnd/page", 1);

                //Plist
                Ppagelist = xmc.GetAttributeValue("Ppagelist", "display");
                PpagelistWz = xmc.GetAttributeValue("Ppagelist", "orderid");
                PpagelistType = xmc.GetAttributeValue("Ppagelist", "Type");
                AllPage = xmc.GetAttributeValue("Ppagelist/AllPage", "display");
                Pstate_0 = xmc.GetAttributeValue("Ppagelist/page", 0, "display");
                Pstate_0Name = xmc.GetValue("Ppagelist/page", 0);
                Pstate_1 = xmc.GetAttributeValue("Ppagelist/page", 1, "display");
                Pstate_1Name = xmc.GetValue("Ppagelist/page", 1);

                //Pform
                Pform = xmc.GetAttributeValue("Pform", "display");
                PformWz = xmc.GetAttributeValue("Pform", "orderid");
                // Pgo comes from the text of Pform/pgo, and PgoMess from the text of Pform/mes.
                Pgo = xmc.GetValue("Pform/pgo");
                Pform_2 = xmc.GetAttributeValue("Pform/pgo", "display");
                PgoMess = xmc.GetValue("Pform/mes");
                Pform_0 = xmc.GetAttributeValue("Pform/pmes", 0, "display");
                Pform_0Name = xmc.GetValue("Pform/pmes", 0);
                Pform_1 = xmc.GetAttributeValue("Pform/pmes", 1, "display");
                pform_1Name = xmc.GetValue("Pform/pmes", 1);
                PageCss = xmc.GetValue("PageCss").FNoSql();
            }
        }
        #endregion
    }
}
