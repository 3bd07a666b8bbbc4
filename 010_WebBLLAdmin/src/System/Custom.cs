using System.Data.SqlClient;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// Custom 的摘要说明。
    /// </summary>
    public class Custom
    {
        /// <summary>
        /// Custom operations forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.Custom cDAL = new Web.DAL.Admin.System.Custom();


        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="cModel">实体</param>
        /// <returns>大于0则成功</returns>
        public string Insert(Web.Model.Admin.System.Custom cModel)
        {
            // Returns a string; its own note reads a value above zero as success.
            return cDAL.Insert(cModel);
        }


        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="cModel">实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.System.Custom cModel)
        {
            return cDAL.Update(cModel);
        }

        /// <summary>
        /// 设置是否关闭
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="IsClose">关闭标志</param>
        /// <returns>影响行数</returns>
        public int SetIsClose(string ID, string IsClose)
        {
            return cDAL.SetIsClose(ID, IsClose);
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int Delete(string ID)
        {
            return cDAL.Delete(ID);
        }


        /// <summary>
        /// 读取一条数据
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>实体</returns>
        public Web.Model.Admin.System.Custom Read(string ID)
        {
            return cDAL.Read(ID);
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <returns>实体集合</returns>
        public List<Web.Model.Admin.System.Custom> ReadList()
        {
            return cDAL.ReadList();
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="PageSize">列表行数</param>
        /// <param name="UserRoleID">角色ID</param>
        /// <returns>Json格式的列表</returns>
        public string View(int PageSize, string UserRoleID)
        {
            // UserRoleID limits the Json list to what that role may see.
            return cDAL.View(PageSize,UserRoleID);
        }
    }
}
