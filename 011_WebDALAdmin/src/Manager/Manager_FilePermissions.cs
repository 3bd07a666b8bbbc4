/*
 * Reads and writes role-to-menu-file permission rows, and derives from them which menu groups a
 * role may see. Single ids are bound as parameters. Id lists that go into an IN clause pass
 * through SafeIds first, which keeps only the parts that parse as numbers. ReadRoleFileID can
 * cache its result per user and role list, and CopyFilePermissions replaces one role's rows with
 * another's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.Cache;
using Base.Conn;
using Base.Fun;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 角色的菜单文件权限 Manager_FilePermissions：每个角色、文件一行，PValue 为权限值
    /// </summary>
    public class Manager_FilePermissions
    {
        private string tableName = "";
        private string filesTable = "";
        private string classTable = "";
        public Manager_FilePermissions()
        {
            tableName = TablePrefix.GetTableName("Manager_FilePermissions");
            filesTable = TablePrefix.GetTableName("Manager_MenuFiles");
            classTable = TablePrefix.GetTableName("Manager_MenuClass");
        }
        /// <summary>
        /// Splits on commas, trims each part and keeps those that parse as long, rewritten in plain
        /// form: " 3, x,05" gives "3,5". With nothing usable, including null or empty input, it
        /// returns "0", so a list built from it is never empty.
        /// </summary>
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
        public int Delete(string roleid)
        {
            Database Da = new Database();
            int Count = Da.GetRowCount("DELETE FROM [" + tableName + "] WHERE [RoleID]=@RoleID", Da.CreateParameter("@RoleID", fun.IsZero(roleid), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        public int Insert(string RoleID, string FileID, string PValue)
        {
            Database Da = new Database();
            int Count = Da.GetRowCount("INSERT INTO [" + tableName + "]([RoleID],[FileID],[PValue]) VALUES(@RoleID,@FileID,@PValue)",
                Da.CreateParameter("@RoleID", fun.IsZero(RoleID), DbType.Int32),
                Da.CreateParameter("@FileID", fun.IsZero(FileID), DbType.Int32),
                Da.CreateParameter("@PValue", fun.IsZero(PValue), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        public List<Web.Model.Admin.Manager.Manager_FilePermissions> ReadList(string roleid)
        {
            // The role id is normalized by SafeIds before it is put into the WHERE text.
            return ReadList_Where("[RoleID]=" + SafeIds(fun.IsZero(roleid)));
        }
        private List<Web.Model.Admin.Manager.Manager_FilePermissions> ReadList_Where(string Where)
        {
            List<Web.Model.Admin.Manager.Manager_FilePermissions> list = new List<Web.Model.Admin.Manager.Manager_FilePermissions>();
            Database Da = new Database();
            // Rows come back sorted by role, then by file.
            DataTable dt = Da.GetData("SELECT [RoleID],[FileID],[PValue] FROM [" + tableName + "] WHERE " + Where + " ORDER BY [RoleID] ASC,[FileID] ASC");
            Da.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Manager.Manager_FilePermissions model = new Web.Model.Admin.Manager.Manager_FilePermissions();
                model.RoleID = dr["RoleID"].ToString();
                model.FileID = dr["FileID"].ToString();
                model.PValue = dr["PValue"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        // 文件所在的菜单组及其上级菜单组的ID，逗号分隔
        private string ReadPid_Where(string FileWhere)
        {
            List<string> list = new List<string>();
            Database Da = new Database();
            DataTable dt = Da.GetData("SELECT DISTINCT c.[ID],c.[PID] FROM [" + filesTable + "] as f INNER JOIN [" + classTable + "] as c on (f.[MCID]=c.[ID]) WHERE " + FileWhere);
            Da.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                // Both the group and its parent are added. Ids failing pnumeric, "0" and repeats
                // are skipped, and first-seen order is kept; no rows gives an empty string.
                foreach (string id in new string[] { dr["ID"].ToString(), dr["PID"].ToString() })
                {
                    if (fun.pnumeric(id) && id != "0" && !list.Contains(id)) list.Add(id);
                }
            }
            dt.Dispose();
            return string.Join(",", list.ToArray());
        }
        /// <summary>
        /// 角色 roleIDS（逗号列表）有权限的文件所在的菜单组及其上级菜单组ID，用于筛选大、小菜单
        /// </summary>
        public string ReadPid(string roleIDS)
        {
            // Files are matched through a subquery on this table covering any of the listed roles.
            return ReadPid_Where("f.[ID] in (SELECT [FileID] FROM [" + tableName + "] WHERE [RoleID] in (" + SafeIds(roleIDS) + "))");
        }
        /// <summary>
        /// 所有显示的文件所在的菜单组及其上级菜单组ID
        /// </summary>
        public string ReadPid()
        {
            return ReadPid_Where("f.[Ishow]=1");
        }
        /// <summary>
        /// 用户所在角色 roleIDS 的文件权限，按用户缓存 CacheTime 秒（为0时不缓存）
        /// </summary>
        public List<Web.Model.Admin.Manager.Manager_FilePermissions> ReadRoleFileID(string userID, string roleIDS, int CacheTime)
        {
            // The key uses the normalized role list, so "2, 1" and "2,1" share an entry while
            // "1,2" gets its own.
            string Key = "Manager_FilePermissions_" + userID + "_" + SafeIds(roleIDS);
            Cache cache = new Cache();
            // GetObject with a null value reads the entry; after a miss, the same call with the
            // list stores it.
            List<Web.Model.Admin.Manager.Manager_FilePermissions> list = CacheTime > 0 ? cache.GetObject(Key, null, CacheTime) as List<Web.Model.Admin.Manager.Manager_FilePermissions> : null;
            if (list == null)
            {
                list = ReadList_Where("[RoleID] in (" + SafeIds(roleIDS) + ")");
                if (CacheTime > 0) cache.GetObject(Key, list, CacheTime);
            }
            cache.Dispose();
            return list;
        }
        /// <summary>
        /// 把角色 FromID 的文件权限复制给角色 ToID（先清空 ToID 原有权限），返回复制的行数
        /// </summary>
        public int CopyFilePermissions(string FromID, string ToID)
        {
            // Copying a role onto itself returns 0 and changes nothing. Without this check, the
            // delete below would remove the source rows before the copy.
            if (fun.IsZero(FromID) == fun.IsZero(ToID)) return 0;
            Database Da = new Database();
            Da.ExeSql("DELETE FROM [" + tableName + "] WHERE [RoleID]=@ToID", Da.CreateParameter("@ToID", fun.IsZero(ToID), DbType.Int32));
            // Copies every row of FromID with RoleID set to ToID. The returned count is the number
            // of rows inserted.
            int Count = Da.GetRowCount("INSERT INTO [" + tableName + "]([RoleID],[FileID],[PValue]) SELECT @ToID,[FileID],[PValue] FROM [" + tableName + "] WHERE [RoleID]=@FromID",
                Da.CreateParameter("@ToID", fun.IsZero(ToID), DbType.Int32),
                Da.CreateParameter("@FromID", fun.IsZero(FromID), DbType.Int32));
            Da.Dispose();
            return Count;
        }
    }
}
