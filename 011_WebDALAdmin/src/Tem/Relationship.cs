/*
 * Reads and writes the Tem_Tem_Relationship table, whose rows link a list (ListID) to a template,
 * a list spread or a style module through ID, with Type 0, 1 or 2 telling which table the joins
 * look ID up in. Every method opens its own Database, runs one SQL statement and disposes the
 * Database before returning, so no state is shared between calls. The statements are built from
 * table names given by TablePrefix and from id text passed through SafeIds. Write methods mark
 * links unread or set Page, delete by list, link or style module, and insert new unread links.
 * Read methods join links with list, class, template, spread and style-module tables, either to
 * find lists whose generated CSS is older than something they depend on, or to show which lists
 * outside a class or list use its templates and styles, copying each row into a model object.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using Base.Conn;
using Base.Fun;
using Base.DataBase;
using Web.Model.Admin.Tem;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// 关联表
    /// </summary>
    public class Relationship
    {
        /// <summary>
        /// 只保留编号列表中的数字、逗号、负号和空格
        /// </summary>
        private static string SafeIds(string value)
        {
            // Null and empty input is returned as it is, without scanning or building a new
            // string.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Keeps only digits, commas, minus signs and spaces and drops every other character,
            // as well as a minus sign that would directly follow another one,
            // so "1, 2;x" becomes "1, 2". Every value joined into the SQL text below goes through
            // this filter.
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                // The minus test looks at the last character kept, not the last one read, so
                // "1--2" and "1-x-2" both come out as "1-2" once the x is dropped.
                if ((c >= '0' && c <= '9') || c == ',' || (c == '-' && (sb.Length == 0 || sb[sb.Length - 1] != '-')) || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 设置已读
        /// </summary>
        public void SetIsRead(string listid, string IsRead)
        {
            // Every link of the given lists gets the same IsRead value, whatever its Type; IsRead
            // passes the same filter as the ids, so it has to be given as digits such as 1 or 0.
            Database db = new Database();
            //将栏目的所有关联数据设为已读
            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Set [IsRead]=" + SafeIds(IsRead) + " Where [ListID] in(" + SafeIds(listid) + ")");
            db.Dispose();
        }

        /// <summary>
        /// 删除关联表里isRead为真的栏目数据
        /// </summary>
        public void DeleteIsReadTrue(string listid)
        {
            Database db = new Database();
            // Only links already marked read are removed, so links just set unread by Update,
            // Update_IsRead, Update_Page or Insert stay; listid may hold several comma-separated
            // ids.
            db.ExeSql("Delete From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where [ListID] in(" + SafeIds(listid) + ") and [IsRead]=1");
            db.Dispose();
        }

        /// <summary>
        /// 删除关联数据
        /// </summary>
        public void Delete(string id, string Type)
        {
            Database dbc = new Database();
            // The filtered Type is joined into the format string before string.Format runs; since
            // it holds only digits, commas, minus signs and spaces it adds no braces that Format
            // would take as placeholders. For example id "4,9" with Type "1" removes spread links
            // 4 and 9.
            dbc.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where [id] in ({0}) and [Type]=" + SafeIds(Type), SafeIds(id)));
            dbc.Dispose();
        }

        /// <summary>
        /// 删除样式关联数据
        /// </summary>
        public void DeleteStyleModule(string StyleModuleID)
        {
            Database dbc = new Database();
            // Removes two kinds of link in one statement: Type 1 links whose ID is a list spread
            // belonging to one of the style modules, and Type 2 links whose ID is the style module
            // itself. {0} appears twice, so the same filtered id list fills both places.
            dbc.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where ([id] in (select [id] from [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where [StyleModuleID] in({0})) and [Type]=1) or ([Type]=2 and [Id] in({0}))", SafeIds(StyleModuleID)));
            dbc.Dispose();
        }

        /// <summary>
        /// 更新关联表的数据
        /// </summary>
        public int Update(Model.Admin.Tem.Relationship RsModel)
        {
            Database db = new Database();
            // IsRead goes back to 0 together with the new Page, so the link counts as unread
            // again. Page is a parameter while the three ids are joined as text and compared with
            // =, so each must be a single number. The result is whatever GetRowCount returns for
            // the statement.
            int valResult = db.GetRowCount("update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] set [IsRead]=0,[Page]=@Page where [ListID]=" + SafeIds(RsModel.ListID) + " and [ID]=" + SafeIds(RsModel.ID) + " and [Type]=" + SafeIds(RsModel.Type) + "", db.CreateParameter("@Page", RsModel.Page, DbType.String));
            db.Dispose();
            return valResult;
        }

        /// <summary>
        /// 更新关联表的数据IsRead列
        /// </summary>
        public int Update_IsRead(string ListID, string ID, string Type)
        {
            Database db = new Database();
            // Matches the same single link as Update but only clears IsRead, leaving Page as it
            // was.
            int valResult = db.GetRowCount("update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] set [IsRead]=0 where [ListID]=" + SafeIds(ListID) + " and [ID]=" + SafeIds(ID) + " and [Type]=" + SafeIds(Type) + "");
            db.Dispose();
            return valResult;
        }

        /// <summary>
        /// 更新只有Page列的记录
        /// </summary>
        public int Update_Page(string ID, string Page)
        {
            Database db = new Database();
            // Matches by ID with Type fixed at 0 and no ListID condition, so every list linked to
            // that template gets the same Page and is marked unread.
            int valResult = db.GetRowCount("update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] set [IsRead]=0,[Page]=@Page where [ID]=" + SafeIds(ID) + " and [Type]=0", db.CreateParameter("@Page", Page, DbType.String));
            db.Dispose();
            return valResult;
        }

        /// <summary>
        /// 读取Page列
        /// </summary>
        public string Read_Page(string ID)
        {
            Database dbc = new Database();
            // Reads Page from the template link (Type 0) with this ID; Update_Page writes this
            // column for all lists on that ID, while Update writes it for one list only.
            string val = dbc.GetValue("Select [Page] From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where [ID]=" + SafeIds(ID) + " and [Type]=0").ToString();
            dbc.Dispose();
            return val;
        }

        /// <summary>
        /// 新增关联表的记录
        /// </summary>
        public void Insert(Model.Admin.Tem.Relationship RsModel)
        {
            Database db = new Database();
            // New links start unread with AddTime set to the current local time. The create-data
            // queries below compare a list's CssCreateTime with c.[AddTime], so a list whose CSS
            // was created before the link was added is picked up by them. Type passes through
            // fun.IsZero after filtering.
            db.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] ([ListID],[ID],[Type],[AddTime],[Page],[IsRead]) VALUES (" + SafeIds(RsModel.ListID) + "," + SafeIds(RsModel.ID) + "," + fun.IsZero(SafeIds(RsModel.Type)) + ",@AddTime,@Page,0)", db.CreateParameter("@AddTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime), db.CreateParameter("@Page", RsModel.Page, DbType.String));
            db.Dispose();
        }

        /// <summary>
        /// 读取该类下不是本类的栏目列表(样式为系统栏目页样式)
        /// </summary>
        public List<RelationshipListModel> ReadList_Class(string ClassID)
        {
            Database dbcom = new Database();
            // Finds template links (Type 0) where the template belongs to a list in the given
            // classes but the linked list lies outside them. For example with ClassID "3",
            // template T of list L1 in class 3 linked to list L9 in class 5 yields ClassName and
            // ListName for class 3 and L1, TemName T, and MbClassName and MbListName for class 5
            // and L9. The ClassID list fills both {0} places, and the order by groups rows by
            // source list, then template.
            DataTable dt = dbcom.GetData(string.Format("select g.[title] as ClassName,e.[title] as ListName,d.[Title] as TemName,b.[title] as MbClassName,a.[title] as MbListName from (((([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id])) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on (a.[Id]=c.[ListID])) left join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as d on (d.[Id]=c.[ID])) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on (e.[id]=d.[listId])) left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as g on (g.[id]=e.[classid]) where c.[ListID] not in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0})) and c.[Type]=0 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] Where [Listid] in (select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0}))) order by e.[id],d.[id]", SafeIds(ClassID)));
            dbcom.Dispose();
            List<RelationshipListModel> ny = new List<RelationshipListModel>();
            RelationshipListModel ls;
            // Each column is read with ToString, so a NULL from an unmatched left join becomes an
            // empty string rather than failing.
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipListModel();
                ls.ClassName = dr["ClassName"].ToString();
                ls.ListName = dr["ListName"].ToString();
                ls.TemName = dr["TemName"].ToString();
                ls.MbClassName = dr["MbClassName"].ToString();
                ls.MbListName = dr["MbListName"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }
        /// <summary>
        /// 读取该类下不是本类的栏目列表(样式为。。不是系统栏目页样式)
        /// </summary>
        public List<RelationshipListModelPr> ReadList_Class_Pe(string ClassID)
        {
            Database dbcom = new Database();
            // Same shape as ReadList_Class but for spread links (Type 1): d is the list spread,
            // CssName comes from it and StyleName from the style module it points to through
            // StyleModuleId.
            DataTable dt = dbcom.GetData(string.Format("select g.[title] as ClassName,e.[title] as ListName,d.[CssName] as CssName,f.[title] as StyleName,b.[title] as MbClassName,a.[title] as MbListName from ((((([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on d.[Id]=c.[ID]) left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as f on f.[id]=d.[StyleModuleId]) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on e.[Id]=d.[ListId]) left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as g on g.[id]=e.[classid] where c.[ListID] not in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0})) and c.[Type]=1 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] Where [Listid] in (select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0}))) order by e.[id],d.[id]", SafeIds(ClassID)));
            dbcom.Dispose();
            List<RelationshipListModelPr> ny = new List<RelationshipListModelPr>();
            RelationshipListModelPr ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipListModelPr();
                ls.ClassName = dr["ClassName"].ToString();
                ls.ListName = dr["ListName"].ToString();
                ls.CssName = dr["CssName"].ToString();
                ls.StyleName = dr["StyleName"].ToString();
                ls.MbClassName = dr["MbClassName"].ToString();
                ls.MbListName = dr["MbListName"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }
        /// <summary>
        /// 读取不是本栏目的栏目(样式为系统栏目页样式)
        /// </summary>
        public List<RelationshipListModel> ReadList_List(string ListID)
        {
            Database dbcom = new Database();
            // Like ReadList_Class but scoped by list ids instead of class ids: keeps template
            // links whose template belongs to one of the given lists while the linked list is not
            // one of them. With no class join on the source side, ClassName is never read here and
            // stays unset in each model.
            DataTable dt = dbcom.GetData(string.Format("select e.[title] as ListName,d.[Title] as TemName,b.[title] as MbClassName,a.[title] as MbListName from ((([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as d on d.[Id]=c.[ID]) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on e.[Id]=d.[ListId] where c.[ListID] not in({0}) and c.[Type]=0 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] Where [Listid] in ({0})) order by e.[id],d.[id]", SafeIds(ListID)));
            dbcom.Dispose();
            List<RelationshipListModel> ny = new List<RelationshipListModel>();
            RelationshipListModel ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipListModel();
                ls.ListName = dr["ListName"].ToString();
                ls.TemName = dr["TemName"].ToString();
                ls.MbClassName = dr["MbClassName"].ToString();
                ls.MbListName = dr["MbListName"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }
        /// <summary>
        /// 读取不是本栏目的栏目(样式不是系统栏目页样式)
        /// </summary>
        public List<RelationshipListModelPr> ReadList_List_Pe(string ListID)
        {
            Database dbcom = new Database();
            // Spread-link (Type 1) counterpart of ReadList_List, adding CssName from the spread
            // and StyleName from its style module.
            DataTable dt = dbcom.GetData(string.Format("select e.[title] as ListName,d.[CssName] as CssName,f.[title] as StyleName,b.[title] as MbClassName,a.[title] as MbListName from (((([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on d.[Id]=c.[ID]) left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as f on f.[id]=d.[StyleModuleId]) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on e.[Id]=d.[ListId] where c.[ListID] not in({0}) and c.[Type]=1 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] Where [Listid] in ({0})) order by e.[id],d.[id]", SafeIds(ListID)));
            dbcom.Dispose();
            List<RelationshipListModelPr> ny = new List<RelationshipListModelPr>();
            RelationshipListModelPr ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipListModelPr();
                ls.ListName = dr["ListName"].ToString();
                ls.CssName = dr["CssName"].ToString();
                ls.StyleName = dr["StyleName"].ToString();
                ls.MbClassName = dr["MbClassName"].ToString();
                ls.MbListName = dr["MbListName"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取创建模板需要的栏目数据
        /// </summary>
        public List<RelationshipLinkList> TemCreateListData(string TemID)
        {
            Database dbcom = new Database();
            // Returns each list linked to one of the given templates whose CSS needs building. A
            // list qualifies when the Difference.Ntext_IsNull test on its CssCreateTime holds, or
            // CssCreateTime is earlier than the template's CssModiTime, the link's AddTime, the
            // class's ModiCssTime (when that test holds), or the newest ModiCssTime among
            // Manager_Page rows whose ID is matched against the link's Page. Distinct keeps a list
            // linked to several of the templates to one row. The c.[Type]=0 filter also drops
            // lists with no link at all from the left join.
            DataTable dt = dbcom.GetData(string.Format("select distinct a.[id] as ListID from (([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as d on c.[ID]=d.[Id] where c.[Type]=0 and c.[id] in({0}) and (" + Difference.Ntext_IsNull("", "a.[CssCreateTime]", true) + " or a.[CssCreateTime]<d.[CssModiTime] or a.[CssCreateTime]<c.[AddTime] or (" + Difference.Ntext_IsNull("", "b.[ModiCssTime]", false) + " and a.[CssCreateTime]<b.[ModiCssTime]) or (a.[CssCreateTime]<(" + Difference.SelectTop("", "SELECT top 1 [ModiCssTime] FROM [" + TablePrefix.GetTableName("Manager_Page") + "] Where " + Difference.SplitJointString("", "','", "c.[page]", "','") + " like " + Difference.SplitJointString("", "'%,'", Difference.ToString("", "ID"), "',%'") + " order by [ModiCssTime] desc") + ")))", SafeIds(TemID)));
            dbcom.Dispose();
            List<RelationshipLinkList> ny = new List<RelationshipLinkList>();
            RelationshipLinkList ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipLinkList();
                ls.ListID = dr["ListID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取查看或另存模板页需要的栏目数据
        /// </summary>
        public List<RelationshipLinkList> TemViewData(string TemID)
        {
            Database dbcom = new Database();
            // Lists, with their class titles, that are linked to any of the given templates, with
            // no staleness test; selecting from the list table through an in(...) subquery gives
            // each list once however many links it has.
            DataTable dt = dbcom.GetData(string.Format("select b.[title] as ClassName,a.[title] as ListName,a.[id] as ListID from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id]) where a.[id] in(SELECT [listid] from [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where [id] in({0}) and [Type]=0)", SafeIds(TemID)));
            dbcom.Dispose();
            List<RelationshipLinkList> ny = new List<RelationshipLinkList>();
            RelationshipLinkList ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipLinkList();
                ls.ClassName = dr["ClassName"].ToString();
                ls.ListName = dr["ListName"].ToString();
                ls.ListID = dr["ListID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取模板链接到栏目的模板数据
        /// </summary>
        public List<Model.Admin.Tem.Tem> ModelTemList(string ListID)
        {
            Database dbcom = new Database();
            // ListID is compared with =, so it must be a single id here, unlike the in(...) lists
            // elsewhere. The inner join keeps only links whose template row exists.
            DataTable dt = dbcom.GetData("SELECT b.[title],b.[TemMessage] FROM [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as a inner join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as b on a.[ID]=b.[Id] Where a.ListId=" + SafeIds(ListID) + " and Type=0");
            dbcom.Dispose();
            List<Model.Admin.Tem.Tem> ny = new List<Model.Admin.Tem.Tem>();
            Model.Admin.Tem.Tem ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new Model.Admin.Tem.Tem();
                ls.Title = dr["title"].ToString();
                ls.TemMessage = dr["TemMessage"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取创建列表样式需要的栏目数据
        /// </summary>
        public List<RelationshipLinkList> ListSpreadCreateListData(string SpreadID)
        {
            Database dbcom = new Database();
            // Spread counterpart of TemCreateListData for Type 1 links; the staleness test uses
            // the spread's CssModiTime and has no Manager_Page condition.
            DataTable dt = dbcom.GetData(string.Format("select distinct a.[id] as ListID from (([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on c.[ID]=d.[id] where c.[Type]=1 and c.[id] in({0}) and (" + Difference.Ntext_IsNull("", "a.[CssCreateTime]", true) + " or a.[CssCreateTime]<d.[CssModiTime] or a.[CssCreateTime]<c.[AddTime] or (" + Difference.Ntext_IsNull("", "b.[ModiCssTime]", false) + " and a.[CssCreateTime]<b.[ModiCssTime]))", SafeIds(SpreadID)));
            dbcom.Dispose();
            List<RelationshipLinkList> ny = new List<RelationshipLinkList>();
            RelationshipLinkList ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipLinkList();
                ls.ListID = dr["ListID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取查看或另存列表样式页需要的栏目数据
        /// </summary>
        public List<RelationshipLinkList> ListSpreadViewData(string SpreadID)
        {
            Database dbcom = new Database();
            DataTable dt = dbcom.GetData(string.Format("select b.[title] as ClassName,a.[title] as ListName,a.[id] as ListID from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id]) where a.[id] in(SELECT [listid] from [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where [id] in({0}) and [Type]=1)", SafeIds(SpreadID)));
            dbcom.Dispose();
            List<RelationshipLinkList> ny = new List<RelationshipLinkList>();
            RelationshipLinkList ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipLinkList();
                ls.ClassName = dr["ClassName"].ToString();
                ls.ListName = dr["ListName"].ToString();
                ls.ListID = dr["ListID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取创建样式需要的栏目数据
        /// </summary>
        public List<RelationshipLinkList> StyleModuleCreateListData(string StyleModuleID)
        {
            Database dbcom = new Database();
            // Style module e is joined in two ways, through the spread's StyleModuleID for Type 1
            // links or straight from the link's ID for Type 2 links, and the where clause takes
            // either path. Staleness is then judged against the style module's CssModiTime, the
            // link's AddTime and the class's ModiCssTime.
            DataTable dt = dbcom.GetData(string.Format("select distinct a.[id] as ListID from ((([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on c.[ID]=d.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as e on d.[StyleModuleID]=e.[id] or c.[id]=e.[id] where ((e.[id] in({0}) and c.[Type]=1) or (c.[Type]=2 and c.[id] in({0}))) and (" + Difference.Ntext_IsNull("", "a.[CssCreateTime]", true) + " or a.[CssCreateTime]<e.[CssModiTime] or a.[CssCreateTime]<c.[AddTime] or (" + Difference.Ntext_IsNull("", "b.[ModiCssTime]", false) + " and a.[CssCreateTime]<b.[ModiCssTime]))", SafeIds(StyleModuleID)));
            dbcom.Dispose();
            List<RelationshipLinkList> ny = new List<RelationshipLinkList>();
            RelationshipLinkList ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipLinkList();
                ls.ListID = dr["ListID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取查看样式需要的栏目数据
        /// </summary>
        public List<RelationshipLinkList> StyleModuleViewData(string StyleModuleID)
        {
            Database dbcom = new Database();
            // Lists linked to the style modules either through a spread that uses them (Type 1) or
            // directly (Type 2), matching the rows DeleteStyleModule would remove.
            DataTable dt = dbcom.GetData(string.Format("select b.[title] as ClassName,a.[title] as ListName,a.[id] as ListID from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id]) where a.[id] in(SELECT [listid] from [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where ([id] in(select [id] from [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [StyleModuleID] in({0})) and [Type]=1) or ([Type]=2 and [ID] in({0})))", SafeIds(StyleModuleID)));
            dbcom.Dispose();
            List<RelationshipLinkList> ny = new List<RelationshipLinkList>();
            RelationshipLinkList ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new RelationshipLinkList();
                ls.ClassName = dr["ClassName"].ToString();
                ls.ListName = dr["ListName"].ToString();
                ls.ListID = dr["ListID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }

        /// <summary>
        /// 读取页面值
        /// </summary>
        public List<Model.Admin.Tem.Relationship> ReadPageValue(string PageID)
        {
            Database dbcom = new Database();
            // Looks for the page id between two commas in the expression built from [Page], so
            // PageID "7" matches ",7," but not ",17,"; distinct returns each list once even if
            // several of its links name the page.
            DataTable dt = dbcom.GetData("SELECT distinct [ListID] FROM [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where " + Difference.Ntext_IsNull("", "[Page]", false) + " and (" + Difference.SplitJointString("", "','", "[Page]", "','") + ") Like '%," + SafeIds(PageID) + ",%'");
            dbcom.Dispose();
            List<Model.Admin.Tem.Relationship> ny = new List<Model.Admin.Tem.Relationship>();
            Model.Admin.Tem.Relationship ls;
            foreach (DataRow dr in dt.Rows)
            {
                ls = new Model.Admin.Tem.Relationship();
                // The query names the column ListID; DataRow lookup falls back to a
                // case-insensitive match, so "listID" still finds it.
                ls.ListID = dr["listID"].ToString();
                ny.Add(ls);
            }
            dt.Dispose();
            return ny;
        }
    }
}
