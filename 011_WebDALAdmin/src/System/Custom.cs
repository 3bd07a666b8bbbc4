/*
 * Manages the Sys_Custom lists, where each row has a title, an IsClose state and the UserroleID of
 * the role it belongs to. Single-row inserts, updates and deletes are parameterised. Reads map
 * DataTable rows into Web.Model.Admin.System.Custom objects with every value held as a string.
 * View returns one page as JSON, filtered by the caller's role IDs. Every method opens and
 * disposes its own Base.Conn.Database. Custom_Item rows point back to a list through their
 * CustomID. Delete here runs only against Sys_Custom, and Custom_Item.DeleteOnCustom removes a
 * list's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 自定义列表类
    /// </summary>
    public class Custom
    {
        /// <summary>
        /// 添加
        /// </summary>
        public string Insert(Web.Model.Admin.System.Custom cModel)
        {
            string result = string.Empty;
            Base.Conn.Database dc = new Base.Conn.Database();
            string sql_ins = "INSERT INTO [Sys_Custom] ([Title],[IsClose],[UserroleID])VALUES (@Title,@IsClose,@UserroleID)";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@Title",cModel.title,global::System.Data.DbType.String)
                , dc.CreateParameter("@IsClose",cModel.isclose,global::System.Data.DbType.Int32)
                , dc.CreateParameter("@UserroleID",cModel.userroleid,global::System.Data.DbType.Int32)
            };
            // The value GetNewID returns for this insert is handed back as a string.
            result = dc.GetNewID(sql_ins, parameters).ToString();
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 修改
        /// </summary>
        public int Update(Web.Model.Admin.System.Custom cModel)
        {
            int result = 0;
            Base.Conn.Database dc = new Base.Conn.Database();
            // IsClose is not part of this update; it changes only through SetIsClose.
            string sql_upd = "UPDATE [Sys_Custom] SET [Title] = @Title ,[UserroleID] = @UserroleID WHERE [ID]=@ID";
            global::System.Data.Common.DbParameter[] parameters = {
                 dc.CreateParameter("@Title",cModel.title,global::System.Data.DbType.String)
                ,dc.CreateParameter("@UserroleID",cModel.userroleid,global::System.Data.DbType.Int32)
                ,dc.CreateParameter("@ID",cModel.id,global::System.Data.DbType.Int32)
            };
            result = dc.GetRowCount(sql_upd, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 设置状态
        /// </summary>
        public int SetIsClose(string ID, string IsClose)
        {
            int result = 0;
            Base.Conn.Database dc = new Base.Conn.Database();
            // IsClose and ID arrive as strings and are bound as Int32 parameters.
            string sql_upd = "UPDATE [Sys_Custom] SET [IsClose] = @IsClose  WHERE [ID]=@ID";
            global::System.Data.Common.DbParameter[] parameters = {
                 dc.CreateParameter("@IsClose",IsClose,global::System.Data.DbType.Int32)
                ,dc.CreateParameter("@ID",ID,global::System.Data.DbType.Int32)
            };
            result = dc.GetRowCount(sql_upd, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string ID)
        {
            int result = 0;
            Base.Conn.Database dc = new Base.Conn.Database();
            string sql_del = "DELETE FROM [Sys_Custom] WHERE [ID]=@ID";
            global::System.Data.Common.DbParameter[] parameters = {
                  dc.CreateParameter("@ID",ID,global::System.Data.DbType.Int32)
            };
            result = dc.GetRowCount(sql_del, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 读取对象
        /// </summary>
        public Web.Model.Admin.System.Custom Read(string ID)
        {
            Web.Model.Admin.System.Custom cModel = new Web.Model.Admin.System.Custom();
            Base.Conn.Database dc = new Base.Conn.Database();
            int intID;
            int.TryParse(ID, out intID);
            // ID is parsed first, so a non-numeric value queries ID 0 and only a number is placed
            // into the SQL text.
            global::System.Data.DataTable dt = dc.GetData("Select [ID],[Title],[IsClose],[UserroleID] From [Sys_Custom] Where [ID]=" + intID);
            // The rows are already held in the DataTable, so the connection is released before
            // mapping.
            dc.Dispose();
            // With no match the loop never runs and an empty model is returned. If several rows
            // matched, the last one would overwrite the others.
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                cModel.id = dr["ID"].ToString();
                cModel.title = dr["Title"].ToString();
                cModel.isclose = dr["IsClose"].ToString();
                cModel.userroleid = dr["UserroleID"].ToString();
            }
            dt.Dispose();
            return cModel;
        }
        /// <summary>
        /// 读取列表
        /// </summary>
        public List<Web.Model.Admin.System.Custom> ReadList()
        {
            List<Web.Model.Admin.System.Custom> cList = new List<Web.Model.Admin.System.Custom>();
            Base.Conn.Database dc = new Base.Conn.Database();
            global::System.Data.DataTable dt = dc.GetData("Select [ID],[Title],[IsClose],[UserroleID] From [Sys_Custom] Order by [ID] desc");
            dc.Dispose();
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                Web.Model.Admin.System.Custom cModel = new Web.Model.Admin.System.Custom();
                cModel.id = dr["ID"].ToString();
                cModel.title = dr["Title"].ToString();
                // DataRow lookup by name ignores case when no two columns differ only by case, so
                // "isclose" finds [IsClose].
                cModel.isclose = dr["isclose"].ToString();
                cModel.userroleid = dr["UserroleID"].ToString();
                cList.Add(cModel);
            }
            dt.Dispose();
            return cList;
        }
        /// <summary>
        /// 列表
        /// </summary>
        public string View(int PageSize, string UserRoleID)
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
                pageTo.TableName = "[" + Web.DAL.TablePrefix.GetTableName("Sys_Custom") + "]";
                // Lists are paged in ascending id order.
                pageTo.OrderBy = "order by [id]";
                pageTo.Index = "[id]";
                pageTo.Field = "[Id],[Title],[IsClose]";
                //权限
                if (!(","+UserRoleID+",").Contains(",1,"))
                {
                    pageTo.Filter = "[UserroleID] in (" + ToIdList(UserRoleID) + ")";
                }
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
        /// 只保留数字标识
        /// </summary>
        private string ToIdList(string ids)
        {
            List<string> idList = new List<string>();
            foreach (string item in (ids ?? "").Split(','))
            {
                int id;
                // Only trimmed pieces that parse as an int are kept, each rewritten from the
                // parsed value, so the IN list holds nothing but numbers.
                if (int.TryParse(item.Trim(), out id))
                {
                    idList.Add(id.ToString());
                }
            }
            // "0" is returned when nothing parses, so the IN list is never empty.
            return idList.Count > 0 ? string.Join(",", idList) : "0";
        }
    }
}
