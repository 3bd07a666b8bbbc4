using System.Data.SqlClient;

using Web.Model.Admin.System;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// Acquisition 的摘要说明。
    /// </summary>
    public class Acquisition
    {
        /// <summary>
        /// All Acquisition methods forward to this one data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.Acquisition AcDAL = new Web.DAL.Admin.System.Acquisition();


        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="AcModel">信息实体</param>
        /// <returns>信息实体</returns>
        public Web.Model.Admin.System.Acquisition Insert(Web.Model.Admin.System.Acquisition AcModel)
        {
            // Returns the model the data layer gives back.
            return AcDAL.Insert(AcModel);
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="AcModel">信息实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.System.Acquisition AcModel)
        {
            return AcDAL.Update(AcModel);
        }

        /// <summary>
        /// 查询一条信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.Acquisition ReadOne(string ID)
        {
            return AcDAL.ReadOne(ID);
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int Delete(string id)
        {
            return AcDAL.Delete(id);
        }

        /// <summary>
        /// 更新执行时间
        /// </summary>
        /// <param name="ID"></param>
        public void SetLastTime(string ID)
        {
            // Stores the time a collection run was last made.
            AcDAL.SetLastTime(ID);
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="PageSize">列表行数</param>
        /// <returns>Json格式列表</returns>
        public string View(int PageSize)
        {
            return AcDAL.View(PageSize);
        }

        /// <summary>
        /// 更新导出权限
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Export"></param>
        public void SetExport(string ID, string Export)
        {
            // Export is stored as given; GetExport reads it back.
            AcDAL.SetExport(ID, Export);
        }

        /// <summary>
        /// 读取导出权限
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string GetExport(string ID)
        {
            return AcDAL.GetExport(ID);
        }
    }
}
