/*
 * Manages saved display schemes for categories and specials. ReadData renders the editing table,
 * Update saves what that table posts, ReadSelect lists matching schemes as options, and Del
 * removes one. Every posted field name ends in "_" plus Type, so ReadData and Update must be
 * called with the same Type for the values to line up. Schemes are keyed by Type and the ClassID
 * they were saved from, and ReadSelect uses those ClassIDs as option values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.Fun;

namespace Web.UI.Admin
{
    public class CategorySpecial_ViewScheme
    {
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ClassID"></param>
        public static void Del(string Type, string ClassID)
        {
            Web.BLL.Admin.CategorySpecial_ViewScheme BLL = new Web.BLL.Admin.CategorySpecial_ViewScheme();
            BLL.Delete(Type, ClassID);
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void Update(string Type, string ClassID)
        {
            Web.BLL.Admin.CategorySpecial_ViewScheme BLL = new Web.BLL.Admin.CategorySpecial_ViewScheme();
            Web.Model.Admin.CategorySpecial_ViewScheme info = new Web.Model.Admin.CategorySpecial_ViewScheme();
            info.Type = Type;
            info.ClassID = ClassID;
            // An empty title after fun.NoCon removes the scheme instead of saving it, so clearing
            // the name field deletes the scheme.
            info.Title = fun.NoCon(Fetch.getpost("Title_" + Type));
            if (string.IsNullOrEmpty(info.Title))
            {
                BLL.Delete(Type, ClassID);
                return;
            }
            // Depth is stored as posted; ReadData treats it as a comma-separated list of level
            // numbers.
            info.Depth = Fetch.getpost("Depth_" + Type);
            info.ParentID = fun.IsZero(Fetch.getpost("ParentID_" + Type));
            info.Default = fun.IsZero(Fetch.getpost("Default_" + Type));
            // Update runs first and insert second: a return of 0 from Update is taken to mean no
            // row exists yet for this Type and ClassID, so one is inserted.
            if (BLL.Update(info) == 0)
            {
                BLL.Insert(info);
            }
        }
        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="CateType"></param>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public static string ReadSelect(string Type, string CateType, string ParentID)
        {
            StringBuilder sb = new StringBuilder();
            int Depth = 0;
            string Path = "0";
            // A numeric ParentID means the list is for a new child: its level is the parent's
            // level plus one, and its path is the parent's path followed by the parent. For parent
            // 5 at level 1 whose GetParentPath is "0,3", Depth is 2 and Path is "0,3,5". Otherwise
            // Depth 0 and Path "0" are used. int.Parse throws if fun.IsZero returns a non-integer.
            if (fun.pnumeric(ParentID))
            {
                if (Type.Equals("0"))
                {
                    Depth = int.Parse(fun.IsZero(Web.UI.Admin.Category.GetDepth(ParentID))) + 1;
                    Path = Web.UI.Admin.Category.GetParentPath(ParentID) + "," + ParentID;
                }
                else
                {
                    Depth = int.Parse(fun.IsZero(Web.UI.Admin.Special.GetDepth(ParentID))) + 1;
                    Path = Web.UI.Admin.Special.GetParentPath(ParentID) + "," + ParentID;
                }
            }
            sb.Append("<option value=\"\">" + Language.Language.getKeyValue("请选择栏目显示方案") + "</option>");
            Web.BLL.Admin.CategorySpecial_ViewScheme BLL = new Web.BLL.Admin.CategorySpecial_ViewScheme();
            List<Web.Model.Admin.CategorySpecial_ViewScheme> ListInfo = BLL.ReadList(Type, CateType, Path, Depth.ToString());
            string Select = "";
            bool F = false;
            // Only the first scheme whose Default is "1" is marked selected. F turns on at that
            // row and Select is cleared right after the row is written, so later defaults become
            // plain options.
            foreach (Web.Model.Admin.CategorySpecial_ViewScheme info in ListInfo)
            {
                if (!F && info.Default.Equals("1"))
                {
                    F = true;
                    Select = " selected=\"Selected\"";
                }
                sb.Append("<option" + Select + " value=\"" + info.ClassID + "\">" + global::System.Web.HttpUtility.HtmlEncode(info.Title) + "</option>");
                if (F)
                {
                    Select = "";
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="CateParentID"></param>
        /// <returns></returns>
        public static string ReadData(string Type, string ClassID, string CateParentID)
        {
            StringBuilder sb = new StringBuilder();
            string Title = "";
            string Depth = "";
            string ParentID = "";
            string Default = "";
            int DepthInt = 0;
            string Path = "";
            List<Web.Model.Admin.CategorySpecialClassID> ListInfo = new List<Web.Model.Admin.CategorySpecialClassID>();
            Web.BLL.Admin.Category BLLC = new Web.BLL.Admin.Category();
            // When editing an existing class, the saved scheme fills the fields if one exists, and
            // the level and path are the class's own. When adding under CateParentID, the parent's
            // level plus one and the path through the parent are used instead. With neither,
            // DepthInt stays 0 and the range list is empty.
            if (fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.CategorySpecial_ViewScheme BLL = new Web.BLL.Admin.CategorySpecial_ViewScheme();
                Web.Model.Admin.CategorySpecial_ViewScheme info = BLL.Read(Type, ClassID);
                if (info != null)
                {
                    Title = info.Title;
                    Depth = info.Depth;
                    ParentID = info.ParentID;
                    Default = info.Default;
                }
                if (Type.Equals("0"))
                {
                    DepthInt = int.Parse(fun.IsZero(Web.UI.Admin.Category.GetDepth(ClassID)));
                    Path = Web.UI.Admin.Category.GetParentPath(ClassID) + "," + ClassID;
                    ListInfo = BLLC.ReadList_Depth(Path);
                }
                else
                {
                    DepthInt = int.Parse(fun.IsZero(Web.UI.Admin.Special.GetDepth(ClassID)));
                    Path = Web.UI.Admin.Special.GetParentPath(ClassID) + "," + ClassID;
                    Web.BLL.Admin.Special SBLL = new Web.BLL.Admin.Special();
                    ListInfo = SBLL.ReadList_Depth(Path);
                }
            }
            else if (fun.pnumeric(CateParentID))
            {
                if (Type.Equals("0"))
                {
                    DepthInt = int.Parse(fun.IsZero(Web.UI.Admin.Category.GetDepth(CateParentID))) + 1;
                    Path = Web.UI.Admin.Category.GetParentPath(CateParentID) + "," + CateParentID;
                    ListInfo = BLLC.ReadList_Depth(Path);
                }
                else
                {
                    DepthInt = int.Parse(fun.IsZero(Web.UI.Admin.Special.GetDepth(CateParentID))) + 1;
                    Path = Web.UI.Admin.Special.GetParentPath(CateParentID) + "," + CateParentID;
                    Web.BLL.Admin.Special SBLL = new Web.BLL.Admin.Special();
                    ListInfo = SBLL.ReadList_Depth(Path);
                }
            }
            // Three levels beyond the current one are offered. DepthInt 2 gives boxes 0 to 5,
            // labelled as levels 1 to 6.
            int FinalDepth = DepthInt + 3;
            sb.Append("<br/><table class=\"table StyleView\" width=\"100%\">");
            sb.Append("<tr>");
            sb.Append("<th style=\"text-align:center\" colspan=\"2\"><b>" + Language.Language.getKeyValue("存为栏目显示方案") + "</b></th>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"120\">" + Language.Language.getKeyValue("名称") + "：</th>");
            sb.Append("<td align=\"left\"><input type=\"text\" name=\"Title_" + Type + "\" value=\"" + global::System.Web.HttpUtility.HtmlEncode(Title) + "\" size=\"50\" /></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"120\">" + Language.Language.getKeyValue("可用级别") + "：</th>");
            sb.Append("<td align=\"left\">");
            for (int i = 0; i <= FinalDepth; i++)
            {
                // The current level's box is checked and disabled. Browsers do not submit disabled
                // controls, so that level is not part of the posted Depth_ value. Every other box
                // is checked when its number is a whole entry of the saved Depth.
                sb.Append("<input type=\"checkbox\" name=\"Depth_" + Type + "\" id=\"Depth_" + Type + "_" + i.ToString() + "\" value=\"" + i + "\" " + (i == DepthInt ? " disabled=\"disabled\" checked=\"checked\"" : ("," + Depth + ",").Contains("," + i + ",") ? " checked=\"checked\"" : "") + "/><label for=\"Depth_" + Type + "_" + i + "\">" + string.Format(Language.Language.getKeyValue("{0}级栏目"), (i + 1).ToString()) + "</label>");
            }
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"120\">" + Language.Language.getKeyValue("可用范围") + "：</th>");
            sb.Append("<td align=\"left\"><select name=\"ParentID_" + Type + "\"><option value=\"0\">" + Language.Language.getKeyValue("全局") + "</option>");
            foreach (Web.Model.Admin.CategorySpecialClassID info in ListInfo)
            {
                // Each option is indented by four non-breaking spaces per level via
                // int.Parse(info.Depth), which throws on a non-integer depth. The saved ParentID
                // is pre-selected, and 0 stands for the global range.
                sb.Append("<option value=\"" + info.ClassID + "\"" + (ParentID.Equals(info.ClassID) ? " selected=\"selected\"" : "") + ">" + fun.RepeatString("&nbsp;&nbsp;&nbsp;&nbsp;", int.Parse(info.Depth)) + "└" + info.ClassName + "</option>");
            }
            sb.Append("</select></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"120\">" + Language.Language.getKeyValue("默认选中") + "：</th>");
            sb.Append("<td align=\"left\"><input type=\"checkbox\" name=\"Default_" + Type + "\"" + (Default.Equals("1") ? " checked=\"checked\"" : "") + " value=\"1\" size=\"50\" /></td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
