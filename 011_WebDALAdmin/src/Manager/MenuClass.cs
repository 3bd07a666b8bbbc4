/*
 * Reads and writes menu groups in the prefixed Manager_MenuClass table, and deletes their entries
 * in Manager_MenuFiles. Every method opens its own Database and disposes it before returning. A
 * group whose PID is null or 0 is a top-level menu: PidWhere builds that test for queries, NullID
 * writes it on save, and DataRowToModel reads it back as an empty Pid. List reads go through
 * ReadList_Where, and any ID list put into an IN clause passes through SafeIds first. GetPidList
 * collects a group and all its descendants, and its comma list fits DeleteOnClassFile and
 * DeleteOnClass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 菜单组 Manager_MenuClass：PID 为空（或0）的是顶部大菜单，其余是挂在它下面的左侧小菜单
    /// </summary>
    public class MenuClass
    {
        /// <summary>
        /// Both table names are resolved with the configured prefix in the constructor, so every
        /// query of one instance uses the same physical tables.
        /// </summary>
        private string tableName = "";
        private string filesTable = "";
        /// <summary>
        /// Column list shared by ReadList_Where and Read; DataRowToModel reads exactly these
        /// columns by name, so a column added here must also be mapped there.
        /// </summary>
        private const string Fields = "[ID],[PID],[Name],[DirectoryName],[Key],[OrderID],[Ishow],[IsSys]";
        public MenuClass()
        {
            tableName = TablePrefix.GetTableName("Manager_MenuClass");
            filesTable = TablePrefix.GetTableName("Manager_MenuFiles");
        }
        /// <summary>
        /// Keeps only the comma parts that parse as long, trimmed and re-printed, so the result
        /// holds only numbers and commas; e.g. " 3, x,7" gives "3,7". When nothing parses, it
        /// returns "0", so the IN clause stays valid and matches only ID 0.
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
        // 上级为空时是顶部菜单
        private static string PidWhere(string pid, string field)
        {
            // When fun.pnumeric accepts pid and its value is above 0, this gives an equality, e.g.
            // "5" gives [PID]=5; anything else gives the null-or-zero top-level test.
            return (fun.pnumeric(pid) && long.Parse(pid) > 0) ? field + "=" + long.Parse(pid) : "(" + field + " is null or " + field + "=0)";
        }
        private static object NullID(string id)
        {
            // Returns the id only for a positive number, otherwise null, so Insert and Update pass
            // null as @PID for a top-level group instead of 0.
            return (fun.pnumeric(id) && long.Parse(id) > 0) ? id : null;
        }
        public void SetOrder(string OrderID, string ID)
        {
            Database Da = new Database();
            Da.ExeSql("UPDATE [" + tableName + "] SET [OrderID]=@OrderID WHERE [ID]=@ID", Da.CreateParameter("@OrderID", fun.IsZero(OrderID), DbType.Int32), Da.CreateParameter("@ID", fun.IsZero(ID), DbType.Int32));
            Da.Dispose();
        }
        public Web.Model.Admin.Manager.MenuClass Insert(Web.Model.Admin.Manager.MenuClass MCModel)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@PID",NullID(MCModel.Pid),DbType.Int32),
                Da.CreateParameter("@Name",MCModel.Name,DbType.String),
                Da.CreateParameter("@DirectoryName",MCModel.DirectoryName ?? "",DbType.String),
                Da.CreateParameter("@Key",MCModel.Key ?? "",DbType.String),
                Da.CreateParameter("@OrderID",fun.IsZero(MCModel.OrderId),DbType.Int32),
                Da.CreateParameter("@Ishow",fun.IsZero(MCModel.Ishow),DbType.Int32),
                Da.CreateParameter("@IsSys",fun.IsZero(MCModel.Issys),DbType.Int32)
            };
            // The value from GetNewID, normalized by fun.IsZero, becomes the model's Id, and the
            // same instance is returned to the caller.
            MCModel.Id = fun.IsZero(Da.GetNewID("INSERT INTO [" + tableName + "]([PID],[Name],[DirectoryName],[Key],[OrderID],[Ishow],[IsSys]) VALUES(@PID,@Name,@DirectoryName,@Key,@OrderID,@Ishow,@IsSys)", Parameters).ToString());
            Da.Dispose();
            return MCModel;
        }
        public int Update(Web.Model.Admin.Manager.MenuClass MCModel)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@PID",NullID(MCModel.Pid),DbType.Int32),
                Da.CreateParameter("@Name",MCModel.Name,DbType.String),
                Da.CreateParameter("@DirectoryName",MCModel.DirectoryName ?? "",DbType.String),
                Da.CreateParameter("@Key",MCModel.Key ?? "",DbType.String),
                Da.CreateParameter("@OrderID",fun.IsZero(MCModel.OrderId),DbType.Int32),
                Da.CreateParameter("@Ishow",fun.IsZero(MCModel.Ishow),DbType.Int32),
                Da.CreateParameter("@IsSys",fun.IsZero(MCModel.Issys),DbType.Int32),
                Da.CreateParameter("@ID",fun.IsZero(MCModel.Id),DbType.Int32)
            };
            // The row count is returned, so a caller can tell whether any group with that ID was
            // changed.
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [PID]=@PID,[Name]=@Name,[DirectoryName]=@DirectoryName,[Key]=@Key,[OrderID]=@OrderID,[Ishow]=@Ishow,[IsSys]=@IsSys WHERE [ID]=@ID", Parameters);
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 根据目录名和上级菜单取ID，没有时返回""
        /// </summary>
        public string GetDirectoryID(string DirectoryName, string Pid)
        {
            Database Da = new Database();
            // ORDER BY [ID] ASC puts the lowest ID first, so that one is read when several groups
            // share a directory name under the same parent.
            string ID = Da.GetValue("SELECT [ID] FROM [" + tableName + "] WHERE [DirectoryName]=@DirectoryName AND " + PidWhere(Pid, "[PID]") + " ORDER BY [ID] ASC", Da.CreateParameter("@DirectoryName", DirectoryName, DbType.String)).ToString();
            Da.Dispose();
            return ID;
        }
        /// <summary>
        /// 插件的菜单组：目录名是插件目录，或插件根以外的 "~/Plus/"+插件目录
        /// </summary>
        public string Select_Plus(string directoryName)
        {
            Database Da = new Database();
            // Matches either stored form, e.g. "Shop" finds a group saved as "Shop" or as
            // "~/Plus/Shop". The parent is not checked, so the lowest-ID match at any level is
            // read.
            string ID = Da.GetValue("SELECT [ID] FROM [" + tableName + "] WHERE [DirectoryName]=@DirectoryName OR [DirectoryName]=@PlusDirectory ORDER BY [ID] ASC",
                Da.CreateParameter("@DirectoryName", directoryName, DbType.String),
                Da.CreateParameter("@PlusDirectory", "~/Plus/" + directoryName, DbType.String)).ToString();
            Da.Dispose();
            return ID;
        }
        public string Select_ID(string Name, String Pid)
        {
            Database Da = new Database();
            // Same lookup as GetDirectoryID, but by display name under the given parent, with the
            // lowest ID first.
            string ID = Da.GetValue("SELECT [ID] FROM [" + tableName + "] WHERE [Name]=@Name AND " + PidWhere(Pid, "[PID]") + " ORDER BY [ID] ASC", Da.CreateParameter("@Name", Name, DbType.String)).ToString();
            Da.Dispose();
            return ID;
        }
        public string Select_Key(string Key)
        {
            Database Da = new Database();
            // The key is matched across all levels; the lowest ID is read first.
            string ID = Da.GetValue("SELECT [ID] FROM [" + tableName + "] WHERE [Key]=@Key ORDER BY [ID] ASC", Da.CreateParameter("@Key", Key, DbType.String)).ToString();
            Da.Dispose();
            return ID;
        }
        public int SetName(string id, string name)
        {
            Database Da = new Database();
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [Name]=@Name WHERE [ID]=@ID", Da.CreateParameter("@Name", name, DbType.String), Da.CreateParameter("@ID", fun.IsZero(id), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        public string GetName(string id)
        {
            Database Da = new Database();
            string Name = Da.GetValue("SELECT [Name] FROM [" + tableName + "] WHERE [ID]=@ID", Da.CreateParameter("@ID", fun.IsZero(id), DbType.Int32)).ToString();
            Da.Dispose();
            return Name;
        }
        /// <summary>
        /// 删除菜单组（id 可为逗号列表，如 GetPidList 的结果）下的菜单文件
        /// </summary>
        public int DeleteOnClassFile(String id)
        {
            Database Da = new Database();
            // An empty or fully invalid id list becomes "0" through SafeIds, so the delete then
            // touches only files whose MCID is 0.
            int Count = Da.GetRowCount("DELETE FROM [" + filesTable + "] WHERE [MCID] in (" + SafeIds(id) + ")");
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 删除菜单组（id 可为逗号列表）
        /// </summary>
        public int DeleteOnClass(String id)
        {
            Database Da = new Database();
            int Count = Da.GetRowCount("DELETE FROM [" + tableName + "] WHERE [ID] in (" + SafeIds(id) + ")");
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 上级 MoldId 下显示的菜单组；角色1（超级管理员）看全部，其他只看 sMenuIDS 中的
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuClass> ReadList(int roleid, String MoldId, String sMenuIDS)
        {
            // Role 1 skips the ID filter; other roles are limited to sMenuIDS, and an empty
            // sMenuIDS yields IN (0). Groups whose Ishow is not 1 are never returned.
            string Where = PidWhere(MoldId, "[PID]") + " AND [Ishow]=1" + (roleid == 1 ? "" : " AND [ID] in (" + SafeIds(sMenuIDS) + ")");
            return ReadList_Where(Where, "[OrderID] ASC,[ID] ASC");
        }
        public List<Web.Model.Admin.Manager.MenuClass> ReadList()
        {
            // Every group, hidden ones included, sorted by parent and then by display order.
            return ReadList_Where("1=1", "[PID] ASC,[OrderID] ASC,[ID] ASC");
        }
        /// <summary>
        /// 上级 pid 下的菜单组，按 OrderID 排序，orderId 为 "desc" 时倒序
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuClass> ReadClassPIDTwo(string pid, string orderId)
        {
            // Any value other than "desc" (trimmed, any case), null included, sorts ascending, and
            // OrderID and ID always share one direction.
            string Sort = "desc".Equals((orderId ?? "").Trim(), StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            return ReadList_Where(PidWhere(pid, "[PID]"), "[OrderID] " + Sort + ",[ID] " + Sort);
        }
        private List<Web.Model.Admin.Manager.MenuClass> ReadList_Where(string Where, string OrderBy)
        {
            List<Web.Model.Admin.Manager.MenuClass> list = new List<Web.Model.Admin.Manager.MenuClass>();
            Database Da = new Database();
            // Where and OrderBy are inserted as text; the callers here pass only PidWhere output,
            // fixed strings and SafeIds output.
            DataTable dt = Da.GetData("SELECT " + Fields + " FROM [" + tableName + "] WHERE " + Where + " ORDER BY " + OrderBy);
            // The connection is released as soon as the table is filled; rows are mapped
            // afterwards from the in-memory DataTable.
            Da.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 读取菜单组，没有时返回 null
        /// </summary>
        public Web.Model.Admin.Manager.MenuClass Read(String ID)
        {
            Web.Model.Admin.Manager.MenuClass model = null;
            Database Da = new Database();
            // When no row has this ID, model stays null and null is returned.
            DataTable dt = Da.GetData("SELECT " + Fields + " FROM [" + tableName + "] WHERE [ID]=@ID", Da.CreateParameter("@ID", fun.IsZero(ID), DbType.Int32));
            Da.Dispose();
            if (dt.Rows.Count > 0)
            {
                model = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return model;
        }
        /// <summary>
        /// 上级 pid 下显示的菜单组及其（含下级菜单组）显示的文件数；角色1看全部，其他只看 bMenuIDS 中的
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuClassFileCount> ReadClassCount(String pid, int roleid, String bMenuIDS)
        {
            List<Web.Model.Admin.Manager.MenuClassFileCount> list = new List<Web.Model.Admin.Manager.MenuClassFileCount>();
            Database Da = new Database();
            // Num counts shown files attached to the group itself or to its direct children only.
            // E.g. files of a grandchild are not counted, while files under a hidden child are,
            // because the child's Ishow is not tested.
            DataTable dt = Da.GetData("SELECT a.[ID],a.[Name],(SELECT COUNT(*) FROM [" + filesTable + "] as f WHERE f.[Ishow]=1 AND (f.[MCID]=a.[ID] OR f.[MCID] in (SELECT s.[ID] FROM [" + tableName + "] as s WHERE s.[PID]=a.[ID]))) as [Num] FROM [" + tableName + "] as a WHERE "
                + PidWhere(pid, "a.[PID]") + " AND a.[Ishow]=1" + (roleid == 1 ? "" : " AND a.[ID] in (" + SafeIds(bMenuIDS) + ")") + " ORDER BY a.[OrderID] ASC,a.[ID] ASC");
            Da.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Manager.MenuClassFileCount model = new Web.Model.Admin.Manager.MenuClassFileCount();
                model.Id = dr["ID"].ToString();
                model.Name = dr["Name"].ToString();
                model.Num = fun.IsZero(dr["Num"].ToString());
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// id 及其所有下级菜单组的ID，逗号分隔
        /// </summary>
        public string GetPidList(string id)
        {
            List<string> list = new List<string>();
            // A value fun.pnumeric rejects returns "" at once; otherwise the list starts with the
            // id re-printed as a long.
            if (!fun.pnumeric(id)) return "";
            list.Add(long.Parse(id).ToString());
            Database Da = new Database();
            // Breadth-first walk: the list grows while it is iterated, so every newly found child
            // is queried in turn. The Contains check keeps a PID cycle from looping forever. E.g.
            // 1 with children 4 and 5, and 4 with child 9, gives "1,4,5,9".
            for (int i = 0; i < list.Count; i++)
            {
                // One query per collected ID, all on the single connection that is disposed after
                // the walk.
                DataTable dt = Da.GetData("SELECT [ID] FROM [" + tableName + "] WHERE [PID]=" + list[i]);
                foreach (DataRow dr in dt.Rows)
                {
                    if (!list.Contains(dr["ID"].ToString())) list.Add(dr["ID"].ToString());
                }
                dt.Dispose();
            }
            Da.Dispose();
            return string.Join(",", list.ToArray());
        }
        public int SetIshow(string id, string Ishow)
        {
            Database Da = new Database();
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [Ishow]=@Ishow WHERE [ID]=@ID", Da.CreateParameter("@Ishow", fun.IsZero(Ishow), DbType.Int32), Da.CreateParameter("@ID", fun.IsZero(id), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        private Web.Model.Admin.Manager.MenuClass DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Manager.MenuClass model = new Web.Model.Admin.Manager.MenuClass();
            model.Id = dr["ID"].ToString();
            // A stored 0 and a database null (DBNull prints as "") both come back as "", so
            // top-level groups have an empty Pid whichever form was saved.
            model.Pid = dr["PID"].ToString() == "0" ? "" : dr["PID"].ToString();
            model.Name = dr["Name"].ToString();
            model.DirectoryName = dr["DirectoryName"].ToString();
            model.Key = dr["Key"].ToString();
            model.OrderId = dr["OrderID"].ToString();
            model.Ishow = dr["Ishow"].ToString();
            model.Issys = dr["IsSys"].ToString();
            return model;
        }
    }
}
