using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// Business wrapper for per-user shortcuts.
    /// </summary>
    public class FastBar
    {
        Web.DAL.Admin.Manager.FastBar FBDAL=new Web.DAL.Admin.Manager.FastBar();
        /// <summary>
        /// 设置快捷方式
        /// </summary>
        /// <param name="FBModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.FastBar Insert(Web.Model.Admin.Manager.FastBar  FBModel)
        {
            return FBDAL.Insert(FBModel);
        }
        /// <summary>
        /// 删除用户的快捷方式
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int Delete(string ids)
        {
            return FBDAL.Delete(ids);
        }
        /// <summary>
        /// 删除某个用户的快捷方式
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public int DeleteOnUser(string userID)
        {
            return FBDAL.DeleteOnUser(userID);
        }
        /// <summary>
        /// 查看快捷方式
        /// </summary>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public string ShowPageLists(int PageSize,String UserID)
        {
            return FBDAL.ShowPageLists(PageSize,UserID);
        }
        /// <summary>
        /// 为快捷方式排序
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ID"></param>
        public void SetOrder(string OrderID, string ID)
        {
            FBDAL.SetOrder(OrderID,ID);
        }
        public List<Web.Model.Admin.Manager.FastBar> ReadList(String UserID)
        {
            return FBDAL.ReadList(UserID);
        }
    }
}
