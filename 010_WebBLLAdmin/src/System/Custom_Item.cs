using System.Data.SqlClient;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// Custom_Item 的摘要说明。
    /// </summary>
    public class Custom_Item
    {
        /// <summary>
        /// Item operations forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.Custom_Item ciDAL = new Web.DAL.Admin.System.Custom_Item();



        /// <summary>
        /// 添加一条自定义
        /// </summary>
        /// <param name="ciModel">实体</param>
        /// <returns>ID</returns>
        public string Insert(Web.Model.Admin.System.Custom_Item ciModel)
        {
            return ciDAL.Insert(ciModel);
        }


        /// <summary>
        /// 更新一条自定义
        /// </summary>
        /// <param name="ciModel">实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.System.Custom_Item ciModel)
        {
            return ciDAL.Update(ciModel);
        }

        /// <summary>
        /// 查询指定标题是否存在
        /// </summary>
        /// <param name="Title">标题</param>
        /// <param name="ParentID">父ID</param>
        /// <returns>大于0则存在</returns>
        public string SelectTitle(string Title, string ParentID)
        {
            // A returned value above zero means the title already exists under ParentID.
            return ciDAL.SelectTitle(Title, ParentID);
        }

        /// <summary>
        /// 读取最大层级
        /// </summary>
        /// <param name="CustomID">Custom表ID</param>
        /// <returns>最大层级</returns>
        public string GetMaxDepth(string CustomID)
        {
            // Returns the greatest depth among the items of this Custom table ID, as a string.
            return ciDAL.GetMaxDepth(CustomID);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int Delete(string id)
        {
            return ciDAL.Delete(id);
        }

        /// <summary>
        /// 根据自定义表的ID删除
        /// </summary>
        /// <param name="CustomID">自定义表ID</param>
        /// <returns>影响行数</returns>
        public int DeleteOnCustom(string CustomID)
        {
            // Removes every item that belongs to the given Custom table ID.
            return ciDAL.DeleteOnCustom(CustomID);
        }



        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="CustomID">自定义表ID</param>
        /// <param name="ParentID">父ID</param>
        /// <param name="PageSize">列表行数</param>
        /// <returns>Json格式列表</returns>
        public string View(string CustomID, string ParentID, int PageSize)
        {
            return ciDAL.View(CustomID, ParentID,PageSize);
        }



        /// <summary>
        /// 读取一条独立自定义
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>实体</returns>
        public Web.Model.Admin.System.Custom_Item Read(string ID)
        {
            return ciDAL.Read(ID);
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="CustomID">Custom表的ID</param>
        /// <returns>列表集合</returns>
        public List<Web.Model.Admin.System.Custom_Item> ReadList(string CustomID)
        {
            return ciDAL.ReadList(CustomID);
        }



        /// <summary>
        /// 读取指定ParentID下父ID
        /// </summary>
        /// <param name="ParentID">父ID</param>
        /// <param name="CostomID">Costom表ID</param>
        /// <returns>实体集合</returns>
        public List<Web.Model.Admin.System.Custom_Item> ReadOnParent(string ParentID, string CostomID)
        {
            // The parameter spelled CostomID holds the Custom table ID.
            return ciDAL.ReadOnParent(ParentID, CostomID);
        }

        /// <summary>
        /// 保存指定顺序
        /// </summary>
        /// <param name="ciList"></param>
        public void SetOrderID(List<Web.Model.Admin.System.Custom_Item> ciList)
        {
            // Saves the order of all items in ciList in one call.
            ciDAL.SetOrderID(ciList);
        }
    }
}
