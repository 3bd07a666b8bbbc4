/*
 * Data access for third-party login provider rows in All_UserThreeLogin. Insert, both Update
 * overloads and setIsOpen each run one parameterised statement and then call ClearCache.
 * ClearCache drops the "All_UserThreeLogin" key that ReadList reads through, so the next ReadList
 * queries again. View(string) reads a single row straight from the database, and View(int) returns
 * one JSON page built by Dividepage. Rows become models through DataRowToModel, which converts
 * every column to a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
namespace WebLogin.DAL
{
    /// <summary>
    /// 会员帐号第三方登陆
    /// </summary>
    public class ThreeLogin
    {
        #region 清理缓存=====private void ClearCache()
        /// <summary>
        /// Removes the cached provider list. The key must stay identical to the one ReadList passes
        /// to getrows, or writes would not reach ReadList's result.
        /// </summary>
        private void ClearCache()
        {
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("All_UserThreeLogin");
            cache.Dispose();
        }
        #endregion

        #region 增加一条数据--public string Insert(WebLogin.Model.ThreeLogin tlModel)
        /// <summary>
        /// 增加一条数据--返回ID
        /// </summary>
        /// <param name="tlModel">ThreeLogin-SQLServer实体类</param>
        public string Insert(WebLogin.Model.ThreeLogin tlModel)
        {
            Database database = new Database();
            DbParameter[] dpar = new DbParameter[]{
				database.CreateParameter("@title", tlModel.Title,DbType.String)
				,database.CreateParameter("@code", tlModel.Code,DbType.String)
				,database.CreateParameter("@isopen", tlModel.IsOpen,DbType.Int32)
				,database.CreateParameter("@openid", tlModel.OpenID,DbType.String)
				,database.CreateParameter("@openkey", tlModel.OpenKey,DbType.String)				
			};
            // GetNewID runs the INSERT and yields the new row's ID. That ID is written back into
            // the caller's model and also returned. The token columns are not part of this INSERT.
            tlModel.ID = database.GetNewID("INSERT INTO [All_UserThreeLogin] ([title],[code],[isopen],[openid],[openkey])VALUES (@title,@code,@isopen,@openid,@openkey)", dpar).ToString();
            database.Dispose();
            //清理缓存
            ClearCache();
            //返回ID
            return tlModel.ID;
        }
        #endregion

        #region 更新一条数据--public int Update(WebLogin.Model.ThreeLogin tlModel)
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="tlModel">ThreeLogin-SQLServer实体类</param>
        public int Update(WebLogin.Model.ThreeLogin tlModel)
        {
            // 实例化
            Database database = new Database();
            // 参数
            System.Data.Common.DbParameter[] dpar = new System.Data.Common.DbParameter[]{
				database.CreateParameter("@title", tlModel.Title,System.Data.DbType.String)
				,database.CreateParameter("@openid", tlModel.OpenID,System.Data.DbType.String)
				,database.CreateParameter("@openkey", tlModel.OpenKey,System.Data.DbType.String)
				,database.CreateParameter("@ID", tlModel.ID,System.Data.DbType.Int32)					
			};
            // Only title, openid and openkey change here. code is left untouched, and isopen is
            // changed through setIsOpen instead. The result is the affected row count, which is 0
            // when no row has that ID.
            int i = database.GetRowCount("UPDATE [All_UserThreeLogin] SET [title] = @title,[openid] = @openid,[openkey] = @openkey WHERE [ID]=@ID", dpar);
            database.Dispose();
            ClearCache();
            return i;
        }
        #endregion
        #region 更新一个会员全套信息--public int Update(string ID, string access_token, string expires_in, string refresh_token)
        /// <summary>
        /// 更新一个会员全套信息
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="access_token"></param>
        /// <param name="expires_in"></param>
        /// <param name="refresh_token"></param>
        /// <returns></returns>
        public int Update(string ID, string access_token, string expires_in, string refresh_token)
        {
            // 实例化
            Database database = new Database();
            // 参数
            System.Data.Common.DbParameter[] dpar = new System.Data.Common.DbParameter[]{
				database.CreateParameter("@access_token", access_token,System.Data.DbType.String)					
				,database.CreateParameter("@expires_in", System.DateTime.Now.AddSeconds(double.Parse(Base.Fun.fun.IsZero(expires_in))),System.Data.DbType.DateTime)					
				,database.CreateParameter("@refresh_token", refresh_token,System.Data.DbType.String)					
				,database.CreateParameter("@ID", ID,System.Data.DbType.Int32)					
			};
            // expires_in arrives as a count of seconds, is passed through IsZero, parsed as a
            // double and stored as an absolute DateTime. For example, "7200" received at 10:00 is
            // stored as 12:00 on the same day.
            int i = database.GetRowCount("UPDATE [All_UserThreeLogin] SET [access_token] = @access_token,[expires_in] = @expires_in,[refresh_token] = @refresh_token WHERE [ID]=@ID", dpar);
            database.Dispose();
            ClearCache();
            return i;
        }
        #endregion
        #region 设置启用状态=====public int setIsOpen(string IsOpen, string ID)
        /// <summary>
        /// 设置启用状态
        /// </summary>
        /// <param name="IsOpen">启用状态</param>
        /// <param name="ID">所在行ID</param>
        /// <returns>影响行数</returns>
        public int setIsOpen(string IsOpen, string ID)
        {
            // 实例化
            Database database = new Database();
            // 参数
            System.Data.Common.DbParameter[] dpar = new System.Data.Common.DbParameter[]{
				database.CreateParameter("@isopen", IsOpen,System.Data.DbType.Int32)
				,database.CreateParameter("@ID", ID,System.Data.DbType.Int32)					
			};
            // IsOpen and ID are strings sent as Int32 parameters, so both must hold integer text.
            // The return is the number of rows changed.
            int i = database.GetRowCount("UPDATE [All_UserThreeLogin] SET [isopen] = @isopen WHERE [ID]=@ID", dpar);
            database.Dispose();
            ClearCache();
            return i;
        }
        #endregion
        #region 读出一个List-------public List<WebLogin.Model.ThreeLogin> ReadList(int CacheTime)
        /// <summary>
        ///  读出一个List
        /// </summary>
        /// <param name="CacheTime">ThreeLogin-SQLServer实体类集合</param>
        public List<WebLogin.Model.ThreeLogin> ReadList(int CacheTime)
        {
            // 实例化
            Base.Cache.Cache cache = new Base.Cache.Cache();
            // Reads every provider row through the cache under the key ClearCache removes.
            // CacheTime is handed to getrows unchanged.
            DataTable table = cache.getrows("All_UserThreeLogin", "SELECT [id],[title],[code],[isopen],[openid],[openkey],[access_token],[expires_in],[refresh_token] FROM [All_UserThreeLogin]", CacheTime);
            // 释放
            cache.Dispose();
            List<WebLogin.Model.ThreeLogin> tlModelList = new List<WebLogin.Model.ThreeLogin>();
            // An empty table gives back an empty list, never null.
            if (table.Rows.Count > 0)
            {
                foreach (DataRow tlRow in table.Rows)
                {
                    tlModelList.Add(DataRowToModel(tlRow));
                }
            }
            table.Dispose();
            return tlModelList;
        }
        #endregion
        #region 读取一条数据=====public WebLogin.Model.ThreeLogin View(string ID)
        /// <summary>
        /// 读取一条数据
        /// </summary>
        /// <param name="ID">所在行ID</param>
        /// <returns></returns>
        public WebLogin.Model.ThreeLogin View(string ID)
        {
            // 实例化
            Database database = new Database();
            // This lookup goes to the database directly rather than through the cache, so it
            // reflects writes at once.
            DataTable table = database.GetData("SELECT [id],[title],[code],[isopen],[openid],[openkey],[access_token],[expires_in],[refresh_token] FROM [All_UserThreeLogin] Where [ID]=@ID", new DbParameter[]
			{
				database.CreateParameter("@ID", ID,DbType.Int32)
			});
            // 释放
            database.Dispose();
            WebLogin.Model.ThreeLogin tlModel = new WebLogin.Model.ThreeLogin();
            // 判断是否为空
            if (table.Rows.Count > 0)
            {
                // When no row matches, the newly constructed model is returned. Callers must check
                // its fields rather than test for null.
                tlModel = DataRowToModel(table.Rows[0]);
            }
            table.Dispose();
            return tlModel;
        }
        #endregion
        #region 分页读取全部数据=====public string View(int PageSize)
        /// <summary>
        /// 分页读取全部数据
        /// </summary>
        /// <param name="PageSize">每页条数</param>
        public string View(int PageSize)
        {
            // 实例化
            string str = "";
            // table and dp are created before the try so that the finally block can dispose them
            // even when getrows throws.
            DataTable table = new DataTable();
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            try
            {
                #region 参数设置
                // A zero or negative page size falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                dp.PageSize = PageSize;
                dp.TableName = "[All_UserThreeLogin]";
                dp.OrderBy = "order by [ID] Desc";
                dp.Index = "[ID]";
                // Only ID, title and isopen are selected, so the JSON page carries no openid,
                // openkey or token columns.
                dp.Field = "[ID],[title],[isopen]";
                #endregion
                table = dp.getrows();
                // Page and TotalRow are read from dp after getrows, so they describe the page just
                // fetched.
                str = Json.DataTable2Json(dp.Page, dp.TotalRow, table);
            }
            catch (Exception ex) { Base.Error.Error.WriteError(ex); }
            finally { table.Dispose(); dp.Dispose(); }
            // If an exception was caught and logged, this is still the empty string it started as.
            return str;
        }
        #endregion


        #region 把DataRow转换为Model===================private WebLogin.Model.ThreeLogin DataRowToModel(DataRow dr)
        /// <summary>
        /// DataRow looks columns up by name and falls back to a case-insensitive match, so "Title"
        /// finds the selected [title] column. Each value goes through ToString, so NULL columns,
        /// such as tokens not yet stored, become empty strings.
        /// </summary>
        private WebLogin.Model.ThreeLogin DataRowToModel(DataRow dr)
        {
            return new WebLogin.Model.ThreeLogin
            {
                ID = dr["ID"].ToString(),
                Title = dr["Title"].ToString(),
                Code = dr["Code"].ToString(),
                IsOpen = dr["IsOpen"].ToString(),
                OpenID = dr["OpenID"].ToString(),
                OpenKey = dr["OpenKey"].ToString(),
                access_token = dr["access_token"].ToString(),
                expires_in = dr["expires_in"].ToString(),
                refresh_token = dr["refresh_token"].ToString()
            };
        }
        #endregion
    }
}
