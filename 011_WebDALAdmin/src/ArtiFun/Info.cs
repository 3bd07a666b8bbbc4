/*
 * Maintains rows of the prefixed Sys_Arti_Info table, each keyed by id and holding Title, Url,
 * FieldType, Type, ClassID, an Orders value and a Num counter. Each method opens its own Database,
 * runs one statement and disposes it. Model values are bound as parameters, while id strings go
 * through SafeIDs and are spliced into the SQL. Lookups turn rows into models with DataRowToModel,
 * which keeps every column as a string. The FieldType methods act on every row of a type at once,
 * and the Num methods move the counter up or down by one. The two Link methods return raw joins of
 * Sys_Arti_Info_Setup against the category and special tables.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.Fun;
using Web.Model.Admin.ArtiFun;

namespace Web.DAL.Admin.ArtiFun
{
    /// <summary>
    /// 信息自定义附加数据处理业务类
    /// </summary>
    public class Info
    {
        /// <summary>
        /// 添加信息附加数据
        /// </summary>
        /// <param name="info">Info对象</param>
        public Web.Model.Admin.ArtiFun.Info Insert(Web.Model.Admin.ArtiFun.Info info)
        {
            Database h = new Database();
            // Type and ClassID are strings on the model and go through fun.IsZero before being
            // bound as Int32. Orders and Num are not inserted, so they take the table defaults.
            DbParameter[] d = { h.CreateParameter("@Title",info.Title, DbType.String),
                                  h.CreateParameter("@Url",info.Url, DbType.String),
                                  h.CreateParameter("@FieldType", info.FieldType, DbType.String),
                                  h.CreateParameter("@Type",Base.Fun.fun.IsZero(info.Type), DbType.Int32),
                                  h.CreateParameter("@ClassID", Base.Fun.fun.IsZero(info.ClassID), DbType.Int32)};
            // The id from GetNewID is written back onto info, and that same instance is returned.
            info.Id = h.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Arti_Info") + "]([Title],[Url],[FieldType],[Type],[ClassID])VALUES(@Title,@Url,@FieldType,@Type,@ClassID)", d).ToString();
            h.Dispose();
            return info;
        }
        /// <summary>
        /// 更新附加数据
        /// </summary>
        /// <param name="info">Info对象</param>
        public int Update(Web.Model.Admin.ArtiFun.Info info)
        {
            Database h = new Database();
             // Only Title and Url are written. FieldType, Type, ClassID, Orders and Num keep their
             // stored values.
             DbParameter[] d = { h.CreateParameter("@Title",info.Title, DbType.String),
                                  h.CreateParameter("@Url",info.Url, DbType.String),
                                  h.CreateParameter("@id",Base.Fun.fun.IsZero(info.Id), DbType.Int32)};
            int result = h.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] SET [Title] = @Title,[url]=@Url WHERE [ID]=@id", d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 删除指定字段类型
        /// </summary>
        /// <param name="FieldType"></param>
        public int DeleteOnFieldType(string FieldType)
        {
            int result = 0;
            Database h = new Database();
            // Removes every row carrying this FieldType, whatever its Type or ClassID.
            string strSql = "DELETE FROM [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] WHERE [FieldType]=@FieldType";
            DbParameter[] d = { h.CreateParameter("@FieldType", FieldType, DbType.String)};
            result = h.GetRowCount(strSql, d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 更新指定类型
        /// </summary>
        /// <param name="OldFieldType"></param>
        /// <param name="NewFieldType"></param>
        public int ModiOnFieldType(string OldFieldType, string NewFieldType)
        {
            int result = 0;
            Database h = new Database();
            // Renames a field type across all rows at once. Rows that already carry NewFieldType
            // are untouched and afterwards share that value with the renamed ones.
            string strSql = "UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] SET [FieldType]=@NewFieldType WHERE [FieldType]=@OldFieldType";
            DbParameter[] d = { h.CreateParameter("@NewFieldType", NewFieldType, DbType.String),
                                  h.CreateParameter("@OldFieldType", OldFieldType, DbType.String)};
            result = h.GetRowCount(strSql, d);
            h.Dispose();
            return result;
        }

        /// <summary>
        /// 删除信息自定义附加数据
        /// </summary>
        /// <param name="ID">ID集合</param>
        public int Delete(string ID)
        {
            Database h = new Database();
            // string.Format fills {0} with the SafeIDs result. For example, "2,5" gives in(2,5),
            // and input with no usable id gives in(0).
            int result = h.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] WHERE [ID] in({0})", SafeIDs(ID)));
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 修改排序
        /// </summary>
        /// <param name="Order"></param>
        /// <param name="ID"></param>
        public int SetOrder(string Order,string ID)
        {
            Database h = new Database();
            // Order goes through fun.IsZero and is concatenated into the SQL. ID is matched with
            // =, so each call sets the order of one row.
            int result = h.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] SET [Orders]=" + Base.Fun.fun.IsZero(Order) + " WHERE [ID]=" + SafeIDs(ID));
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 获取ID对象集合
        /// </summary>
        /// <param name="info">Info对象</param>
        /// <returns>ModelID集合</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadListID(Web.Model.Admin.ArtiFun.Info info)
        {
            Database h = new Database();
            DbParameter[] d = { h.CreateParameter("@Title",info.Title, DbType.String),
                                  h.CreateParameter("@id",Base.Fun.fun.IsZero(info.Id), DbType.Int32),
                                  h.CreateParameter("@Type",Base.Fun.fun.IsZero(info.Type), DbType.Int32),
                                  h.CreateParameter("@ClassID",Base.Fun.fun.IsZero(info.ClassID), DbType.Int32),
                                  h.CreateParameter("@FieldType",info.FieldType, DbType.String)};
            // Matches rows that share Title, Type, ClassID and FieldType with info but have a
            // different id. Passing the id of the row being edited therefore finds only the other
            // rows with that title.
            DataTable dt = h.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID] From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [Title]=@Title and [id]<>@id and [Type]=@Type and [ClassID]=@ClassID and [FieldType]=@FieldType", d);
            h.Dispose();
            // Returns null rather than an empty list when nothing matches, so callers must test
            // for null before iterating.
            List<Web.Model.Admin.ArtiFun.Info> list = null;
            if (dt.Rows.Count > 0)
            {
                list = new List<Web.Model.Admin.ArtiFun.Info>();
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 发布数量加1
        /// </summary>
        /// <param name="FieldType">数据库表信息字段</param>
        /// <param name="Title">数据库表信息字段名</param>
        public int SetAddNum(string FieldType, string Title)
        {
            Database h = new Database();
            // Raises Num on every row that matches both FieldType and Title.
            string strSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]+1 Where [FieldType]=@FieldType and [Title]=@Title";
            DbParameter[] d = { h.CreateParameter("@FieldType", FieldType, DbType.String),
                                  h.CreateParameter("@Title", Title, DbType.String)};
            int result = h.GetRowCount(strSql, d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 发布数量加1
        /// </summary>
        /// <param name="FieldType">数据库表信息字段</param>
        /// <param name="ID">数据库表主键</param>
        public int SetAddNumOnID(string FieldType, string ID)
        {
            Database h = new Database();
            // Each listed id whose row also has the given FieldType is raised once.
            string strSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]+1 Where [FieldType]=@FieldType and [ID] in(" + SafeIDs(ID) + ")";
            DbParameter[] d = { h.CreateParameter("@FieldType", FieldType, DbType.String)};
            int result = h.GetRowCount(strSql, d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 发布数量减1
        /// </summary>
        /// <param name="FieldType">数据库表信息字段</param>
        /// <param name="Title">数据库表信息字段名</param>
        public int SetReductionNum(string FieldType, string Title)
        {
            Database h = new Database();
            // The [Num]>0 test keeps the counter from going negative. A row already at 0 does not
            // match, so repeated calls take 1 to 0 and then leave it at 0.
            string strSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]-1 Where [Num]>0 and [FieldType]=@FieldType and [Title]=@Title";
            DbParameter[] d = { h.CreateParameter("@FieldType", FieldType, DbType.String),
                                  h.CreateParameter("@Title", Title, DbType.String)};
            int result = h.GetRowCount(strSql, d);
            h.Dispose();
            return result;
        }

        /// <summary>
        /// 发布数量减1
        /// </summary>
        /// <param name="FieldType">数据库表信息字段</param>
        /// <param name="ID">数据库表主键</param>
        public int SetReductionNumOnID(string FieldType, string ID)
        {
            Database h = new Database();
            // Uses the same zero guard as SetReductionNum, applied to each listed id that has the
            // given FieldType.
            string strSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]-1 Where [Num]>0 and [FieldType]=@FieldType and [ID] in(" + SafeIDs(ID) + ")";
            DbParameter[] d = { h.CreateParameter("@FieldType", FieldType, DbType.String)};
            int result = h.GetRowCount(strSql, d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 获取对象集合
        /// </summary>
        /// <param name="info">Info对象</param>
        /// <returns>Model集合</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(Web.Model.Admin.ArtiFun.Info info)
        {
            Database h = new Database();
            DbParameter[] d = { h.CreateParameter("@Title",info.Title, DbType.String),
                                  h.CreateParameter("@Type",Base.Fun.fun.IsZero(info.Type), DbType.Int32),
                                  h.CreateParameter("@ClassID",Base.Fun.fun.IsZero(info.ClassID), DbType.Int32),
                                  h.CreateParameter("@FieldType",info.FieldType, DbType.String)};
            // Applies the same filter as ReadListID without excluding an id.
            DataTable dt = h.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID] From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [Title]=@Title and [Type]=@Type and [ClassID]=@ClassID and [FieldType]=@FieldType", d);
            h.Dispose();
            // Returns null when there are no rows, as ReadListID does.
            List<Web.Model.Admin.ArtiFun.Info> list = null;
            if (dt.Rows.Count > 0)
            {
                list = new List<Web.Model.Admin.ArtiFun.Info>();
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(DataRowToModel(dr));
                }                
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 获取对象集合
        /// </summary>
        /// <param name="IDs">ID集合</param>
        /// <returns>Model集合</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(string IDs)
        {
            Database h = new Database();
            // Unlike the other ReadList overload, this one returns an empty list, never null, when
            // no id matches.
            DataTable dt = h.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID]  From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [id] in (" + SafeIDs(IDs) + ")");
            h.Dispose();
            List<Web.Model.Admin.ArtiFun.Info> list =new List<Web.Model.Admin.ArtiFun.Info>();
            if (dt.Rows.Count > 0)
            {            
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public Web.Model.Admin.ArtiFun.Info Read(string ID)
        {
            Database h = new Database();
            // Only the first row is mapped, and null is returned when no row matches. An ID with
            // no numeric part is compared with 0.
            DataTable dt = h.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID]  From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [id]=" + SafeIDs(ID));
            h.Dispose();
            Web.Model.Admin.ArtiFun.Info list = null;
            if (dt.Rows.Count > 0)
            {
                list = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 根据地址查询
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public DataTable Link_ClassOnCategory(string ClassID)
        {
            Database h = new Database();
            DataTable dt = new DataTable();
            // Starts from setup rows b and left-joins the category a whose ClassId equals b's
            // ClassID. A row is kept when a is ClassID itself, or when the expression
            // SplitJointString builds from a.[ParentPath] and a comma contains ",ClassID,". For
            // example, 5 gives like '%,5,%' or a.[classid]=5. Setup rows with no matching category
            // carry nulls in a and fail both tests.
            dt = h.GetData("Select a.[ClassID],b.[FieldType] From [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] as b left join [" + TablePrefix.GetTableName("Category") + "] as a on (a.[ClassId]=b.[ClassID]) Where " + Base.DataBase.Difference.SplitJointString("", new string[] { "a.[ParentPath]", "','" }) + " like '%," + SafeIDs(ClassID) + ",%' or a.[classid]=" + SafeIDs(ClassID));
            h.Dispose();
            return dt;
        }
        /// <summary>
        /// 根据地址查询
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public DataTable Link_ClassOnSpecial(string ClassID)
        {
            Database h = new Database();
            DataTable dt = new DataTable();
            // Has the same shape as Link_ClassOnCategory, but joins the Special table on
            // b.[ClassID]=a.[SpecialID] and returns SpecialID with FieldType.
            dt = h.GetData("Select a.[SpecialID],b.[FieldType] From [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] as b left join [" + TablePrefix.GetTableName("Special") + "] as a on (a.[SpecialID]=b.[ClassID]) Where " + Base.DataBase.Difference.SplitJointString("", new string[] { "a.[ParentPath]", "','" }) + " like '%," + SafeIDs(ClassID) + ",%' or a.[SpecialID]=" + SafeIDs(ClassID));
            h.Dispose();
            return dt;
        }
        /// <summary>
        /// 转为对象
        /// </summary>
        /// <param name="dr">DataRow</param>
        private Web.Model.Admin.ArtiFun.Info DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.ArtiFun.Info info = new Web.Model.Admin.ArtiFun.Info();
            // Every column is kept as a string, and a DBNull becomes an empty string through
            // ToString. "ID" also matches the selected [Id] through DataRow's case-insensitive
            // fallback.
            info.Id= dr["ID"].ToString();
            info.FieldType = dr["FieldType"].ToString();
            info.Title = dr["Title"].ToString();
            info.Url = dr["Url"].ToString();
            info.Orders = dr["Orders"].ToString();
            info.Num = dr["Num"].ToString();
            info.Type = dr["Type"].ToString();
            info.ClassID = dr["ClassID"].ToString();
            return info;
        }
        /// <summary>
        /// 过滤ID集合，只保留数字
        /// </summary>
        /// <param name="IDs">逗号分隔的ID集合</param>
        private static string SafeIDs(string IDs)
        {
            List<string> list = new List<string>();
            if (IDs != null)
            {
                foreach (string s in IDs.Split(','))
                {
                    long n;
                    // Applies the same filtering as File's SafeIDs. Trimmed pieces that parse as
                    // long are kept in canonical form, so "4, x,09" gives "4,9".
                    if (long.TryParse(s.Trim(), out n))
                    {
                        list.Add(n.ToString());
                    }
                }
            }
            // Null input, or input with no numeric piece, yields "0", so the spliced SQL always
            // receives a value.
            return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
        }
    }
}
