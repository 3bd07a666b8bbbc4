/*
 * Business-layer front for per-category permission records, keyed by a type string, a class ID and
 * a role ID. Each method forwards its arguments unchanged to one data-access object created with
 * this instance. Deletes can target a class, a class and role, or a role across all classes. Reads
 * return single records, lists, class IDs for a set of roles, or records paired with role names.
 * Update is the only method that reshapes a result, turning the data layer's integer into a yes or
 * no answer.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    public class CatagroyPermissions
    {
        Web.DAL.Admin.Manager.CatagroyPermissions CPDAL=new Web.DAL.Admin.Manager.CatagroyPermissions();
        /// <summary>
        /// 删除内容栏目的权限
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public int Delete(string Type,string ClassID)
        {
            return CPDAL.Delete(Type, ClassID);
        }
        /// <summary>
        /// 删除某个内容栏目某个角色的权限
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public int Delete(string Type,string ClassID,string RoleID)
        {
            return CPDAL.Delete(Type, ClassID,RoleID);
        }
        /// <summary>
        /// 删除某个角色的所有内容栏目权限
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public int DeleteRole(string Type, string RoleID)
        {
            // This cannot be another Delete overload, because Delete(string, string) already
            // exists with Type and ClassID, and a second method with the same two-string signature
            // could not be declared.
            return CPDAL.DeleteRole(Type, RoleID);
        }
        /// <summary>
        /// 复制节点
        /// </summary>
        /// <param name="SourceClassID"></param>
        /// <param name="TargetClassID"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public int CopyAdd(string SourceClassID,string TargetClassID,string Type)
        {
            return CPDAL.CopyAdd(SourceClassID, TargetClassID, Type);
        }
        /// <summary>
        /// 返回用户能操作的栏目
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="RoleIDS"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.UserPermissionsCatagroy> ReadListClassID(string Type, string RoleIDS)
        {
            return CPDAL.ReadListClassID(Type, RoleIDS);
        }
        public Web.Model.Admin.Manager.CatagroyPermissions Read(string Type, string ClassID,string RoleID)
        {
            return CPDAL.Read(Type, ClassID,RoleID);
        }
        /// <summary>
        /// 读取给一个栏目设置过权限的所有角色权限
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="RoleIDs"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type, string ClassID, string RoleIDs)
        {
            return CPDAL.ReadList(Type, ClassID, RoleIDs);
        }
        /// <summary>
        /// 给某个角色或者用户设置了权限的栏目
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="RoleIDs"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string  Type, string RoleIDs)
        {
            // Two strings select this overload; putting ClassID between Type and RoleIDs selects
            // the three-argument form above.
            return CPDAL.ReadList(Type, RoleIDs);
        }
        public int Insert(Web.Model.Admin.Manager.CatagroyPermissions  CPModel)
        {
            return CPDAL.Insert(CPModel);
        }
        public Boolean Update(Web.Model.Admin.Manager.CatagroyPermissions  CPModel)
        {
            // Returns true only when the data layer returns a positive number: 1 or 3 give true,
            // while 0 or any negative value gives false.
            return (CPDAL.Update(CPModel) > 0);
        }
        public List<Web.Model.Admin.Manager.CategoryPermissionsAndRoleName> ReadCate(string Type, string ClassID, string Url)
        {
            return CPDAL.ReadCate(Type, ClassID, Url);
        }
    }
}
