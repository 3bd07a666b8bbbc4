/*
 * Reads and rewrites rows of the category tree table, whose name TablePrefix resolves once per
 * instance. Each row records its place in the tree through ParentId, Depth, a comma-separated
 * ParentPath of ancestor IDs, a tree-wide OrderId, an InsideOrderId among siblings, an
 * InsideMaxOrderId stored on every sibling, and a ChildNum; subtree statements find descendants by
 * matching ClassID inside ParentPath. Every method opens its own Database, runs one or a few
 * statements and disposes it, so a move or delete is a series of separate calls the caller must
 * order: open or close an OrderId gap, shift the moved block, then fix paths, depth and counts.
 * Full rows map to the model through one shared column list and DataRowToModel, and the full list
 * can be served from a cache.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Fun;
using Base.DataBase;
using Base.Cache;
using Base.Conn;
using Web.Model.Admin;
using Web.Model.Admin.ArtiFun;

namespace Web.DAL.Admin
{
    public class Category
    {
        /// <summary>
        /// Stays empty until the constructor runs; every statement splices it between brackets as
        /// the table name.
        /// </summary>
        string tableName = "";
        /// <summary>
        /// Shared by every full-row read and by DataRowToModel. Any column that DataRowToModel
        /// reads must be named here, because indexing a DataRow by a missing column name throws an
        /// ArgumentException. Add a model column in both places.
        /// </summary>
        readonly string DataRowToModelSqlField = "[ClassId],[ParentId],[IsNavi],[Depth],"
         + "[ClassName],[Type],[ModelId],[insideorderid],"
         + "[insidemaxorderid],[childnum],[Hits],[Index_Tem],[List_Tem],"
         + "[ClassUrl],[ListUrl],[ParentPath],[DoMainID],[Content_Url],"
         + "[Content_Tem],[OrderId],[Class_Model],[IsPrivileges],[WorkFlowID],[CateType]";
        public Category()
        {
            // Resolved once per instance, so each Category object keeps the prefix that was in
            // effect when it was created.
            tableName = TablePrefix.GetTableName("Category");
        }
        /// <summary>
        /// ClassIDs is spliced into not in(...) unchanged, so it must be a non-empty comma list of
        /// IDs such as "3,7,12". Only ClassID is filled on each returned item.
        /// </summary>
        public List<CategorySpecialClassID> ReadNoClassIDList(string ClassIDs)
        {
            Database db = new Database();
            DataTable dt = db.GetData("Select [ClassID] From [" + tableName + "] Where [ClassID] not in(" + ClassIDs + ")");
            // The DataTable is already filled at this point, so the rows stay readable after the
            // Database is released.
            db.Dispose();
            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dr in dt.Rows)
            {
                CategorySpecialClassID model = new CategorySpecialClassID();
                model.ClassID = dr["ClassID"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// Same contract as ReadNoClassIDList, but it keeps the listed IDs and also fills
        /// ClassName. IDs that do not exist are simply absent from the result.
        /// </summary>
        public List<CategorySpecialClassID> ReadClassIDList(string ClassIDs)
        {
            Database db = new Database();
            DataTable dt = db.GetData("Select [ClassID],[ClassName] From [" + tableName + "] Where [ClassID] in(" + ClassIDs + ")");
            db.Dispose();
            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dr in dt.Rows)
            {
                CategorySpecialClassID model = new CategorySpecialClassID();
                model.ClassID = dr["ClassID"].ToString();
                model.ClassName = dr["ClassName"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        //查询栏目不含有指定文章字段值的栏目
        public List<Web.Model.Admin.Category> ReadCategoryListOnConfig(string Type, string FieldID)
        {
            // A category is left out only when Category_Config holds a row for this FieldID and
            // Type with IsClose=1. Categories that have no config row at all are kept. Both values
            // are spliced in as bare numbers.
            Database db = new Database();
            DataTable dt = db.GetData("Select [ClassID],[ClassName],[ParentId],[ParentPath],[Depth] From [" + tableName 
                + "] Where [ClassId] not in(Select [Classid] From [" + TablePrefix.GetTableName("Category_Config") 
                + "] Where [FieldID] =" + FieldID + " and [Type]=" + Type + " and [IsClose]=1) order by [OrderId] asc,[ClassId] desc");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Category model = new Web.Model.Admin.Category();
                model.ClassId = dr["ClassID"].ToString();
                model.ClassName = dr["ClassName"].ToString();
                model.ParentId = dr["ParentId"].ToString();
                model.ParentPath = dr["ParentPath"].ToString();
                model.Depth = dr["Depth"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 显示的字段[栏目ID][栏目名称][父栏目ID][地图路径][树的深度]
        /// </summary>
        /// <param name="DepthNum">树的深度</param>
        /// <param name="ParentID">父栏目ID</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ClassName">栏目名称</param>
        /// <param name="InClass">0:表示要排除在FieldClassID之外的栏目ID;1:无需做任何限制;2:表示只查询在FieldClassID之内的栏目ID</param>
        /// <param name="FieldClassID">包括栏目ID和下面的子栏目ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> ReadCategoryList(string DepthNum, string ParentID,string ClassID, string ClassName,string InClass,string FieldClassID)
        {
            Database db = new Database();
            List<DbParameter> dbParameterList = new List<DbParameter>();
            string wheresql = "";
            // The depth filter is applied only when DepthNum passes fun.IsNumeric; any other value
            // leaves depth unfiltered.
            if (fun.IsNumeric(DepthNum)) { wheresql += " and [Depth]=" + DepthNum; }
            if (!string.IsNullOrEmpty(ParentID))
            {
                // Commas are stripped before the fun.pnumeric check, so "3,7,12" is tested as
                // "3712". When the check passes, the original comma list goes into in(...)
                // unchanged.
                if (fun.pnumeric(ParentID.Replace(",", "")))
                {
                    wheresql += " and [ParentID] in(" + ParentID + ")";
                }
                else
                {
                    // When ParentID is not a number list, it is treated as text. The filter then
                    // keeps children of every category whose ClassName contains it, and the text
                    // travels as a parameter.
                    dbParameterList.Add(db.CreateParameter("@PClassName", ParentID, DbType.String));
                    wheresql += " and [ParentID] in(select [ClassID] From [" + tableName + "] Where [ClassName] like "
                        + Difference.SplitJointString("", "'%'", "@PClassName", "'%'") + ")";
                }
            }
            // ClassID.Replace runs unconditionally, so ClassID must not be null. When the check
            // fails, no ClassID filter is added.
            if (fun.pnumeric(ClassID.Replace(",", ""))) { wheresql += " and [ClassID] in(" + ClassID + ")"; }
            if (!string.IsNullOrEmpty(ClassName))
            {
                dbParameterList.Add(db.CreateParameter("@ClassName", ClassName, DbType.String));
                wheresql += " and [ClassName] Like " + Difference.SplitJointString("", "'%'", "@ClassName", "'%'");
            }
            // InClass must not be null. Values other than "0" and "2" add nothing. FieldClassID is
            // checked the same way as ClassID, and when it fails the check no restriction is
            // applied.
            if (InClass.Equals("0"))
            {
                if (fun.pnumeric(FieldClassID.Replace(",", ""))) { wheresql += " and [ClassID] not in(" + FieldClassID + ")"; }
            }
            else if(InClass.Equals("2"))
            {
                if (fun.pnumeric(FieldClassID.Replace(",", ""))) { wheresql += " and [ClassID] in(" + FieldClassID + ")"; }
            }
            // Every fragment begins with " and ", which is 5 characters, so Substring(5) drops
            // only the first one. For example, " and [Depth]=2 and [ClassID] in(4)" becomes
            // "[Depth]=2 and [ClassID] in(4)". With no fragments, the where clause is omitted.
            DataTable dt = db.GetData_List("Select [ClassID],[ClassName],[ParentId],[ParentPath],[Depth] From [" + tableName + "]"
                + (string.IsNullOrEmpty(wheresql) ? "" : " where " + wheresql.Substring(5)) + " order by [OrderID] asc,[ClassID] desc", dbParameterList);
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Category model = new Web.Model.Admin.Category();
                model.ClassId = dr["ClassID"].ToString();
                model.ClassName = dr["ClassName"].ToString();
                model.ParentId = dr["ParentId"].ToString();
                model.ParentPath = dr["ParentPath"].ToString();
                model.Depth = dr["Depth"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        //栏目查询
        public List<Web.Model.Admin.Category> ReadAllBasicList(string TjSql)
        {
            // TjSql is a raw condition appended after where. When it is empty or null, every
            // category is returned. Only the listed columns are filled on each model.
            Database db = new Database();
            DataTable dt = db.GetData("Select [ClassID],[ClassName],[Type],[ClassUrl],[Index_Tem],[ListUrl],[List_Tem],[Content_Url],[Content_Tem],[ModelId],[ChildNum],[OrderId],[DoMainId],[ParentID] From [" 
                + tableName + "]" + (string.IsNullOrEmpty(TjSql) ? "" : " where " + TjSql) + " order by [OrderId] asc,[ClassId] desc");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Category categoryModel = new Web.Model.Admin.Category();
                categoryModel.ClassId = dr["ClassID"].ToString();
                categoryModel.ClassName = dr["ClassName"].ToString();
                categoryModel.Type = dr["Type"].ToString();
                categoryModel.ClassUrl = dr["ClassUrl"].ToString();
                categoryModel.Index_Tem = dr["Index_Tem"].ToString();
                categoryModel.ListUrl = dr["ListUrl"].ToString();
                categoryModel.List_Tem = dr["List_Tem"].ToString();
                categoryModel.Content_Url = dr["Content_Url"].ToString();
                categoryModel.Content_Tem = dr["Content_Tem"].ToString();
                categoryModel.ModelId = dr["ModelId"].ToString();
                categoryModel.ChildNum = dr["ChildNum"].ToString();
                categoryModel.OrderId = dr["OrderId"].ToString();
                categoryModel.DoMainId = dr["DoMainId"].ToString();
                categoryModel.ParentId = dr["ParentId"].ToString();
                list.Add(categoryModel);
            }
            dt.Dispose();
            return list;
        }
        //获取最大深度
        public int GetMaxDepth()
        {
            Database db = new Database();
            // Takes the deepest Depth through a top 1 query passed to Difference.SelectTop. The
            // result is passed through fun.IsZero and then int.Parse, which throws unless that
            // yields an integer string.
            int depth = int.Parse(fun.IsZero(db.GetValue(Difference.SelectTop("", "select top 1 [Depth] From [" + tableName + "] Order by [Depth] desc")).ToString()));
            db.Dispose();
            return depth;
        }
        public List<CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            Database db = new Database();
            // ParentPath must be a comma list of IDs. Ordering by depth returns the chain from the
            // shallowest ancestor down to the deepest.
            DataTable dt = db.GetData("Select [ClassID],[Depth],[ClassName] From [" + tableName + "] Where [ClassID] in (" + ParentPath + ") Order by [depth]");
            db.Dispose();
            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dr in dt.Rows)
            {
                CategorySpecialClassID ssModel = new CategorySpecialClassID();
                ssModel.ClassID = dr["ClassID"].ToString();
                ssModel.Depth = dr["Depth"].ToString();
                ssModel.ClassName = dr["ClassName"].ToString();
                list.Add(ssModel);
            }
            dt.Dispose();
            return list;
        }
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            Database db = new Database();
            // Rows qualify only when TjSql holds and the URL starts with OldWebDomain. replace
            // removes every occurrence of OldWebDomain from the URL, and NewWebDomain is then
            // joined in front. For example, with old "/old" and new "/new", the URL "/old/news/"
            // becomes "/new/news/". TjSql must be a non-empty condition because " and ..." follows
            // it directly.
            db.ExeSql("Update [" + tableName + "] set [ClassUrl]=" 
                + Difference.SplitJointString("", "'" + NewWebDomain + "'", "replace([ClassUrl],'" + OldWebDomain + "','')") 
                + " Where " + TjSql + " and [ClassUrl]<>'' and [ClassUrl] Like '" + OldWebDomain + "%'");
            // The same rewrite as for ClassUrl, run as a separate statement for ListUrl.
            db.ExeSql("Update [" + tableName + "] set [ListUrl]="
                + Difference.SplitJointString("", "'" + NewWebDomain + "'", "replace([ListUrl],'" + OldWebDomain + "','')") 
                + " Where " + TjSql + " and [ListUrl]<>'' and [ListUrl] Like '" + OldWebDomain + "%'");
            // The same rewrite again for Content_Url. The three columns are updated independently,
            // so one URL may change while another is left alone.
            db.ExeSql("Update [" + tableName + "] set [Content_Url]="
                + Difference.SplitJointString("", "'" + NewWebDomain + "'", "replace([Content_Url],'" + OldWebDomain + "','')") 
                + " Where " + TjSql + " and [Content_Url]<>'' and [Content_Url] Like '" + OldWebDomain + "%'");
            db.Dispose();
        }
        public void Update_Url(string TjSql, string NewWebDomain)
        {
            Database db = new Database();
            // Prepends NewWebDomain to every non-empty URL whose matching template column is also
            // non-empty. Nothing checks for an existing prefix, so each call prepends it again.
            db.ExeSql("Update [" + tableName + "] set [ClassUrl]=" 
                + Difference.SplitJointString("", "'" + NewWebDomain + "'", "[ClassUrl]")+ " Where " + TjSql + " and [Index_Tem]<>'' and [ClassUrl]<>''");
            // ListUrl is changed only when List_Tem is set.
            db.ExeSql("Update [" + tableName + "] set [ListUrl]="
                + Difference.SplitJointString("", "'" + NewWebDomain + "'", "[ListUrl]") + " Where " + TjSql + " and [List_Tem]<>'' and [ListUrl]<>''");
            // Content_Url is changed only when Content_Tem is set.
            db.ExeSql("Update [" + tableName + "] set [Content_Url]="
                + Difference.SplitJointString("", "'" + NewWebDomain + "'", "[Content_Url]") + " Where " + TjSql + " and [Content_Tem]<>'' and [Content_Url]<>''");
            db.Dispose();
        }
        public void Update_UrlReplace(string TjSql,string OldWebDomain)
        {
            Database db = new Database();
            // Removes every occurrence of OldWebDomain from URLs that start with it, and adds
            // nothing in its place. This is the two-domain Update_Url without the new prefix.
            db.ExeSql("Update [" + tableName + "] set [ClassUrl]=replace([ClassUrl],'" + OldWebDomain + "','') Where "
                + TjSql + " and [ClassUrl]<>'' and [ClassUrl] Like '" + OldWebDomain + "%'");
            db.ExeSql("Update [" + tableName + "] set [ListUrl]=replace([ListUrl],'" + OldWebDomain + "','') Where "
                + TjSql + " and [ListUrl]<>'' and [ListUrl] Like '" + OldWebDomain + "%'");
            db.ExeSql("Update [" + tableName + "] set [Content_Url]=replace([Content_Url],'" + OldWebDomain + "','') Where "
                + TjSql + " and [Content_Url]<>'' and [Content_Url] Like '" + OldWebDomain + "%'");
            db.Dispose();
        }
        public void Update_DoMainIDOnClassID(string ClassID, string DoMainID)
        {
            Database db = new Database();
            // Both values are spliced in as bare numbers, and only the single named row changes.
            db.ExeSql("Update [" + tableName + "] set [DoMainID]=" + DoMainID + " Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        public void Update_DoMainIDOnDoMainID(string OldDoMainID, string NewDoMainID)
        {
            Database db = new Database();
            // Moves every category that has OldDoMainID over to NewDoMainID in a single statement.
            db.ExeSql("Update [" + tableName + "] set [DoMainID]=" + NewDoMainID + " Where [DoMainID]=" + OldDoMainID);
            db.Dispose();
        }
        public int ReadOnParentID_ChildNum(string ParentID, int CateType)
        {
            Database db = new Database();
            // Counts only direct children of ParentID that have the given CateType; grandchildren
            // are not included.
            int num = int.Parse(fun.IsZero(db.GetValue("Select Count([ClassID]) From [" + tableName + "] Where [CateType]=" + CateType + " and [ParentID]=" + ParentID).ToString()));
            db.Dispose();
            return num;
        }
        public int Read_ChildNum(string ClassID)
        {
            Database db = new Database();
            // Counts the class itself plus all its descendants. For example, class 5 with children
            // 6 and 7 and a grandchild 8 whose paths contain ",5," gives 4. The comma markers on
            // both sides of ClassID keep 5 from matching a path containing 15.
            int num = int.Parse(fun.IsZero(db.GetValue("select count([classid]) From [" + tableName + "] where " + Difference.SplitJointString("", "','", "[parentpath]", "','")
                + " like '%," + ClassID + ",%' or [classid]=" + ClassID + "").ToString()));
            db.Dispose();
            return num;
        }
        public string Read_MaxOrderID(string ClassID, int CateType)
        {
            Database db = new Database();
            // Returns the largest OrderId among rows matched by the CateType-and-parentpath
            // condition or by classid itself, as text. AND binds tighter than OR, so the classid
            // row is matched regardless of CateType.
            string MaxOrderID = db.GetValue(Difference.SelectTop("", 
                "select top 1 [OrderId] From [" + tableName + "] where [CateType]=" + CateType + " and " + Difference.SplitJointString("", "','", "[parentpath]", "','")
                + " like '%," + ClassID + ",%' or [classid]=" + ClassID + " Order by [orderid] desc")).ToString();
            db.Dispose();
            return MaxOrderID;
        }
        public string Read_MaxInsideOrderId(string ParentID, int CateType)
        {
            Database db = new Database();
            // Returns the highest InsideOrderId among the children of ParentID with this CateType,
            // as text.
            string InsideOrderId=db.GetValue(Difference.SelectTop("", "Select Top 1 [InsideOrderId] From [" + tableName + "] where [CateType]="+CateType+" and [Parentid]=" + ParentID + " order by [InsideOrderId] Desc")).ToString();
            db.Dispose();
            return InsideOrderId;
        }
        public void Update_AllOrderIDAddOne(string OrderID,string ClassID)
        {
            Database db = new Database();
            // Opens a one-slot gap in the global order. For example, with OrderID 5, rows at 5 and
            // 6 move to 6 and 7 while ClassID keeps its own value.
            db.ExeSql("Update [" + tableName + "] set [Orderid]=[orderid]+1 where [orderid]>=" + OrderID + " and [Classid]<>" + ClassID);
            db.Dispose();
        }
        public void Update_AllInsideOrderIdAddOne(string OrderID,string ClassID,string ParentID,int CateType)
        {
            Database db = new Database();
            // Shifts the inside order of siblings of ParentID by one. The rows are chosen by their
            // global orderid being at or above OrderID, not by their InsideOrderId, and ClassID
            // itself is skipped.
            db.ExeSql("Update [" + tableName + "] set [InsideOrderId]=[InsideOrderId]+1 where [CateType]="+CateType+" and [orderid]>=" + OrderID + " and [Classid]<>" + ClassID + " and [parentid]=" + ParentID);
            db.Dispose();
        }
        public void Update_AllInsideMaxOrderId(string InsideMaxOrderId, string ParentID, int CateType)
        {
            Database db = new Database();
            // Writes the same InsideMaxOrderId onto every child of ParentID with this CateType, so
            // all siblings carry the shared maximum.
            db.ExeSql("Update [" + tableName + "] set [insideMaxOrderid]=" + InsideMaxOrderId + " where [CateType]="+CateType+" and [parentid]=" + ParentID);
            db.Dispose();
        }
        public void Update_ChildNum(string ChildNum, string Classid)
        {
            Database db = new Database();
            // ChildNum is spliced in unchanged and must be a number.
            db.ExeSql("Update [" + tableName + "] Set [Childnum]=" + ChildNum + " where [Classid]=" + Classid);
            db.Dispose();
        }
        public void Update_ChildNumJianOne(string ClassID)
        {
            Database db = new Database();
            // Decrements one row's ChildNum without checking for zero, so calls must pair with
            // actual child removals.
            db.ExeSql("Update [" + tableName + "] set [ChildNum]=[ChildNum]-1 where [Classid]=" + ClassID);
            db.Dispose();
        }
        public void Update_InsideMaxOrderIdJianOne(string ParentId, int CateType)
        {
            Database db = new Database();
            // Lowers the shared maximum on every sibling under ParentId by one, for example after
            // a child leaves.
            db.ExeSql("Update [" + tableName + "] set [insideMaxOrderid]=[insideMaxOrderid]-1 Where [CateType] = "+CateType+" and [Parentid]=" + ParentId);
            db.Dispose();
        }
        public void Update_InsideOrderidJianOne(string ParentID, string MaxOrderID, int CateType)
        {
            Database db = new Database();
            // Closes the gap among siblings: each child of ParentID whose global Orderid lies
            // beyond MaxOrderID moves up one inside position.
            db.ExeSql("Update [" + tableName + "] set [insideOrderid]=[insideOrderid]-1 Where [CateType] = " + CateType + " and [Parentid]=" + ParentID + " and [Orderid]>" + MaxOrderID);
            db.Dispose();
        }
        public void Update_InsideOrderidAddOne(string ClassID)
        {
            Database db = new Database();
            // Changes only the named row's InsideOrderId, which is useful for swapping one row
            // with a neighbour.
            db.ExeSql("Update [" + tableName + "] Set [insideOrderid]=[insideOrderid]+1 Where [classid]=" + ClassID);
            db.Dispose();
        }
        public void Update_InsideOrderidJianOne(string ClassID)
        {
            Database db = new Database();
            // Counterpart of Update_InsideOrderidAddOne; the pair lets two adjacent siblings trade
            // places.
            db.ExeSql("Update [" + tableName + "] Set [insideOrderid]=[insideOrderid]-1 Where [classid]=" + ClassID);
            db.Dispose();
        }
        public void Update_OrderIDJian(int Count, string MaxOrderID)
        {
            Database db = new Database();
            // Closes the gap that a removed block leaves in the global order. For example, after
            // rows 4 to 6 are removed (Count 3, MaxOrderID 6), the row at 7 becomes 4.
            db.ExeSql("Update [" + tableName + "] set [Orderid]=[Orderid]-" + Count.ToString() + " Where [Orderid]>" + MaxOrderID);
            db.Dispose();
        }
        public void Update_OrderIDJianOnClassID(int Count, string ClassID)
        {
            Database db = new Database();
            // Lowers the OrderId of ClassID and its whole subtree by Count, sliding the block
            // toward the front.
            db.ExeSql("Update [" + tableName + "] Set [Orderid]=[Orderid]-" + Count + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID + "");
            db.Dispose();
        }
        public void Update_OrderIDAdd(int Count, int MaxOrderID, string NotClassID)
        {
            Database db = new Database();
            // Raises by Count every row after MaxOrderID that is outside the subtree of
            // NotClassID. For example, when a 3-row block is inserted after order 10, rows 11 and
            // beyond move up 3 to make room, while the block itself is left alone.
            db.ExeSql("Update [" + tableName + "] set [Orderid]=[Orderid]+" + Count + " Where [Orderid]>" + MaxOrderID + " and " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " not like '%," + NotClassID + ",%' and [classid]<>" + NotClassID + "");
            db.Dispose();
        }
        public void Update_OrderIDAdd(int Count, string ClassID)
        {
            Database db = new Database();
            // Raises the OrderId of ClassID and its subtree by Count, moving the block as a unit.
            db.ExeSql("Update [" + tableName + "] Set [Orderid]=[Orderid]+" + Count + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID + "");
            db.Dispose();
        }
        public void Update_ReplaceParentPathAndOrderID(string ClassID, string ParentPath, string NewClassID, string NewParentPath,string OrderidStr)
        {
            Database db = new Database();
            // Rewrites the path prefix of ClassID and its descendants, and applies OrderidStr (for
            // example "+3" or "-2") directly after [Orderid]. With ParentPath "0,2", ClassID 5,
            // NewParentPath "0," and NewClassID 8, the path "0,2,5,9" becomes "0,8,5,9".
            // NewParentPath must end with a comma because nothing separates it from NewClassID.
            db.ExeSql("Update [" + tableName + "] set [ParentPath]=replace([ParentPath],'" + ParentPath + "," + ClassID + "','" + NewParentPath + NewClassID + "," + ClassID + "'),[Orderid]=[Orderid]" + OrderidStr + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID + "");
            db.Dispose();
        }
        public void Update_MoveMessage(string Depth,string ParentID,string InsideOrderid,string ParentPath,string ClassID)
        {
            Database db = new Database();
            // Updates only the moved row itself. ParentPath is written as a quoted literal, and
            // descendants are adjusted separately through Update_ReplaceParentPathAndOrderID and
            // Update_ChildDepth.
            db.ExeSql("Update [" + tableName + "] set [Depth]=" + Depth + ", [Parentid]=" + ParentID + ",[InsideOrderid]=" + InsideOrderid + ",[ParentPath]='" + ParentPath + "' where [Classid]=" + ClassID + "");
            db.Dispose();
        }
        public void Update_ChildDepth(int newsmovedepth, string ClassID)
        {
            Database db = new Database();
            // Builds the sign into the statement: 2 yields "[Depth]+2", -1 yields "[Depth]-1", and
            // 0 yields "+0". Only descendants match, because the class's own row is not included
            // in the condition.
            db.ExeSql("Update [" + tableName + "] set [Depth]=[Depth]" + (newsmovedepth >= 0 ? "+" + newsmovedepth : newsmovedepth.ToString()) + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%'");
            db.Dispose();
        }
        public void Update_ChildNumAddOne(string ClassID)
        {
            Database db = new Database();
            // Counterpart of Update_ChildNumJianOne, used when a child is added under ClassID.
            db.ExeSql("Update [" + tableName + "] set [Childnum]=[Childnum]+1 where [classid]=" + ClassID);
            db.Dispose();
        }
        public string Read_PaveClassID(string MaxOrderID, string ParentID, int CateType)
        {
            Database db = new Database();
            // Returns the sibling immediately before MaxOrderID in the global order, as text.
            string PaveClassID = db.GetValue(Difference.SelectTop("", "Select top 1 [ClassID] From [" + tableName + "] where [CateType]=" + CateType + " and [Orderid]<" + MaxOrderID + " and [parentid]=" + ParentID + " Order by [orderid] desc")).ToString();
            db.Dispose();
            return PaveClassID;
        }
        public string Read_NextClassID(string MaxOrderID, string ParentID, int CateType)
        {
            Database db = new Database();
            // Returns the sibling immediately after MaxOrderID in the global order, as text.
            string NextClassID = db.GetValue(Difference.SelectTop("", "Select top 1 [Classid] From [" + tableName + "] where [CateType] = " + CateType + " and [Orderid]>" + MaxOrderID + " and [parentid]=" + ParentID + " Order by [orderid] asc")).ToString();
            db.Dispose();
            return NextClassID;
        }
        public Web.Model.Admin.Category Read(string ClassID)
        {
            Web.Model.Admin.Category model = null;
            Database db = new Database();
            DataTable dt = new DataTable();
            // Selects the shared columns plus the edit-page columns that DataRowToModel does not
            // map.
            dt = db.GetData("SELECT " + DataRowToModelSqlField + ",[Property],[Content],[Summary],[PicUrl],[ClassPic],[PageTitle],[PageKeyWord],[PageDescription] FROM [" + tableName + "] Where [Classid]=" + ClassID + "");
            db.Dispose();
            // When no row matches, the method returns null and the extra fields are never read.
            if (dt.Rows.Count > 0)
            {
                model = DataRowToModel(dt.Rows[0]);
                //修改页显示的其余字段
                model.Property = dt.Rows[0]["Property"].ToString();
                model.Content = dt.Rows[0]["Content"].ToString();
                model.Summary = dt.Rows[0]["Summary"].ToString();
                model.PicUrl = dt.Rows[0]["PicUrl"].ToString();
                model.ClassPic = dt.Rows[0]["ClassPic"].ToString();
                model.PageTitle = dt.Rows[0]["PageTitle"].ToString();
                model.PageKeyWord = dt.Rows[0]["PageKeyWord"].ToString();
                model.PageDescription = dt.Rows[0]["PageDescription"].ToString();
            }
            dt.Dispose();
            return model;
        }
        //读栏目列表
        public List<Web.Model.Admin.Category> Category_List(int CacheTime)
        {
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            DataTable dt = new DataTable();
            Cache cache = new Cache();
            // Passing null is used here as the read. A non-null result is taken as the cached
            // list, and anything else falls through to the database.
            object obj = cache.GetObject("Category_List", null, CacheTime);
            if (obj != null)
            {
                // If the cached object is not a List of Category, the as conversion yields null
                // and null is returned.
                list = obj as List<Web.Model.Admin.Category>;
            }
            else
            {
                Database db = new Database();
                dt = db.GetData("Select " + DataRowToModelSqlField + " From [" + tableName + "] Order by [orderid] asc,[ClassID] desc");
                db.Dispose();
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(DataRowToModel(dr));
                }
                dt.Dispose();
                // Passes the freshly built list under the same key and CacheTime, so later calls
                // can find it on the read above.
                cache.GetObject("Category_List", list, CacheTime);
            }
            return list;
        }
        //读类型为0的栏目列表
        public List<Web.Model.Admin.Category> Category_ListOnTypeZero(int cateType,string RoleIDS)
        {
            Database db = new Database();
            // Keeps only Type 0 categories of this CateType that are granted in the permissions
            // table to at least one role in RoleIDS. RoleIDS must be a non-empty comma list of
            // IDs.
            DataTable dt = db.GetData("Select " + DataRowToModelSqlField + " From [" + tableName + "] Where [CateType] = "+cateType+" and [Type]=0 and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + ")) Order by [orderid]");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        //读类型不为2的栏目列表
        public List<Web.Model.Admin.Category> Category_ListOnTypeNo2(int cateType, string RoleIDS)
        {
            Database db = new Database();
            // Same role filter as Category_ListOnTypeZero, but it admits every Type other than 2.
            DataTable dt = db.GetData("Select " + DataRowToModelSqlField + " From [" + tableName + "] Where [CateType] = "+cateType+" and [Type]<>2 and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + ")) Order by [orderid]");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        public Web.Model.Admin.Category Read_OnOrderID(string OrderID)
        {
            Database db = new Database();
            // Fetches the row just before OrderID in the global order. Its two columns are read by
            // position, ClassId first and Depth second, so the select order must stay as it is.
            // The method returns null when OrderID is the first row.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 1 [ClassId],[Depth] From [" + tableName + "] where [orderid]<" + OrderID + " order by [orderid] desc"));
            db.Dispose();
            Web.Model.Admin.Category model = null;
            if (dt.Rows.Count > 0)
            {
                model = new Web.Model.Admin.Category();
                model.ClassId = dt.Rows[0][0].ToString();
                model.Depth = dt.Rows[0][1].ToString();
            }
            return model;
        }
        /// <summary>
        /// Each column is turned into its text form, and a DBNull becomes an empty string. Only
        /// CateType is converted to a number.
        /// </summary>
        private Web.Model.Admin.Category DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Category model = new Web.Model.Admin.Category();
            model.ClassId = dr["ClassId"].ToString();
            model.ParentId = dr["ParentId"].ToString();
            model.IsNavi = dr["IsNavi"].ToString();
            model.Depth = dr["Depth"].ToString();
            model.ClassName = dr["ClassName"].ToString();
            model.Type = dr["Type"].ToString();
            model.ModelId = dr["ModelId"].ToString();
            model.InsideOrderId = dr["InsideOrderId"].ToString();
            model.InsideMaxOrderId = dr["InsideMaxOrderId"].ToString();
            model.ChildNum = dr["ChildNum"].ToString();
            model.Hits = dr["Hits"].ToString();
            model.Index_Tem = dr["Index_Tem"].ToString();
            model.List_Tem = dr["List_Tem"].ToString();
            model.ClassUrl = dr["ClassUrl"].ToString();
            model.ListUrl = dr["ListUrl"].ToString();
            model.ParentPath = dr["ParentPath"].ToString();
            model.DoMainId = dr["DoMainId"].ToString();
            model.Content_Url = dr["Content_Url"].ToString();
            model.Content_Tem = dr["Content_Tem"].ToString();
            model.OrderId = dr["OrderId"].ToString();
            model.Class_Model = dr["Class_Model"].ToString();
            model.IsPrivileges = dr["IsPrivileges"].ToString();
            model.WorkFlowID = dr["WorkFlowID"].ToString();
            // fun.IsZero runs before int.Parse, which throws unless that yields an integer string.
            model.CateType = int.Parse(fun.IsZero(dr["CateType"].ToString()));
            return model;
        }
        /// <summary>
        /// The caller's ps list is changed: 30 parameters are inserted at its front, and any extra
        /// parameters the caller placed there stay after them.
        /// </summary>
        public void Insert(ref Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, string SqlFieldName, string SqlFieldValue)
        {
            Database db = new Database();
            // The parameters occupy indexes 0 to 29 in the same order as the placeholders in
            // VALUES, and the caller's extras follow in the order of SqlFieldValue. Keep both
            // orders aligned when adding a column.
            ps.Insert(0, db.CreateParameter("@CateType", CategoryModel.CateType, DbType.Int32));
            ps.Insert(1, db.CreateParameter("@ClassName", CategoryModel.ClassName, DbType.String));
            ps.Insert(2, db.CreateParameter("@ModelId", CategoryModel.ModelId, DbType.Int32));
            ps.Insert(3, db.CreateParameter("@Property", CategoryModel.Property, DbType.String));
            ps.Insert(4, db.CreateParameter("@ChildNum", CategoryModel.ChildNum, DbType.Int32));
            ps.Insert(5, db.CreateParameter("@Depth", CategoryModel.Depth, DbType.Int32));
            ps.Insert(6, db.CreateParameter("@ParentId", CategoryModel.ParentId, DbType.Int32));
            ps.Insert(7, db.CreateParameter("@ParentPath", CategoryModel.ParentPath, DbType.String));
            ps.Insert(8, db.CreateParameter("@OrderId", CategoryModel.OrderId, DbType.Int32));
            ps.Insert(9, db.CreateParameter("@InsideOrderId", CategoryModel.InsideOrderId, DbType.Int32));
            ps.Insert(10, db.CreateParameter("@InsideMaxOrderId", CategoryModel.InsideMaxOrderId, DbType.Int32));
            ps.Insert(11, db.CreateParameter("@Type", CategoryModel.Type, DbType.Int32));
            ps.Insert(12, db.CreateParameter("@ClassUrl", CategoryModel.ClassUrl, DbType.String));
            ps.Insert(13, db.CreateParameter("@ListUrl", CategoryModel.ListUrl, DbType.String));
            ps.Insert(14, db.CreateParameter("@Content", CategoryModel.Content, DbType.String));
            ps.Insert(15, db.CreateParameter("@Summary", CategoryModel.Summary, DbType.String));
            ps.Insert(16, db.CreateParameter("@PicUrl", CategoryModel.PicUrl, DbType.String));
            ps.Insert(17, db.CreateParameter("@ClassPic", CategoryModel.ClassPic, DbType.String));
            ps.Insert(18, db.CreateParameter("@IsNavi", CategoryModel.IsNavi, DbType.Int32));
            ps.Insert(19, db.CreateParameter("@PageTitle", CategoryModel.PageTitle, DbType.String));
            ps.Insert(20, db.CreateParameter("@PageKeyWord", CategoryModel.PageKeyWord, DbType.String));
            ps.Insert(21, db.CreateParameter("@PageDescription", CategoryModel.PageDescription, DbType.String));
            ps.Insert(22, db.CreateParameter("@Index_Tem", CategoryModel.Index_Tem, DbType.String));
            ps.Insert(23, db.CreateParameter("@List_Tem", CategoryModel.List_Tem, DbType.String));
            ps.Insert(24, db.CreateParameter("@Content_Tem", CategoryModel.Content_Tem, DbType.String));
            ps.Insert(25, db.CreateParameter("@Content_Url", CategoryModel.Content_Url, DbType.String));
            ps.Insert(26, db.CreateParameter("@Class_Model", CategoryModel.Class_Model, DbType.String));
            ps.Insert(27, db.CreateParameter("@DoMainId", CategoryModel.DoMainId, DbType.Int32));
            // IsPrivileges and WorkFlowID pass through fun.IsZero here, but Update sends them as
            // they are.
            ps.Insert(28, db.CreateParameter("@IsPrivileges", fun.IsZero(CategoryModel.IsPrivileges), DbType.Int32));
            ps.Insert(29, db.CreateParameter("@WorkFlowID", fun.IsZero(CategoryModel.WorkFlowID), DbType.Int32));
            // SqlFieldName and SqlFieldValue are appended directly, so each must begin with a
            // comma, for example ",[X]" and ",@X", or be empty.
            string Sql = "INSERT INTO [" + tableName + "]([CateType],[ClassName],[ModelId],[Property],[ChildNum],[Depth],[ParentId],[ParentPath],[OrderId],[InsideOrderId],[InsideMaxOrderId],[Type],[ClassUrl],[ListUrl],[Content],[Summary],[PicUrl],[ClassPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Class_Model],[DoMainId],[IsPrivileges],[WorkFlowID]" + SqlFieldName + ") VALUES(@CateType,@ClassName,@ModelId,@Property,@ChildNum,@Depth,@ParentId,@ParentPath,@OrderId,@InsideOrderId,@InsideMaxOrderId,@Type,@ClassUrl,@ListUrl,@Content,@Summary,@PicUrl,@ClassPic,@IsNavi,@PageTitle,@PageKeyWord,@PageDescription,@Index_Tem,@List_Tem,@Content_Tem,@Content_Url,@Class_Model,@DoMainId,@IsPrivileges,@WorkFlowID" + SqlFieldValue + ")";
            // The new row's ID is written back into the model passed by ref, so the caller sees
            // its ClassId after the call.
            CategoryModel.ClassId = db.GetNewID_List(Sql, ps).ToString();
            db.Dispose();
        }
        /// <summary>
        /// Inserts 19 parameters at the front of the caller's ps and returns the number of rows
        /// changed. Tree-position columns are not touched here; they change only through the
        /// dedicated order and path methods.
        /// </summary>
        public int Update(Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, string SqlFieldName,bool IsOperate)
        {
            Database db = new Database();
            ps.Insert(0, db.CreateParameter("@ClassName", CategoryModel.ClassName, DbType.String));
            ps.Insert(1, db.CreateParameter("@Property", CategoryModel.Property, DbType.String));
            ps.Insert(2, db.CreateParameter("@ClassUrl", CategoryModel.ClassUrl, DbType.String));
            ps.Insert(3, db.CreateParameter("@ListUrl", CategoryModel.ListUrl, DbType.String));
            ps.Insert(4, db.CreateParameter("@Content", CategoryModel.Content, DbType.String));
            ps.Insert(5, db.CreateParameter("@Summary", CategoryModel.Summary, DbType.String));
            ps.Insert(6, db.CreateParameter("@PicUrl", CategoryModel.PicUrl, DbType.String));
            ps.Insert(7, db.CreateParameter("@ClassPic", CategoryModel.ClassPic, DbType.String));
            ps.Insert(8, db.CreateParameter("@PageTitle", CategoryModel.PageTitle, DbType.String));
            ps.Insert(9, db.CreateParameter("@PageKeyWord", CategoryModel.PageKeyWord, DbType.String));
            ps.Insert(10, db.CreateParameter("@PageDescription", CategoryModel.PageDescription, DbType.String));
            ps.Insert(11, db.CreateParameter("@Index_Tem", CategoryModel.Index_Tem, DbType.String));
            ps.Insert(12, db.CreateParameter("@List_Tem", CategoryModel.List_Tem, DbType.String));
            ps.Insert(13, db.CreateParameter("@Content_Tem", CategoryModel.Content_Tem, DbType.String));
            ps.Insert(14, db.CreateParameter("@Content_Url", CategoryModel.Content_Url, DbType.String));
            ps.Insert(15, db.CreateParameter("@Class_Model", CategoryModel.Class_Model, DbType.String));
            ps.Insert(16, db.CreateParameter("@DoMainid", CategoryModel.DoMainId, DbType.Int32));
            ps.Insert(17, db.CreateParameter("@IsPrivileges", CategoryModel.IsPrivileges, DbType.Int32));
            ps.Insert(18, db.CreateParameter("@WorkFlowID", CategoryModel.WorkFlowID, DbType.Int32));
            // IsNavi is spliced in as a literal, and only when IsOperate is true. SqlFieldName
            // must begin with a comma. The WHERE value passes through fun.IsZero.
            int rows = db.GetRowCount_List("UPDATE [" + tableName + "] SET [ClassName] =@ClassName,[Property] = @Property,[ClassUrl] = @ClassUrl,[ListUrl] = @ListUrl,[Content] =@Content,[Summary] = @Summary,[PicUrl] = @PicUrl,[ClassPic] = @ClassPic" + (IsOperate ? ",[IsNavi] = " + CategoryModel.IsNavi : "") + ",[PageTitle] = @PageTitle,[PageKeyWord] = @PageKeyWord,[PageDescription] = @PageDescription,[Index_Tem] = @Index_Tem,[List_Tem] = @List_Tem,[Content_Tem] = @Content_Tem,[Content_Url] = @Content_Url,[Class_Model] = @Class_Model,[DoMainid]=@DoMainid,[IsPrivileges]=@IsPrivileges,[WorkFlowID]=@WorkFlowID" + SqlFieldName + " WHERE Classid=" + fun.IsZero(CategoryModel.ClassId), ps);
            db.Dispose();
            return rows;
        }
        public DataTable ReadOtherField(string OtherField, string ClassID)
        {
            Database db = new Database();
            // The returned DataTable is not disposed here, so the caller owns it. OtherField is
            // spliced in as a raw column list.
            DataTable dt = db.GetData("Select " + OtherField + " From [" + tableName + "] Where [ClassID]=" + ClassID);
            db.Dispose();
            return dt;
        }
        public int Delete_All(string ClassID)
        {
            Database db = new Database();
            // Deletes ClassID and every row whose path contains it, and returns the number of rows
            // removed. OrderId gaps and the parent's ChildNum are left for the caller to fix.
            int num = db.GetRowCount("Delete From [" + tableName + "] Where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID + "");
            db.Dispose();
            return num;
        }
        public string Read_Move_NextClassID(string Parentid, string insideorderid, int CateType)
        {
            Database db = new Database();
            // Returns the next sibling by InsideOrderId, as text, for moving a category down.
            string NextClassID = db.GetValue(Difference.SelectTop("", "Select Top 1 [Classid] From [" + tableName + "] Where [CateType] ="+CateType+" and [Parentid]=" + Parentid + " and [insideorderid]>" + insideorderid + " order by [insideorderid]")).ToString();
            db.Dispose();
            return NextClassID;
        }
        public string Read_Move_PaveClassID(string Parentid, string insideorderid, int CateType)
        {
            Database db=new Database();
            // Returns the previous sibling by InsideOrderId, as text, for moving a category up.
            string PaveClassID = db.GetValue(Difference.SelectTop("", "Select Top 1 [Classid] From [" + tableName + "] Where [CateType]= "+CateType+" and [Parentid]=" + Parentid + " and [insideorderid]<" + insideorderid + " order by [insideorderid] desc")).ToString();
            db.Dispose();
            return PaveClassID;
        }
        public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSDesc(string ParentID, string OrderID, string RoleIDS, int CateType)
        {
            Database db = new Database();
            // Returns up to 10 leaf categories (ChildNum 0) of Type 0 under ParentID that sit
            // before OrderID, nearest first, and keeps only those granted to a role in RoleIDS.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 10 " + DataRowToModelSqlField + " From [" + tableName + "] Where [CateType]="+CateType+" and [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [OrderID]<" + OrderID + " and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + "))  order by [orderid] desc"));
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSAsc(string ParentID, string OrderID, string RoleIDS, int CateType)
        {
            Database db = new Database();
            // Mirror of the Desc query: up to 10 permitted leaves after OrderID, nearest first.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 10 " + DataRowToModelSqlField + " From [" + tableName + "] Where [CateType] = "+CateType+" and [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [OrderID]>" + OrderID + " and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + "))  order by [orderid] asc"));
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        public string Read_FieldValue(string ClassID, string FieldName)
        {
            Database db = new Database();
            // FieldName is placed between brackets as a column name, and the value comes back as
            // text.
            string FieldValue = db.GetValue("Select [" + FieldName + "] From [" + tableName + "] Where [ClassID]=" + ClassID).ToString();
            db.Dispose();
            return FieldValue;
        }
        public int Update_FieldValue(string ClassID, string FieldName, string FieldValue)
        {
            Database db = new Database();
            // FieldValue is spliced in unquoted, so a text value must carry its own quotes while a
            // number goes in bare. Returns the number of rows changed.
            int num = db.GetRowCount("Update [" + tableName + "] set [" + FieldName + "]=" + FieldValue + " Where [ClassID]=" + ClassID);
            db.Dispose();
            return num;
        }
        public void Update_Content_Tem(string Content_Tem, string Content_Url, string ClassID)
        {
            Database db = new Database();
            // Applies the new template and URL to Type 0 descendants of ClassID only; the class's
            // own row does not match the pattern. Null arguments are stored as empty strings.
            db.ExeSql("Update ["+tableName+"] Set [Content_Tem]=@Content_Tem,[Content_Url]=@Content_Url Where [Type]=0 and ("+Difference.SplitJointString("", "','", "[ParentPath]", "','")+") like '%,"+ClassID+",%'",
                db.CreateParameter("@Content_Tem", Content_Tem ?? "", DbType.String), db.CreateParameter("@Content_Url", Content_Url ?? "", DbType.String));
            db.Dispose();
        }
        public List<InfoSetupCategory> Read_Info_Setup(string ParentPath,string FieldType)
        {
            Database db = new Database();
            // The left join keeps every category in ParentPath even when it has no setup row for
            // this FieldType, and then IsAlone and IsExpand read as empty strings.
            DataTable dt = db.GetData("Select a.[ClassID],a.[ClassName],a.[depth],b.[IsAlone],b.[IsExpand] From [" + tableName + "] as a left join "+TablePrefix.GetTableName("Sys_Arti_Info_Setup")+" as b on (a.[ClassID]=b.[ClassID] and b.[Type]=0 and b.[FieldType]=@FieldType) Where a.[ClassID] in(" + ParentPath + ") order by a.[depth] asc", db.CreateParameter("@FieldType", FieldType, DbType.String));
            db.Dispose();
            List<InfoSetupCategory> list = new List<InfoSetupCategory>();
            foreach (DataRow dr in dt.Rows)
            {
                // ClassID, IsAlone and IsExpand are set through an Info_Setup cast, so the members
                // declared on Info_Setup receive them.
                InfoSetupCategory model = new InfoSetupCategory();
                ((Info_Setup)model).ClassID = dr["ClassID"].ToString();
                model.ClassName = dr["ClassName"].ToString();
                model.Depth = dr["depth"].ToString();
                ((Info_Setup)model).IsAlone = dr["IsAlone"].ToString();
                ((Info_Setup)model).IsExpand = dr["IsExpand"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        public void Update_ModiTypeType0(string NewType, string NewModelID, string ClassID)
        {
            Database db = new Database();
            // Changes only Type and ModelID and keeps every template and URL column.
            db.ExeSql("Update [" + tableName + "] set [Type]=" + NewType + ",[ModelID]=" + NewModelID + " Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        public void Update_ModiTypeType1(string NewType,string NewModelID, string ClassID)
        {
            Database db = new Database();
            // Also clears the list and content URL, template and model columns, while Content,
            // Summary and Index_Tem are kept.
            db.ExeSql("Update [" + tableName + "] set [Type]=" + NewType + ",[ModelID]=" + NewModelID + ",[ListUrl]='',[List_Tem]='',[Content_Url]='',[Content_Tem]='',[Class_Model]='' Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        public void Update_ModiTypeType2(string NewType, string NewModelID, string ClassID)
        {
            Database db = new Database();
            // Clears Content, Summary and Index_Tem as well as everything that the Type1 variant
            // clears.
            db.ExeSql("Update [" + tableName + "] set [Type]=" + NewType + ",[ModelID]=" + NewModelID + ",[Content]='',[Summary]='',[Index_Tem]='',[ListUrl]='',[List_Tem]='',[Content_Url]='',[Content_Tem]='',[Class_Model]='' Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        public void Update_CateOrderMess(string OrderID,string InsideOrderId,string InsideMaxOrderId,string ClassID)
        {
            Database db = new Database();
            // Sets all three order values on one row directly. The values are spliced in as
            // numbers, and no other row is shifted.
            db.ExeSql("Update [" + tableName + "] set [OrderID]=" + OrderID + ",[InsideOrderId]=" + InsideOrderId + ",[InsideMaxOrderId]=" + InsideMaxOrderId + " Where [ClassID]=" + ClassID);
            db.Dispose();
        }
    }
}
