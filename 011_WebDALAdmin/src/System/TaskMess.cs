/*
 * Reads, inserts, updates and deletes reminder rows in the Sys_TaskMess table, which is named
 * directly in the SQL rather than through TablePrefix. The class keeps no state. Each method
 * creates its own Database or Cache helper, runs one statement and disposes the helper before
 * returning. ReadList goes through the cache layer and reports back, through a ref flag, whether
 * the rows came from the cache. The write methods bind ID as a string and pass most numeric fields
 * through fun.IsZero before binding them as Int32.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Web.Model.Admin.System;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 任务提醒表
    /// </summary>
    public class TaskMess
    {
        #region 构造函数

        public TaskMess()
        { }

        #endregion

        #region 读取列表

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="CacheName">缓存名称</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <param name="isCache">是否来自缓存</param>
        /// <returns></returns>
        public List<Web.Model.Admin.System.TaskMess> ReadList(string CacheName, int CacheTime, ref bool isCache)
        {
            // The rows come through Base.Cache.Cache under the key CacheName with lifetime
            // CacheTime, rather than from a direct Database query.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            DataTable dt = cache.getrows(CacheName, "SELECT [ID],[MessType],[UserID],[RoleID],[Type],[ClassID],[ArtiID],[Content],[AddTime] FROM [Sys_TaskMess]", CacheTime);
            // IsCache is copied into the caller's ref flag before Dispose is called, so the caller
            // learns whether this particular call was served from the cache.
            isCache = cache.IsCache;
            cache.Dispose();
            List<Web.Model.Admin.System.TaskMess> modelList = new List<Web.Model.Admin.System.TaskMess>();
            Web.Model.Admin.System.TaskMess model;
            // Every column except AddTime is copied as text with ToString. A database NULL
            // therefore becomes an empty string on the model, not null.
            foreach (DataRow row in dt.Rows)
            {
                model = new Web.Model.Admin.System.TaskMess();
                model.ID = row["ID"].ToString();
                model.MessType = row["MessType"].ToString();
                model.UserID = row["UserID"].ToString();
                model.RoleID = row["RoleID"].ToString();
                model.Type = row["Type"].ToString();
                model.ClassID = row["ClassID"].ToString();
                model.ArtiID = row["ArtiID"].ToString();
                model.Content = row["Content"].ToString();
                // AddTime must hold text that DateTime.Parse accepts under the current culture. A
                // NULL would turn into an empty string, Parse would throw, and no list would be
                // returned at all.
                model.AddTime = DateTime.Parse(row["AddTime"].ToString());
                modelList.Add(model);
            }
            return modelList;
        }

        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="ID">编号</param>
        public void Delete(string ID)
        {
            // Removes the rows whose ID equals the argument. ID is bound as a string, which
            // matches the string key that Insert writes.
            Database sqlhelper = new Database();
            DbParameter[] prams = { sqlhelper.CreateParameter("@ID", ID, DbType.String) };
            sqlhelper.ExeSql("Delete From [Sys_TaskMess] Where ID=@ID", prams);
            sqlhelper.Dispose();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ArtiID"></param>
        /// <param name="ClassID"></param>
        public void Delete(string Type, string ClassID, string ArtiID)
        {
            // Removes every reminder tied to one item. Type, ClassID and ArtiID must all match,
            // and each is passed through fun.IsZero and bound as Int32.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Type", fun.IsZero(Type), DbType.Int32),
					sqlhelper.CreateParameter("@ClassID", fun.IsZero(ClassID), DbType.Int32),
					sqlhelper.CreateParameter("@ArtiID", fun.IsZero(ArtiID), DbType.Int32)
			};
            sqlhelper.ExeSql("Delete From [Sys_TaskMess] Where Type=@Type and ClassID=@ClassID and ArtiID=@ArtiID", prams);
            sqlhelper.Dispose();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public void Delete(string Type, string ClassID)
        {
            // This variant leaves ArtiID out of the filter, so it clears the reminders for every
            // ArtiID under one Type and ClassID. For example, Type 1 with ClassID 5 removes rows
            // for ArtiID 7 and ArtiID 9 alike.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@Type", fun.IsZero(Type), DbType.Int32),
					sqlhelper.CreateParameter("@ClassID", fun.IsZero(ClassID), DbType.Int32)
			};
            sqlhelper.ExeSql("Delete From [Sys_TaskMess] Where Type=@Type and ClassID=@ClassID", prams);
            sqlhelper.Dispose();
        }

        #endregion

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="tmModel"></param>
        public void Insert(Web.Model.Admin.System.TaskMess tmModel)
        {
            // The caller supplies ID, and it is stored as given rather than generated here. The
            // caller must pick a unique value if Delete(ID) and Update are to address exactly one
            // row.
            Database sqlhelper = new Database();
            // AddTime ignores any value on the model. The current local time is formatted as text
            // and bound as DateTime.
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@ID",tmModel.ID,DbType.String),
					sqlhelper.CreateParameter("@MessType",fun.IsZero(tmModel.MessType),DbType.Int32),
					sqlhelper.CreateParameter("@UserID",fun.IsZero(tmModel.UserID),DbType.Int32),
					sqlhelper.CreateParameter("@RoleID",fun.IsZero(tmModel.RoleID),DbType.Int32),
					sqlhelper.CreateParameter("@Type",fun.IsZero(tmModel.Type),DbType.Int32),
					sqlhelper.CreateParameter("@ClassID",fun.IsZero(tmModel.ClassID),DbType.Int32),
					sqlhelper.CreateParameter("@ArtiID",fun.IsZero(tmModel.ArtiID),DbType.Int32),
					sqlhelper.CreateParameter("@Content",tmModel.Content,DbType.String),
					sqlhelper.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime)
			};
            sqlhelper.ExeSql("INSERT INTO [Sys_TaskMess]([ID],[MessType],[UserID],[RoleID],[Type],[ClassID],[ArtiID],[Content],[AddTime])VALUES "
                + "(@ID,@MessType,@UserID,@RoleID,@Type,@ClassID,@ArtiID,@Content,@AddTime)", prams);
            sqlhelper.Dispose();
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="tmModel"></param>
        public void Update(Web.Model.Admin.System.TaskMess tmModel)
        {
            // Rewrites every column of the row whose ID matches, including AddTime, which is reset
            // to the current time. After an update, AddTime therefore shows when the row was last
            // changed, not when it was created.
            Database sqlhelper = new Database();
            // The parameters follow the order of the placeholders in the statement text, with @ID
            // last for the WHERE clause.
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@MessType",fun.IsZero(tmModel.MessType),DbType.Int32),
					sqlhelper.CreateParameter("@UserID",fun.IsZero(tmModel.UserID),DbType.Int32),
					sqlhelper.CreateParameter("@RoleID",fun.IsZero(tmModel.RoleID),DbType.Int32),
					sqlhelper.CreateParameter("@Type",fun.IsZero(tmModel.Type),DbType.Int32),
					sqlhelper.CreateParameter("@ClassID",fun.IsZero(tmModel.ClassID),DbType.Int32),
					sqlhelper.CreateParameter("@ArtiID",fun.IsZero(tmModel.ArtiID),DbType.Int32),
					sqlhelper.CreateParameter("@Content",fun.IsZero(tmModel.Content),DbType.String),
					sqlhelper.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
					sqlhelper.CreateParameter("@ID",tmModel.ID,DbType.String)
			};
            sqlhelper.ExeSql("Update [Sys_TaskMess] set [MessType]=@MessType,[UserID]=@UserID,[RoleID]=@RoleID,[Type]=@Type,[ClassID]=@ClassID,[ArtiID]=@ArtiID,"
                + "[Content]=@Content,[AddTime]=@AddTime Where [ID]=@ID", prams);
            sqlhelper.Dispose();
        }
        #endregion

    }
}
