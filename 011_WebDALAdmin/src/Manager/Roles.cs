/*
 * Reads and writes role rows (ID, name, description) in the table whose name the constructor gets
 * from TablePrefix.GetTableName. Each public method opens its own Database, runs one statement and
 * disposes it, so an instance holds only the table name and no connection between calls. Name and
 * description values are sent as parameters, while ID lists are passed through SafeIds before
 * being spliced into the SQL text. The paged search returns a JSON string built from Dividepage
 * results, whereas the other reads return model objects or lists.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using Base.Page;
using Base.Conn;
using Base.Error;
using Base.DataBase;
using Web.Model.Admin.Manager;
namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 角色信息
    /// </summary>
    public class Roles
    {
        /// <summary>
        /// Set once in the constructor and put inside square brackets in every statement below.
        /// </summary>
        private string tableName = "";
        public Roles()
        {
            tableName = TablePrefix.GetTableName("Manager_Roles");
        }
        /// <summary>
        /// 只保留数字ID
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SafeIds(string ids)
        {
            List<string> list = new List<string>();
            foreach (string s in (ids ?? "").Split(','))
            {
                long n;
                if (long.TryParse(s.Trim(), out n)) list.Add(n.ToString());
            }
            return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
        }
        /// <summary>
        /// 添加方法
        /// </summary>
        /// <param name="RoleModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Roles Insert(Web.Model.Admin.Manager.Roles RoleModel)
        {
            Database db = new Database();
            DbParameter[] parms = {
                db.CreateParameter("@roleName",RoleModel.RoleName,DbType.String),
                db.CreateParameter("@roleDescription",RoleModel.RoleDescription,DbType.String)                                
            };
            string cmdText = "INSERT INTO [" + tableName + "]([roleName],[roleDescription])" +
                "VALUES(@roleName,@roleDescription)";
            // The model passed in is filled with the value GetNewID returns, turned into a string,
            // and that same object is returned.
            RoleModel.Id = db.GetNewID(cmdText, parms).ToString();
            db.Dispose();
            return RoleModel;
        }
        /// <summary>
        /// 角色修改
        /// </summary>
        /// <param name="RoleModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Manager.Roles RoleModel)
        {
            Database db = new Database();
            DbParameter[] parms = {
                db.CreateParameter("@roleName",RoleModel.RoleName,DbType.String),
                db.CreateParameter("@roleDescription",RoleModel.RoleDescription,DbType.String),
                db.CreateParameter("@ID",Base.Fun.fun.IsZero(RoleModel.Id),DbType.Int32)
            };
            string cmdText = "UPDATE [" + tableName + "] SET [roleName]=@roleName,[roleDescription]=@roleDescription";
            cmdText += " WHERE [ID]=@ID";
            // The method returns the count GetRowCount gives back for this UPDATE.
            int i = db.GetRowCount(cmdText, parms);
            db.Dispose();
            return i;
        }
        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="ids"></param>
        public int Delete(string ids)
        {
            Database db = new Database();
            // The [id]<>1 condition keeps the row with ID 1 whatever ids contains, so "1,4" can
            // remove at most row 4. Input with no numeric part becomes IN(0).
            string sql = string.Format("DELETE FROM [" + tableName + "] WHERE [ID] in({0}) and [id]<>1", SafeIds(ids));
            int i = db.GetRowCount(sql);
            db.Dispose();
            return i;
        }
        /// <summary>
        /// 判断添加角色名称,
        /// </summary>
        /// <param name="RoleName"></param>
        /// <returns></returns>
        public string GetRID(string RoleName)
        {
            Database db = new Database();
            string sql = "Select [ID] FROM [" + tableName + "] WHERE [RoleName]=@RoleName";
            // Looks for any row with exactly this name and returns its ID as a string, which
            // callers compare to detect a name clash on insert.
            string RID = db.GetValue(sql, db.CreateParameter("@RoleName", RoleName, DbType.String)).ToString();
            db.Dispose();
            return RID;
        }
        /// <summary>
        /// 判断修改修改角色名称重复
        /// </summary>
        /// <param name="RoleName"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public string GetRID(string RoleName, string RoleID)
        {
            Database db = new Database();
            // The row whose [ID] equals RoleID is left out, so a role being edited does not
            // clash with its own name.
            string sql = "Select [ID] FROM [" + tableName + "] WHERE [ID]<>@RoleID and [RoleName]=@RoleName";
            // RoleID is typed Int32 here, while the name stays a string parameter.
            string RID = db.GetValue(sql, db.CreateParameter("@RoleID", RoleID, DbType.Int32),
                db.CreateParameter("@RoleName", RoleName, DbType.String)).ToString();
            db.Dispose();
            return RID;
        }
        /// <summary>
        /// 角色查看
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Roles View(string id)
        {
            Web.Model.Admin.Manager.Roles model = null;
            Database db = new Database();
            DataTable data = new DataTable();
            try
            {
                // Only the first row returned is mapped; when there are no rows the method returns
                // null.
                data = db.GetData("SELECT [Id],[RoleName],[RoleDescription] FROM [" + tableName + "] where [id]=" + Base.Fun.fun.IsZero(id));
                if (data.Rows.Count > 0)
                {
                    model = new Web.Model.Admin.Manager.Roles();
                    model.Id = data.Rows[0]["ID"].ToString();
                    model.RoleName = data.Rows[0]["RoleName"].ToString();
                    model.RoleDescription = data.Rows[0]["RoleDescription"].ToString();
                }
            }
            catch (Exception ex)
            {
                // A failure is logged rather than thrown, so callers get null both for a missing
                // row and for an error.
                Error.WriteError(ex);
            }
            finally
            {
                // Runs on success and on error, releasing the table and the database object.
                data.Dispose();
                db.Dispose();
            }
            return model;
        }
        /// <summary>
        /// 读取所有角色
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Roles> ReadList()
        {
            Database db = new Database();
            DataTable data = new DataTable();
            data = db.GetData("select [id],[roleName] From [" + tableName + "] order by [id] asc");
            // The DataTable already holds its rows, so the database object is released before they
            // are mapped.
            db.Dispose();
            List<Web.Model.Admin.Manager.Roles> list = new List<Web.Model.Admin.Manager.Roles>();
            foreach (DataRow row in data.Rows)
            {
                Web.Model.Admin.Manager.Roles roleM = new Web.Model.Admin.Manager.Roles();
                // Only ID and RoleName are read; RoleDescription stays unset in these list models.
                roleM.Id = row["ID"].ToString();
                roleM.RoleName = row["RoleName"].ToString();
                list.Add(roleM);
            }
            data.Dispose();
            return list;
        }
        /// <summary>
        /// 读取所有角色 根据ids
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Roles> ReadList(string Ids)
        {
            Database db = new Database();
            DataTable data = new DataTable();
            // With a comma the list goes into IN; without one a single equality is used, and both
            // run through SafeIds: "2,x" gives "[id] in (2)", "5" gives "[id] = 5", "abc" gives
            // "[id] = 0".
            data = db.GetData("select [id],[roleName] From [" + tableName + "] where " + (Ids.Contains(",") ? "[id] in (" + SafeIds(Ids) + ")" : "[id] = " + SafeIds(Ids)) + " order by [id] asc");
            db.Dispose();
            List<Web.Model.Admin.Manager.Roles> list = new List<Web.Model.Admin.Manager.Roles>();
            foreach (DataRow row in data.Rows)
            {
                Web.Model.Admin.Manager.Roles roleM = new Web.Model.Admin.Manager.Roles();
                roleM.Id = row["ID"].ToString();
                roleM.RoleName = row["RoleName"].ToString();
                list.Add(roleM);
            }
            data.Dispose();
            return list;
        }
        /// <summary>
        /// 读取角色 排除ids
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Roles> ReadListNoIDS(string Ids)
        {
            Database db = new Database();
            DataTable data = new DataTable();
            // Returns the roles not in the given list; empty or non-numeric input becomes NOT IN
            // (0), which leaves out only an ID of 0.
            data = db.GetData("select [id],[roleName] From [" + tableName + "] where [id] not in (" + SafeIds(Ids) + ") order by [id] asc");
            db.Dispose();
            List<Web.Model.Admin.Manager.Roles> list = new List<Web.Model.Admin.Manager.Roles>();
            foreach (DataRow row in data.Rows)
            {
                Web.Model.Admin.Manager.Roles roleM = new Web.Model.Admin.Manager.Roles();
                roleM.Id = row["ID"].ToString();
                roleM.RoleName = row["RoleName"].ToString();
                list.Add(roleM);
            }
            data.Dispose();
            return list;
        }
        /// <summary>
        /// 角色查询
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="roleName"></param>
        /// <returns></returns>
        public string View(int PageSize, string roleName)
        {
            StringBuilder sbr = new StringBuilder();
            DataTable data = new DataTable();
            Dividepage Page = new Dividepage();
            try
            {
                // Dividepage is set up with page size, bracketed table, ordering, index column and
                // field list before getrows is called.
                Page.PageSize = PageSize;
                Page.TableName = "[" + tableName + "]";
                Page.OrderBy = "order by [id]";
                Page.Index = "[id]";
                Page.Field = "[Id],[RoleName],[RoleDescription]";
                // An empty roleName adds no filter, so every role is paged.
                if (roleName.Length > 0)
                {
                    Page.CreateParameter("@RoleName", roleName, DbType.String);
                    // The filter refers to the @RoleName parameter instead of the raw text, with
                    // '%' pieces handed to SplitJointString next to it for the LIKE pattern.
                    Page.Filter = " [RoleName] like " + Difference.SplitJointString("", "'%'", "@RoleName", "'%'");
                }
                data = Page.getrows();
                // The current page number, the total row count and the rows are passed together to
                // Json.DataTable2Json.
                sbr.Append(Json.DataTable2Json(Page.Page, Page.TotalRow, data, null));
            }
            catch (Exception ex)
            {
                // Errors are logged, and the method then returns what was appended, which is an
                // empty string if the failure came before Append.
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
                Page.Dispose();
            }
            return sbr.ToString();
        }
    }
}
