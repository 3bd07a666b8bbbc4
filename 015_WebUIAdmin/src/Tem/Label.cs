/*
 * Builds admin HTML for template labels that are loaded through the business-layer Label class.
 * Read writes one label's stored content straight into the current response, or shows a localized
 * alert when the id matches nothing. ReadView loads the whole label list once. For each flag that
 * is set, it filters that list by LabelType and wraps the matches in a fieldset with a localized
 * legend, using View to append one list item per label. The sections always appear in the order
 * List, Navigate, Seo, IF, FOR, OR.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Text;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using VelbeVio.Window;
using Web.Language;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 模板标签
    /// </summary>
    public class Label
    {

        /// <summary>
        /// 输出一个内容
        /// </summary>
        /// <param name="LabelSList"></param>
        /// <param name="str"></param>
        private static void View(List<Model.Admin.Tem.Label> LabelSList, ref StringBuilder str)
        {
            foreach (Model.Admin.Tem.Label item in LabelSList)
            {
                // A label with ID 5 and Title Home becomes <li><a href="#5"
                // type="...">Home</a></li>, so the ID is used as a link fragment and Type rides
                // along as an attribute.
                str.Append("<li><a href=\"#" + item.ID + "\" type=\"" + item.Type + "\">" + item.Title + "</a></li>");
            }
        }

        /// <summary>
        /// 输出单个标签内容
        /// </summary>
        /// <param name="id">标签标识</param>
        public static void Read(string id)
        {
            Web.BLL.Admin.Tem.Label Bll = new Web.BLL.Admin.Tem.Label();
            // A null result means no label matched the id, and that case is handled below instead
            // of writing content.
            Model.Admin.Tem.Label Model = Bll.Read(id);
            if (Model != null)
            {
                // The stored content is written to the response as is, with nothing wrapped around
                // it.
                HttpContext.Current.Response.Write(Model.Content);
            }
            else
            {
                // The alert text is looked up by its Chinese message key, so it follows the
                // current language.
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("未找到相关信息。"));
            }
        }

        /// <summary>
        /// 读取关于标签
        /// </summary>
        /// <returns></returns>
        public static string ReadView(bool ListObj, bool NavigateObj, bool SeoObj, bool IfObj, bool ForObj, bool OrObj)
        {
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Tem.Label Bll = new Web.BLL.Admin.Tem.Label();
            // The list is fetched once and every enabled section filters this same copy.
            List<Model.Admin.Tem.Label> LabelList = Bll.ReadList();
            // This variable is reused and overwritten by each section's filter.
            List<Model.Admin.Tem.Label> LabelSList = null;
            if (ListObj)
            {
                // Matching is exact and case-sensitive, so a LabelType of "list" would not land in
                // this section.
                LabelSList = LabelList.FindAll(l => { return l.LabelType == "List"; });
                // FindAll gives an empty list when nothing matches, so the Count test is what
                // drops a section with no labels, leaving no empty fieldset.
                if (LabelSList != null && LabelSList.Count > 0)
                {
                    str.Append("<fieldset><legend>" + Web.Language.Language.getKeyValue("常用标签") + "</legend><ol>");
                    View(LabelSList, ref str);//输出
                    str.Append("</ol></fieldset>");
                }
            }
            if (NavigateObj)
            {
                LabelSList = LabelList.FindAll(l => { return l.LabelType == "Navigate"; });
                if (LabelSList != null && LabelSList.Count > 0)
                {
                    str.Append("<fieldset><legend>" + Web.Language.Language.getKeyValue("面包屑导航") + "</legend><ol>");
                    View(LabelSList, ref str);//输出
                    str.Append("</ol></fieldset>");
                }
            }
            if (SeoObj)
            {
                LabelSList = LabelList.FindAll(l => { return l.LabelType == "Seo"; });
                if (LabelSList != null && LabelSList.Count > 0)
                {
                    str.Append("<fieldset><legend>" + Web.Language.Language.getKeyValue("Seo优化") + "</legend><ol>");
                    View(LabelSList, ref str);//输出
                    str.Append("</ol></fieldset>");
                }
            }
            if (IfObj)
            {
                // The last three types are compared in upper case ("IF", "FOR", "OR"), unlike
                // List, Navigate and Seo.
                LabelSList = LabelList.FindAll(l => { return l.LabelType == "IF"; });
                if (LabelSList != null && LabelSList.Count > 0)
                {
                    str.Append("<fieldset><legend>" + Web.Language.Language.getKeyValue("IF语句") + "</legend><ol>");
                    View(LabelSList, ref str);//输出
                    str.Append("</ol></fieldset>");
                }
            }
            if (ForObj)
            {
                LabelSList = LabelList.FindAll(l => { return l.LabelType == "FOR"; });
                if (LabelSList != null && LabelSList.Count > 0)
                {
                    str.Append("<fieldset><legend>" + Web.Language.Language.getKeyValue("For语句") + "</legend><ol>");
                    View(LabelSList, ref str);//输出
                    str.Append("</ol></fieldset>");
                }
            }
            if (OrObj)
            {
                LabelSList = LabelList.FindAll(l => { return l.LabelType == "OR"; });
                if (LabelSList != null && LabelSList.Count > 0)
                {
                    str.Append("<fieldset><legend>" + Web.Language.Language.getKeyValue("OR语句") + "</legend><ol>");
                    View(LabelSList, ref str);//输出
                    str.Append("</ol></fieldset>");
                }
            }
            // When every flag is false or no labels match, the result is an empty string.
            return str.ToString();
        }
    }
}
