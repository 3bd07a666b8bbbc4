/*
 * Business-layer wrapper for FTP log records. Each method creates a new data-access object, calls
 * the matching method with the same arguments and returns its result unchanged. No object is kept
 * between calls, so instances hold no state and calls may come in any order.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.WebIIS
{
    /// <summary>
    /// FtpLog 的摘要说明
    /// </summary>
    public class FtpLog
    {
        /// <summary>
        /// The string produced by the data layer's insert is returned without change.
        /// </summary>
        public string Insert(Web.Model.Admin.WebIIS.FtpLog flModel)
        {
            Web.DAL.Admin.WebIIS.FtpLog flDAL = new Web.DAL.Admin.WebIIS.FtpLog();
            return flDAL.Insert(flModel);

        }
         /// <summary>
        /// 修改信息
        /// </summary>
        public void Update(Web.Model.Admin.WebIIS.FtpLog flModel)
        {
            Web.DAL.Admin.WebIIS.FtpLog flDAL = new Web.DAL.Admin.WebIIS.FtpLog();
            flDAL.Update(flModel);
        }

        /// <summary>
        /// 获取所有信息
        /// </summary>
        public List<Web.Model.Admin.WebIIS.FtpLog> ReadList()
        {
            Web.DAL.Admin.WebIIS.FtpLog flDAL = new Web.DAL.Admin.WebIIS.FtpLog();
            return flDAL.ReadList();
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID">编号</param>
        public bool Delete(string ID)
        {
            Web.DAL.Admin.WebIIS.FtpLog flDAL = new Web.DAL.Admin.WebIIS.FtpLog();
            return flDAL.Delete(ID);
        }

        /// <summary>
        /// PageSize and Name go straight to the data layer, and the returned string comes back as
        /// is.
        /// </summary>
        public string View(int PageSize, string Name)
        {
            Web.DAL.Admin.WebIIS.FtpLog flDAL = new Web.DAL.Admin.WebIIS.FtpLog();
            return flDAL.View(PageSize, Name);
        }
        public Web.Model.Admin.WebIIS.FtpLog Read(string ID)
        {
            Web.DAL.Admin.WebIIS.FtpLog flDAL = new Web.DAL.Admin.WebIIS.FtpLog();
            return flDAL.Read(ID);
        }
    }
}
