/*
 * Stores and reads the front-end user settings kept in All_UserSetup. View reads through a cache
 * under the key "VelbeVio_All_UserSetup" and maps the first row onto a Setup model as strings.
 * Update writes the row and then clears that same key, so the next View runs its SELECT again
 * instead of returning the table cached before the change.
 */
using System;
using System.Data;
using System.Web;
using Base.Conn;
using Base.Cache;
namespace WebLogin.DAL
{
    /// <summary>
    /// 前台用户设置----用户表
    /// </summary>
    public class Setup
    {
        #region 更新前台用户配置--public bool Update(WebLogin.Model.Setup SetupModel)
        /// <summary>
        /// 更新前台用户配置
        /// </summary>
        /// <param name="SetupModel">对象实体</param>
        public bool Update(WebLogin.Model.Setup SetupModel)
        {
            // 实例化
            bool flag = true;
            Database database = new Database();
            // 参数
            System.Data.Common.DbParameter[] dpar = new System.Data.Common.DbParameter[]{
				database.CreateParameter("@IsReg", SetupModel.IsReg,System.Data.DbType.Int32)					
				,database.CreateParameter("@StopReg", SetupModel.StopReg,System.Data.DbType.String)				
				,database.CreateParameter("@RegMessage", SetupModel.RegMessage,System.Data.DbType.String)			
				,database.CreateParameter("@IsEmail", SetupModel.IsEmail,System.Data.DbType.Int32)			
				,database.CreateParameter("@EmailTime", SetupModel.EmailTime,System.Data.DbType.Int32)			
				,database.CreateParameter("@EmailContent", SetupModel.EmailContent,System.Data.DbType.String)				
				,database.CreateParameter("@PassContent", SetupModel.PassContent,System.Data.DbType.String)			
				,database.CreateParameter("@IpTime", SetupModel.IpTime,System.Data.DbType.Int32)				
				,database.CreateParameter("@IsOpenLoginCode", SetupModel.IsOpenLoginCode,System.Data.DbType.Int32)		
				,database.CreateParameter("@IsUserType", SetupModel.IsUserType,System.Data.DbType.Int32)		
			};
            // 判断是否存在
            if (database.GetRowCount("UPDATE [All_UserSetup] SET [IsReg] = @IsReg,[StopReg] = @StopReg,[RegMessage] = @RegMessage,[IsEmail] =@IsEmail,[EmailTime] =@EmailTime,[EmailContent] = @EmailContent,[PassContent] = @PassContent,[IpTime] = @IpTime,[IsOpenLoginCode]=@IsOpenLoginCode,[IsUserType]=@IsUserType", dpar) <= 0)
            {
                // The UPDATE above has no WHERE clause, so it rewrites every row. This INSERT runs
                // only when that UPDATE affected no row, which happens when the table is empty.
                // The same dpar array feeds both statements, so they must keep the same ten
                // parameter names.
                database.ExeSql("INSERT INTO [All_UserSetup]([IsReg],[StopReg],[RegMessage],[IsEmail],[EmailTime],[EmailContent],[PassContent],[IpTime],[IsOpenLoginCode],[IsUserType]) VALUES(@IsReg,@StopReg,@RegMessage,@IsEmail,@EmailTime,@EmailContent,@PassContent,@IpTime,@IsOpenLoginCode,@IsUserType)", dpar);

            }
            // 释放资源
            database.Dispose();
            // 清除缓存
            Cache cache = new Cache();
            // Clearing this key is what lets View see the new values. It must match the key View
            // passes to getrows character for character.
            cache.clear("VelbeVio_All_UserSetup");
            cache.Dispose();
            // flag is never changed after it is set to true, so callers get true whether or not
            // either statement changed a row.
            return flag;
        }
        #endregion

        #region 读取前台用户配置--public WebLogin.Model.Setup View(int CacheTime)
        /// <summary>
        /// 读取前台用户配置
        /// </summary>
        /// <param name="CacheTime">缓存时间</param>
        public WebLogin.Model.Setup View(int CacheTime)
        {
            // 实例化
            WebLogin.Model.Setup SetupModel = new WebLogin.Model.Setup();
            // The cache object is disposed as soon as getrows returns. The DataTable it returned
            // is still used below and disposed at the end.
            Cache cache = new Cache();
            DataTable table = new DataTable();
            // 读取
            table = cache.getrows("VelbeVio_All_UserSetup", "SELECT [IsReg],[StopReg],[RegMessage],[IsEmail],[EmailTime],[EmailContent],[PassContent],[IpTime],[IsOpenLoginCode],[IsUserType] FROM [All_UserSetup]", CacheTime);
            // 释放
            cache.Dispose();
            // Only the first row is read. With an empty table, every property keeps the value a
            // newly constructed Setup model starts with.
            if (table.Rows.Count > 0)
            {
                // Integer columns such as IsReg are turned into text with ToString, so callers get
                // strings like "1". A database NULL becomes an empty string.
                SetupModel.IsReg = table.Rows[0]["IsReg"].ToString();
                SetupModel.StopReg = table.Rows[0]["StopReg"].ToString();
                SetupModel.RegMessage = table.Rows[0]["RegMessage"].ToString();
                SetupModel.IsEmail = table.Rows[0]["IsEmail"].ToString();
                SetupModel.EmailTime = table.Rows[0]["EmailTime"].ToString();
                SetupModel.EmailContent = table.Rows[0]["EmailContent"].ToString();
                SetupModel.PassContent = table.Rows[0]["PassContent"].ToString();
                SetupModel.IpTime = table.Rows[0]["IpTime"].ToString();
                SetupModel.IsOpenLoginCode = table.Rows[0]["IsOpenLoginCode"].ToString();
                SetupModel.IsUserType = table.Rows[0]["IsUserType"].ToString();
            }
            table.Dispose();
            return SetupModel;
        }
        #endregion
    }
}
