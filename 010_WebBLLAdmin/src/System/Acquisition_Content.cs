using System.Data.SqlClient;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// Acquisition_Content 的摘要说明。
    /// </summary>
    public class Acquisition_Content
    {
        /// <summary>
        /// All methods forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.Acquisition_Content ACDAL = new Web.DAL.Admin.System.Acquisition_Content();

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="ACModel">数据实体</param>
        /// <returns>数据实体</returns>
        public Web.Model.Admin.System.Acquisition_Content Insert(Web.Model.Admin.System.Acquisition_Content ACModel)
        {
            return ACDAL.Insert(ACModel);
        }

        /// <summary>
        /// 查询是否存在
        /// </summary>
        /// <param name="ACModel">数据实体</param>
        /// <returns>大于0则存在</returns>
        public string IsExist(Web.Model.Admin.System.Acquisition_Content ACModel)
        {
            // Returns a string, not a count; a value above zero means the content already exists.
            return ACDAL.IsExist(ACModel);
        }

        /// <summary>
        /// 读取未采集的数据
        /// </summary>
        /// <param name="AcqID">采集类型</param>
        /// <returns>未采集列表集合</returns>
        public List<object> ReadNoDown(string AcqID)
        {
            // Returns untyped objects, so callers must know what the data layer puts in the list.
            return ACDAL.ReadNoDown(AcqID);
        }

        /// <summary>
        /// 读取未导出的实体集合
        /// </summary>
        /// <param name="AcqID">采集ID</param>
        /// <returns>实体集合</returns>
        public List<Web.Model.Admin.System.Acquisition_Content> ReadNoExport(string AcqID)
        {
            return ACDAL.ReadNoExport(AcqID);
        }

        /// <summary>
        /// 读取一条信息
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>数据实体</returns>
        public Web.Model.Admin.System.Acquisition_Content ReadOne(string ID)
        {
            return ACDAL.ReadOne(ID);
        }

        /// <summary>
        /// 设置已采集
        /// </summary>
        /// <param name="ID">ID</param>
        public void SetIsDown(string ID)
        {
            // "1" marks the item as collected; the two-argument overload can set any value.
            ACDAL.SetIsDown(ID, "1");
        }

        /// <summary>
        /// 设置已采集
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Value">是否采集值</param>
        public void SetIsDown(string ID, string Value)
        {
            ACDAL.SetIsDown(ID, Value);
        }

        /// <summary>
        /// 设置已导出
        /// </summary>
        /// <param name="ID">ID</param>
        public void SetIsExport(string ID)
        {
            // "1" marks the item as exported.
            ACDAL.SetIsExport(ID, "1");
        }

        /// <summary>
        /// 设置已导出
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="Value">是否导出值</param>
        public void SetIsExport(string ID, string Value)
        {
            ACDAL.SetIsExport(ID, Value);
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="PageSize">列表行数</param>
        /// <param name="AcqID">采集类型</param>
        /// <returns>Json格式的列表</returns>
        public string View(int PageSize,string AcqID)
        {
            return ACDAL.View(PageSize,AcqID);
        }

        /// <summary>
        /// 读取已采集的文章
        /// </summary>
        /// <param name="AcqID">ID</param>
        /// <returns>已采集的地址</returns>
        public List<string> ReadDown(string AcqID)
        {
            // Returns the addresses already collected for this collection job.
            return ACDAL.ReadDown(AcqID);
        }

        /// <summary>
        /// 根据采集ID删除
        /// </summary>
        /// <param name="AcqID">采集ID</param>
        public void DeleteOnAcqID(string AcqID)
        {
            ACDAL.DeleteOnAcqID(AcqID);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="IDs">用“,”隔开的ID</param>
        public void Delete(string IDs)
        {
            // IDs is a comma-separated list and is passed through unchanged.
            ACDAL.Delete(IDs);
        }


        /// <summary>
        /// 批量把采集设置成未采集
        /// </summary>
        /// <param name="IDs">用“,”隔开的ID</param>
        public void SetIsDownZero(string IDs)
        {
            // Resets the items in a comma-separated ID list to not collected, so they can be
            // fetched again.
            ACDAL.SetIsDownZero(IDs);
        }

    }
}
