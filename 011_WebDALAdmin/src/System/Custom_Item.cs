/*
 * Manages the items of a custom list in Sys_Custom_Item, arranged as a tree. Each item records its
 * list (CustomID), its parent item (ParentID), its level (Depth) and its place among siblings
 * (OrderID). Writes are parameterised statements, and reads either bind parameters or build their
 * filter in the SQL text. All reads map rows through DataRowToModel, so every field comes back as
 * a string. ReadList returns a whole list level by level, ReadOnParent and View return the
 * children of one parent, and SetOrderID saves a new sibling order. Each method opens its own
 * Base.Conn.Database and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 自定义(子类)类
    /// </summary>
    public class Custom_Item
    {
        /// <summary>
        /// 添加
        /// </summary>
        public string Insert(Web.Model.Admin.System.Custom_Item ciModel)
        {
            string result = null;
            Base.Conn.Database dc = new Base.Conn.Database();
            // CustomID, ParentID, Depth and OrderID are stored exactly as the model holds them;
            // nothing here derives Depth from the parent.
            string sql_ins = "INSERT INTO [Sys_Custom_Item] ([CustomID],[Title],[ParentID],[Depth],[OrderID])VALUES (@CustomID,@Title,@ParentID,@Depth,@OrderID)";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@CustomID",ciModel.customid,global::System.Data.DbType.Int32)
                , dc.CreateParameter("@Title",ciModel.title,global::System.Data.DbType.String)
                , dc.CreateParameter("@ParentID",ciModel.parentid,global::System.Data.DbType.Int32)
                , dc.CreateParameter("@Depth",ciModel.depth,global::System.Data.DbType.Int32)
                 , dc.CreateParameter("@OrderID",ciModel.orderid,global::System.Data.DbType.Int32)
            };
            // The value GetNewID returns for the insert is handed back as a string.
            result = dc.GetNewID(sql_ins, parameters).ToString();
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 修改
        /// </summary>
        public int Update(Web.Model.Admin.System.Custom_Item ciModel)
        {
            int result = 0;
            Base.Conn.Database dc = new Base.Conn.Database();
            // Only Title and OrderID change, so an item keeps its list, its parent and its depth.
            string sql_upd = "UPDATE [Sys_Custom_Item] SET [Title] = @Title,[OrderID]=@OrderID WHERE [ID]=@ID";
            global::System.Data.Common.DbParameter[] parameters = {
                 dc.CreateParameter("@Title",ciModel.title,global::System.Data.DbType.String)
                ,dc.CreateParameter("@OrderID",ciModel.orderid,global::System.Data.DbType.Int32)
                ,dc.CreateParameter("@ID",ciModel.id,global::System.Data.DbType.Int32)
            };
            result = dc.GetRowCount(sql_upd, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 判断标题是否存在
        /// </summary>
        public string SelectTitle(string Title, string ParentID)
        {
            string strID = "";
            Base.Conn.Database dc = new Base.Conn.Database();
            // The filter uses only ParentID and Title, not CustomID, so it finds any item with
            // this title under that parent and returns the first match's ID as a string.
            string sql_sel = "Select top 1 [ID] From [Sys_Custom_Item] Where [ParentID]=@ParentID and [Title] = @Title";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@ParentID",ParentID,global::System.Data.DbType.Int32)
                ,dc.CreateParameter("@Title",Title,global::System.Data.DbType.String)
            };
            strID = dc.GetValue(sql_sel, parameters).ToString();
            dc.Dispose();
            return strID;
        }
        /// <summary>
        /// 读取最大父类标识
        /// </summary>
        public string GetMaxDepth(string CustomID)
        {
            string result = "";
            Base.Conn.Database dc = new Base.Conn.Database();
            // Sorting Depth in descending order and keeping the top row gives the largest depth in
            // the list; for example, depths 1, 2 and 3 return "3".
            string sql_sel = "Select top 1 [Depth] From [Sys_Custom_Item] Where [CustomID]=@CustomID order by [Depth] desc";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@CustomID",CustomID,global::System.Data.DbType.Int32)
            };
            result = dc.GetValue(sql_sel, parameters).ToString();
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string id)
        {
            int result = 0;
            Base.Conn.Database dc = new Base.Conn.Database();
            // Only the row with this ID is matched; rows whose ParentID points to it are not part
            // of this statement.
            string sql_del = "DELETE FROM [Sys_Custom_Item] WHERE [ID]=@ID";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@ID",id,global::System.Data.DbType.Int32)
            };
            result = dc.GetRowCount(sql_del, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteOnCustom(string CustomID)
        {
            int result = 0;
            Base.Conn.Database dc = new Base.Conn.Database();
            // Removes every item of the given list, whatever its parent or depth.
            string sql_del = "DELETE FROM [Sys_Custom_Item] WHERE [CustomID]=@CustomID";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@CustomID",CustomID,global::System.Data.DbType.Int32)
            };
            result = dc.GetRowCount(sql_del, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 读取列表
        /// </summary>
        public List<Web.Model.Admin.System.Custom_Item> ReadList(string CustomID)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            int intCustomID;
            // A missing or non-numeric CustomID parses to 0, so only a number reaches the SQL
            // text.
            int.TryParse(CustomID, out intCustomID);
            // Sorted by Depth, then OrderID, then ID, all ascending. Every depth-1 item therefore
            // comes before any depth-2 item, and siblings follow their saved order, with ID
            // breaking ties.
            global::System.Data.DataTable dt = dc.GetData("SELECT [ID],[CustomID],[Title],[ParentID],[Depth],[OrderID] FROM [Sys_Custom_Item] Where [CustomID]=" + intCustomID + " Order by [Depth] asc,[OrderID] asc,[ID] asc");
            dc.Dispose();
            List<Web.Model.Admin.System.Custom_Item> ciList = new List<Web.Model.Admin.System.Custom_Item>();
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                ciList.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return ciList;
        }
        /// <summary>
        /// 列表
        /// </summary>
        public string View(string CustomID, string ParentID, int PageSize)
        {
            string strJson = "";
            global::System.Data.DataTable dt = new DataTable();
            Base.Page.Dividepage pageTo = new Base.Page.Dividepage();
            try
            {
                // A PageSize of zero or below falls back to 15.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                pageTo.PageSize = PageSize;
                pageTo.TableName = "[" + Web.DAL.TablePrefix.GetTableName("Sys_Custom_Item") + "]";
                // Uses the same sibling order as ReadList: OrderID first, with id breaking ties.
                pageTo.OrderBy = "order by [OrderID] asc,[id] asc";
                pageTo.Index = "[id]";
                pageTo.Field = "[Id],[OrderID],[Title]";
                int intCustomID;
                int intParentID;
                int.TryParse(CustomID, out intCustomID);
                // A missing or non-numeric ParentID becomes 0, so the page then lists the items of
                // that list stored with ParentID 0.
                int.TryParse(ParentID, out intParentID);
                pageTo.Filter = "[CustomID]=" + intCustomID + " and [ParentID]=" + intParentID;
                dt = pageTo.getrows();
                strJson = Base.Conn.Json.DataTable2Json(pageTo.Page, pageTo.TotalRow, dt, null);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and an empty string is returned.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                pageTo.Dispose();
            }
            return strJson;

        }
        /// <summary>
        /// 读取单个对象
        /// </summary>
        public Web.Model.Admin.System.Custom_Item Read(string ID)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            int intID;
            // A non-numeric ID parses to 0, so only a number is placed into the query.
            int.TryParse(ID, out intID);
            global::System.Data.DataTable dt = dc.GetData("SELECT [ID],[CustomID],[Title],[ParentID],[Depth],[OrderID] FROM [Sys_Custom_Item] Where [ID]=" + intID);
            dc.Dispose();
            Web.Model.Admin.System.Custom_Item ciModel = new Web.Model.Admin.System.Custom_Item();
            // Only the first row is mapped; with no match the caller gets a new model with default
            // fields.
            if (dt.Rows.Count > 0)
            {
                ciModel = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return ciModel;
        }
        /// <summary>
        /// 读取自定义子类的列表
        /// </summary>
        public List<Web.Model.Admin.System.Custom_Item> ReadOnParent(string ParentID,string CustomID)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            int intCustomID;
            int.TryParse(CustomID, out intCustomID);
            // If ParentID passes Base.Fun.fun.pnumeric, only [ParentID] is filtered and CustomID
            // is ignored. Otherwise the filter uses the parsed CustomID and whatever
            // Base.Fun.fun.IsZero returns for ParentID. There is no ORDER BY, so row order is left
            // to the database.
            global::System.Data.DataTable dt = dc.GetData("SELECT [ID],[CustomID],[Title],[ParentID],[Depth],[OrderID] FROM [Sys_Custom_Item] Where "+((Base.Fun.fun.pnumeric(ParentID))?"[ParentID]="+ParentID:"[CustomID]="+intCustomID+" and [ParentID]="+Base.Fun.fun.IsZero(ParentID)));
            dc.Dispose();
            List<Web.Model.Admin.System.Custom_Item> ciList = new List<Web.Model.Admin.System.Custom_Item>();
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                ciList.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return ciList;
        }        
        /// <summary>
        /// 修改枚举自定义排序
        /// </summary>
        public void SetOrderID(List<Web.Model.Admin.System.Custom_Item> ciList)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // Each item is updated by its own statement over one shared connection, which is
            // disposed after the loop; an empty list runs no statement.
            foreach (Web.Model.Admin.System.Custom_Item ciModel in ciList)
            {
                dc.ExeSql("UPDATE [Sys_Custom_Item] SET [OrderID] = @OrderID WHERE [ID]=@ID"
                        ,dc.CreateParameter("OrderID",ciModel.orderid,global::System.Data.DbType.Int32)
                        ,dc.CreateParameter("ID",ciModel.id,global::System.Data.DbType.Int32)
                    );
            }
            dc.Dispose();
        }
        /// <summary>
        /// 实体转换
        /// </summary>
        private Web.Model.Admin.System.Custom_Item DataRowToModel(DataRow dr)
        {
            // Every column is turned into a string with ToString, so a DBNull value becomes an
            // empty string. Callers must select all six columns read here, as each query in this
            // class does.
            Web.Model.Admin.System.Custom_Item ciModel = new Web.Model.Admin.System.Custom_Item();
            ciModel.id = dr["ID"].ToString();
            ciModel.customid = dr["CustomID"].ToString();
            ciModel.title = dr["Title"].ToString();
            ciModel.parentid = dr["ParentID"].ToString();
            ciModel.depth = dr["Depth"].ToString();
            ciModel.orderid = dr["OrderID"].ToString();
            return ciModel;
        }
    }
}
