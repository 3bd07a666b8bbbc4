/*
 * Reads and writes menu file rows, each tied to a menu group by MCID, and joins them with their
 * group and parent group to build full addresses. Most list queries go through ReadList_Where or
 * ReadAllUrl_Where, which paste a WHERE text into the SQL. Callers build that text only from
 * SafeIds output or fixed fragments, while single values are bound as parameters. Numeric inputs
 * pass through fun.IsZero before binding.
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
    /// 菜单文件 Manager_MenuFiles：MCID 为所属菜单组，Url 相对菜单组目录，AllUrl 为完整地址
    /// </summary>
    public class MenuFiles
    {
        private string tableName = "";
        private string classTable = "";
        /// <summary>
        /// Column list shared by ReadList_Where and ReadModiAddList. DataRowToModel reads these
        /// columns by name, so dropping one here would make that lookup fail.
        /// </summary>
        private const string Fields = "[ID],[MCID],[FileName],[Url],[AllUrl],[Key],[OrderID],[Ishow],[IsSys]";
        public MenuFiles()
        {
            tableName = TablePrefix.GetTableName("Manager_MenuFiles");
            classTable = TablePrefix.GetTableName("Manager_MenuClass");
        }
        /// <summary>
        /// Keeps the comma-separated parts that parse as long: "4,x,7" becomes "4,7", and input
        /// with no number becomes "0".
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
        public void SetOrder(string OrderID, string ID)
        {
            Database Da = new Database();
            // Both values are bound as Int32 after fun.IsZero.
            Da.ExeSql("UPDATE [" + tableName + "] SET [OrderID]=@OrderID WHERE [ID]=@ID", Da.CreateParameter("@OrderID", fun.IsZero(OrderID), DbType.Int32), Da.CreateParameter("@ID", fun.IsZero(ID), DbType.Int32));
            Da.Dispose();
        }
        private DbParameter[] ModelParameters(Database Da, Web.Model.Admin.Manager.MenuFiles MFModel)
        {
            // Creates one parameter per column, in the INSERT column order. Null Url, AllUrl and
            // Key are bound as empty strings.
            return new DbParameter[]
            {
                Da.CreateParameter("@MCID",fun.IsZero(MFModel.Mcid),DbType.Int32),
                Da.CreateParameter("@FileName",MFModel.FileName,DbType.String),
                Da.CreateParameter("@Url",MFModel.Url ?? "",DbType.String),
                Da.CreateParameter("@AllUrl",MFModel.AllUrl ?? "",DbType.String),
                Da.CreateParameter("@Key",MFModel.Key ?? "",DbType.String),
                Da.CreateParameter("@OrderID",fun.IsZero(MFModel.OrderId),DbType.Int32),
                Da.CreateParameter("@Ishow",fun.IsZero(MFModel.Ishow),DbType.Int32),
                Da.CreateParameter("@IsSys",fun.IsZero(MFModel.Issys),DbType.Int32)
            };
        }
        public Web.Model.Admin.Manager.MenuFiles Insert(Web.Model.Admin.Manager.MenuFiles MFModel)
        {
            Database Da = new Database();
            // The id returned by the insert is written back into the model, which is then
            // returned.
            MFModel.Id = fun.IsZero(Da.GetNewID("INSERT INTO [" + tableName + "]([MCID],[FileName],[Url],[AllUrl],[Key],[OrderID],[Ishow],[IsSys]) VALUES(@MCID,@FileName,@Url,@AllUrl,@Key,@OrderID,@Ishow,@IsSys)", ModelParameters(Da, MFModel)).ToString());
            Da.Dispose();
            return MFModel;
        }
        public int Update(Web.Model.Admin.Manager.MenuFiles MFModel)
        {
            Database Da = new Database();
            // The shared parameters plus @ID make up the update's parameter set.
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [MCID]=@MCID,[FileName]=@FileName,[Url]=@Url,[AllUrl]=@AllUrl,[Key]=@Key,[OrderID]=@OrderID,[Ishow]=@Ishow,[IsSys]=@IsSys WHERE [ID]=@ID", new List<DbParameter>(ModelParameters(Da, MFModel)) { Da.CreateParameter("@ID", fun.IsZero(MFModel.Id), DbType.Int32) }.ToArray());
            Da.Dispose();
            return Count;
        }
        public string Select_Key(string key)
        {
            Database Da = new Database();
            // When several files share a key, the lowest ID is returned.
            string ID = Da.GetValue("SELECT [ID] FROM [" + tableName + "] WHERE [Key]=@Key ORDER BY [ID] ASC", Da.CreateParameter("@Key", key, DbType.String)).ToString();
            Da.Dispose();
            return ID;
        }
        /// <summary>
        /// 删除菜单文件，ID 可为逗号列表
        /// </summary>
        public int Delete(string ID)
        {
            Database Da = new Database();
            // Deletes each numeric id in the list, so "4,x,7" removes rows 4 and 7. With no
            // numeric id, the list becomes "0".
            int Count = Da.GetRowCount("DELETE FROM [" + tableName + "] WHERE [ID] in (" + SafeIds(ID) + ")");
            Da.Dispose();
            return Count;
        }
        public int GetFileNameCount(string mcid, string fileName)
        {
            Database Da = new Database();
            // Counts files in the group with exactly this name. The scalar goes through fun.IsZero
            // before int.Parse.
            int Count = int.Parse(fun.IsZero(Da.GetValue("SELECT COUNT(*) FROM [" + tableName + "] WHERE [MCID]=@MCID AND [FileName]=@FileName", Da.CreateParameter("@MCID", fun.IsZero(mcid), DbType.Int32), Da.CreateParameter("@FileName", fileName, DbType.String)).ToString()));
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 修改菜单组 mcid 下文件的名称
        /// </summary>
        public int SetName(string mcid, string name)
        {
            Database Da = new Database();
            // Renames every file in the group, not a single file; SetName_ID does that for one id.
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [FileName]=@FileName WHERE [MCID]=@MCID", Da.CreateParameter("@FileName", name, DbType.String), Da.CreateParameter("@MCID", fun.IsZero(mcid), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        public int SetName_ID(string id, string name)
        {
            Database Da = new Database();
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [FileName]=@FileName WHERE [ID]=@ID", Da.CreateParameter("@FileName", name, DbType.String), Da.CreateParameter("@ID", fun.IsZero(id), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 读取菜单文件，没有时返回 null
        /// </summary>
        public Web.Model.Admin.Manager.MenuFiles Read(String id)
        {
            // The id is reduced to a single number before it goes into the WHERE text.
            List<Web.Model.Admin.Manager.MenuFiles> list = ReadList_Where("[ID]=" + SafeIds(fun.IsZero(id)), "[ID] ASC");
            return list.Count > 0 ? list[0] : null;
        }
        public int SetShow(string Ishow, string id)
        {
            Database Da = new Database();
            // Sets the Ishow flag that ReadList(MCID, roleid, fileIDS) and ReadPid() filter on.
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [Ishow]=@Ishow WHERE [ID]=@ID", Da.CreateParameter("@Ishow", fun.IsZero(Ishow), DbType.Int32), Da.CreateParameter("@ID", fun.IsZero(id), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 菜单组 mcid 下的文件，按 OrderID 排序，orderId 为 "desc" 时倒序
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuFiles> GetParentID(string mcid, string orderId)
        {
            // "desc" in any case, with surrounding spaces, sorts descending; any other value,
            // including null, sorts ascending. OrderID and ID always follow the same direction.
            string Sort = "desc".Equals((orderId ?? "").Trim(), StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            return ReadList_Where("[MCID]=" + SafeIds(fun.IsZero(mcid)), "[OrderID] " + Sort + ",[ID] " + Sort);
        }
        // 文件及其菜单组、上级菜单组的目录，用来拼出完整地址
        private List<Web.Model.Admin.Manager.MenuClassFile> ReadAllUrl_Where(string Where)
        {
            List<Web.Model.Admin.Manager.MenuClassFile> list = new List<Web.Model.Admin.Manager.MenuClassFile>();
            Database Da = new Database();
            // The parent group is joined with LEFT JOIN, so a file whose group has no matching
            // parent is still returned, with PDirectoryName read from a null column.
            DataTable dt = Da.GetData("SELECT f.[ID],f.[Url],c.[DirectoryName],p.[DirectoryName] as [PDirectoryName] FROM ([" + tableName + "] as f INNER JOIN [" + classTable + "] as c on (f.[MCID]=c.[ID])) LEFT JOIN [" + classTable + "] as p on (c.[PID]=p.[ID]) WHERE " + Where + " ORDER BY f.[ID] ASC");
            Da.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Manager.MenuClassFile model = new Web.Model.Admin.Manager.MenuClassFile();
                model.Id = dr["ID"].ToString();
                model.Url = dr["Url"].ToString();
                model.DirectoryName = dr["DirectoryName"].ToString();
                // A null parent directory becomes an empty string through DBNull's ToString.
                model.PDirectoryName = dr["PDirectoryName"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        public Web.Model.Admin.Manager.MenuClassFile ReadAllUrl(string id)
        {
            // Returns the first row by ID, or null when the id matches no file.
            List<Web.Model.Admin.Manager.MenuClassFile> list = ReadAllUrl_Where("f.[ID]=" + SafeIds(fun.IsZero(id)));
            return list.Count > 0 ? list[0] : null;
        }
        /// <summary>
        /// 菜单组 cid 下所有文件的地址信息
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuClassFile> ReadAllUrl_a(string cid)
        {
            return ReadAllUrl_Where("f.[MCID]=" + SafeIds(fun.IsZero(cid)));
        }
        /// <summary>
        /// 上级菜单组 pcid 的各下级菜单组中所有文件的地址信息
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuClassFile> ReadAllUrl_b(string pcid)
        {
            // Matches files through their group's PID, so it covers every direct child group of
            // pcid.
            return ReadAllUrl_Where("c.[PID]=" + SafeIds(fun.IsZero(pcid)));
        }
        public int SetUrl(string id, string AllUrl)
        {
            Database Da = new Database();
            // Stores a full address computed by the caller; ReadModiAddList later matches pages by
            // its prefix.
            int Count = Da.GetRowCount("UPDATE [" + tableName + "] SET [AllUrl]=@AllUrl WHERE [ID]=@ID", Da.CreateParameter("@AllUrl", AllUrl, DbType.String), Da.CreateParameter("@ID", fun.IsZero(id), DbType.Int32));
            Da.Dispose();
            return Count;
        }
        /// <summary>
        /// 菜单组 MCID 下显示的文件；角色1（超级管理员）看全部，其他只看 fileIDS 中的
        /// </summary>
        public List<Web.Model.Admin.Manager.MenuFiles> ReadList(string MCID, int roleid, string fileIDS)
        {
            // Role 1 skips the file filter. Other roles see only the ids in fileIDS, and an empty
            // fileIDS becomes "0".
            return ReadList_Where("[MCID]=" + SafeIds(fun.IsZero(MCID)) + " AND [Ishow]=1" + (roleid == 1 ? "" : " AND [ID] in (" + SafeIds(fileIDS) + ")"), "[OrderID] ASC,[ID] ASC");
        }
        public List<Web.Model.Admin.Manager.MenuFiles> ReadList(String MCID)
        {
            return ReadList_Where("[MCID]=" + SafeIds(fun.IsZero(MCID)), "[OrderID] ASC,[ID] ASC");
        }
        public List<Web.Model.Admin.Manager.MenuFiles> ReadList()
        {
            // "1=1" lets the shared helper run with no filter, returning every file.
            return ReadList_Where("1=1", "[MCID] ASC,[OrderID] ASC,[ID] ASC");
        }
        /// <summary>
        /// 菜单组 MCID 下最大的文件ID，没有时为 "0"
        /// </summary>
        public String GetMCMaxID(string MCID)
        {
            Database Da = new Database();
            // The MAX result passes through fun.IsZero before being returned.
            string ID = fun.IsZero(Da.GetValue("SELECT MAX([ID]) FROM [" + tableName + "] WHERE [MCID]=@MCID", Da.CreateParameter("@MCID", fun.IsZero(MCID), DbType.Int32)).ToString());
            Da.Dispose();
            return ID;
        }
        /// <summary>
        /// 添加、修改页面所属的菜单文件：完整地址以目录 Dirstr 开头的第一个文件，没有时返回 null
        /// </summary>
        public Web.Model.Admin.Manager.MenuFiles ReadModiAddList(string Dirstr)
        {
            Dirstr = Dirstr ?? "";
            Database Da = new Database();
            // The LIKE pattern finds candidates whose AllUrl starts with Dirstr, and each one is
            // checked again below.
            DataTable dt = Da.GetData("SELECT " + Fields + " FROM [" + tableName + "] WHERE [AllUrl] like @AllUrl ORDER BY [ID] ASC", Da.CreateParameter("@AllUrl", Dirstr + "%", DbType.String));
            Da.Dispose();
            Web.Model.Admin.Manager.MenuFiles model = null;
            // like 中的 _ 和 % 是通配符，这里再按原文比对一次
            foreach (DataRow dr in dt.Rows)
            {
                // For Dirstr "a_b/", LIKE also matches "axb/list.aspx", but StartsWith rejects it.
                // The comparison ignores case, and the first match by ID wins.
                if (dr["AllUrl"].ToString().StartsWith(Dirstr, StringComparison.OrdinalIgnoreCase))
                {
                    model = DataRowToModel(dr);
                    break;
                }
            }
            dt.Dispose();
            return model;
        }
        private List<Web.Model.Admin.Manager.MenuFiles> ReadList_Where(string Where, string OrderBy)
        {
            List<Web.Model.Admin.Manager.MenuFiles> list = new List<Web.Model.Admin.Manager.MenuFiles>();
            Database Da = new Database();
            // Where and OrderBy are inserted as raw SQL text.
            DataTable dt = Da.GetData("SELECT " + Fields + " FROM [" + tableName + "] WHERE " + Where + " ORDER BY " + OrderBy);
            Da.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// Maps one row to the model by column name, turning each value into a string.
        /// </summary>
        private Web.Model.Admin.Manager.MenuFiles DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Manager.MenuFiles model = new Web.Model.Admin.Manager.MenuFiles();
            model.Id = dr["ID"].ToString();
            model.Mcid = dr["MCID"].ToString();
            model.FileName = dr["FileName"].ToString();
            model.Url = dr["Url"].ToString();
            model.AllUrl = dr["AllUrl"].ToString();
            model.Key = dr["Key"].ToString();
            model.OrderId = dr["OrderID"].ToString();
            model.Ishow = dr["Ishow"].ToString();
            model.Issys = dr["IsSys"].ToString();
            return model;
        }
    }
}
