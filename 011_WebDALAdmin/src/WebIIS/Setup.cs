/*
 * Reads and writes the WebIIS settings kept in the WebIIS_Setup table: user name, password,
 * domain, a create flag and PostValue. Insert adds a row, Update overwrites every row with one set
 * of values, and Read loads the first row returned, giving PostValue a default of "80" when
 * fun.pnumeric rejects it.
 */
using System;
using System.Data;
using Base.Conn;
using Base.Fun;
using Base.DataBase;
using Base.Error;
using Base.Page;
namespace Web.DAL.Admin.WebIIS
{
    /// <summary>
    /// 记录系统的配置信息
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// 更新系统的配置信息
        /// </summary>
        /// <returns>更新配置的行数</returns>
        public int Update(Web.Model.Admin.WebIIS.Setup SetupModel)
        {
            // The statement has no WHERE clause, so every row in the table receives these values.
            // The returned count is 0 when the table is empty.
            Database db = new Database();

            global::System.Data.Common.DbParameter[] parms = {
					                                     db.CreateParameter("@UserName", SetupModel.UserName, DbType.String),
                                                         db.CreateParameter("@UserPassWord",SetupModel.UserPassWord, DbType.String),
                                                         db.CreateParameter("@Domain",SetupModel.DoMain, DbType.String),
                                                         db.CreateParameter("@IsCreate",SetupModel.IsCreate, DbType.Int32),
                                db.CreateParameter("@PostValue",SetupModel.PostValue, DbType.String)
					                                    };
            string chsql = "UPDATE [" + TablePrefix.GetTableName("WebIIS_Setup") + "] SET [UserName] = @UserName,[UserPassWord] =@UserPassWord,[Domain] =@Domain,[IsCreate] = @IsCreate,[PostValue]=@PostValue";
            int rc = db.GetRowCount(chsql, parms);
            db.Dispose();
            return rc;
        }
        /// <summary>
        /// 次此添加配置信息
        /// </summary>
        public void Insert(Web.Model.Admin.WebIIS.Setup SetupModel)
        {
            // Adds a row unconditionally. A second call leaves two rows, and Read maps only the
            // first one returned.
            Database db = new Database();

            global::System.Data.Common.DbParameter[] parms = {
					                                     db.CreateParameter("@UserName", SetupModel.UserName, DbType.String),
                                                         db.CreateParameter("@UserPassWord",SetupModel.UserPassWord, DbType.String),
                                                         db.CreateParameter("@Domain",SetupModel.DoMain, DbType.String),
                                                         db.CreateParameter("@IsCreate",SetupModel.IsCreate, DbType.Int32),
                                db.CreateParameter("@PostValue",SetupModel.PostValue, DbType.String)
					                                    };
            db.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("WebIIS_Setup") + "]([UserName],[UserPassWord],[Domain],[IsCreate],[PostValue]) VALUES(@UserName,@UserPassWord,@Domain,@IsCreate,@PostValue)", parms);
            db.Dispose();
        }

        /// <summary>
        /// 获取Iis配置信息
        /// </summary>
        public Web.Model.Admin.WebIIS.Setup Read()
        {
            Web.Model.Admin.WebIIS.Setup model = new Model.Admin.WebIIS.Setup();
            Database db = new Database();
            DataTable dr = new DataTable();
            try
            {
                // Fields are read by position 0 to 4, so this SELECT order must match the indexes
                // below. With no row, the model keeps its defaults and PostValue gets no "80"
                // default.
                dr = db.GetData("Select [UserName],[UserPassWord],[DoMain],[IsCreate],[PostValue] From [" + TablePrefix.GetTableName("WebIIS_Setup") + "]");
                if (dr.Rows.Count > 0)
                {
                    model.UserName = dr.Rows[0][0].ToString();
                    model.UserPassWord = dr.Rows[0][1].ToString();
                    model.DoMain = dr.Rows[0][2].ToString();
                    model.IsCreate = dr.Rows[0][3].ToString();
                    model.PostValue = dr.Rows[0][4].ToString();
                    if (!fun.pnumeric(model.PostValue))
                    {
                        model.PostValue = "80";
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures are logged, and the model, possibly only partly filled, is still
                // returned.
                Error.WriteError(exp);
            }
            finally
            {
                dr.Dispose();
                db.Dispose();
            }
            return model;
        }
    }

}
