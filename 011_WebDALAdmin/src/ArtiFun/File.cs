/*
 * Reads and writes attachment rows in the prefixed Arti_File table, opening one Database per call
 * and disposing it before the method returns. Model values are bound as parameters.
 * Comma-separated id strings pass through SafeIDs, which keeps only the pieces that parse as long
 * integers, before they are spliced into IN clauses or equality tests. Both ReadList overloads map
 * rows with DataRowToModel and sort by OrderID, then ID, so the order written by SetOrderID is the
 * order they return. Insert and UpdateCategorySelect create rows, Update, UpdateCategory, SetHits
 * and SetOrderID change them, and Del removes them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.Fun;
using Web.Model.Admin.ArtiFun;
using Base.DataBase;

namespace Web.DAL.Admin.ArtiFun
{
    /// <summary>
    /// 信息附件处理业务
    /// </summary>
    public class File
    {
        /// <summary>
        /// 更新附件数据
        /// </summary>
        /// <param name="FileModel">File对象</param>
        public int Update(Web.Model.Admin.ArtiFun.File FileModel)
        {
            // Only the file fields are rewritten here. Type, ClassID, ArtiID, fieldId, Hits and
            // OrderID keep their stored values, and UpdateCategory is the method in this class
            // that changes ClassID, Type and ArtiID.
            Database h = new Database();
            DbParameter[] d = { h.CreateParameter("@FileType",FileModel.FileType,DbType.Int32),
                                  h.CreateParameter("@FileUrl",FileModel.FileUrl, DbType.String),
                                  h.CreateParameter("@FileName",FileModel.FileName, DbType.String),
                                  h.CreateParameter("@FileSize",FileModel.FileSize, DbType.String),
                                  h.CreateParameter("@FileExt",FileModel.FileExt, DbType.String),
                                  h.CreateParameter("@FileMess",FileModel.FileMess, DbType.String),
                                  h.CreateParameter("@ID",FileModel.ID, DbType.Int32)};
            int result = h.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_File") + "] SET [FileType] = @FileType ,[FileUrl] = @FileUrl,[FileName] = @FileName,[FileSize] = @FileSize,[FileExt] = @FileExt,[FileMess] = @FileMess WHERE [ID]=@ID", d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 更新附件所属类别及信息
        /// </summary>
        /// <param name="FileModel">File对象</param>
        /// <param name="ID">附件ID集合</param>
        public int UpdateCategory(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            Database h = new Database();
            DbParameter[] d = { h.CreateParameter("@ClassID", FileModel.ClassID, DbType.Int32),
                                  h.CreateParameter("@Type", FileModel.Type, DbType.Int32),
                                  h.CreateParameter("@ArtiID", FileModel.ArtiID, DbType.Int32)};
            // ID may hold several comma-separated ids, and all of them receive the same ClassID,
            // Type and ArtiID from the model. For example, "4, 9,x" becomes in(4,9).
            int result = h.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_File") + "] SET [ClassID] =@ClassID,[Type]=@Type,[ArtiID]=@ArtiID WHERE [id] in(" + SafeIDs(ID) + ")", d);
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 复制 
        /// </summary>
        /// <param name="FileModel">File对象</param>
        /// <param name="ID">附件ID</param>
        public string UpdateCategorySelect(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            string results = "";
            Database h = new Database();
            DbParameter[] d = { h.CreateParameter("@Type", FileModel.Type, DbType.Int32),
                                  h.CreateParameter("@ClassID", FileModel.ClassID, DbType.Int32),
                                  h.CreateParameter("@ArtiID", FileModel.ArtiID, DbType.Int32),
                                  h.CreateParameter("@fieldId", FileModel.FieldID, DbType.Int32)};
            // Copies one existing row into a new one. FileType, FileUrl, FileName, FileSize,
            // FileExt and FileMess come from the source row, while Type, ClassID, ArtiID and
            // fieldId come from the model. Hits and OrderID are not listed, so the copy gets the
            // table defaults. ID is compared with =, so one id is expected, and a value with no
            // numeric part becomes [id]=0. The new id is returned as a string, and FileModel is
            // left unchanged.
            results =  h.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Arti_File") + "]([FileType],[Type],[ClassID],[ArtiID],[fieldId],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess]) Select [FileType],@Type,@ClassID,@ArtiID,@fieldId,[FileUrl],[FileName],[FileSize],[FileExt],[FileMess] From [" + TablePrefix.GetTableName("Arti_File") + "] Where [id]=" + SafeIDs(ID), d).ToString();
            h.Dispose();
            return results;
        }
        /// <summary>
        /// 添加信息附件数据
        /// </summary>
        /// <param name="FileModel">File对象</param>
        public Web.Model.Admin.ArtiFun.File Insert(Web.Model.Admin.ArtiFun.File FileModel)
        {
            Database h = new Database();
            DbParameter[] d = { h.CreateParameter("@Type",FileModel.Type,DbType.Int32),
                                  h.CreateParameter("@FileType",FileModel.FileType,DbType.Int32),
                                  h.CreateParameter("@ClassID", FileModel.ClassID, DbType.Int32),
                                  h.CreateParameter("@fieldId",FileModel.FieldID,DbType.Int32),
                                  h.CreateParameter("@ArtiID",FileModel.ArtiID,DbType.Int32),
                                  h.CreateParameter("@FileUrl",FileModel.FileUrl, DbType.String),
                                  h.CreateParameter("@FileName",FileModel.FileName, DbType.String),
                                  h.CreateParameter("@FileSize",FileModel.FileSize, DbType.String),                                 
                                  h.CreateParameter("@FileExt",FileModel.FileExt, DbType.String),
                                  h.CreateParameter("@FileMess",FileModel.FileMess, DbType.String)};
            // Hits starts at 0 and OrderID is left to the table default. The id from GetNewID is
            // written onto the same FileModel instance, which is then returned.
            FileModel.ID = h.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Arti_File") + "]([Type],[FileType],[ClassID],[fieldId],[ArtiID],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess],[Hits]) VALUES (@Type,@FileType,@ClassID,@fieldId,@ArtiID,@FileUrl,@FileName,@FileSize,@FileExt,@FileMess,0)", d).ToString();
            h.Dispose();
            return FileModel;
        }
        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="Id">附件ID</param>
        public int Del(string Id)
        {
            Database h = new Database();
            // Id may list several ids. If none of them parses, SafeIDs yields 0 and the statement
            // targets only id 0.
            int result = h.GetRowCount("Delete From [" + TablePrefix.GetTableName("Arti_File") + "] Where [id] in(" + SafeIDs(Id) + ")");
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 获取附件列表
        /// </summary>
        /// <param name="Id">附件ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Id)
        {
            List<Web.Model.Admin.ArtiFun.File> list = new List<Web.Model.Admin.ArtiFun.File>();
            Database h = new Database();
            // When fun.pnumeric accepts Id, it is placed directly after [id]=. Any other value is
            // reduced by SafeIDs to an IN list, so "3,8" gives [id] in(3,8).
            DataTable dt = h.GetData("Select [Id],[Type],[FileType],[ClassID],[ArtiID],[FieldId],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess],[Hits],[OrderID] From [" + TablePrefix.GetTableName("Arti_File") + "] Where " + (Base.Fun.fun.pnumeric(Id) ? "[id]=" + Id : "[id] in(" + SafeIDs(Id) + ")") +" order by [OrderID],[ID] asc");
            // h is disposed before the rows are walked, so the loop relies on GetData returning a
            // table that is already filled.
            h.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            return list;
        }
        /// <summary>
        /// 获取附件列表
        /// </summary>
        /// <param name="Type">0内容附件1 图片附件</param>
        /// <param name="ClassID">类ID</param>
        /// <param name="ArtiID">信息ID</param>
        /// <param name="FieldId">字段ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Type, string ClassID, string ArtiID, string FieldId)
        {
            List<Web.Model.Admin.ArtiFun.File> list = new List<Web.Model.Admin.ArtiFun.File>();
            Database h = new Database();
            // The four string arguments are bound as Int32 parameters, and a row is returned only
            // when all four columns match them.
            DbParameter[] d = { h.CreateParameter("@Type", Type, DbType.Int32),
                                  h.CreateParameter("@ClassID", ClassID, DbType.Int32),
                                  h.CreateParameter("@ArtiID", ArtiID, DbType.Int32),
                                  h.CreateParameter("@FieldId", FieldId, DbType.Int32)};
            DataTable dt = h.GetData("Select [Id],[Type],[FileType],[ClassID],[ArtiID],[FieldId],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess],[Hits],[OrderID] From [" + TablePrefix.GetTableName("Arti_File") + "] Where [Type]=@Type and [ClassID]=@ClassID and [ArtiID]=@ArtiID and [FieldId]=@FieldId order by [OrderID],[ID] asc", d);
            h.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            return list;
        }
        /// <summary>
        /// 增加下载量
        /// </summary>
        /// <param name="ID">附件id</param>
        public int SetHits(string ID)
        {
            Database h = new Database();
            // Uses the same pnumeric or SafeIDs choice as ReadList. Each listed attachment has
            // Hits raised by one within a single statement.
            int result = h.GetRowCount("Update [" + TablePrefix.GetTableName("Arti_File") + "] Set [Hits]=[hits]+1 Where " + (Base.Fun.fun.pnumeric(ID) ? "[ID]=" + ID : "[ID] in(" + SafeIDs(ID) + ")"));
            h.Dispose();
            return result;
        }
        /// <summary>
        /// 设置排序（从小到大）
        /// </summary>
        /// <param name="IDs">排序后的ID集合</param>
        public void SetOrderID(string IDs)
        {
            Database h = new Database();
            // An id's position in the list becomes its OrderID. For example, "5,,3,9" drops the
            // empty entry and sets 5 to 0, 3 to 1 and 9 to 2.
            string[] a = IDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int OrderID = 0;
            foreach (string id in a)
            {
                // Runs one statement per id on the same h. An entry that does not parse becomes
                // [ID]=0 but still uses up the next OrderID value.
                h.ExeSql("Update [" + TablePrefix.GetTableName("Arti_File") + "] Set [OrderID]=" + OrderID + " Where [ID]=" + SafeIDs(id), new DbParameter[0]);
                OrderID++;
            }
            h.Dispose();
        }
        /// <summary>
        /// 转为对象
        /// </summary>
        /// <param name="dr">DataRow</param>
        private Web.Model.Admin.ArtiFun.File DataRowToModel(DataRow dr)
        {

            Web.Model.Admin.ArtiFun.File FileMod = new Web.Model.Admin.ArtiFun.File();
            // Columns are found by name, and "ID" also matches the selected [Id] because DataRow
            // lookup falls back to case-insensitive matching. Text columns holding DBNull become
            // empty strings through ToString.
            FileMod.ID = dr["ID"].ToString();
            FileMod.Type = Base.Fun.fun.IsZero(dr["Type"].ToString());
            FileMod.FileType = Base.Fun.fun.IsZero(dr["FileType"].ToString());
            FileMod.ClassID = Base.Fun.fun.IsZero(dr["ClassID"].ToString());
            FileMod.ArtiID = Base.Fun.fun.IsZero(dr["ArtiID"].ToString());
            FileMod.FieldID = Base.Fun.fun.IsZero(dr["FieldId"].ToString());
            FileMod.FileUrl = dr["FileUrl"].ToString();
            FileMod.FileName = dr["FileName"].ToString();
            FileMod.FileSize = dr["FileSize"].ToString();
            FileMod.FileExt = dr["FileExt"].ToString();
            FileMod.FileMess = dr["FileMess"].ToString();
            FileMod.Hits = Base.Fun.fun.IsZero(dr["Hits"].ToString());
            FileMod.OrderID = Base.Fun.fun.IsZero(dr["OrderID"].ToString());
            return FileMod;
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
                    // Each piece is trimmed, kept only if it parses as a long, and re-emitted in
                    // canonical form. For example, " 12, 007,abc,-4" gives "12,7,-4", and a number
                    // beyond long's range is dropped.
                    if (long.TryParse(s.Trim(), out n))
                    {
                        list.Add(n.ToString());
                    }
                }
            }
            // Null input, or input with no numeric piece, yields "0". The returned list is
            // therefore never empty, and an IN clause built from it always has at least one value.
            return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
        }
    }
}
