/*
 * Business-layer front for menu classes. Every method forwards to one data-access object created
 * with this instance and returns its result unchanged. It covers ordering, insert and update, ID
 * lookups by name, parent or key, renaming, show flags, deleting a class or its files, and reading
 * single classes, role-filtered lists, per-class file counts and parent ID strings. IDs and flags
 * are strings throughout, except roleid, which is an int in ReadList and ReadClassCount.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    public class MenuClass
    {
        Web.DAL.Admin.Manager.MenuClass MCDAL=new Web.DAL.Admin.Manager.MenuClass();
        /// <summary>
        /// 菜单类排序
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ID"></param>
        public void SetOrder(string OrderID, string ID)
        {
            // The order value comes first and the class ID second, the same as MenuFiles.SetOrder.
            // The method returns nothing, so success is not reported to the caller.
            MCDAL.SetOrder(OrderID,ID);
        }
        /// <summary>
        /// 插入功能点分类
        /// </summary>
        /// <param name="MCModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.MenuClass Insert(Web.Model.Admin.Manager.MenuClass MCModel)
        {
            return MCDAL.Insert(MCModel);
        }
        /// <summary>
        /// 根据名称和上级栏目获取ID
        /// </summary>
        /// <param name="DirectoryName"></param>
        /// <param name="Pid"></param>
        /// <returns></returns>
        public string GetDirectoryID(string DirectoryName, string Pid)
        {
            return MCDAL.GetDirectoryID(DirectoryName, Pid);
        }
        /// <summary>
        /// 修改功能点分类
        /// </summary>
        /// <param name="MCModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Manager.MenuClass MCModel)
        {
            return MCDAL.Update(MCModel);
        }
        public string Select_Plus(string directoryName)
        {
            return MCDAL.Select_Plus(directoryName);
        }
        /// <summary>
        /// 用名称和上下级关系查ID
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Pid"></param>
        /// <returns></returns>
        public string Select_ID(string Name,String Pid)
        {
            return MCDAL.Select_ID(Name, Pid);
        }
        public string Select_Key(string Key)
        {
            return MCDAL.Select_Key(Key);
        }
        public int SetName(string id, string name)
        {
            return MCDAL.SetName(id,name);
        }
        public string GetName(string id)
        {
            return MCDAL.GetName(id);
        }
        public int DeleteOnClassFile(String id)
        {
            return MCDAL.DeleteOnClassFile(id);
        }
        public int DeleteOnClass(String id)
        {
            return MCDAL.DeleteOnClass(id);
        }
        public List<Web.Model.Admin.Manager.MenuClass> ReadList(int roleid, String MoldId, String sMenuIDS)
        {
            // roleid is an int here, while the other IDs in this class are strings; MoldId and
            // sMenuIDS pass through untouched.
            return MCDAL.ReadList(roleid, MoldId, sMenuIDS);
        }
        /// <summary>
        /// 读取菜单分类
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.MenuClass Read(String ID)
        {
            return MCDAL.Read(ID);
        }
        public List<Web.Model.Admin.Manager.MenuClass>ReadList()
        {
            // This overload passes no filter of its own, so any restriction on the returned
            // classes comes from the data layer.
            return MCDAL.ReadList();
        }
        public List<Web.Model.Admin.Manager.MenuClassFileCount> ReadClassCount(String pid, int roleid, String bMenuIDS)
        {
            return MCDAL.ReadClassCount(pid, roleid, bMenuIDS);
        }
        /// <summary>
        /// 读取字符串ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPidList(string id)
        {
            return MCDAL.GetPidList(id);
        }
        public int SetIshow(string id, string Ishow)
        {
            // The ID comes first and the flag second, the reverse of MenuFiles.SetShow, which
            // takes the flag first.
            return MCDAL.SetIshow(id,Ishow);
        }
        public List<Web.Model.Admin.Manager.MenuClass> ReadClassPIDTwo(string pid, string orderId)
        {
            return MCDAL.ReadClassPIDTwo(pid,orderId);
        }
    }
}
