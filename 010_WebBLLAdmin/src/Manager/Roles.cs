/*
 * Business-layer front for roles. Every method forwards to one data-access object created with
 * this instance and returns its result unchanged. It covers insert, update, delete, lookups by ID
 * or name, a paged view and three list reads.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    public class Roles
    {
        Web.DAL.Admin.Manager.Roles RoleDAL=new Web.DAL.Admin.Manager.Roles();
        public Web.Model.Admin.Manager.Roles Insert(Web.Model.Admin.Manager.Roles  RoleModel)
        {
            return RoleDAL.Insert(RoleModel);
        }
        public int Update(Web.Model.Admin.Manager.Roles RoleModel)
        {
            return RoleDAL.Update(RoleModel);
        }
        public int Delete(string ids)
        {
            return RoleDAL.Delete(ids);
        }
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="id"></param>
        public Web.Model.Admin.Manager.Roles View(string id)
        {
            return RoleDAL.View(id);
        }
        public string GetRID(String RoleName)
        {
            return RoleDAL.GetRID(RoleName);
        }
        public string GetRID(String RoleName,String RoleID)
        {
            return RoleDAL.GetRID(RoleName,RoleID);
        }
        public string View(int PageSize, string roleName)
        {
            // An int and a string select this paged overload, which returns a string; a single
            // string ID selects View above, which returns one Roles model.
            return RoleDAL.View(PageSize, roleName);
        }
        public List<Web.Model.Admin.Manager.Roles> ReadList(String Ids)
        {
            return RoleDAL.ReadList(Ids);
        }
        public List<Web.Model.Admin.Manager.Roles> ReadListNoIDS(String Ids)
        {
            return RoleDAL.ReadListNoIDS(Ids);
        }
        public List<Web.Model.Admin.Manager.Roles> ReadList()
        {
            return RoleDAL.ReadList();
        }
    }
}
