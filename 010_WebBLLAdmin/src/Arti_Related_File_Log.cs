using System.Collections.Generic;
using Web.Model.Admin;
using Web.DAL.Admin;

namespace Web.BLL.Admin
{
    /// <summary>
    /// Log of which article and field uses each attachment; all calls are forwarded unchanged to
    /// the data layer.
    /// </summary>
    public class Arti_Related_File_Log
    {
        private Web.DAL.Admin.Arti_Related_File_Log LogDAL = new Web.DAL.Admin.Arti_Related_File_Log();
        /// <summary>
        /// 读取字段名
        /// </summary>
        /// <param name="FileID"></param>
        public List<Web.Model.Admin.Arti_Related_File_Log> ReadFieldList(string FileID)
        {
            return LogDAL.ReadFieldList(FileID);
        }

        /// <summary>
        /// 插入附件操作日志
        /// </summary>
        public void Insert(Web.Model.Admin.Arti_Related_File_Log LogModel)
        {
            LogDAL.Insert(LogModel);
        }

        /// <summary>
        /// 删除附件操作日志
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void Delete(string TableName, string ClassID, string ArtiID)
        {
            LogDAL.Delete(TableName,ClassID,ArtiID);
        }

        /// <summary>
        /// 标识附件已操作
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void SetIsOper(string TableName, string ClassID, string ArtiID)
        {
            // The IsOper flag set here is what Arti_Related_File.ReadList_If filters on; clear it
            // with DeleteIsOper once processing is done.
            LogDAL.SetIsOper(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 标识附件已移动栏目
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="FileIDList">附件集</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <param name="NewClassID">新栏目ID</param>
        public int SetMoveClassID(string TableName, string FileIDList, string ClassID, string ArtiID, string NewClassID)
        {
            // FileIDList is a single string of several IDs; its format is whatever the data layer
            // expects.
            return LogDAL.SetMoveClassID(TableName, FileIDList, ClassID, ArtiID, NewClassID);
        }

        /// <summary>
        /// 标识附件已操作
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="FileID">附件ID</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public int SetIsOperZero(string TableName, string FileID, string ClassID, string ArtiID)
        {
            return LogDAL.SetIsOperZero(TableName, FileID, ClassID, ArtiID);
        }

        /// <summary>
        /// 删除IsOper标识
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void DeleteIsOper(string TableName, string ClassID, string ArtiID)
        {
            LogDAL.DeleteIsOper(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 删除附件操作日志，根据栏目ID
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        public void Delete(string TableName, string ClassID)
        {
            // This overload drops logs for the whole section, not just one article.
            LogDAL.Delete(TableName, ClassID);
        }

        /// <summary>
        /// 删除附件操作日志，根据附件ID
        /// </summary>
        /// <param name="FileID">附件ID</param>
        public void DelFileID(string FileID)
        {
            LogDAL.DelFileID(FileID);
        }

        /// <summary>
        /// 读取附件日志显示的附件ID
        /// </summary>
        /// <returns></returns>
        public string ReadFileID(string TableName, string FileID, string ClassID, string ArtiID)
        {
            return LogDAL.ReadFileID(TableName, FileID, ClassID, ArtiID);
        }
    }
}
