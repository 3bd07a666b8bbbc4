/*
 * Reads and writes rows of the prefixed Arti_Related_File table, where each uploaded file URL has
 * a FileID, a Num count, a Type and an ExpirationTime. Each query method except View opens its own
 * Base.Conn.Database, runs one statement and disposes it, so no connection state is shared between
 * calls. Num works as a reference count: Insert starts it at 1, SetNumAdd and SetNumRemove move it
 * by one, and SetNumAero zeroes it. IsExist only matches rows whose Num is above zero, and
 * GetZeroFileID only finds rows at zero or below. The list methods join through
 * Arti_Related_File_Log and map rows with DataRowToModel, and every ID concatenated into SQL is
 * first filtered by SafeIDList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.Model.Admin;
using Base.Fun;
using Base.Conn;
using Base.Page;
using Base.Error;
using Base.DataBase;
using Arti_Related_File_Model = Web.Model.Admin.Arti_Related_File;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 文章关联文件 DAL层
    /// </summary>
    public class Arti_Related_File
    {
        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="FileName">上传路径</param>
        /// <returns>FileID</returns>
        public string IsExist(string FileName)
        {
            // Only rows with Num above zero count, so a URL whose references have dropped to zero
            // reads as absent. The parameter variable is reused to return the FileID as text.
            Base.Conn.Database DB = new Database();
            FileName = DB.GetValue("SELECT [FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileUrl]=@FileUrl And [Num]>0", DB.CreateParameter("@FileUrl", FileName, DbType.String)).ToString();
            DB.Dispose();
            return FileName;
        }

        /// <summary>
        /// 路径引用次数
        /// </summary>
        /// <param name="FileName">上传路径</param>
        /// <returns>次数</returns>
        public int FileUrlNum(string FileName)
        {
            // Unlike IsExist, this matches the URL whatever its Num, so zero or negative counts
            // come back too. The text passes through fun.IsZero before int.Parse, which throws if
            // the result is not an integer.
            Base.Conn.Database DB = new Database();
            FileName = DB.GetValue("SELECT [Num] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileUrl]=@FileUrl", DB.CreateParameter("@FileUrl", FileName, DbType.String)).ToString();
            DB.Dispose();
            return int.Parse(fun.IsZero(FileName));
        }

        /// <summary>
        /// 得到一个空队列
        /// </summary>
        /// <returns>FileID</returns>
        public string GetZeroFileID()
        {
            // Difference.SelectTop receives the TOP 1 query for the current database. A FileID
            // found here can be handed to Update, which sets Num back to 1 and replaces the row's
            // FileUrl.
            Base.Conn.Database DB = new Database();
            string FileID = DB.GetValue(Difference.SelectTop("", "SELECT TOP 1 [FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [Num]<=0")).ToString();
            DB.Dispose();
            return FileID;
        }

        /// <summary>
        /// 修改附件关联
        /// </summary>
        /// <param name="FileID">FileID</param>
        /// <param name="FileUrl">FileUrl</param>
        /// <returns>int</returns>
        public int Update(string FileID, string FileUrl)
        {
            // Num is set to 1 rather than incremented. FileID follows '=' and so must reduce to
            // one number; a list such as '3,4' would not form a valid comparison. A result of 0
            // means no row had that FileID.
            Base.Conn.Database DB = new Database();
            int RowCount = DB.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = 1,[FileUrl]=@FileUrl WHERE [FileID]=" + SafeIDList(FileID), DB.CreateParameter("@FileUrl", FileUrl, DbType.String));
            DB.Dispose();
            return RowCount;
        }

        /// <summary>
        /// 修改附件URL
        /// </summary>
        /// <param name="FileID">FileID</param>
        /// <param name="FileUrl">FileUrl</param>
        /// <returns>int</returns>
        public int UpdateFileUrl(string FileID, string FileUrl)
        {
            Base.Conn.Database DB = new Database();
            // Leaves Num untouched, so existing references keep counting.
            int RowCount = DB.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [FileUrl]=@FileUrl WHERE [FileID]=" + SafeIDList(FileID), DB.CreateParameter("@FileUrl", FileUrl, DbType.String));
            DB.Dispose();
            return RowCount;
        }

        /// <summary>
        /// 添加文件数据信息
        /// </summary>
        /// <param name="FileUrl">文件存储路径</param>
        public string Insert(string FileUrl, int Type = 0, DateTime? ExpirationTime = null)
        {
            Base.Conn.Database DB = new Database();
            // New rows start with Num 1 and an empty FileMd5. ReadListOnTemporaryFile only picks
            // Type 1, so a temporary file needs Type 1 and an ExpirationTime. The FileUrl variable
            // is reused to return the new FileID from GetNewID.
            FileUrl = DB.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Arti_Related_File") + "]([FileUrl],[Num],[FileMd5],[Type],[ExpirationTime])VALUES (@FileUrl,1,'',@Type,@ExpirationTime)",
                DB.CreateParameter("@FileUrl", FileUrl, DbType.String), DB.CreateParameter("@Type", Type, DbType.Int32), DB.CreateParameter("@ExpirationTime", ExpirationTime, DbType.DateTime)).ToString();
            DB.Dispose();
            return FileUrl;
        }

        /// <summary>
        /// 附件的同名附件次数加1
        /// </summary>
        /// <param name="FileID">FileID</param>
        public void SetNumAdd(string FileID)
        {
            Base.Conn.Database DB = new Database();
            // The increment runs in SQL ([Num]+1), so the count is never read into C# and written
            // back.
            DB.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = [Num]+1 WHERE [FileID]=" + SafeIDList(FileID));
            DB.Dispose();
        }

        /// <summary>
        /// 附件的同名附件次数减1
        /// </summary>
        /// <param name="FileID">FileID</param>
        public void SetNumRemove(string FileID)
        {
            Base.Conn.Database DB = new Database();
            // No lower bound is applied, so repeated calls can take Num below zero;
            // GetZeroFileID's <=0 test still picks such rows.
            DB.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = [Num]-1 WHERE [FileID]=" + SafeIDList(FileID));
            DB.Dispose();
        }

        /// <summary>
        /// 附件的同名附件次数减1
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">类别ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void SetNumRemove(string TableName, string ClassID, string ArtiID)
        {
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // IN removes duplicates, so a file linked twice to the same article is decremented
            // only once. The subquery reads the log table, so this must run before
            // Arti_Related_File_Log.Delete removes those rows; otherwise it matches nothing.
            DB.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = [Num]-1 WHERE [FileID] in(SELECT [FileID] From [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=" + SafeIDList(ClassID) + " and [ArtiID]=" + SafeIDList(ArtiID) + ")", Parameter);
            DB.Dispose();
        }

        /// <summary>
        /// 附件的同名附件次数置0
        /// </summary>
        /// <param name="FileID">FileID</param>
        public void SetNumAero(string FileID)
        {
            Base.Conn.Database DB = new Database();
            // This makes the row visible to GetZeroFileID and hidden from IsExist.
            DB.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = 0 WHERE [FileID]=" + SafeIDList(FileID));
            DB.Dispose();
        }

        /// <summary>
        /// 得到FileID
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns>FileID</returns>
        public string ReadFileID(string FileName)
        {
            Base.Conn.Database DB = new Database();
            // There is no Num>0 condition here, unlike IsExist, so rows whose count has reached
            // zero are found too.
            FileName = DB.GetNewID("SELECT [FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileUrl]=@FileUrl", DB.CreateParameter("@FileUrl", FileName, DbType.String)).ToString();
            DB.Dispose();
            return FileName;
        }

        /// <summary>
        /// 删除附件相关信息
        /// </summary>
        /// <param name="FileID">FileID</param>
        public void Del(string FileID)
        {
            Base.Conn.Database DB = new Database();
            // FileID may be a list because it sits inside in(...): for example, '5,8' deletes rows
            // 5 and 8. Log rows are removed separately by Arti_Related_File_Log.DelFileID.
            DB.ExeSql("Delete From [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileID] in(" + SafeIDList(FileID) + ")");
            DB.Dispose();
        }

        /// <summary>
        /// 根据FileID得到list
        /// </summary>
        /// <param name="FileID">附件id</param>
        /// <returns>附件详细</returns>
        public List<Arti_Related_File_Model> ReadList(string FileID)
        {
            List<Arti_Related_File_Model> list = new List<Arti_Related_File_Model>();
            Base.Conn.Database DB = new Database();
            DataTable dt = DB.GetData("SELECT [FileID],[FileUrl],[Num],[Type],[ExpirationTime] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileID] in(" + SafeIDList(FileID) + ")");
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
        /// 得到临时文件数组列表
        /// </summary>
        /// <returns>附件详细</returns>
        public List<Arti_Related_File_Model> ReadListOnTemporaryFile()
        {
            List<Arti_Related_File_Model> list = new List<Arti_Related_File_Model>();
            Base.Conn.Database DB = new Database();
            // Keeps Type 1 rows whose Num is exactly 1 and whose minute difference, built by
            // Difference from ExpirationTime and the current time, is positive. A temporary file
            // referenced a second time (Num 2) is left out.
            DataTable dt = DB.GetData("SELECT [FileID],[FileUrl],[Num],[Type],[ExpirationTime] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [Type]=1 and [num]=1 and " + Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.minute, "[ExpirationTime]", Difference.Time_GetTimeFormat("", true)) + ">0");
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
        /// 根据表名类别id 文章通过一定的信息得到list,但是除去已经删除的文件
        /// </summary>
        /// <param name="TableName">表明</param>
        /// <param name="ClassID">类别ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <returns>附件详细</returns>
        public List<Arti_Related_File_Model> ReadList_If(string TableName, string ClassID, string ArtiID)
        {
            List<Arti_Related_File_Model> list = new List<Arti_Related_File_Model>();
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Starts from the log rows and LEFT JOINs the file table, keeping only links with
            // IsOper 1. A log row with no matching file row still yields an item, with empty
            // FileID and FileUrl. ArtiID follows '=', so it must be a single ID.
            DataTable dt = DB.GetData("SELECT b.[FileUrl],b.[Num],b.[FileID],b.[Type],b.[ExpirationTime] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] as a Left Join [" + TablePrefix.GetTableName("Arti_Related_File") + "] as b on (a.[FileID]=b.[FileID]) WHere a.[IsOper]=1 and a.[TableName]=@TableName and a.[ClassID]=" + SafeIDList(ClassID) + " and a.[ArtiID]=" + SafeIDList(ArtiID), Parameter);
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
        /// 根据表名类别id 文章通过一定的信息得到list
        /// </summary>
        /// <param name="TableName">表明</param>
        /// <param name="ClassID">类别</param>
        /// <param name="ArtiID">文章ID</param>
        /// <returns>附件详细</returns>
        public List<Arti_Related_File_Model> ReadList(string TableName, string ClassID, string ArtiID)
        {
            List<Arti_Related_File_Model> list = new List<Arti_Related_File_Model>();
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // IsOper is not checked here, and ArtiID sits inside in(...), so '3,9' returns the
            // files of both articles. A file linked to both appears once per link.
            DataTable dt = DB.GetData("SELECT b.[FileUrl],b.[Num],b.[FileID],b.[Type],b.[ExpirationTime] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] as a Left Join [" + TablePrefix.GetTableName("Arti_Related_File") + "] as b on (a.[FileID]=b.[FileID]) WHere a.[TableName]=@TableName and a.[ClassID]=" + SafeIDList(ClassID) + " and a.[ArtiID] in (" + SafeIDList(ArtiID) + ")", Parameter);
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
        /// 根据表名类别id得到list
        /// </summary>
        /// <param name="TableName">表明</param>
        /// <param name="ClassID">类别ID</param>
        /// <returns>附件详细</returns>
        public List<Arti_Related_File_Model> ReadList(string TableName, string ClassID)
        {
            List<Arti_Related_File_Model> list = new List<Arti_Related_File_Model>();
            Base.Conn.Database DB = new Database();
            global::System.Data.Common.DbParameter Parameter = DB.CreateParameter("@TableName", TableName, DbType.String);
            // Only TableName and ClassID restrict the log rows, so every article in the class
            // contributes one item per link.
            DataTable dt = DB.GetData("SELECT b.[FileUrl],b.[Num],b.[FileID],b.[Type],b.[ExpirationTime] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] as a Left Join [" + TablePrefix.GetTableName("Arti_Related_File") + "] as b on (a.[FileID]=b.[FileID]) WHere a.[TableName]=@TableName and a.[ClassID]=" + SafeIDList(ClassID), Parameter);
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
        /// 整理datatable数据到List
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>List</returns>
        private Arti_Related_File_Model DataRowToModel(DataRow dr)
        {
            Arti_Related_File_Model Model = new Arti_Related_File_Model();
            // DBNull.ToString() gives an empty string, so null columns from a LEFT JOIN become "".
            Model.FileID = dr["FileID"].ToString();
            Model.FileUrl = dr["FileUrl"].ToString();
            // Type is the only column converted; it must be numeric after fun.IsZero, or int.Parse
            // throws.
            Model.Type = int.Parse(fun.IsZero(dr["Type"].ToString()));
            Model.ExpirationTime = dr["ExpirationTime"].ToString();
            Model.Num = dr["Num"].ToString();
            return Model;
        }

        /// <summary>
        /// 图片管理分页
        /// </summary>
        /// <param name="PageSize">PageSize</param>
        /// <param name="FileUrl">搜索文件地址</param>
        /// <returns>json</returns>
        public string View(int PageSize, string FileUrl)
        {
            // The JSON carries DP.Page and DP.TotalRow as well as the rows. Any exception is
            // passed to Error.WriteError and leaves the result empty. A null FileUrl raises such
            // an exception at the Length check.
            StringBuilder sb = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage DP = new Dividepage();
            try
            {
                DP.PageSize = PageSize;
                DP.TableName = "[" + TablePrefix.GetTableName("Arti_Related_File") + "]";
                // Ascending Num puts the least-referenced files first, including zero or negative
                // counts; ties go to the newest FileID.
                DP.OrderBy = "order by [Num],[FileID] desc";
                DP.Index = "[FileID]";
                DP.Field = "[FileID],[FileUrl],[Type],[ExpirationTime],[Num]";
                // The filter is added only for a non-empty search. The value is bound as @FileUrl
                // after fun.NoCon. Difference.SplitJointString joins '%', the parameter and '%',
                // so the search matches anywhere in the URL.
                if (FileUrl.Length > 0)
                {
                    DP.CreateParameter("@FileUrl", fun.NoCon(FileUrl), DbType.String);
                    DP.Filter = " [FileUrl] Like " + Difference.SplitJointString("", "'%'", "@FileUrl", "'%'");
                }
                dt = DP.getrows();
                sb.Append(Json.DataTable2Json(DP.Page, DP.TotalRow, dt));
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally
            {
                dt.Dispose();
                DP.Dispose();
            }
            return sb.ToString();
        }

        /// <summary>
        /// 只保留ID或ID列表中的数字和逗号
        /// </summary>
        /// <param name="ID">ID或以逗号分隔的ID列表</param>
        /// <returns>过滤后的ID</returns>
        private static string SafeIDList(string ID)
        {
            // Null and empty input is returned unchanged; otherwise only 0-9 and ',' are kept, so
            // ' 12, 3x' becomes '12,3'. Callers need at least one digit, or nothing is left after
            // '=' or inside in().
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
