/*
 * Adds, deletes, renders and reorders quick-menu items through a FastBar business-logic object,
 * and logs each add and delete. Rendering is done for the logged-in user's ID using the site cache
 * time.
 */
using System;
using System.Web;

namespace Web.UI.Admin.Manager
{
    public class FastBar
    {
        private Web.BLL.Admin.Manager.FastBar FBBLL = new Web.BLL.Admin.Manager.FastBar();

        /// <summary>
        /// 添加快捷菜单项
        /// </summary>
        /// <param name="FBModel">快捷菜单实体</param>
        /// <returns>新增快捷菜单项ID</returns>
        public int Add(Web.Model.Admin.Manager.FastBar FBModel)
        {
            // Returns the ID carried by the model that Insert hands back, and the log entry is
            // written every time.
            int bo = FBBLL.Insert(FBModel).ID;
            Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Manager_Fast_Bar"));
            return bo;
        }
        /// <summary>
        /// 删除快捷菜单项
        /// </summary>
        /// <param name="ids">快捷菜单ID</param>
        /// <returns>成功与否</returns>
        public static bool Del(string ids)
        {
            Web.BLL.Admin.Manager.FastBar FB = new Web.BLL.Admin.Manager.FastBar();
            bool bo = false;
            // Returns true once Delete returns; there is no result to check.
            FB.Delete(ids);
            Base.Log.Log.Add(Base.Log.LogType.Del, Web.BLL.TablePrefix.GetTableName("Manager_Fast_Bar"));
            bo = true;
            return bo;
        }
        /// <summary>
        /// 显示快捷栏
        /// </summary>
        /// <returns>快捷菜单式样</returns>
        public string ShowPageLists()
        {
            return FBBLL.ShowPageLists(Web.UI.Admin.System.SiteInfo.CacheTime, Users.GetUserInfo().UserID);
        }
        /// <summary>
        /// 修改快捷菜单排序ID
        /// </summary>
        /// <param name="OrderID">菜单排序ID</param>
        public static void SetOrder(string OrderID)
        {
            string[] Orders = OrderID.Split(',');
            Web.BLL.Admin.Manager.FastBar FBBLL = new Web.BLL.Admin.Manager.FastBar();
            // OrderID is a flat list of pairs. "3,1,5,2" calls SetOrder(IsZero("3"), "1") and then
            // SetOrder(IsZero("5"), "2"), and the i + 1 bound drops an unpaired last element.
            for (int i = 0; i + 1 < Orders.Length; i += 2)
            {
                FBBLL.SetOrder(Base.Fun.fun.IsZero(Orders[i]), Orders[i + 1]);
            }
        }
    }
}
