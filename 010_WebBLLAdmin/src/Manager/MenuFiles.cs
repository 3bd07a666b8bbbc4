/*
 * Business-layer front for menu files, the entries grouped under a menu class ID. Every method
 * forwards to one data-access object created with this instance and returns its result unchanged.
 * It handles ordering, insert, update and delete, name and URL updates, show flags, file-name
 * counts and maximum-ID lookup. It also reads files by ID, by class, by role and file IDs, or as
 * full URL records. GetFileNameCount only relays the data layer's number, so any decision about
 * duplicate names is left to the caller.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    public class MenuFiles
    {
        Web.DAL.Admin.Manager.MenuFiles MFDAL=new Web.DAL.Admin.Manager.MenuFiles();
        /// <summary>
        /// 为菜单排序
        /// </summary>
        /// <param name="OrderID"></param>
        public void SetOrder(string OrderID, string ID)
        {
            // The order value comes first and the file ID second. Nothing is returned, so success
            // cannot be checked through this call.
            MFDAL.SetOrder(OrderID, ID);
        }
        public Web.Model.Admin.Manager.MenuFiles Insert(Web.Model.Admin.Manager.MenuFiles MFModel)
        {
            return MFDAL.Insert(MFModel);
        }
        public int Update(Web.Model.Admin.Manager.MenuFiles MFModel)
        {
            return MFDAL.Update(MFModel);
        }
        public string Select_Key(string key)
        {
            return MFDAL.Select_Key(key);
        }
        public int Delete(string ID)
        {
            return MFDAL.Delete(ID);
        }
        /// <summary>
        /// 判断文件的名称是否已经存在
        /// </summary>
        /// <param name="mcid"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int GetFileNameCount(string mcid, string fileName)
        {
            return MFDAL.GetFileNameCount(mcid, fileName);
        }

        /// <summary>
        /// 设置权限值
        /// </summary>
        /// <param name="mcid"></param>
        /// <param name="name"></param>
        public int SetName(string mcid, string name)
        {
            // This takes a class ID (mcid), while SetName_ID below takes a file ID; both send the
            // name to the data layer unchanged.
            return MFDAL.SetName(mcid, name);
        }
        /// <summary>
        /// 设置权限值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public int SetName_ID(string id, string name)
        {
            return MFDAL.SetName_ID(id,name);
        }
        public Web.Model.Admin.Manager.MenuFiles Read(String id)
        {
            return MFDAL.Read(id);
        }
        public int SetShow(string Ishow, string id)
        {
            // The flag comes first and the ID second, the reverse of MenuClass.SetIshow.
            return MFDAL.SetShow(Ishow,id);
        }
        public List<Web.Model.Admin.Manager.MenuFiles> GetParentID(string mcid, string orderId)
        {
            return MFDAL.GetParentID(mcid, orderId);
        }
        /// <summary>
        /// 读取ID完整的ID信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.MenuClassFile ReadAllUrl(string  id)
        {
            return MFDAL.ReadAllUrl(id);
        }

        /// <summary>
        /// 读取ID完整的ID信息
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.MenuClassFile> ReadAllUrl_a(string cid)
        {
            return MFDAL.ReadAllUrl_a(cid);
        }

        public List<Web.Model.Admin.Manager.MenuClassFile> ReadAllUrl_b(string pcid)
        {
            // Takes a parent class ID (pcid). ReadAllUrl takes one ID and returns one record, and
            // ReadAllUrl_a takes a class ID and returns a list; with this method they form three
            // lookups of MenuClassFile records.
            return MFDAL.ReadAllUrl_b(pcid);
        }
        public int SetUrl(string id, string AllUrl)
        {
            return MFDAL.SetUrl(id, AllUrl);
        }
        public List<Web.Model.Admin.Manager.MenuFiles> ReadList(string MCID, int roleid, string fileIDS)
        {
            // roleid is the only int argument; MCID and fileIDS are passed on as strings without
            // parsing.
            return MFDAL.ReadList(MCID, roleid, fileIDS);
        }
        public List<Web.Model.Admin.Manager.MenuFiles>  ReadList(String MCID)
        {
            return MFDAL.ReadList(MCID);
        }
        public List<Web.Model.Admin.Manager.MenuFiles> ReadList()
        {
            return MFDAL.ReadList();
        }
        /// <summary>
        /// 得到当前添加最大ID
        /// </summary>
        /// <param name="MCID"></param>
        /// <returns></returns>
        public String GetMCMaxID(string MCID)
        {
            // The value comes back from the data layer as a string, not a number, so a caller that
            // needs arithmetic must convert it.
            return MFDAL.GetMCMaxID(MCID);
        }
        /// <summary>
        /// 读取修改与添加页面的数据
        /// </summary>
        /// <param name="Dirstr"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.MenuFiles ReadModiAddList(string Dirstr)
        {
            return MFDAL.ReadModiAddList(Dirstr);
        }
    }
}
