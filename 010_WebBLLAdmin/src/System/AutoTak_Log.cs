/*
 * Forwards automatic-task log records to one data-layer object held per instance. insert returns a
 * string, updateType and delete return integers, and View returns one page of results for an AtId.
 */
using static Base.Conn.Json;
using Web.Model.Admin.System;
namespace Web.BLL.Admin.System
{
    ///<summary>
    ///AutoTak_Log 的摘要说明。
    /// 2014-06-17 23:35:53
    ///</summary>
    public class AutoTak_Log
    {
        private Web.DAL.Admin.System.AutoTak_Log atlDAL = new Web.DAL.Admin.System.AutoTak_Log();

        public string insert(Web.Model.Admin.System.AutoTak_Log atlModel)
        {
            return atlDAL.insert(atlModel);
        }

        public Web.Model.Admin.System.AutoTak_Log select(string Id)
        {
            return atlDAL.select(Id);
        }
        public int updateType(Web.Model.Admin.System.AutoTak_Log atlModel)
        {
            return this.atlDAL.updateType(atlModel);
        }

        public int delete(string ids)
        {
            return this.atlDAL.delete(ids);
        }


        public string View(int pageIndex, int PageSize, string AtId)
        {
            // pageIndex comes before PageSize here, which is the reverse of the order
            // AutoTask.View uses.
            return atlDAL.View(pageIndex, PageSize, AtId);
        }
    }
}
