/*
 * Stores, changes, deletes and pages the task log records kept in the prefixed System_AutoTak_Log
 * table, each tied to a task through its AtId column. Each method opens its own
 * Base.Conn.Database, runs one statement and disposes it, so no state is carried between calls.
 * Insert and single-row read go through the generic insert and select helpers of
 * Base.Conn.Database. Updates, deletes and the paged JSON view build their SQL here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 采集记录数据处理类
    /// </summary>
    public class AutoTak_Log
    {
        /// <summary>
        /// 插入记录
        /// </summary>
        public string insert(Web.Model.Admin.System.AutoTak_Log atlModel)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // The value returned by dc.insert is written back onto the model's Id, so the caller's
            // object and the return value both carry the new key.
            atlModel.Id = dc.insert(Web.DAL.TablePrefix.GetTableName("System_AutoTak_Log"), atlModel).ToString();
            dc.Dispose();
            return atlModel.Id;
        }
        /// <summary>
        /// 修改信息
        /// </summary>
        public int updateType(Web.Model.Admin.System.AutoTak_Log atlModel)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // Only Type and Content change, matched by Id; the parameters are listed in the same
            // order as their placeholders, so keep them in step when adding a column.
            string sql_upt = "Update [" + Web.DAL.TablePrefix.GetTableName("System_AutoTak_Log") + "] set "+
                             "[Type]=@Type,[Content]=@Content Where [id]=@Id";
            global::System.Data.Common.DbParameter[] parameters = {
                       dc.CreateParameter("@Type", atlModel.Type, global::System.Data.DbType.Int32)
                      ,dc.CreateParameter("@Content", atlModel.Content, global::System.Data.DbType.String)
                      ,dc.CreateParameter("@Id", atlModel.Id, global::System.Data.DbType.Int32)
            };
            int result = dc.GetRowCount(sql_upt, parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 查询详细信息
        /// </summary>
        public Web.Model.Admin.System.AutoTak_Log select(string Id)
        {
            Web.Model.Admin.System.AutoTak_Log atlModel = new Web.Model.Admin.System.AutoTak_Log();
            Base.Conn.Database dc= new Base.Conn.Database();
            atlModel = dc.select<Web.Model.Admin.System.AutoTak_Log>(Web.DAL.TablePrefix.GetTableName("System_AutoTak_Log"), Id);
            dc.Dispose();
            return atlModel;
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        public int delete(string ids)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // ids passes through ToIdList before it reaches the IN list; for example "3, x,7"
            // deletes rows 3 and 7, while a null or empty string becomes IN (0).
            int result = dc.GetRowCount("Delete From [" + Web.DAL.TablePrefix.GetTableName("System_AutoTak_Log") + "] Where [Id] in (" + ToIdList(ids) + ")");
            dc.Dispose();
            return result;
        }           
        /// <summary>
        /// 显示列表
        /// </summary>
        public string View(int pageIndex, int PageSize, string AtId)
        {
            string strJson = "";
            global::System.Data.DataTable dt = new DataTable();
            Base.Page.Dividepage pageTo = new Base.Page.Dividepage();
            try
            {
                // A PageSize of zero or below falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                pageTo.Page = pageIndex;
                pageTo.PageSize = PageSize;
                pageTo.TableName = "[" + Web.DAL.TablePrefix.GetTableName("System_AutoTak_Log") + "]";
                // Newest records come first, since Id descends.
                pageTo.OrderBy = "order by [Id] desc";
                pageTo.Index = "[Id]";
                int intAtId;
                // A missing or non-numeric AtId parses to 0, so the filter becomes [AtId]=0 and
                // only the number ever reaches the SQL text.
                int.TryParse(AtId, out intAtId);
                pageTo.Filter = "[AtId]=" + intAtId;
                pageTo.Field = "[Id],[Type],[AddTime],[Content]";
                dt = pageTo.getrows();
                // DataTable2Json receives the current page and the total row count along with the
                // rows.
                strJson = Base.Conn.Json.DataTable2Json(pageTo.Page, pageTo.TotalRow, dt, null);
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and the empty string set at the start is
                // returned.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                // Both objects are disposed whether the query succeeded or failed.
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
                // Each comma-separated piece is trimmed and kept only if it parses as an int; it
                // is then rewritten from the parsed number, so "007" becomes "7".
                if (int.TryParse(item.Trim(), out id))
                {
                    idList.Add(id.ToString());
                }
            }
            // Returning "0" when nothing parses keeps the IN list from being empty.
            return idList.Count > 0 ? string.Join(",", idList) : "0";
        }
    }
}
