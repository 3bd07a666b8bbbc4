using System;
using System.Collections.Generic;
using Web.Model.Admin;
using Web.DAL.Admin;

namespace Web.BLL.Admin
{
	/// <summary>
	/// Tracks attachment files and their reference counts; every call is forwarded unchanged to the
	/// data layer.
	/// </summary>
	public class Arti_Related_File
	{
        private  Web.DAL.Admin.Arti_Related_File FileDAL = new  Web.DAL.Admin.Arti_Related_File();
        /// <summary>
        /// 判断文件是否已附加
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns></returns>
        public string IsExist(string FileName)
        {
            return FileDAL.IsExist(FileName);
        }

        /// <summary>
        /// 判断文件URL是否存在附件表
        /// </summary>
        /// <param name="FileName">URL</param>
        /// <returns></returns>
        public int FileUrlNum(string FileName)
        {
            return FileDAL.FileUrlNum(FileName);
        }

        /// <summary>
        /// 根据URL，加载附件ID
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public string ReadFileID(string FileName)
        {
            return FileDAL.ReadFileID(FileName);
        }

        /// <summary>
        /// 写附件 统计附件引用次数（加一次引用）
        /// </summary>
        /// <param name="FileID"></param>
        public void SetNumAdd(string FileID)
        {
            // Each add must be balanced by a later SetNumRemove on the same FileID, or
            // GetZeroFileID will never see this file.
            FileDAL.SetNumAdd(FileID);
        }
        /// <summary>
        /// 写附件 统计附件引用次数（减一次引用）
        /// </summary>
        /// <param name="FileID"></param>
        public void SetNumRemove(string FileID)
        {
            FileDAL.SetNumRemove(FileID);
        }

        /// <summary>
        /// 写附件 统计附件引用次数（减一次引用）
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public void SetNumRemove(string TableName, string ClassID, string ArtiID)
        {
            // This overload removes one reference from every file linked to the given table,
            // section and article, not from a single file.
            FileDAL.SetNumRemove(TableName, ClassID, ArtiID);
        }
        /// <summary>
        /// 写附件 统计附件引用次数 （全部减一次引用，修改或删除文章）
        /// </summary>
        ///<param name="FileID"></param>
        public void SetNumAero(string FileID)
        {
            FileDAL.SetNumAero(FileID);
        }

        /// <summary>
        /// 读取ID引用数量为0
        /// </summary>
        /// <returns></returns>
        public string GetZeroFileID()
        {
            // Returns the IDs whose reference count is zero, as one string; these are the
            // candidates for Del.
            return FileDAL.GetZeroFileID();
        }

        /// <summary>
        /// 更新附件
        /// </summary>
        /// <param name="FileID"></param>
        /// <param name="FileUrl"></param>
        /// <returns></returns>
        public int Update(string FileID, string FileUrl)
        {
            return FileDAL.Update(FileID, FileUrl);
        }

        /// <summary>
        /// 更新附件
        /// </summary>
        /// <param name="FileID"></param>
        /// <param name="FileUrl"></param>
        /// <returns></returns>
        public int UpdateFileUrl(string FileID, string FileUrl)
        {
            return FileDAL.UpdateFileUrl(FileID, FileUrl);
        }

        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="FileUrl">附件URL</param>
        /// <param name="Type">类型0正常 1临时</param>
        /// <param name="ExpirationTime">到期时间</param>
        /// <returns></returns>
        public string Insert(string FileUrl, int Type = 0, DateTime? ExpirationTime = null)
        {
            // Type defaults to 0 (normal) and ExpirationTime to null, so plain callers create
            // permanent records; temporary files come back from ReadListOnTemporaryFile.
            return FileDAL.Insert(FileUrl, Type, ExpirationTime);
        }

        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public List<Web.Model.Admin.Arti_Related_File> ReadList(string TableName, string ClassID, string ArtiID)
        {
            return FileDAL.ReadList(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 读取附件 根据IsOper
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        public List<Web.Model.Admin.Arti_Related_File> ReadList_If(string TableName, string ClassID, string ArtiID)
        {
            // Unlike ReadList, this overload filters on the IsOper flag set through
            // Arti_Related_File_Log.SetIsOper.
            return FileDAL.ReadList_If(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ClassID">栏目ID</param>
        public List<Web.Model.Admin.Arti_Related_File> ReadList(string TableName, string ClassID)
        {
            return FileDAL.ReadList(TableName, ClassID);
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="FileID"></param>
        public void Del(string FileID)
        {
            FileDAL.Del(FileID);
        }

        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="FileID">附件ID</param>
        public List<Web.Model.Admin.Arti_Related_File> ReadList(string FileID)
        {
            return FileDAL.ReadList(FileID);
        }

        /// <summary>
        /// 读取临时附件列表
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Arti_Related_File> ReadListOnTemporaryFile()
        {
            return FileDAL.ReadListOnTemporaryFile();
        }

        /// <summary>
        /// 显示附件  
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="FileUrl"></param>
        /// <returns></returns>
        public string View(int PageSize, string FileUrl)
        {
            return FileDAL.View(PageSize,FileUrl);
        }
	}
}
