/*
 * Stores, looks up and renders the layouts of content-model forms and lists in the admin area. A
 * designer posts tab titles, JSON row definitions, widths and a list of unused fields; LayoutValue
 * packs these into a ModelLayout XML string, SaveLayout stores it through the BLL Model_Layout
 * class, and Model_Field_Class records which fields each layout places. ReadLayoutContent picks a
 * stored layout for a model, category, class and role. ReadLayoutContentView turns a layout into
 * per-tab form rows, ReadLayout renders the drag-and-drop designer, and ReadLayout_List builds a
 * grid definition and its JSON data. Most save and list paths read posted values through
 * Fetch.getpost, so they must run inside a request.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
using Web.Model.Admin.Content;
using System.Text.RegularExpressions;
using Web.Language;
using Web.Model.Admin.Model;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;
using System.Web.UI;
using Base.Fun;
using Web.BLL.Admin.Content;
using VelbeVio.Window.List.Model;
using VelbeVio.Window.Model;
using VelbeVio.Window;
using Base.IO;
using static Base.Conn.Json;
using VelbeVio.Window.List.Grid.Model;
using Model = Web.UI.Admin.Content.Model;
using Management = Base.Fun.Management;

namespace Web.UI.Admin.Content
{
    using Language = Web.Language.Language;
    using ContentModel = Web.Model.Admin.Content.Model;
    using LayoutInfo = Web.Model.Admin.Content.Model_Layout;
    using FieldInfo = Web.Model.Admin.Content.Model_Field;
    using NameInfo = Web.Model.Admin.Content.Model_Name;
    using FieldClassInfo = Web.Model.Admin.Content.Model_Field_Class;

    /// <summary>
    /// 类名 Model_Layout 
    /// </summary>
    public class Model_Layout
    {
        #region 添加新的

        /// <summary>
        /// Data-access object used only by the instance method Del; the static members below each
        /// create their own BLL instance per call instead of sharing this one.
        /// </summary>
        BLL.Admin.Content.Model_Layout LayoutBLL = new BLL.Admin.Content.Model_Layout();

        /// <summary>
        /// 删除数据表
        /// LayoutID
        /// </summary>
        /// <returns></returns>
        public bool Del(string LayoutID)
        {
            // True only when the BLL delete reports a positive count; a count of zero means no row
            // had this ID and gives false. Field-class links are not removed here, unlike in the
            // Del_Model and Del_Class helpers.
            return LayoutBLL.Delete(LayoutID) > 0;
        }

        /// <summary>
        /// 查询布局是否存在
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static bool Select(string ModelID,LayoutInfo.TypeLayout Type)
        {
            // Reports whether the model has any stored layout of the given type. The add, modify
            // and view features in ReadLayout_List and ReadLayout_ListCoumn are switched on or off
            // by this check.
            var slayout = new BLL.Admin.Content.Model_Layout();
            return slayout.Select(ModelID,Type);
        }
        /// <summary>
        /// 查询ID
        /// </summary>
        /// <param name="CateType"></param>
        /// <param name="ClassID"></param>
        /// <param name="ModelID"></param>
        /// <param name="RoleID"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static string SelectID(string CateType,string ClassID,string ModelID,string RoleID,LayoutInfo.TypeLayout Type)
        {
            // Returns the ID of the layout that already matches this category type, class, model,
            // role and layout type. SaveLayout treats a numeric result as "a layout already exists
            // for this combination".
            var slayout = new BLL.Admin.Content.Model_Layout();
            return slayout.SelectID(CateType, ClassID,ModelID,RoleID, Type);
        }

        /// <summary>
        /// 读取某布局信息
        /// </summary>
        /// <param name="layoutID"></param>
        /// <returns></returns>
        public static LayoutInfo ReadID(string layoutID)
        {
            // Loads one layout row by ID. ReadLayout then tests the returned ID with fun.pnumeric
            // to tell a stored layout from an empty one.
            var slayout = new BLL.Admin.Content.Model_Layout();
            return slayout.ReadID(layoutID);
        }
        #endregion

        /// <summary>
        /// 解析请求值
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static string LayoutValue(string ModelID)
        {
            // Serialises the posted designer fields into the ModelLayout XML that the readers in
            // this class parse. With Num=2 the result holds two HTML-encoded Title_0/Title_1
            // names, two CDATA List nodes holding the raw DiagTable_0/DiagTable_1 JSON, and two
            // DiagTableWidth nodes. The ModelID argument is not read in the body.
            StringBuilder sb = new StringBuilder();
            // The posted tab count passes through fun.IsZero before parsing; int.Parse throws if
            // the value that comes back is not an integer, and that exception leaves the method.
            int num = int.Parse(fun.IsZero(Fetch.getpost("Num")));

            sb.Append("<ModelLayout><Num>" + num.ToString() + "</Num>");
            string DiagTable = "";
            //回收站
            string Recycle = Fetch.getpost("Recycle");
            sb.Append("<Recycle>" + Recycle + "</Recycle>");

            sb.Append("<Title>");
            // With no tabs posted, one default title is written, but the loops below add no List
            // or width nodes, so the stored layout has a heading and no rows.
            if (num < 1)
            {
                sb.Append("<Name>" + Language.getKeyValue("基本信息") + "</Name>");
            }
            else
            {
                for (int i = 0; i < num; i++)
                {
                    // Titles are HTML-encoded, so markup characters in a posted title become
                    // entities and do not add elements. The row JSON below is wrapped in CDATA
                    // instead and kept as posted.
                    sb.Append("<Name>" + HttpUtility.HtmlEncode(Fetch.getpost("Title_" + i)) + "</Name>");
                }
            }
            sb.Append("</Title>");

            sb.Append("<DiagTable>");
            for (int i = 0; i < num; i++)
            {
                DiagTable = Fetch.getpost("DiagTable_" + i);
                // Each List node holds one tab's rows as JSON. ReadLayout and
                // ReadLayoutContentView parse it into a list of Model_Field_Table_Tr in the same
                // tab order.
                sb.Append("<List><![CDATA[" + DiagTable + "]]></List>");
            }
            sb.Append("</DiagTable>");

            // Widths go out as sibling DiagTableWidth nodes directly under ModelLayout, in tab
            // order. ReadLayout reads them back by index and matches index i to the i-th
            // field-class row.
            for (int i = 0; i < num; i++)
            {
                sb.Append("<DiagTableWidth>");
                sb.Append(Fetch.getpost("DiagTable_" + i + "_Width"));
                sb.Append("</DiagTableWidth>");
            }

            sb.Append("</ModelLayout>");

            return sb.ToString();
        }

        /// <summary>
        /// 删除布局及相应属性
        /// </summary>
        /// <param name="LayoutID"></param>
        public static void LayoutDel(string LayoutID)
        {
            // Goes through a throwaway instance so that it can reach the instance method Del; the
            // boolean result is discarded.
            var mlayout = new Model_Layout();
            mlayout.Del(LayoutID);
        }

        /// <summary>
        /// 删除模型布局
        /// </summary>
        /// <param name="ModelID"></param>
        public static void Del_Model(string ModelID)
        {
            // The model's layouts are read before the delete, so their IDs are still known when
            // the matching field-class rows are removed in the loop below.
            var mlayout = new BLL.Admin.Content.Model_Layout();
            var mlaylist = mlayout.ReadList(ModelID);
            mlayout.Delete_ModelID(ModelID);

            foreach (var m in mlaylist)
            {
                Model_Field_Class.Del_ID(m.ID);
            }
        }

        /// <summary>
        /// 删除模型布局
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="lType"></param>
        public static void Del_Model(string ModelID, LayoutInfo.TypeLayout lType)
        {
            // Same ordering as the single-argument overload, limited to one layout type, so a
            // model's other layout types and their field links survive.
            var mlayout = new BLL.Admin.Content.Model_Layout();
            var mlaylist = mlayout.ReadList(ModelID, lType);
            mlayout.Delete_ModelID(ModelID, lType);

            foreach (var m in mlaylist)
            {
                Model_Field_Class.Del_ID(m.ID);
            }
        }



        /// <summary>
        /// 删除栏目布局
        /// </summary>
        /// <param name="CateType"></param>
        /// <param name="ClassID"></param>
        public static void Del_Class(string CateType,string ClassID)
        {
            // Reads the class's layouts first for the same reason: their IDs are needed to remove
            // Model_Field_Class rows after the layouts themselves are gone.
            var mlayout = new BLL.Admin.Content.Model_Layout();
            var mlaylist = mlayout.ReadList(CateType,ClassID);
            mlayout.Delete_Class(CateType, ClassID);

            foreach (var m in mlaylist)
            {
                Model_Field_Class.Del_ID(m.ID);
            }
        }


       
        /// <summary>
        /// 修改模型表单名称
        /// </summary>
        /// <param name="ModelID"></param>
        public static void ModiFormName(string ModelID)
        {
            // The model ID only decides whether to regenerate; CreateFormJs rebuilds the list for
            // every model. It runs at most once even if both a WebAdd and a WebModi layout exist,
            // because of the else branch.
            if (Select(ModelID, LayoutInfo.TypeLayout.WebAdd))
            {
                Model_Layout.CreateFormJs();
            }else
            if (Select(ModelID, LayoutInfo.TypeLayout.WebModi))
            {
                Model_Layout.CreateFormJs();
            }
        }
        /// <summary>
        /// 保存布局预览
        /// </summary>
        /// <param name="Layout"></param>
        /// <returns></returns>
        public static string SaveLayoutView(LayoutInfo Layout)
        {
            // Preview path. It parses the request exactly like SaveLayout but checks for no
            // duplicates and stores no layout row. It saves field-class view data and returns the
            // ID string produced by Arti.GetAddStr_View, or "" when Content is empty.
            string MaxID = "";

            //解析并替换请求值
            if (Layout.Type != LayoutInfo.TypeLayout.List)
                Layout.Content = LayoutValue(Layout.ModelID);

            //读取窗口尺寸
            Layout.WinWidth = fun.IsZero(Fetch.getpost("winwidth"));
            // Window height and move flag come from the request together with the width on the
            // line above. LayoutSize later reads these three values back from the stored layout.
            Layout.WinHeight = fun.IsZero(Fetch.getpost("winheight"));
            Layout.WinMove = fun.IsZero(Fetch.getpost("winmove"));

            

            // Category type and class ID are taken from the request only when the layout has no
            // numeric ID yet, meaning it has not been stored. A stored layout keeps its own
            // values, while the role is re-read for both cases.
            if (!fun.pnumeric(Layout.ID))
            {
                Layout.CateType = fun.IsZero(Fetch.getpost("catetype"));
                Layout.ClassID = fun.IsZero(Fetch.getpost("classid"));
            }
            Layout.RoleID = fun.IsZero(Fetch.getpost("roleid"));

            // For non-List types, Content was just replaced by LayoutValue output, which is never
            // empty. For List layouts, Content is whatever the caller set, so this check decides
            // whether any field classes are saved at all.
            if (Layout.Content.Length > 0)
            {
                // The field-class view rows are produced from the layout content first, and then
                // passed with the content to build the preview record whose ID is returned.
                List<FieldClassInfo> Field_ClassList = Model_Field_Class.SaveView(Layout.ID, Layout.Content);
                MaxID = Arti.GetAddStr_View(Layout.ClassID, Layout.ModelID,Layout.CateType, Field_ClassList, Layout.Content, Layout.Type);
            }

            return MaxID;
        }


        /// <summary>
        /// 保存布局
        /// </summary>
        /// <param name="Layout"></param>
        /// <returns></returns>
        public static string SaveLayout(LayoutInfo Layout)
        {
            // Returns "-1" when another layout already covers the same category type, class,
            // model, role and type, and saves nothing in that case. Otherwise it inserts or
            // updates and returns the SelectID result; a newly inserted ID is written back into
            // Layout.ID, not into this return value.
            string MaxID = "";

            //解析并替换请求值
            if (Layout.Type != LayoutInfo.TypeLayout.List)
                Layout.Content = LayoutValue(Layout.ModelID);

            //读取窗口尺寸
            Layout.WinWidth = fun.IsZero(Fetch.getpost("winwidth"));
            Layout.WinHeight = fun.IsZero(Fetch.getpost("winheight"));
            Layout.WinMove = fun.IsZero(Fetch.getpost("winmove"));



            // Same request handling as SaveLayoutView: class and category type are accepted only
            // for a layout that has not been stored yet.
            if (!fun.pnumeric(Layout.ID))
            {
                Layout.CateType = fun.IsZero(Fetch.getpost("catetype"));
                Layout.ClassID = fun.IsZero(Fetch.getpost("classid"));
            }
            Layout.RoleID = fun.IsZero(Fetch.getpost("roleid"));

            // Set to true when saving would produce a second layout for the same combination.
            bool bb = false;


            // The duplicate check uses the values just read from the request. A role change
            // therefore looks for a layout under the new role.
            MaxID = SelectID(Layout.CateType, Layout.ClassID, Layout.ModelID, Layout.RoleID, Layout.Type);//检查该栏目模型下是否已有布局

            // Editing layout 12: if SelectID returns "12" or a non-numeric value there is no
            // conflict, but if it returns "7" the edit is refused. For a new layout, any numeric
            // match is a conflict.
            if (fun.pnumeric(Layout.ID))
            {
                if (fun.pnumeric(MaxID) && !Layout.ID.Equals(MaxID))
                {
                    bb = true;
                }
            }
            else
            {
                if (fun.pnumeric(MaxID))//已存在布局
                {
                    bb = true;
                }
            }

            if (!bb)//没有布局
            {
                // SaveLayoutOnModel also sets Layout.ID itself. The assignment keeps the ID that
                // Insert returns for a new row.
                Layout.ID =  Model_Layout.SaveLayoutOnModel(Layout);
                
                // Field classes are saved only when the insert or update produced a numeric ID, so
                // that the field-class rows are never keyed to an empty layout.
                if (Layout.Content.Length > 0 && fun.pnumeric(Layout.ID))
                {
                    Model_Field_Class.Save(Layout.ID, Layout.Content);
                }

            }
            else
            {
                // "-1" is the conflict marker that callers receive in place of an ID.
                MaxID = "-1";
            }

            return MaxID;
        }


        /// <summary>
        /// 读取布局的尺寸
        /// </summary>
        /// <param name="modelID"></param>
        /// <param name="Type"></param>
        /// <param name="classID"></param>
        /// <param name="UserRoles"></param>
        /// <returns></returns>
        public static Dictionary<string,Model_Layout_Size> LayoutSize(string modelID,string Type,string classID,string UserRoles)
        {
            // Always holds the keys "add", "modi" and "view". Each keeps a default
            // Model_Layout_Size unless the matching User layout is found, so callers can index
            // these keys without checks. The Type argument is passed on as the category type.
            Dictionary<string,Model_Layout_Size> size = new Dictionary<string,Model_Layout_Size>();
            size.Add("add",new Model_Layout_Size());
            size.Add("modi",new Model_Layout_Size());
            size.Add("view",new Model_Layout_Size());

            // ReadLayoutContent may return a layout whose type compares at or below the requested
            // type, not necessarily UserAdd itself. Only a numeric ID counts as found.
            LayoutInfo layout = ReadLayoutContent(modelID, Type, classID, UserRoles, LayoutInfo.TypeLayout.UserAdd);
            if (fun.pnumeric(layout.ID))
            {
                size["add"].WinWidth = fun.IsZero( layout.WinWidth);
                size["add"].WinHeight = fun.IsZero( layout.WinHeight);
                size["add"].WinMove = fun.IsZero( layout.WinMove);
            }


            // Same lookup for the modify window. Its size feeds the Modi buttons and columns in
            // ReadLayout_List.
            layout = ReadLayoutContent(modelID, Type, classID, UserRoles, LayoutInfo.TypeLayout.UserModi);
            if (fun.pnumeric(layout.ID))
            {
                size["modi"].WinWidth = fun.IsZero( layout.WinWidth);
                size["modi"].WinHeight = fun.IsZero( layout.WinHeight);
                size["modi"].WinMove = fun.IsZero(layout.WinMove);
            }

            // View-window size, used by the view link of the management column in
            // ReadLayout_ListCoumn.
            layout = ReadLayoutContent(modelID, Type, classID, UserRoles, LayoutInfo.TypeLayout.UserView);
            if (fun.pnumeric(layout.ID))
            {
                size["view"].WinWidth = fun.IsZero(layout.WinWidth);
                size["view"].WinHeight = fun.IsZero(layout.WinHeight);
                size["view"].WinMove = fun.IsZero(layout.WinMove);
            }

            return size;
        }
        /// <summary>
        /// 插入或修改模型布局
        /// </summary>
        /// <param name="Layout"></param>
        /// <returns></returns>
        public static string SaveLayoutOnModel(LayoutInfo Layout)
        {
            // A numeric ID means update in place. Anything else inserts a new row, and the
            // returned ID is stored back into the caller's Layout object as well as returned.
            var slayout = new BLL.Admin.Content.Model_Layout();

            if (fun.pnumeric(Layout.ID))
            {
                slayout.Update(Layout);
            }
            else
            {
                
                Layout.ID = slayout.Insert(Layout);
            }

            return Layout.ID;
        }
        
        /// <summary>
        /// 按布局内容输出表单的Html
        /// </summary>
        public static void ReadLayoutContentView( string classID, string id, string Type, string FieldID, string DoMainName, string modelID, SiteInfo site, List<FieldInfo> mfl, DataTable dt1, List<NameInfo> mnList, string FileContent, ref Dictionary<string, StringBuilder> StringHtml,LayoutInfo.TypeLayout TypeLayout)
        {
            Model_Name mn = new Model_Name();

            string YFieldName = "";


            // Renders a stored layout into form rows, appending them to the caller's per-tab
            // builders in StringHtml. Placed fields are drawn first, then every remaining enabled
            // field not on the recycle list is added as a full-width row. Empty FileContent leaves
            // StringHtml unchanged.
            if (FileContent.Length > 0)
            {
                ContentModel.TypeEnum Modtype = Model.GetModelTableType(modelID);
                

                // For each tab key, the largest total colspan among that tab's field rows. It
                // starts at 0 for every key the caller prepared and later turns the $$[[n]]$$
                // placeholders into percentages.
                Dictionary<string, int> Widths = new Dictionary<string, int>();
                foreach (var kv in StringHtml)
                {
                    Widths.Add(kv.Key, 0);
                }


                Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", FileContent);

                StringBuilder strID = new StringBuilder();

                // Number of List nodes, one per designer tab. Row JSON for node i is written into
                // the builder keyed TableCount - i - 1.
                int TableCount = xh.GetNodeListLength("ModelLayout/DiagTable/List");
                // Recycle list of unused field IDs. The trailing pass below skips these fields, so
                // a field moved to the recycle bin stays out of the form.
                string NoString = xh.GetValue("ModelLayout/Recycle");

                int len = 0;

                 // For web add and modify forms, rows get forminput_ class names, presumably so
                 // that client script can target single rows.
                 bool Lock = TypeLayout == LayoutInfo.TypeLayout.WebModi || TypeLayout == LayoutInfo.TypeLayout.WebAdd;

                 bool AuditOpen = false;

                 // The audit flag is computed only for UserAdd and UserModi, from the current
                 // user's permission on the ArtiInfo list page. For other types it stays false in
                 // every GetShowText call.
                 if (IsSysAddModi(TypeLayout))
                 {
                     AuditOpen = Manager.Users.CheckPermission(Management.GetDirectory() + "ArtiInfo/Lists.aspx", Web.Model.AdminFileType.WebFile);
                 }

                for (int i = 0; i < TableCount; i++)//循环行
                {
                    string TrInfo = xh.GetValue("ModelLayout/DiagTable/List", i);
                    if (TrInfo.Length > 0)
                    {

                        List<Model_Field_Table_Tr> tr = new List<Model_Field_Table_Tr>();
                        tr = JsonHelper.ParseFormJson<List<Model_Field_Table_Tr>>(TrInfo);

                        StringBuilder TableBody = new StringBuilder();
                        int w=0;

                        foreach (var m_Tr in tr)//循环列
                        {
                            // The builder is reused across rows, so it is emptied before each row
                            // to keep earlier rows out of this one.
                            TableBody.Remove(0, TableBody.Length);

                            // The class combines the tab index and the row index. The third row of
                            // tab 1 becomes forminput_1_2.
                            TableBody.Append("<tr"+ (Lock?" class=\"forminput_" + i.ToString() + "_" + w.ToString() + "\"" : "") +">");


                            len = 0;
                            bool had = true;

                            foreach(var td in m_Tr.Tr)
                            {

                            
                                // The colspan attribute is added only above 1, and the width only
                                // when the cell sets one. The $$[[colspan]]$$ marker stays in the
                                // HTML until the width pass after the loop. int.Parse throws if
                                // Colspan is not an integer.
                                TableBody.Append("<td" + (int.Parse(td.Colspan) > 1 ? " colspan=\"" + td.Colspan + "\"" : "")
                                                       + (td.Width.Length > 0 ? " width=\"" + td.Width + "%\"" : "")
                                                       + " valign=\"top\"$$[[" + td.Colspan + "]]$$>");//创建Td

                                // A cell holds fields when stripping commas and pipes leaves a
                                // number. For example "12,15|1" becomes "12151" and counts, while
                                // a text cell does not. Only such cells add to the row width.
                                if (fun.pnumeric(td.Content.Replace(",", "").Replace("|", "")))//是否是字段
                                {
                                    string[] FieldList = td.Content.Split(',');//字段的集合


                                    // Adds up the colspans of the field cells in this row. A row
                                    // with cells of colspan 1 and 2 gives len 3.
                                    len = len + int.Parse(td.Colspan);//Td的长度

                                    for (int iFieldList = 0; iFieldList < FieldList.Length; iFieldList++)//循环字段
                                    {
                                        if (fun.pnumeric(FieldList[iFieldList].Replace("|", "")))//如果字段是数字
                                        {

                                            string ForFieldID = "";

                                            string Table = "0";

                                            // In this view, "15|1" means field 15 with the table
                                            // flag 1. The flag reaches GetShowText as true only
                                            // when the part after the pipe is exactly "1".
                                            if (FieldList[iFieldList].Contains("|"))//是否有表名
                                            {
                                                string[] iList = FieldList[iFieldList].Split('|');
                                                ForFieldID = iList[0];
                                                Table = iList[1];
                                            }
                                            else
                                            {
                                                ForFieldID = FieldList[iFieldList];
                                            }

                                            FieldInfo mf = mfl.Find(f=>f.FieldID == ForFieldID);//读取字段信息
                                            // Fields missing from mfl are skipped silently. Each
                                            // rendered ID goes into strID so the trailing pass
                                            // does not render it a second time.
                                            if (mf !=null && !string.IsNullOrEmpty(mf.FieldID))
                                            {
                                                strID.Append(ForFieldID + ",");

                                                YFieldName = Model_Name.ViewName(mnList, mf.FieldID, mf.Description);//读取字段的名称


                                                TableBody.Append(Model_Field.GetShowText(Modtype,classID,mf.FieldID, mf.FieldName, YFieldName, mf.Tips, mf.FieldType, mf.Parameters, mf.LongRange, mf.Regular, mf.RegularTips, id, Type, dt1, DoMainName, modelID, site.IsCreateHtml, AuditOpen, site.IsOpenWord, FieldID, Table.Equals("1"),TypeLayout,false, mf.Position));

                                                // At least one field was drawn, so the row is kept.
                                                // A row whose cells held no known field is cleared
                                                // at the had check below.
                                                had = false;
                                            }
                                        }
                                    }



                                }
                                TableBody.Append("</td>");//创建尾部TD

                            }

                            TableBody.Append("</tr>\r\n");
                            
                            if (had)
                            {
                                TableBody.Remove(0, TableBody.Length);
                            }


                            // Rows of List node i go to key TableCount - i - 1. With three nodes,
                            // node 0 fills "2" and node 2 fills "0". StringHtml must contain those
                            // keys, or the dictionary lookups throw.
                            if (len > Widths[(TableCount - i - 1).ToString()])//修改TR的列数的长度
                            {
                                Widths[(TableCount - i - 1).ToString()] = len;
                            }

                            StringHtml[(TableCount - i - 1).ToString()].Append(TableBody.ToString());
                            //创建行的所有内容
                            w++;
                        }

                    }
                    // Stops after the node whose index reaches the number of tab keys. That node
                    // has already been processed above.
                    if (i >= Widths.Count)
                    {
                        break;
                    }
                }

                //通过最大值Td 修改Td的宽度
                foreach (var key in StringHtml.Keys)
                {
                    // A cell spanning c of a tab's W columns gets c*100/W percent with integer
                    // division. For example c=2 and W=3 give 66%. When W is 0 the loop does not
                    // run for that tab.
                    for (int i = 1; i <= Widths[key]; i++)
                    {
                        StringHtml[key].Replace("$$[[" + i + "]]$$", " width=\"" + (i * 100 / Widths[key]) + "%\"");
                    }
                }

                //读取系统字段

                if (strID.Length > 0)//字段不为空
                {
                    // Remaining fields are those not on the recycle list and not placed above.
                    // Wrapping both sides in commas matches whole IDs, so field 1 does not match
                    // inside ",12,". This pass runs only if the layout placed at least one field.
                    List<FieldInfo> mm = mfl.FindAll(f => !("," + NoString + ",").Contains("," + f.FieldID + ",") && !("," + strID.ToString()).Contains("," + f.FieldID + ","));//去掉存在的字段

                    string Tab = "";

                    foreach (var im in mm)//循环输出系统字段
                    {

                        int iD = im.IsDisable;

                        // Disabled fields and models without a data table get no extra rows here.
                        if (iD.Equals(0) && Modtype != ContentModel.TypeEnum.TYPE_NODATATABLE)
                        {
                            YFieldName = Model_Name.ViewName(mnList, im.FieldID, im.Description);

                            // A field's IsBaseInfo value chooses its tab. An unknown tab value
                            // falls back to tab "0".
                            Tab = StringHtml.ContainsKey(im.IsBaseInfo.ToString())? im.IsBaseInfo.ToString():"0";//放置内容的Html中的位置

                            // The colspan equals the widest field row of that tab, so the added
                            // field spans the whole tab.
                            StringHtml[Tab].Append("<tr" + (Lock?" class=\"forminput_" + im.FieldName + "\"":"") + "><td" + (Widths[Tab] > 1 ? " colspan=\"" + Widths[Tab] + "\"" : "") + ">");
                            StringHtml[Tab].Append(Model_Field.GetShowText(Modtype, classID, im.FieldID, im.FieldName, YFieldName, im.Tips, im.FieldType, im.Parameters, im.LongRange, im.Regular, im.RegularTips, id, Type, dt1, DoMainName, modelID, site.IsCreateHtml, AuditOpen, site.IsOpenWord, FieldID, false, TypeLayout, false, im.Position));
                            StringHtml[Tab].Append("</td></tr>\r\n");
                        }
                    }



                }

                // Releases the XML helper once both passes are done.
                xh.Dispose();
            }
        }

        /// <summary>
        /// 读取列表的栏目名
        /// </summary>
        /// <param name="FieldID"></param>
        /// <param name="FieldIDName"></param>
        /// <param name="YFieldName"></param>
        /// <param name="mnList"></param>
        /// <returns></returns>
        static string ReadFieldName(string FieldID, string FieldIDName, string YFieldName, List<NameInfo> mnList)
        {
            // Picks a display name in priority order: the class-specific title in mnList when it
            // is non-empty, else YFieldName, else FieldIDName. Callers pass the description as
            // YFieldName and the field name last. A field with no override and a blank description
            // therefore shows its field name.
            String YF = "";

            NameInfo mm = mnList.Find(n => n.FieldID.Equals(FieldID));

            //是否已创建栏目
            if (mm != null)
            {
                YF = mm.Title;
            }

            if (YF.Length > 0)//与现有栏目名相同，则修改栏目名 如为空则使用原栏目名
            {
                YFieldName = YF;
            }

            if (YFieldName.Trim().Length == 0)
            {
                YFieldName = FieldIDName;
            }

            return YFieldName;
        }

        /// <summary>
        /// 复制布局
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="YClassID"></param>
        /// <param name="TClassID"></param>
        /// <param name="Type"></param>
        public static bool CopyLayout(string ModelID, string YClassID, string TClassID, string Type)
        {
            // Copies the file Layout_{ModelID}_{Type}_{YClassID}.yq under Template/System/Model to
            // the same name with TClassID. The copy happens only when the source exists, and the
            // return value is true in both cases.
            bool CopyBool = true;

            string BllLayoutStr = Management.RealDirectory("Template/System/Model/");
            if (Base.IO.File.isexist(BllLayoutStr + "Layout_" + ModelID + "_" + Type + "_" + YClassID + ".yq"))
            {
                string FileName = BllLayoutStr + "Layout_" + ModelID + "_" + Type + "_" + YClassID + ".yq";

                Base.IO.File.CopyFile(FileName, BllLayoutStr + "Layout_" + ModelID + "_" + Type + "_" + TClassID + ".yq");
            }
            return CopyBool;
        }


        /// <summary>
        /// 具体创建列表形式的列
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="head1"></param>
        /// <param name="FiledStr"></param>
        private static void ReadLayout_ListCoumn(FieldInfo Field, bool Hide, bool Show,string Path, string Width, bool IsModi, Dictionary<string, Model_Layout_Size> size, bool IsDel, bool IsOperate,bool Autosize, ref GridHeader head1, ref StringBuilder FiledStr)
        {
            // Builds one grid column and hands it back through head1; a new header object is
            // created on every call, so earlier headers in the caller's list are untouched.
            // FieldID "-1" is the management column, which carries the view, modify and delete
            // links and adds nothing to FiledStr. Other fields get type-based defaults, and a
            // numeric Width overrides the default width.
            head1 = new VelbeVio.Window.List.Model.GridHeader();

            head1._Display = Field.Description;
            head1._Name = Field.FieldName.ToLower();

            head1.Field = Field.FieldID;
            head1.Hide = Hide;

            head1.Show = Show;
            head1.Sortable = false;

            if (Field.FieldID.Equals("-1"))
            {
                head1.Close = false;
                head1._Name = "";
                head1.NoSize = true;
                // The management column is fixed: it cannot be closed or resized and is 70 pixels
                // unless a numeric width is given.
                head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 70;
                head1.Sortable = false;
                head1.Align = "left";

                head1.ColumnOperate = "346";

                // The view link appears only when the model has a UserView layout. Its window size
                // comes from the "view" entry built by LayoutSize.
                if (Select(Field.ModelID, LayoutInfo.TypeLayout.UserView))
                {
                    head1.ColumnOperateViewUrl = "Plus/" + Path + "/Lists_View.aspx";
                    head1.ColumnOperateViewMessage = Language.getKeyValue("详情") + "：";
                    head1.ColumnOperateViewWinWidth = size["view"].WinWidth;
                    head1.ColumnOperateViewWinHeight = size["view"].WinHeight;
                }
                // Modify and delete links follow the flags from ReadLayout_List. That method
                // clears IsModi when no UserModi layout exists, so the link disappears with it.
                if (IsModi)
                {
                    head1.ColumnOperateModiUrl = "Plus/" + Path + "/Modi.aspx";
                    head1.ColumnOperateModiSaveUrl = "Plus/" + Path + "/Modi.aspx?action=save";
                    head1.ColumnOperateModiIDName = "ArtiModi___";
                    head1.ColumnOperateModiMessage = Language.getKeyValue("修改");
                    head1.ColumnOperateModiWinWidth = size["modi"].WinWidth;
                    head1.ColumnOperateModiWinHeight = size["modi"].WinHeight;
                }
                if (IsDel)
                {
                    head1.ColumnOperateDelUrl = "Plus/" + Path + "/Del.aspx";
                }
            }
            else
            {
                switch (Field.FieldType)
                {
                    case "isaudit":
                    case "posid": 
                        head1.Align = "center";
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 30;

                        // isaudit and posid columns become click-to-toggle only when IsOperate is
                        // set. A disabled field (IsDisable 1) keeps the message but gets an empty
                        // operation URL.
                        if (IsOperate)
                        {
                            head1.ColumnOperate = "2";
                            head1.ColumnOperateMessage = string.Format(Language.getKeyValue("单击修改{0}属性"), Field.Description);

                            if (Field.IsDisable == 1)
                            {
                                head1.ColumnOperateUrl = "";
                            }
                            else
                            {
                                head1.ColumnOperateUrl = "Plus/" + Path + "/Operate.aspx?FieldID=" + Field.FieldID;
                            }
                        }
                        break;
                    case "number":
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 50; 
                        head1.Align = "left";
                        break;
                    case "id":
                        // The id column cannot be closed or resized and is the only column set
                        // sortable here. All other columns remain unsortable.
                        head1.Close = false;
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 50;
                        head1.NoSize = true;
                        head1.Sortable = true;
                        head1.Align = "left";
                        break;
                    case "addtime":
                    case "datetime":
                        head1.Align = "right";
                        // Parameters are pipe-separated. When the second part is "1" the column is
                        // narrower and the client trims the value at its first space, keeping the
                        // date. Otherwise the client swaps slashes for dashes and removes a
                        // leading current-year prefix.
                        string[] PList = Field.Parameters.Split('|');
                        if (PList.Length > 1 && PList[1].Equals("1"))
                        {
                            head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 70;
                            head1.Process = "function(value){return value.split(\" \")[0];}";
                        }
                        else
                        {
                            head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 110;
                            head1.Process = "function(value){if(value!='' && value.length>=10){ var now = new Date();value = value.split('/').join('-').replace(now.getFullYear()+'-','')};return value;}";
                        }
                        break;
                    default:
                        head1.Align = "left";
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 100;
                        break;
                }

                // Auto-size is only ever switched on here, never off, so the flag from the stored
                // layout decides.
                if (Autosize)
                {
                    head1.IsAutoSize = true;
                }

                // In ReadLayout_List the caller passes FieldStr here, the builder that becomes the
                // grid's SQL field list. The similarly named FiledStr there is filled by
                // Model_Field.ReadFieldID instead.
                FiledStr.Append(",[" + Field.FieldName + "]");
            }

        }

        /// <summary>
        /// 读取Table式列表布局
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="ListWidth"></param>
        /// <param name="ListHeight"></param>
        /// <returns></returns>
        public static string ReadLayout_List(string ModelID, string ListWidth, string ListHeight, bool IsAdmin,string RoleIDs, bool IsAdd, bool IsModi, bool IsDel,bool IsOperate, bool IsEexport)
        {
            
            // Filled by Model_Field.ReadFieldID with the fields whose values need conversion. When
            // it ends up non-empty, the data call at the end converts them through
            // SetRealFieldValue.
            StringBuilder FiledStr = new StringBuilder();
            ContentModel mod = Model.GetInfo(ModelID);

            // Only the first of the comma-separated roles selects the layout; LayoutSize below
            // receives the full role list.
            string RoleID = RoleIDs.Split(',')[0];

            // ReadLayoutContent returns an empty layout unless the match is exactly of type List,
            // so a non-numeric ID here selects the default column set.
            LayoutInfo layoutView = ReadLayoutContent(ModelID, "", "", RoleID, LayoutInfo.TypeLayout.List);//读取布局

            Dictionary<string, Model_Layout_Size> size = LayoutSize(ModelID, "0", "0", RoleIDs);

            string modelTable = mod.TableName;

            // Path segment under Plus/ that every add, modify, delete, view and export URL in this
            // method uses.
            string FormNameArti = "VelbeVio_Form_" + mod.ModelID;


            #region 创建对象和定义变量

            VelbeVio.Window.List.ListGrid exgrid = new VelbeVio.Window.List.ListGrid("flex_" + ModelID);

            //导航
            Navigation navi = new Navigation();
            navi._NavigationName = string.Format(Language.getKeyValue("{0}管理"), mod.ModelName)+"：";
            exgrid._Navi = navi;


            SiteInfo Site = new Web.UI.Admin.System.SiteInfo().GetInfo();

            //修改
            VelbeVio.Window.List.Grid.Model.M_GridModiy gridModiy = new VelbeVio.Window.List.Grid.Model.M_GridModiy();
            // The modify button is kept only if the model has a UserModi layout. Otherwise IsModi
            // becomes false, which also drops the modify link from the management column built
            // later.
            if (IsModi)
            {
                if (Select(ModelID, LayoutInfo.TypeLayout.UserModi))
                {
                    gridModiy._FormName = "ArtiModi___";
                    gridModiy._H = size["modi"].WinHeight;
                    gridModiy._W = size["modi"].WinWidth;
                    gridModiy.Diag = size["modi"].WinMove == "1";
                    gridModiy._Url = "Plus/" + FormNameArti + "/Modi.aspx";
                    gridModiy._ReturnUrl = "Plus/" + FormNameArti + "/Modi.aspx?action=save";
                    gridModiy._Title = Language.getKeyValue("修改");
                    gridModiy._gridList = "#" + exgrid.GetGridID;
                }
                else
                {
                    IsModi = false;
                }
            }

            //添加
            VelbeVio.Window.Model.M_CreateWindow create = new VelbeVio.Window.Model.M_CreateWindow();
            // Same rule for adding: without a UserAdd layout the add button is withheld.
            if (IsAdd)
            {
                if (Select(ModelID, LayoutInfo.TypeLayout.UserAdd))
                {
                    create._FormName = "ArtiAdd__";

                    create._H = size["add"].WinHeight;
                    create._W = size["add"].WinWidth;
                    create.Drag = size["add"].WinMove == "1";

                    create._Url = "Plus/" + FormNameArti + "/Add.aspx";
                    create._Title = Language.getKeyValue("添加");
                    create._ReturnUrl = "Plus/" + FormNameArti + "/Add.aspx?action=save";
                }
                else
                {
                    IsAdd = false;
                }
            }

            //导出
            VelbeVio.Window.Model.M_CreateWindow export = new VelbeVio.Window.Model.M_CreateWindow();
            export._FormName = "FieldFormExport__";
            export._H = "300";
            export._W = "500";
            // The '+...+' pieces splice client-side expressions (selected IDs, current page,
            // search query) into the URL when it sits inside a single-quoted script string.
            export._Url = "Plus/" + FormNameArti + "/Lists_Export.aspx?id='+GridReadID($('#" + exgrid.GetGridID + "'),true)+'";
            export._Title = Language.getKeyValue("导出数据");
            export._ReturnUrl = "Plus/" + FormNameArti + "/Lists_Export.aspx?action=save&page='+$('#" + exgrid.GetGridID + "').flexPage()+'&'+getValueQuery(ReadInputValue('SearchInputValue_" + exgrid.GetGridID + "'))+'";

            //删除
            VelbeVio.Window.List.Grid.Model.M_GridDel gridDel = new VelbeVio.Window.List.Grid.Model.M_GridDel();
            if (IsDel)
            {
                gridDel._gridList = "#" + exgrid.GetGridID;
                gridDel._Url = "Plus/" + FormNameArti + "/Del.aspx";
            }

            // The toolbar and search markup are assembled only when the grid reports it is not in
            // data-reading mode. On the data request that work is skipped.
            if (!exgrid.GetIsReadData())
            {
                #region 表格按钮

                #region 放置分析SearchBase
                string SearchAll = Arti.SearchStrAll(ModelID, "");

                VelbeVio.Window.List.Model.RibbonSearch bs = new VelbeVio.Window.List.Model.RibbonSearch();
                bs._Html = Arti.SearchStr(ModelID, "", false);
                // The advanced-search button is added only when Arti.SearchStrAll returns
                // non-empty markup for the model.
                bs.OtherButtonHtml = string.IsNullOrEmpty(SearchAll) ? "" : "<input icon=\"icon-page_find\" type=\"button\" name=\"button\" id=\"button1\" value=\"" + Language.getKeyValue("高级搜索") + "\" onclick=\"CreateWindow('Plus/" + FormNameArti + "/Lists_Search.aspx?ModelID=" + ModelID + "', '" + Language.getKeyValue("高级搜索") + "',function(WinO){FormListSearch('FormSearchAll_" + ModelID + "', '#" + exgrid.GetGridID + "');WinO.close();},500,400);\" />";
                exgrid.Search = bs;
                #endregion

                // Buttons are concatenated in a fixed order: export, add, modify, delete. Each
                // appears only if its flag survived the layout checks above.
                exgrid.Html = (IsEexport ? VelbeVio.Window.Button.CreateButton("", "disk_download", VelbeVio.Window.CreateWindow.ReturnFunction(export,false), Language.getKeyValue("导出")) : "") +
                              (IsAdd ? VelbeVio.Window.Button.CreateButton("", "add", VelbeVio.Window.CreateWindow.ReturnFunction(create,false), Language.getKeyValue("添加")) : "") +
                              (IsModi ? VelbeVio.Window.Button.CreateButton("", "edit", VelbeVio.Window.List.Grid.GridModiy.ReturnFunction(gridModiy,false), Language.getKeyValue("修改")) : "") +
                              (IsDel ? VelbeVio.Window.Button.CreateButton("", "delete", VelbeVio.Window.List.Grid.GridDel.ReturnFunction(gridDel,false), Language.getKeyValue("删除")) : "");
                #endregion
            }

            //表格
            VelbeVio.Window.List.Model.Grid grid = new VelbeVio.Window.List.Model.Grid();

            grid.PageSize = Site.PageSize;


            grid.SetPageNum = true;

            //读取列定义
            List<GridHeader> listHead = new List<GridHeader>();
            // head1Column holds the management column from a stored layout so that it can be
            // appended last, wherever it sits in the XML.
            GridHeader head1 = null,head1Column = null;

  
            // Initial sort from the request. A stored layout replaces it below, and the request
            // values are applied again afterwards so that a sort clicked in the grid wins.
            string order = Fetch.getpost("sortname");
            string soft = Fetch.getpost("sortorder");
            StringBuilder FieldStr = new StringBuilder();

            List<FieldInfo> mfl = Model_Field.FormReadField(ModelID);

            #endregion

            #region 创建表格

            // A stored List layout is XML with an order element (field ID plus a "by" attribute)
            // and fields/field entries carrying optional width and autosize attributes.
            if (fun.pnumeric(layoutView.ID))
            {
                Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", layoutView.Content);

                // A numeric order is a field ID and is mapped to the lowercase field name. Any
                // other value falls back to "id".
                order = xh.GetValue("//order");
                if (fun.pnumeric(order))
                {
                    order = Model_Field.GetModelFieldName(ModelID, order).ToLower();
                }
                else
                {
                    order = "id";
                }
                soft = xh.GetAttributeValue("//order", "by");

                #region 输出

                int FieldCount = xh.GetNodeLength("//fields");

                string FId = "";
                string FWidth = "";
                string FAutoSize = "";
                string SaveF = "";//放置已经存在的字段，防止重复

                // Field "-1" marks where the management column was placed, but it is held back and
                // added after all field columns. Numeric IDs are recorded in SaveF so the admin
                // pass does not add them a second time.
                for (int i = 0; i < FieldCount; i++)
                {
                    FId = xh.GetValue("//fields/field",i);
                    FWidth = xh.GetAttributeValue("//fields/field", i, "width");
                    FAutoSize = xh.GetAttributeValue("//fields/field",i,"autosize");

                    if (FId.Equals("-1"))//创建管理方式
                    {
                        ReadLayout_ListCoumn(new FieldInfo() { ModelID = ModelID, FieldName = "", Description = Language.getKeyValue("管理"), FieldID = "-1" }, false, true, FormNameArti, "100", IsModi, size, IsDel,IsOperate,false,ref head1Column, ref FieldStr);
                    }
                    else if (fun.pnumeric(FId))
                    {
                        SaveF = SaveF + FId + ",";

                        #region 判断系统字段

                        FieldInfo mf = Model_Field.GetModelInfo(ModelID, FId);

                        // Fields whose lookup returns nothing or a blank name are dropped
                        // silently.
                        if (mf!=null && !string.IsNullOrEmpty(mf.FieldName))
                        {
                            Model_Field.ReadFieldID(mf, ref FiledStr);
                            ReadLayout_ListCoumn(mf, false, true, FormNameArti, FWidth, IsModi, size, IsDel, IsOperate, FAutoSize=="1", ref head1, ref FieldStr);

                            listHead.Add(head1);
                        }



                        #endregion
                    }
                }

                xh.Dispose();

                // Admins also receive every model field that is missing from the layout, as hidden
                // columns (Show false) that they can switch on.
                if (IsAdmin)
                {
                    foreach (var m in mfl)//创建没有的字段
                    {
                        // The leading comma makes this a whole-ID match against the
                        // comma-terminated SaveF list.
                        if (("," + SaveF).Contains("," + m.FieldID + ","))//如果有
                        {
                        }
                        else
                        {
                            Model_Field.ReadFieldID(m, ref FiledStr);
                            ReadLayout_ListCoumn(m, false, false, FormNameArti, "", IsModi, size, IsDel, IsOperate, false, ref head1, ref FieldStr);
                            listHead.Add(head1);
                        }
                    }
                }


                if (head1Column != null)
                {
                    listHead.Add(head1Column);
                }

                #endregion


            }
            else
            {
                #region 默认创建列表

                // Without a stored layout the grid gets an id column first, then model fields,
                // then a management column.
                FieldInfo nm = Model_Field.GetModelField(ModelID, "id", "", null);

                //创建默认ID
                ReadLayout_ListCoumn(nm, false, true, FormNameArti, "50", IsModi, size, IsDel, IsOperate, false, ref head1, ref FieldStr);

                listHead.Add(head1);



                //创建默认其它字段
                int ss = 0;
                foreach (var m in mfl)
                {
                    //检测系统字段是否锁定
                    Model_Field.ReadFieldID(m, ref FiledStr);
                    // The first eleven fields (ss 0 to 10) are visible. Admins get the rest as
                    // hidden columns, while non-admins stop after the eleventh field.
                    ReadLayout_ListCoumn(m, false, ss > 10 ? false : true, FormNameArti, "",IsModi, size, IsDel, IsOperate, false, ref head1, ref FieldStr);

                    listHead.Add(head1);

                    ss++;
                    if (!IsAdmin && ss > 10)
                    {
                        break;
                    }

                }

                //创建默认操作
                nm.FieldName = "";
                nm.Description = Language.getKeyValue("管理");
                nm.FieldID = "-1";
                ReadLayout_ListCoumn(nm, false, true, FormNameArti, "100", IsModi, size, IsDel, IsOperate, false, ref head1, ref FieldStr);

                listHead.Add(head1);

                #endregion
            }


            //读取排序，如有表格中有排序则使用表格中的
            string wSoft = Fetch.getpost("sortname");
            if (!string.IsNullOrEmpty(wSoft))
            {
                order = wSoft;
            }

            string oSoft = Fetch.getpost("sortorder");
            if (!string.IsNullOrEmpty(oSoft))
            {
                soft = oSoft;
            }

            if (string.IsNullOrEmpty(order))
            {
                order = "id";
            }

            if (string.IsNullOrEmpty(soft))
            {
                soft = "desc";
            }

            //排序字段与方向只允许合法值
            if (!Regex.IsMatch(order, @"^\w+$"))
            {
                order = "id";
            }

            if (!soft.Equals("asc", StringComparison.OrdinalIgnoreCase) && !soft.Equals("desc", StringComparison.OrdinalIgnoreCase))
            {
                soft = "desc";
            }


            
            grid._ColModel = listHead;

            grid.WinDrag = size["add"].WinMove == "1";

            grid.SortName = order.ToLower();
            // Only the exact lowercase "desc" maps to descending here, even though the check above
            // accepts any casing.
            grid.SortOrder = soft.Equals("desc") ? true : false;
            grid.ShowCheckBox = true;

            if (IsAdmin)
            {
                grid.ShowToggleBtn = true;
                grid.IsSetupAutoWidth = true;
            }


            grid.Width = ListWidth;
            grid.Height = ListHeight;
            // FieldStr holds ",[Name]" pieces from ReadLayout_ListCoumn. Trimming the commas gives
            // "[Name1],[Name2]" for the SELECT list.
            grid._Table_Field = FieldStr.ToString().Trim(',');

            grid._Table_Index = "[ID]";
            // The row filter is the model's search SQL passed through Model.AtString with the
            // table name.
            grid._Table_Filter = Model.AtString(Arti.SearchSql("", ModelID, ""), ModelID, modelTable, "");

            // Sorting by id gives "Order by [id] desc". For another column, an optional related
            // field and then [ID] DESC are added as tie-breakers. With order "title", soft "asc"
            // and no related field the result is "ORDER BY [title] asc,[ID] DESC".
            string OrderStr = "Order by [" + order + "] " + soft;
            if (!order.ToLower().Equals("id"))
            {
                string REODO = Model_Field.GetModelFieldName(ModelID, "",order);

                OrderStr = "ORDER BY [" + order + "] " + soft + (REODO.Length > 0 ? ",[" + REODO + "] " + soft : "") + ",[ID] DESC";
            }

            grid._Table_OrderBy = OrderStr;
            grid._Table_TableName = "[" + modelTable + "]";
            // The grid posts back to the current URL, decoded once.
            grid._Url = HttpUtility.UrlDecode(Fetch.CurrentUrl);

            #endregion

            exgrid._Grid = grid;


            string DataJson = "";
            //Data

            
            if (FiledStr.Length > 0)
            {
                List<Model_FieldExcel> sList = new List<Model_FieldExcel>();
                sList = Model_Field.ReadFieldValue(FiledStr.ToString(), mfl, "", "");

                DataJson = exgrid.GetList(Model_Field.SetRealFieldValue, sList, mfl);//获取表格JSON格式
            }
            else
            {
                DataJson = exgrid.GetList();//获取表格JSON格式
            }

            return DataJson;
        }



        /// <summary>
        /// Convenience overload that uses "0" for both the category type and the class.
        /// </summary>
        public static LayoutInfo ReadLayoutContent(string ModelID, string RoleID, LayoutInfo.TypeLayout lType)
        {
            return ReadLayoutContent(ModelID,"0","0" ,RoleID, lType);
        }
        /// <summary>
        /// 读取最近似的布局，都是为添加与修改进行布局的，不适用与查看
        /// 所谓近似即读取类型、栏目、角色为空这样有默认布局
        /// </summary>
        public static LayoutInfo ReadLayoutContent(string ModelID,string Type,string ClassID, string RoleID, LayoutInfo.TypeLayout lType )
        {
            // An empty LayoutInfo is returned when nothing matches, and callers detect that by its
            // non-numeric ID.
            LayoutInfo layout = new LayoutInfo();
            
            Web.BLL.Admin.Content.Model_Layout lay = new BLL.Admin.Content.Model_Layout();
            
            var list = lay.ReadList(ModelID, Type, ClassID, RoleID);
            // A single result is taken whatever its type. The only exception is the List and
            // UserSearch type check further down.
            if (list.Count == 1)
            {
                layout = list[0];
            }
            else if (list.Count > 1)//如存在多个结果
            {

                // Each branch also requires the type test, and the last branch requires only that
                // test. The loop therefore takes the first entry in ReadList order whose type
                // compares at or below lType. The class and role branches never pick an entry the
                // last branch would reject.
                foreach(var l in list)
                {
                    if (l.ClassID.Equals(ClassID) && l.RoleID.Equals(RoleID) && l.Type.CompareTo(lType) <= 0)//如果栏目与角色都相同取出请求值
                    {
                        layout = l;
                        break;
                    }
                    else
                        if (l.ClassID.Equals(ClassID) && l.Type.CompareTo(lType) <= 0)//栏目相同
                        {
                            layout = l;
                            break;
                        }
                        else
                            if (l.RoleID.Equals(RoleID) && l.Type.CompareTo(lType) <= 0)//如角色相同
                            {
                                layout = l;
                                break;
                            }
                            else
                            {
                                if (l.Type.CompareTo(lType) <= 0)
                                {
                                    layout = l;
                                    break;
                                }
                            }

                }


            }

            // Search and list layouts must match the requested type exactly. A near match of
            // another type is replaced by an empty layout.
            if (LayoutInfo.TypeLayout.UserSearch.Equals(lType) || LayoutInfo.TypeLayout.List.Equals(lType))//如果是这两种
            {
                if (layout.Type != lType)//类型必须相应
                {
                    layout = new LayoutInfo();
                }

            }


            return layout;
        }



        /// <summary>
        /// 读取列表的显示控制
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <param name="IsLock"></param>
        /// <returns></returns>
        private static string ReadLayoutLockType(LayoutInfo.TypeLayout LayoutType, string IsLock)
        {
            // Builds the lock attribute for a designer element. View layouts force lock="1";
            // otherwise the given flag is written as is.
            string lType = " lock=\"" + IsLock + "\"";

            switch (LayoutType)
            {
                case LayoutInfo.TypeLayout.UserView:
                case LayoutInfo.TypeLayout.WebView:

                    lType = " lock=\"1\"";

                    break;
            }

            return lType;
        }


        /// <summary>
        /// 读取按钮的显示布局
        /// </summary>
        /// <param name="Lock"></param>
        /// <returns></returns>
        private static string ReadLayoutLock(string Lock, LayoutInfo.TypeLayout LayoutType, bool Recycle)
        {
            // Builds the lock toggle for a designer field. It is hidden for recycled fields, empty
            // for web forms, a fixed locked icon for UserView, and otherwise an on/off icon chosen
            // by Lock == "1".
            StringBuilder sLock = new StringBuilder();

            sLock.Append("<span class=\"lock\" " + (Recycle ? "style=\"display:none\"" : "") + ">");

            switch (LayoutType)
            {
                case LayoutInfo.TypeLayout.WebAdd:
                case LayoutInfo.TypeLayout.WebModi:
                case LayoutInfo.TypeLayout.WebView:

                    sLock.Append("&nbsp;</span>");

                    break;
                case LayoutInfo.TypeLayout.UserView:

                    sLock.Append("<img src=\"images/icon/true_LockH.png\" title=\""+Language.getKeyValue("锁定修改")+"\"/>");

                    break;
                default:

                    sLock.Append("<img src=\"images/icon/" + (Lock.Equals("1") ? "true" : "false") + "_Lock.png\" class=\"open\" title=\"" + Language.getKeyValue("是否锁定修改") + "\"/>");

                    break;
            }
            sLock.Append("</span>");

            return sLock.ToString();
        }



        /// <summary>
        /// 读取布局
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="LayoutType"></param>
        /// <param name="Category"></param>
        /// <param name="ClassID"></param>
        /// <param name="Type"></param>
        /// <param name="IsOperate">是否修改标题属性</param>
        /// <param name="LayoutID">布局ID</param>
        /// <returns></returns>
        public static string ReadLayout(string ModelID,LayoutInfo.TypeLayout LayoutType, bool Category, string ClassID, string Type,string IsOperate,string LayoutID)
        {
            // Renders the designer: a recycle box of unused fields plus one table per tab, the
            // first tab shown and the others hidden. Tabs come from the field-class rows for this
            // layout, keyed by OrderID. Content comes from the posted ModelLayoutCategory XML when
            // present, else from the stored layout, else a default placement. Any exception is
            // logged and the HTML built so far is returned, which may be empty.
            StringBuilder sb = new StringBuilder();

            try
            {

                Dictionary<string, StringBuilder> sbDic = new Dictionary<string, StringBuilder>();
                Dictionary<string, string> WidthDic = new Dictionary<string, string>();
                Dictionary<string, int> ColspanDic = new Dictionary<string, int>();

                StringBuilder Recycle = new StringBuilder();

                ContentModel.TypeEnum Modtype = Model.GetModelTableType(ModelID);


                // Comma-wrapped IDs of fields that go to the recycle box. It is filled from the
                // class when a numeric class is given, otherwise from the layout's Recycle node
                // below.
                string NoField = "";//系统不允许的字段

                List<NameInfo> mList = new List<NameInfo>();//字段名

                // Class-specific names and exclusions apply only for a numeric ClassID. Type "0"
                // takes the exclusion list from the category, and any other Type takes it from the
                // special.
                if (fun.pnumeric(ClassID))
                {
                    mList = Model_Name.View(ClassID, Type);//读取已定义字段
                    if (Type.Equals("0"))//系统不允许的字段
                    {
                        NoField = "," + Web.UI.Admin.Category.GetClass_Model(ClassID) + ",";
                    }
                    else
                    {
                        NoField = "," + Special.GetSpecial_Model(ClassID) + ",";
                    }

                }

                List<FieldInfo> mfl = new List<FieldInfo>();//读取模型所有系统字段

                #region 读取系统字段

                // In category mode a field must be a system field or enabled, and must not be of
                // the listed internal types. Otherwise only the type list filters. Fields such as
                // id, ip and the update markers never appear in the designer.
                if (Category)
                {
                    mfl = Model_Field.Content_Model_FieldView(ModelID, f =>
                        {
                            if (f.IsSys == 1 || f.IsDisable == 0)
                            {
                                if (f.FieldType != "isaudit" && f.FieldType != "isdel"
                                    && f.FieldType != "artiid" && f.FieldType != "field"
                                    && f.FieldType != "id" && f.FieldType != "ip"
                                    && f.FieldType != "adduser" && f.FieldType != "modiuser"
                                    && f.FieldType != "updatetime")
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return false;
                        });
                }
                else
                {
                    mfl = Model_Field.Content_Model_FieldView(ModelID, f => f.FieldType != "artiid" && f.FieldType != "isaudit" && f.FieldType != "isdel"
                        && f.FieldType != "field" && f.FieldType != "id" && f.FieldType != "ip"
                        && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime");
                }
                #endregion


                // The field-class rows read here decide which tabs exist. Each OrderID gets a
                // builder, a width string and a colspan starting at 1.
                LayoutInfo layoutView = ReadID(LayoutID);//读取布局
                List<FieldClassInfo> cList = Model_Field_Class.ReadClass(Type, ClassID, ModelID,layoutView.ID);//读取字段的关联

                // With no field-class rows, nothing is rendered and "" is returned.
                if (cList.Count > 0)
                {
  
                    foreach (var c in cList)//创建表格
                    {
                        if (!ColspanDic.ContainsKey(c.OrderID))
                        {
                            ColspanDic.Add(c.OrderID, 1);
                        }


                        if (!sbDic.ContainsKey(c.OrderID))
                        {
                            sbDic.Add(c.OrderID, new StringBuilder());
                        }

                        if (!WidthDic.ContainsKey(c.OrderID))
                        {
                            WidthDic.Add(c.OrderID, "");
                        }

                    }

                    #region 有布局

                    // A posted temporary category layout takes priority over the stored layout
                    // content.
                    string content = Fetch.getpost("ModelLayoutCategory");//类别布局临时文件

                    // Without a stored layout or posted content, every enabled field is placed by
                    // default: excluded ones in the recycle box, the rest as one row each in the
                    // tab chosen by IsBaseInfo.
                    if (!fun.pnumeric(layoutView.ID) && string.IsNullOrEmpty(content))
                    {
                        foreach (var m in mfl)
                        {
                            int iD = m.IsDisable;
                            if (iD.Equals(0))
                            {
                                if (NoField.Contains("," + m.FieldID + ","))
                                {
                                    Recycle.Append("<div class=\"DivDrag\"" + ReadLayoutLockType(LayoutType, "0") + " field=\"" + m.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(m.FieldID, m.FieldName, m.Description,mList) + "</span>" + ReadLayoutLock("0",LayoutType ,true) + "</div></div>");
                                }
                                else
                                {
                                    string Tab = sbDic.ContainsKey(m.IsBaseInfo.ToString()) ? m.IsBaseInfo.ToString() : "0";//放置内容的Html中的位置

                                    // issysopen: in category mode, fields other than title and
                                    // catid get "1" only when IsOperate is "0" and the type is
                                    // isaudit, posid or order, otherwise "0". In all other cases
                                    // the field gets "1", plus issys="1" when it is both system
                                    // and auto.
                                    sbDic[Tab].Append("<tr><td class=\"left\">&nbsp;</td><td><div" + ReadLayoutLockType(LayoutType, "0") + " class=\"DivDrag\"" + (Category && !m.FieldType.Equals("title") && !m.FieldType.Equals("catid") ? IsOperate.Equals("0") && (m.FieldType.Equals("isaudit") || m.FieldType.Equals("posid") || m.FieldType.Equals("order")) ? " issysopen=\"1\"" : " issysopen=\"0\"" : " issysopen=\"1\" issys=\"" + (m.IsSys == 1 && m.IsAuto==1 ? "1" : "0") + "\"") + " field=\"" + m.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(m.FieldID, m.FieldName, m.Description,mList) + "</span>" + ReadLayoutLock("0",LayoutType ,false) + "</div></div></td><td class=\"right\">&nbsp;</td></tr>");

                                }
                            }
                        }
                    }
                    else
                    {
                        string OrderStr = "";

                        if(string.IsNullOrEmpty(content))
                        {
                            OrderStr = layoutView.Content;
                        }
                        else
                        {
                            OrderStr = content;
                        }
                        
                        

                        if (OrderStr.Length > 0)
                        {
                            Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", OrderStr);


                            string RecycleStr = xh.GetValue("ModelLayout/Recycle");
                            // A NoField of length 2 or less (empty, or ",," for an empty class
                            // list) is replaced by the layout's own recycle list. An empty NoField
                            // with Recycle "5,8" becomes ",5,8,".
                            if (NoField.Length <= 2 && RecycleStr.Length > 0)
                            {
                                NoField = (NoField.StartsWith(",") ? NoField : ",") + RecycleStr + ",";
                            }


                            // Width strings are matched to tabs by position, node i to the i-th
                            // field-class row. Nodes beyond the number of tabs are ignored.
                            int TableTdWidth = xh.GetNodeListLength("ModelLayout/DiagTableWidth");
                            for (int i = 0; i < TableTdWidth; i++)//修改Td属性
                            {
                                if (i < cList.Count)
                                {
                                    WidthDic[cList[i].OrderID] = xh.GetValue("ModelLayout/DiagTableWidth", i);
                                }
                            }

                            #region 放置已创建的表格基本类型

                            StringBuilder strID = new StringBuilder();

                            int TableCount = xh.GetNodeListLength("ModelLayout/DiagTable/List");

                            int len = 0;

                            for (int i = 0; i < TableCount; i++)//循环行
                            {
                                // Row nodes are likewise matched by position, and extra nodes
                                // beyond the known tabs are skipped.
                                if (i < cList.Count)
                                {
                                    string TrInfo = xh.GetValue("ModelLayout/DiagTable/List", i);
                                    if (TrInfo.Length > 0)
                                    {

                                        List<Model_Field_Table_Tr> tr = new List<Model_Field_Table_Tr>();
                                        tr = JsonHelper.ParseFormJson<List<Model_Field_Table_Tr>>(TrInfo);


                                        StringBuilder TableBody = new StringBuilder();


                                        foreach (var m_Tr in tr)//循环列
                                        {
                                            TableBody.Remove(0, TableBody.Length);

                                            TableBody.Append("<tr><td class=\"left\">&nbsp;</td>");


                                            len = 0;

                                            foreach (var td in m_Tr.Tr)
                                            {

                                                // Unlike the form view, the designer writes colspan
                                                // whenever it is numeric, including 1, and adds no
                                                // width placeholder.
                                                TableBody.Append("<td" + (fun.pnumeric(td.Colspan)?" colspan=\"" + td.Colspan + "\"":"")  + ">");//创建Td

                                                if (fun.pnumeric(td.Content.Replace(",", "").Replace("|","")))//是否是字段
                                                {
                                                    string[] FieldList = td.Content.Split(',');//字段的集合

                                                    len = len + int.Parse(td.Colspan);//Td的长度

                                                    for (int iFieldList = 0; iFieldList < FieldList.Length; iFieldList++)//循环字段
                                                    {

                                                        if (fun.pnumeric(FieldList[iFieldList].Replace("|","")))//如果字段是数字
                                                        {
      
                                                            string ForFieldID = "";
                                                            string Lock = "0";
                                                            // In the designer, the part after the pipe is the
                                                            // field's lock flag, which feeds the lock attribute
                                                            // and the lock icon.
                                                            if (FieldList[iFieldList].Contains("|"))//是否含有锁定属性
                                                            {
                                                                string[] iList = FieldList[iFieldList].Split('|');
                                                                ForFieldID = iList[0];
                                                                Lock = iList[1];
                                                            }
                                                            else
                                                            {
                                                                ForFieldID = FieldList[iFieldList];
                                                            }

                                                            

                                                            // Fields on the exclusion list are not drawn in the
                                                            // cell. They are not added to strID either, so the
                                                            // pass below moves them to the recycle box.
                                                            if (fun.pnumeric(ForFieldID) && !NoField.Contains("," + ForFieldID + ","))//缩小查询范围
                                                            {
                                                                FieldInfo mf = mfl.Find(f=>f.FieldID == ForFieldID);//读取字段信息
                                                                if (mf !=null)//如果有
                                                                {
                                                                    if (mf.IsDisable.Equals(0) && fun.pnumeric(mf.FieldID))
                                                                    {
                                                                        strID.Append(ForFieldID + ",");

                                                                        TableBody.Append("<div class=\"DivDrag\"" + (Category && !mf.FieldType.Equals("title") && !mf.FieldType.Equals("catid") ? IsOperate.Equals("0") && (mf.FieldType.Equals("isaudit") || mf.FieldType.Equals("posid") || mf.FieldType.Equals("order")) ? " issysopen=\"1\"" : " issysopen=\"0\"" : " issysopen=\"1\" issys=\"" + (mf.IsSys == 1 && mf.IsAuto==1 ? "1" : "0") + "\"") + " field=\"" + mf.FieldID + "\"" + ReadLayoutLockType(LayoutType, Lock) + "><div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description,mList) + "</span>" + ReadLayoutLock(Lock,LayoutType ,false) + "</div></div>");
                                                                    }
                                                                }


                                                            }



                                                        }
                                                    }

                                                    


                                                }
                                                TableBody.Append("</td>");//创建尾部TD

                                            }
                                            TableBody.Append("<td class=\"right\">&nbsp;</td></tr>");

                                            // Keeps the widest row per tab. That value sets the
                                            // number of width cells in the header and footer rows
                                            // and the colspan of appended fields.
                                            if (len > ColspanDic[cList[i].OrderID])//修改TR的列数的长度
                                            {
                                                ColspanDic[cList[i].OrderID] = len;
                                            }

                                            // Rows from node i go to the tab of the i-th
                                            // field-class row, which keeps the designer's tab
                                            // order.
                                            sbDic[cList[i].OrderID].Append(TableBody.ToString());
                                            //创建行的所有内容
                                        }

                                    }
                                }
                            }

                            List<FieldInfo> mc = new List<FieldInfo>();

                            if (strID.Length > 0)
                            {
                                // Leftover fields go to the recycle box when excluded or when the
                                // model has no data table. All others become full-width rows in
                                // their IsBaseInfo tab, falling back to "0".
                                mc = mfl.FindAll(f => !("," + strID.ToString()).Contains("," + f.FieldID + ","));//去掉存在的字段
                            }
                            else
                            {
                                mc = mfl;
                            }


                            foreach (var mf in mc)//循环输出系统字段，不允许修改样式
                            {
                                if (mf.IsDisable.Equals(0))
                                {
                                    if (NoField.Contains("," + mf.FieldID + ",") || Modtype == ContentModel.TypeEnum.TYPE_NODATATABLE)
                                    {
                                        Recycle.Append("<div class=\"DivDrag\"" + ReadLayoutLockType(LayoutType, "0") + " field=\"" + mf.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description,mList) + "</span>" + ReadLayoutLock("0",LayoutType, true) + "</div></div>");
                                    }
                                    else
                                    {
                                        string Tab = sbDic.ContainsKey(mf.IsBaseInfo.ToString()) ? mf.IsBaseInfo.ToString() : "0";//放置内容的Html中的位置

                                        sbDic[Tab].Append("<tr><td class=\"left\">&nbsp;</td><td" + (ColspanDic[Tab] > 1 ? " colspan=\"" + ColspanDic[Tab] + "\"" : "") + "><div" + ReadLayoutLockType(LayoutType, "0") + " class=\"DivDrag\"" + (Category && !mf.FieldType.Equals("title") && !mf.FieldType.Equals("catid") ? IsOperate.Equals("0") && (mf.FieldType.Equals("isaudit") || mf.FieldType.Equals("posid") || mf.FieldType.Equals("order")) ? " issysopen=\"1\"" : " issysopen=\"0\"" : " issysopen=\"1\" issys=\"" + mf.IsSys + "\"") + " field=\"" + mf.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description,mList) + "</span>" + ReadLayoutLock("0",LayoutType ,false) + "</div></div></td><td class=\"right\">&nbsp;</td></tr>");
                                    }
                                }
                            }


                            xh.Dispose();
                        }
                    }
                    #endregion

                    // The field list is no longer needed once all rows and the recycle box are
                    // built.
                    mfl = null;


                    // The recycle box comes before the tab tables so the designer can drag fields
                    // between them.
                    sb.Append("<div class=\"DivDragRecycle\"><div class=\"Recycle\">" + Language.getKeyValue("未使用") + "</div><div id=\"DivDragRecycle\">" + Recycle.ToString() + "</div></div>");


                    sb.Append("<div style=\"padding-left:145px;\"><table cellspacing=\"3\" cellpadding=\"3\" border=\"0\">");

                    sb.Append("<tr>");
                    for (int i = 0; i < cList.Count; i++)
                    {
                        if (sbDic.ContainsKey(cList[i].OrderID))
                        {
                            // Tab cells are numbered item_Layout_0, item_Layout_1 and so on by
                            // field-class position. Only the first tab is visible at first.
                            sb.Append("<td valign=\"top\" align=\"left\" id=\"item_Layout_" + i.ToString() + "\"" + (i == 0 ? "" : " style=\"display:none;\"") + ">");
                            sb.Append("<table class=\"DiagTable\" cellpadding=\"0\" cellspacing=\"0\">");
                            sb.Append("<tbody>");

                            sb.Append("<tr class=\"top\"><td class=\"left\"></td>");
                            // A width of "100" or no entry means no stored split, so header cells
                            // get no widthbfb attribute. Otherwise the comma list is spread over
                            // the columns.
                            if (WidthDic.ContainsKey(cList[i].OrderID) && !WidthDic[cList[i].OrderID].Equals("100"))
                            {
                                string[] wList = WidthDic[cList[i].OrderID].Split(',');

                                for (int iwList = 0; iwList < ColspanDic[cList[i].OrderID]; iwList++)
                                {
                                    // Widths "30,70" over a colspan of 3 give widthbfb 30 and 70
                                    // and an empty third cell. Empty list entries also produce a
                                    // bare cell.
                                    sb.Append("<td" + (wList.Length > iwList ? string.IsNullOrEmpty(wList[iwList]) ? "" : " widthbfb=\"" + wList[iwList] + "\"" : "") + "></td>");
                                }
                            }
                            else
                            {
                                for (int iwList = 0; iwList < ColspanDic[cList[i].OrderID]; iwList++)
                                {
                                    sb.Append("<td></td>");
                                }
                            }

                            sb.Append("<td class=\"right\"></td></tr>");

                            sb.Append("<tr>");

                            sb.Append(sbDic[cList[i].OrderID].ToString());

                            sb.Append("</tr>");

                            sb.Append("<tr class=\"bottom\"><td class=\"left\"></td>");
                            // The footer row has one empty cell per column, matching the header so
                            // that the designer's grid lines up.
                            for (int iwList = 0; iwList < ColspanDic[cList[i].OrderID]; iwList++)
                            {
                                sb.Append("<td></td>");
                            }
                            sb.Append("<td class=\"right\"></td></tr>");

                            sb.Append("</tbody>");
                            sb.Append("</table>");
                            sb.Append("</td>");
                        }

                    }
                    sb.Append("</tr></table></div>");

                    // Releases the per-tab dictionaries once the markup has been copied into sb.
                    ColspanDic.Clear();
                    ColspanDic = null;

                    WidthDic.Clear();
                    WidthDic = null;

                    sbDic.Clear();
                    sbDic = null;

                    cList = null;

                    #endregion

                }

            }
            catch (Exception er)
            {
                // The error is logged rather than thrown, so callers receive whatever markup was
                // built before the failure.
                Base.Error.Error.WriteError(er);
            }

            return sb.ToString();
        }



        /// <summary>
        /// 创建表单或编辑表单的JS文本
        /// </summary>
        public static void CreateFormJs()
        {
            // Lists models without a data table that have a WebAdd layout and writes them to
            // Js/Form.js as FormList=[["name","table",["Add"]],...]; with the table-name prefix
            // removed. When no model qualifies, it writes FormList=[]; and then registers the file
            // through TaskMess.
            List<ContentModel> ModList = Model.Content_ModelList();
            List<ContentModel> ModList1 = ModList.FindAll(m => m.Type == ContentModel.TypeEnum.TYPE_NODATATABLE);

            StringBuilder sb = new StringBuilder();

            foreach (ContentModel mod in ModList1)
            {
                BLL.Admin.Content.Model_Layout YListBLL = new BLL.Admin.Content.Model_Layout();

                if (YListBLL.Select(mod.ModelID, LayoutInfo.TypeLayout.WebAdd))
                {
                    sb.Append("[\"" + mod.ModelName + "\",\"" + mod.TableName.Replace("VelbeVio_", "") + "\",[\"Add\"]],");
                }
            }

            // Default used when no model qualifies, so the script still defines FormList.
            string Js = "[];";
            if (sb.Length != 0)
            {
                // The trailing comma left by the loop is trimmed before the list is closed.
                Js = "[" + sb.ToString().TrimEnd(',') + "];";
            }

            string manaFile = Management.RealManagementDirectory();
            File.createfile("FormList=" + Js, manaFile + "Js/Form.js");

            Web.UI.Admin.System.TaskMess.Add_Js("Js/Form.js");

        }

        /// <summary>
        /// 判断系统布局类型
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsSystemLayout(LayoutInfo.TypeLayout LayoutType)
        {
            // The five User and List layout types count as system layouts. The Web types do not.
            return LayoutType.Equals(LayoutInfo.TypeLayout.UserSearch) || LayoutType.Equals(LayoutInfo.TypeLayout.UserAdd) || LayoutType.Equals(LayoutInfo.TypeLayout.List)
                                   || LayoutType.Equals(LayoutInfo.TypeLayout.UserModi) || LayoutType.Equals(LayoutInfo.TypeLayout.UserView);
        }

        /// <summary>
        /// 判断是否是系统添加修改
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsSysAddModi(LayoutInfo.TypeLayout LayoutType)
        {
            // True for the admin add and modify layouts only. ReadLayoutContentView uses this to
            // decide whether to check audit permission.
            return LayoutType.Equals(LayoutInfo.TypeLayout.UserAdd) || LayoutType.Equals(LayoutInfo.TypeLayout.UserModi);
        }

        /// <summary>
        /// 判断是否是Web添加修改
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsWebAddModi(LayoutInfo.TypeLayout LayoutType)
        {
            // True for WebAdd and WebModi, the same pair that turns on row class names in
            // ReadLayoutContentView.
            return LayoutType.Equals(LayoutInfo.TypeLayout.WebAdd) || LayoutType.Equals(LayoutInfo.TypeLayout.WebModi);
        }

        /// <summary>
        /// 判断是否添加修改
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsAddModi(LayoutInfo.TypeLayout LayoutType)
        {
            // Union of the system and web add and modify types. View, search and list types give
            // false.
            return LayoutType.Equals(LayoutInfo.TypeLayout.UserAdd) || LayoutType.Equals(LayoutInfo.TypeLayout.UserModi) || LayoutType.Equals(LayoutInfo.TypeLayout.WebAdd) || LayoutType.Equals(LayoutInfo.TypeLayout.WebModi);
        }

        /// <summary>
        /// 判断是否是系统添加
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsSysAdd(LayoutInfo.TypeLayout LayoutType)
        {
            return LayoutType.Equals(LayoutInfo.TypeLayout.UserAdd);
        }

        /// <summary>
        /// 判断是否是系统搜索
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsSysSearch(LayoutInfo.TypeLayout LayoutType)
        {
            return LayoutType.Equals(LayoutInfo.TypeLayout.UserSearch);
        }


        /// <summary>
        /// 判断是否是系统查看
        /// </summary>
        /// <param name="LayoutType"></param>
        /// <returns></returns>
        public static bool IsSysView(LayoutInfo.TypeLayout LayoutType)
        {
            return LayoutType.Equals(LayoutInfo.TypeLayout.UserView);
        }

        public static string View(string modelID,string CateType,string ClassID)
        {
            BLL.Admin.Content.Model_Layout ml = new BLL.Admin.Content.Model_Layout();
            // The site's page size is passed with the model, category type and class to the BLL
            // view query, whose string result is returned as it is.
            return ml.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), modelID,CateType,ClassID);
        }

    }
}
