/*
 * Maintains the prefixed Arti_Related_File_Log table, whose rows link one FileID to a record
 * identified by TableName, ClassID and ArtiID. IsOper marks each link as 1 or 0. Each query method
 * opens its own Base.Conn.Database, runs one statement and disposes it. Wherever TableName is used
 * it is bound as @TableName, while IDs are filtered through SafeIDList and concatenated. Insert
 * adds links, SetIsOper and SetIsOperZero flip the flag, SetMoveClassID moves links, and Delete,
 * DeleteIsOper or DelFileID remove them. Arti_Related_File reads this table in its joins and in
 * SetNumRemove, so that count update must run before the matching rows are deleted here.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.Model.Admin;
using Base.Fun;
using Base.Conn;
using Arti_Related_File_Log_Model = Web.Model.Admin.Arti_Related_File_Log;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 文章关联文件 DAL层
    /// </summary>
    public class Arti_Related_File_Log
    {
        /// <summary>
        /// 根据FileID得到list
        /// </summary>
        /// <param name="FileID">附件id</param>
        /// <returns>附件详细</returns>
        public List<Arti_Related_File_Log_Model> ReadFieldList(string FileID)
        {
            List<Arti_Related_File_Log_Model> list = new List<Arti_Related_File_Log_Model>();
            Base.Conn.Database DB = new Database();
            // FileID follows '=', so one ID is expected. The result lists every record using that
            // file, sorted by TableName descending.
            DataTable dt = DB.GetData("SELECT [TableName],[ClassID],[ArtiID],[FileID],[IsOper] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [FileID]=" + SafeIDList(FileID) + " Order by [TableName] Desc");
            DB.Dispose();
            DataRow dr;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dr = dt.Rows[i];
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 清除附件、表、文章之间的关联 
        /// </summary>
        /// <param name="TableName">文件名(例表：Base_Arti)</param>
        /// <param name="ClassID">类别id</param>
        /// <param name="ArtiID">文章id</param>
        public void Delete(string TableName, string ClassID, string ArtiID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // ArtiID sits inside in(...), so '4,7' removes the links of both articles. IsOper is
            // ignored, and file counts are not changed.
            DB.ExeSql("Delete FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID] in(" + SafeIDList(ArtiID) + ")", Parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 标记附件、表、文章为有效关联
        /// </summary>
        /// <param name="TableName">文件名(例表：Base_Arti)</param>
        /// <param name="ClassID">类别id</param>
        /// <param name="ArtiID">文章id</param>
        public void SetIsOper(string TableName, string ClassID, string ArtiID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Sets the flag on every link of one article, whatever the FileID. ArtiID follows '=',
            // so it must be one ID.
            DB.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] SET [IsOper] = 1 WHERE [TableName] = @TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID] = " + SafeIDList(ArtiID), Parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 清除经编辑之后通过编辑先前记录被编辑的附件、表、文章关系 
        /// </summary>
        /// <param name="TableName">表完成名(前面加表的前缀)</param>
        /// <param name="ClassID">类别ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void DeleteIsOper(string TableName, string ClassID, string ArtiID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Only links still at 1 are removed, so those set to 0 by SetIsOperZero remain.
            DB.ExeSql("Delete FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where IsOper=1 and [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID]=" + SafeIDList(ArtiID), Parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 标记附件、表、文章为无效关联
        /// </summary>
        /// <param name="TableName">表名，前面要加系统表名的前缀，例：Base_Arti</param>
        /// <param name="FileID">附件id</param>
        /// <param name="ClassID">类别id</param>
        /// <param name="ArtiID">文章id</param>
        /// <returns>int修改的条数</returns>
        public int SetIsOperZero(string TableName, string FileID, string ClassID, string ArtiID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // FileID passes through fun.IsZero before filtering. Only a link currently at 1
            // changes, so a second call for the same link returns 0, as does a call for a missing
            // link.
            int Result = DB.GetRowCount("Update [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Set [IsOper] = 0 Where [IsOper] = 1 and [FileID]=" + SafeIDList(fun.IsZero(FileID)) + " and [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID]=" + SafeIDList(ArtiID), Parameter);
            DB.Dispose();
            return Result;
        }

        /// <summary>
        /// 修改关联表中的类别ID
        /// </summary>
        /// <param name="TableName">表名，前面要加系统表名的前缀，例：Base_Arti</param>
        /// <param name="FileIDList">一组有效的文件ID（建议在前面加0，以免地址字符串为空）</param>
        /// <param name="ClassID">要记录的类别ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <param name="NewClassID">转移到的类别ID</param>
        /// <returns>int修改的条数</returns>
        public int SetMoveClassID(string TableName, string FileIDList, string ClassID, string ArtiID, string NewClassID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Moves only the listed files' links that still carry the old ClassID. For example,
            // '0,5,7' gives in(0,5,7), and a leading 0 keeps the list non-empty when no files are
            // passed. The number of moved links is returned.
            int Result = DB.GetRowCount("Update [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Set [ClassID] = " + SafeIDList(NewClassID) + " Where [FileID] in(" + SafeIDList(FileIDList) + ") and [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID]=" + SafeIDList(ArtiID), Parameter);
            DB.Dispose();
            return Result;
        }

        /// <summary>
        /// 清除附件、表之间的关联 
        /// </summary>
        /// <param name="TableName">表完成名(前面加表的前缀)</param>
        /// <param name="ClassID">类别ID</param>
        public void Delete(string TableName, string ClassID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Removes the links of every article in the class, whatever their IsOper, without
            // touching file counts.
            DB.ExeSql("Delete FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID), Parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 插入文章、表、文章之间的关联
        /// </summary>
        public void Insert(Arti_Related_File_Log_Model LogModel)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", LogModel.TableName, DbType.String);
            // Every value except TableName goes through SafeIDList and is concatenated, so IsOper
            // must be digits such as '0' or '1'. FileID passes through fun.IsZero first. There is
            // no duplicate check, so the same link inserted twice is stored twice.
            DB.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] ([TableName],[ClassID],[ArtiID],[FileID],[IsOper]) VALUES (@TableName," + SafeIDList(LogModel.ClassID) + "," + SafeIDList(LogModel.ArtiID) + "," + SafeIDList(fun.IsZero(LogModel.FileID)) + "," + SafeIDList(LogModel.IsOper) + ")", Parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 根据附件全都删除信息
        /// </summary>
        /// <param name="FileID">FileID</param>
        public void DelFileID(string FileID)
        {
            Base.Conn.Database DB = new Database();
            // FileID may be a comma-separated list, which removes every link of those files across
            // all tables.
            DB.ExeSql("Delete From [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [FileID] in(" + SafeIDList(FileID) + ")");
            DB.Dispose();
        }

        /// <summary>
        /// 根据表名类别id得到FileID
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">类别ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <returns>FileID</returns>
        public string ReadFileID(string TableName, string FileID, string ClassID, string ArtiID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Acts as an existence check: the FileID comes back when a link exists for that
            // TableName, ClassID and ArtiID. The parameter variable is reused for the result.
            FileID = DB.GetValue("Select [FileID] From [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [FileID]=" + SafeIDList(FileID) + " and [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID]=" + SafeIDList(ArtiID), Parameter).ToString();
            DB.Dispose();
            return FileID;
        }

        /// <summary>
        /// 整理datatable数据到List
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>List</returns>
        private Arti_Related_File_Log_Model DataRowToModel(DataRow dr)
        {
            Arti_Related_File_Log_Model Model = new Arti_Related_File_Log_Model();
            // All five columns are copied as text, so IsOper reaches the model as the string form
            // of the stored value.
            Model.TableName = dr["TableName"].ToString();
            Model.ClassID = dr["ClassID"].ToString();
            Model.ArtiID = dr["ArtiID"].ToString();
            Model.FileID = dr["FileID"].ToString();
            Model.IsOper = dr["IsOper"].ToString();
            return Model;
        }

        /// <summary>
        /// 只保留ID或ID列表中的数字和逗号
        /// </summary>
        /// <param name="ID">ID或以逗号分隔的ID列表</param>
        /// <returns>过滤后的ID</returns>
        private static string SafeIDList(string ID)
        {
            // Null or empty input is returned as is; otherwise only digits and commas are kept, so
            // 'a1,2b' becomes '1,2'.
            if (string.IsNullOrEmpty(ID)) return ID;
            StringBuilder sb = new StringBuilder();
            foreach (char c in ID)
            {
                if ((c >= '0' && c <= '9') || c == ',') sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
