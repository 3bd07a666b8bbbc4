/*
 * Builds HTML for custom option groups and their tree of items, and exports and imports those
 * trees. Custom lists the groups as option tags and renders cascading selects, one per level from
 * 0 to the group's maximum depth, each filled by Custom_Item.GetOption from the item chosen in the
 * level above. Custom_Item reads, pages and recursively deletes items through the business layer.
 * It also writes a group as tab-separated lines of id, title, parent id and depth, and reads them
 * back by mapping old ids to newly inserted ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using static Base.Conn.Json;
using Base.Fun;
using Base.IO;
using Base.UpFiles;
using Web.Language;
using VelbeVio.Window;
using VelbeVio.Window.Model;
using VelbeVio.Window.List;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.List.Model;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.BLL.Admin.System;
using Web.BLL.Admin.Content;
using Web.UI.Admin.Content;
using Model_Field = Web.UI.Admin.Content.Model_Field;

namespace Web.UI.Admin.System
{
    using Language = global::Web.Language.Language;

    public class Custom
    {
        #region 数据相关

        /// <summary>
        /// 生成文章模型，下拉框
        /// </summary>
        /// <returns></returns>
        public static string SelectOptionList()
        {
            StringBuilder strOption = new StringBuilder();
            Web.BLL.Admin.System.Custom CBLL = new Web.BLL.Admin.System.Custom();
            List<Web.Model.Admin.System.Custom> Models = CBLL.ReadList();
            foreach (Web.Model.Admin.System.Custom Model in Models)
            {
                // Emits one option per group, with the id as value and the title as text, in the
                // order ReadList returns them.
                strOption.Append("<option value=" + Model.id + ">" + Model.title + "</option>");
            }
            return strOption.ToString();
        }

        /// <summary>
        /// 生成多级联动下拉框
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="FieldID">字段ID</param>
        /// <param name="CostomID">类型ID</param>
        /// <param name="FormName">表单名称</param>
        /// <param name="Value">默认值，以逗号分隔</param>
        /// <param name="LayoutType">布局类型</param>
        /// <param name="checkStr">验证字符串</param>
        /// <param name="IsTitle">是否值title</param>
        /// <param name="IsRequired">是否必填</param>
        public static string ModelValue(string ModelID, string FieldID, string CostomID, string FormName, string Value, Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType, string checkStr, bool IsTitle, bool IsRequired)
        {
            StringBuilder Str = new StringBuilder();
            // The loop runs from 0 to MaxDepth inclusive, so MaxDepth 2 renders three selects with
            // ids FormName＿0 to FormName＿2, all sharing the name FormName.
            int MaxDepth = Custom_Item.GetMaxDepath(CostomID);
            string[] Values = Value.Split(new char[] { ',' });
            // ParentID starts at "0", so the first select lists root items. GetOption then
            // overwrites it by ref with the id matching Values[i], or with "" when nothing
            // matches. Deeper selects get options only while ParentID passes fun.IsNumeric, so an
            // unmatched level leaves the levels below it empty until the user picks.
            string ParentID = "0";
            string CheckClass = Model_Field.checkStrClass(checkStr, (IsRequired ? "validate[required] " : "") + "select");
            for (int i = 0; i <= MaxDepth; i++)
            {
                Str.Append("<span style=\"padding-right:10px;\"><select name=\"" + FormName + "\" id=\"" + FormName + "＿" + i.ToString() + "\"" + CheckClass);
                // Every select except the last gets an onchange handler that shows a loading
                // option in the next select and fetches its options by Ajax, passing the chosen
                // option's data-id, which is the item id. System layouts call the admin page, and
                // other layouts call the Plus page.
                if (i < MaxDepth)
                {
                    Str.Append(" onchange=\"$('#" + FormName + "＿" + (i + 1).ToString() + "').html('<option>" + Language.getKeyValue("正在读取，请稍候...") + "</option>');");
                    if (Web.UI.Admin.Content.Model_Layout.IsSystemLayout(LayoutType))
                    {
                        Str.Append("AjaxFun('AdminFun/ReadFieldMessage.aspx','view=" + ((int)LayoutType).ToString() + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&FieldValue='+$(this).find('option:selected').attr('data-id'),'','#" + FormName + "＿" + (i + 1).ToString() + "')");
                    }
                    else
                    {
                        Str.Append("AjaxFun('/Plus/FieldMessage/ReadFieldMessage.aspx','view=" + ((int)LayoutType).ToString() + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&FieldValue='+$(this).find('option:selected').attr('data-id'),'#" + FormName + "＿" + (i + 1).ToString() + "')");
                    }
                    Str.Append("\"");
                }
                Str.Append(">");
                if (fun.IsNumeric(ParentID))
                {
                    Str.Append(Custom_Item.GetOption(ParentID, CostomID, Values.Length > i ? Values[i] : "", IsTitle, ref ParentID));
                }
                Str.Append("</select></span>");
            }
            return Str.ToString();
        }
        #endregion
    }

    public class Custom_Item
    {
        #region 外部调用函数
        /// <summary>
        /// 获取Banner图
        /// </summary>
        public static string GetBanner(string ID)
        {
            // Walks from the item up to the root by recursing on parentid, and stops at an ID that
            // fails fun.pnumeric. The item's title comes first and its ancestors follow. Example:
            // C under B under A gives ">> C >> B >> A".
            StringBuilder Str = new StringBuilder();
            if (fun.pnumeric(ID))
            {
                Web.BLL.Admin.System.Custom_Item CBLL = new Web.BLL.Admin.System.Custom_Item();
                Web.Model.Admin.System.Custom_Item CModel = CBLL.Read(ID);
                Str.Append("<span>&nbsp;>>&nbsp;</span><span>" + CModel.title + "</span>");
                Str.Append(GetBanner(CModel.parentid));
            }
            return Str.ToString();
        }

        /// <summary>
        /// 获取最大深度
        /// </summary>
        /// <param name="CostomID">类型ID</param>
        public static int GetMaxDepath(string CostomID)
        {
            int return_index = 0;
            Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
            // The business-layer result passes through fun.IsZero before int.Parse; a value that
            // is still not an integer makes int.Parse throw.
            return_index = int.Parse(fun.IsZero(NCBLL.GetMaxDepth(CostomID)));
            return return_index;
        }

        /// <summary>
        /// 获取下拉框字符串
        /// </summary>
        /// <param name="ParentID">父ID</param>
        /// <param name="CostomID">类型ID</param>
        /// <param name="Value">默认选中值(特别注意)，可为空</param>
        /// <param name="IsTitle">是否值title</param>
        /// <param name="SelectID">返回默认选中的ID</param>
        public static string GetOption(string ParentID, string CostomID, string Value, bool IsTitle, ref string SelectID)
        {
            // SelectID is reset first. It ends as the id of the last item whose title (IsTitle) or
            // id equals Value, or "" when none match.
            SelectID = "";
            StringBuilder strOption = new StringBuilder();
            Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
            List<Web.Model.Admin.System.Custom_Item> Models = NCBLL.ReadOnParent(ParentID, CostomID);
            // A leading placeholder option with an empty value and data-id is always emitted.
            strOption.Append("<option value=\"\" data-id=\"\">" + Language.getKeyValue("请选择") + "</option>");

            foreach (Web.Model.Admin.System.Custom_Item Model in Models)
            {
                strOption.Append("<option data-id=\"" + Model.id + "\" value=\"");

                // data-id always carries the item id, while value carries the title or the id
                // depending on IsTitle; the cascade in ModelValue reads data-id.
                if (IsTitle)
                {
                    strOption.Append(Model.title + "\"" + fun.isSelected(Value, Model.title));
                    if (Model.title.Equals(Value))
                    {
                        SelectID = Model.id;
                    }
                }
                else
                {
                    strOption.Append(Model.id + "\"" + fun.isSelected(Value, Model.id));
                    if (Model.id.Equals(Value))
                    {
                        SelectID = Model.id;
                    }
                }
                strOption.Append(">" + Model.title + "</option>");
            }
            return strOption.ToString();
        }

        /// <summary>
        /// 获取下更深度
        /// </summary>
        public static string GetDepth(string ID)
        {
            // Gives the depth for a new child: the parent's depth plus one, or "0" when ID fails
            // fun.pnumeric. Example: a parent at depth 2 gives "3".
            string Depth = "0";
            if (fun.pnumeric(ID))
            {
                Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
                Depth = (int.Parse(NCBLL.Read(ID).depth) + 1).ToString();
            }
            return Depth;
        }

        /// <summary>
        /// 获取上级ID
        /// </summary>
        public static string GetParentID(string ID)
        {
            string ParentID = "0";
            if (fun.pnumeric(ID))
            {
                Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
                ParentID = NCBLL.Read(ID).parentid;
            }
            return ParentID;
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        public static List<Web.Model.Admin.System.Custom_Item> ReadList(string CustomID)
        {
            Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
            return NCBLL.ReadList(CustomID);
        }
        #endregion

        #region 无限极栏目相关

        /// <summary>
        /// 获取列表
        /// </summary>
        public static string getPage(string ItemID,string GroupID,string ParentID)
        {
            // A GroupID or ParentID that fails fun.pnumeric falls back to "0" before it is placed
            // in the filter text.
            GroupID = fun.pnumeric(GroupID) ? GroupID : "0";
            ParentID = fun.pnumeric(ParentID) ? ParentID : "0";
            return Web.BLL.Admin.PageMessage.ReadPage(ItemID, SiteInfo.GetPageSize(), "Sys_Custom_Item", "ID", "[CustomID]=" + GroupID + " and [ParentID]=" + ParentID, "order by [OrderID] asc,[id] asc");
        }

        /// <summary>
        /// 返回父节点的名字
        /// </summary>
        public static string GetTitle(string ParentID)
        {
            string title = "";
            if (fun.pnumeric(ParentID))
            {
                Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
                title = NCBLL.Read(ParentID).title;
            }
            return title;
        }

        /// <summary>
        /// 删除节点及其下级
        /// </summary>
        public static void Del(string ID)
        {
            Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
            // Deletes depth-first. Each child found by ReadOnParent(ID, "0") is removed with its
            // own subtree before the node itself.
            List<Web.Model.Admin.System.Custom_Item> Models = NCBLL.ReadOnParent(ID, "0");
            foreach (Web.Model.Admin.System.Custom_Item Model in Models)
            {
                Del(Model.id);
            }
            NCBLL.Delete(ID);
        }
        #endregion

        #region 导入导出
        /// <summary>
        /// 文件导出
        /// </summary>
        static public bool Export(string GroupID)
        {
            bool Success = false;
            Web.BLL.Admin.System.Custom CBLL = new Web.BLL.Admin.System.Custom();
            // The download name is the group title passed through fun.FNoSql and
            // File.FileNameSpecial, with ".txt" added.
            string FileName = Base.IO.File.FileNameSpecial(fun.FNoSql(CBLL.Read(GroupID).title));
            Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
            List<Web.Model.Admin.System.Custom_Item> Models = NCBLL.ReadList(GroupID);
            StringBuilder Str = new StringBuilder();
            foreach (Web.Model.Admin.System.Custom_Item Model in Models)
            {
                // Each item becomes "id\ttitle\tparentid\tdepth" in ReadList order. Import can
                // place an item under its parent only if the parent's line came earlier.
                Str.Append(Model.id + "\t" + Model.title + "\t" + Model.parentid + "\t" + Model.depth + "\r\n");
            }
            // With no items, no file is written and false is returned; otherwise the text goes to
            // a temp file that is sent as a download.
            if (Str.Length > 0)
            {
                string FileUrl = UpFiles.FileUploadPath(Management.RealDirectory("/UpLoadFile/Temp/"), "txt", 0);
                File.createfile(Str.ToString(), FileUrl);
                HttpContext.Current.Response.Write(DownFile.DownFileName(FileUrl, FileName + ".txt", true, false));
                Success = true;
            }
            return Success;
        }

        /// <summary>
        /// 文件导入
        /// </summary>
        static public void Import(string GroupID, string FileUrl, bool IsCover)
        {
            string Text = Base.IO.File.ReadFile(Management.RealDirectory(FileUrl));
            if (Text.Length > 0)
            {
                // Lines are split on CR and LF with blank lines dropped, and only lines with
                // exactly four tab-separated fields are imported.
                string[] fields = Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 0)
                {
                    Dictionary<string, string> IDs = new Dictionary<string, string>();
                    string InsertID = ""; string ParentID = "0";
                    foreach (string temp in fields)
                    {
                        string[] LineField = temp.Split(new char[] { '\t' });
                        if (LineField.Length == 4)
                        {
                            //得到上层ID
                            ParentID = "0";
                            // IDs maps the ids in the file to the new ids in the database.
                            // Example: "5\tA\t0\t0" inserts A, say as 40, and maps 5 to 40. Then
                            // "6\tB\t5\t1" finds 5 in the map and inserts B under 40. A parent not
                            // seen earlier leaves the item under "0".
                            if (IDs.ContainsKey(LineField[2]))
                            {
                                ParentID = IDs[LineField[2]];
                            }
                            ParentID = fun.IsZero(ParentID);
                            //导入数据
                            InsertID = Import(IsCover, GroupID, LineField[3], LineField[1], ParentID);
                            //如果存在记录下，方便下级调用
                            if (!IDs.ContainsKey(LineField[0]) && fun.pnumeric(InsertID))
                            {
                                IDs.Add(LineField[0], InsertID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 导入函数
        /// </summary>
        static private string Import(bool IsCover, string GroupID, string Depth, string Title, string ParentID)
        {
            // With IsCover, an item with the same title under the same parent is reused, so its id
            // is returned and nothing is inserted. Otherwise, or when no match is found, a new
            // item is inserted with orderid "0" and the depth read from the file.
            string ID = "";
            Web.BLL.Admin.System.Custom_Item NCBLL = new Web.BLL.Admin.System.Custom_Item();
            //要存在
            if (IsCover)
            {
                ID = NCBLL.SelectTitle(Title, ParentID);
            }
            //不存在，就要添加
            if (!fun.pnumeric(ID))
            {
                Web.Model.Admin.System.Custom_Item Model = new Web.Model.Admin.System.Custom_Item();
                Model.customid = GroupID;
                Model.depth = Depth;
                Model.title = Title;
                Model.parentid = ParentID;
                Model.orderid = "0";
                ID = NCBLL.Insert(Model);
            }
            return ID;
        }
        #endregion
    }
}
