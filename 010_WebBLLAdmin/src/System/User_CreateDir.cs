using System.Data.SqlClient;
using System.Collections.Generic;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// User_CreateDir 的摘要说明。
    /// </summary>
    public class User_CreateDir
    {
        /// <summary>
        /// Directory permission operations forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.User_CreateDir UCDDAL = new Web.DAL.Admin.System.User_CreateDir();


        /// <summary>
        /// 添加一条信息
        /// </summary>
        /// <param name="UCRModel">实体</param>
        public void Insert(Web.Model.Admin.System.User_CreateDir UCRModel)
        {
            UCDDAL.Insert(UCRModel);
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="RootDir">允许新建的指定目录</param>
        /// <returns>实体结果集</returns>
        public List<Web.Model.Admin.System.User_CreateDir> ReadList(string UserID, string RootDir)
        {
            return UCDDAL.ReadList(UserID,RootDir);
        }


        /// <summary>
        /// 根据UserID 和 允许目录的路径删除
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="DirPath">目录路径</param>
        public void Delete(string UserID, string DirPath)
        {
            UCDDAL.Delete(UserID, DirPath);
        }
        /// <summary>
        /// 根据目录来删除
        /// </summary>
        /// <param name="DirPath">目录路径</param>
        public void Delete(string DirPath)
        {
            UCDDAL.Delete(DirPath);
        }
        /// <summary>
        /// 根据指定根目录来删除（模糊查询）
        /// </summary>
        /// <param name="RootDir">根目录路径</param>
        public void DeleteLike(string RootDir)
        {
            // Removes every row whose path matches RootDir as a pattern, so it can reach
            // subdirectories too.
            UCDDAL.DeleteLike(RootDir);
        }
        /// <summary>
        /// 根据UserID删除
        /// </summary>
        /// <param name="UserID">UserID</param>
        public void DeleteUserID(string UserID)
        {
            // Removes every directory permission the user holds.
            UCDDAL.DeleteUserID(UserID);
        }
    }
}
