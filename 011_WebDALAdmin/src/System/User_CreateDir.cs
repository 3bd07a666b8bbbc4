/*
 * Keeps a record of the directories created by users in the Sys_User_CreateDir table, whose real
 * name comes from TablePrefix.GetTableName on every call. Entries are added one at a time. They
 * are removed by exact path, by user and path, by RootDir prefix, or by a comma-separated list of
 * user IDs. ReadList returns the entries under a RootDir prefix, optionally narrowed to one user.
 * Each method opens its own Database helper, runs one statement and disposes the helper.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;

using System.Collections.Generic;
using Base.Fun;
using Web.Model.Admin.System;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 用户创建目录
    /// </summary>
    public class User_CreateDir
    {
        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="UCRModel">实体类</param>
        public void Insert(Web.Model.Admin.System.User_CreateDir UCRModel)
        {
            // No existing row is looked up first. Whether a repeated RootDir, DirPath and UserID
            // combination is refused is left to the table itself.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@RootDir",UCRModel.RootDir,DbType.String),
					sqlhelper.CreateParameter("@DirPath",UCRModel.DirPath,DbType.String),
					sqlhelper.CreateParameter("@UserID",UCRModel.UserID,DbType.Int32)
			};
            sqlhelper.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] ([RootDir],[DirPath],[UserID]) VALUES (@RootDir,@DirPath,@UserID)", prams);
            sqlhelper.Dispose();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="UserID">会员编号</param>
        /// <param name="DirPath">目录</param>
        public void Delete(string UserID, string DirPath)
        {
            // Removes only this user's entry for the path. The single-argument overload removes
            // the path for every user.
            Database sqlhelper = new Database();
            DbParameter[] prams = {
					sqlhelper.CreateParameter("@UserID",UserID,DbType.Int32),
					sqlhelper.CreateParameter("@DirPath",DirPath,DbType.String)
			};
            sqlhelper.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [UserID]=@UserID and [DirPath]=@DirPath", prams);
            sqlhelper.Dispose();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="DirPath">目录</param>
        public void Delete(string DirPath)
        {
            Database sqlhelper = new Database();
            DbParameter[] prams = { sqlhelper.CreateParameter("@DirPath", DirPath, DbType.String) };
            sqlhelper.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [DirPath]=@DirPath", prams);
            sqlhelper.Dispose();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="RootDir">目录</param>
        public void DeleteLike(string RootDir)
        {
            // Difference.SplitJointString joins @RootDir with a '%' literal in the database's own
            // string syntax, so this is a prefix match. For example, RootDir 'up/a' removes rows
            // for 'up/a' and 'up/ab/c'. Any '%' or '_' inside RootDir also acts as a LIKE
            // wildcard.
            Database sqlhelper = new Database();
            sqlhelper.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [RootDir] Like " + Base.DataBase.Difference.SplitJointString("", "@RootDir", "'%'"), sqlhelper.CreateParameter("@RootDir", RootDir, DbType.String));
            sqlhelper.Dispose();
        }
        #endregion

        #region 会员删除
        /// <summary>
        /// 会员删除
        /// </summary>
        /// <param name="UserID">会员编号</param>
        public void DeleteUserID(string UserID)
        {
            Database sqlhelper = new Database();
            // The ID list is written into the SQL text instead of being bound as a parameter. It
            // goes through ToIdList first so that only integer tokens reach the IN clause.
            sqlhelper.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [UserID] in(" + ToIdList(UserID) + ")");
            sqlhelper.Dispose();
        }

        /// <summary>
        /// 只保留逗号分隔的数字编号
        /// </summary>
        /// <param name="UserID">会员编号</param>
        /// <returns></returns>
        private static string ToIdList(string UserID)
        {
            // Splits the input on commas, trims each piece, and keeps only the pieces that
            // int.TryParse accepts, rewritten in their parsed form. For example, ' 3, x,007' gives
            // '3,7'. Null or empty input gives an empty string.
            List<string> ids = new List<string>();
            if (!string.IsNullOrEmpty(UserID))
            {
                foreach (string item in UserID.Split(','))
                {
                    int id;
                    if (int.TryParse(item.Trim(), out id))
                    {
                        ids.Add(id.ToString());
                    }
                }
            }
            return string.Join(",", ids.ToArray());
        }
        #endregion

        #region 读取列表
        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="RootDir"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.System.User_CreateDir> ReadList(string UserID, string RootDir)
        {
            List<Web.Model.Admin.System.User_CreateDir> modelList = new List<Web.Model.Admin.System.User_CreateDir>();
            Database sqlhelper = new Database();
            // The UserID condition is added only when fun.pnumeric accepts UserID, and the value
            // is then written into the SQL text as given. Otherwise, every user's entries under
            // the RootDir prefix are returned. RootDir is matched as a prefix through the same
            // LIKE join used by DeleteLike.
            DataTable dt =
                sqlhelper.GetData("SELECT [RootDir],[DirPath],[UserID] FROM ["
                    + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where " + (fun.pnumeric(UserID) ? "[UserID]=" + UserID + " and " : "") + "[RootDir] like " + Base.DataBase.Difference.SplitJointString("@RootDir", "'%'"), sqlhelper.CreateParameter("@RootDir", RootDir, DbType.String));
            // The helper can be disposed before the rows are read because a DataTable holds its
            // rows on its own, with no open connection.
            sqlhelper.Dispose();
            Web.Model.Admin.System.User_CreateDir model;
            foreach (DataRow row in dt.Rows)
            {
                model = new Web.Model.Admin.System.User_CreateDir();
                model.RootDir = row["RootDir"].ToString();
                model.DirPath = row["DirPath"].ToString();
                model.UserID = row["UserID"].ToString();
                modelList.Add(model);
            }
            return modelList;
        }
        #endregion


    }
}
