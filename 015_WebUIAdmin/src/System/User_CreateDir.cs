/*
 * Thin static wrappers over the business-layer User_CreateDir, which records the directories a
 * user may work in; each call creates its own business object. Adding or deleting a single entry
 * also writes a log entry against the "Sys_User_CreateDir" table, while the bulk deletes by
 * root-directory pattern or by user write none.
 */
using System.Collections.Generic;

using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.BLL;
using Base;
using Base.Cache;
using Base.Log;
using Base.Fun;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// User_CreateDir 的摘要说明
    /// </summary>
    public class User_CreateDir
    {
        /// <summary>
        /// 设置用户的文件操作权利
        /// </summary>
        public static void UserCreateDir(string UserDir, string UserID)
        {
            Web.BLL.Admin.System.User_CreateDir BLL = new BLL.Admin.System.User_CreateDir();
            // UserDir is passed as both of the first two constructor arguments, so both fields
            // start with the same path.
            Web.Model.Admin.System.User_CreateDir Model = new Model.Admin.System.User_CreateDir(UserDir, UserDir, UserID);
            BLL.Insert(Model);
            Log.Add(LogType.添加数据, TablePrefix.GetTableName("Sys_User_CreateDir"));
        }

        /// <summary>
        /// 删除用户的文件操作权利
        /// </summary>
        /// <param name="UserDir"></param>
        public static void UserDeleteDir(string UserDir, string UserID)
        {
            Web.BLL.Admin.System.User_CreateDir BLL = new BLL.Admin.System.User_CreateDir();
            // A numeric UserID limits the delete to that user's entry for UserDir; any other
            // value, including an empty string, falls back to the overload keyed by UserDir alone.
            if (fun.pnumeric(UserID))
            {
                BLL.Delete(UserID, UserDir);
            }
            else
            {
                BLL.Delete(UserDir);
            }
            Log.Add(LogType.删除数据, TablePrefix.GetTableName("Sys_User_CreateDir"));
        }
        /// <summary>
        /// 输出目录列表
        /// </summary>
        /// <param name="UserID"></param>
        public static List<Web.Model.Admin.System.User_CreateDir> ReadList(string UserID, string RootDir)
        {
            Web.BLL.Admin.System.User_CreateDir BLL = new BLL.Admin.System.User_CreateDir();
            return BLL.ReadList(UserID, RootDir);
        }

        /// <summary>
        /// 删除用户的文件操作权利

        /// </summary>
        /// <param name="RootDir"></param>
        public static void UserDeleteLikeRootDir(string RootDir)
        {
            Web.BLL.Admin.System.User_CreateDir BLL = new BLL.Admin.System.User_CreateDir();
            // Removes entries matching RootDir through the business layer's DeleteLike, and
            // records no log entry, unlike UserDeleteDir.
            BLL.DeleteLike(RootDir);
        }

        /// <summary>
        /// 删除用户的文件操作权利
        /// </summary>
        /// <param name="UserID"></param>
        public static void DeleteUserID(string UserID)
        {
            Web.BLL.Admin.System.User_CreateDir BLL = new BLL.Admin.System.User_CreateDir();
            BLL.DeleteUserID(UserID);
        }
    }
}
