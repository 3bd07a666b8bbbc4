/*
 * Business-layer front for role permissions on menu files. Each method forwards to one data-access
 * object created with this instance and returns its result unchanged. It covers deletion and
 * insertion per role, reads by role, permission strings, menu permissions for a user and roles
 * with a cache time, and copying one role's permissions to another.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    public class Manager_FilePermissions
    {
        Web.DAL.Admin.Manager.Manager_FilePermissions MFDAL=new Web.DAL.Admin.Manager.Manager_FilePermissions();
        /// <summary>
        /// 删除权限
        /// </summary>
        /// <param name="roleid"></param>
        /// <returns></returns>
        public int Delete(string roleid)
        {
            return MFDAL.Delete(roleid);
        }
        public int Insert(string  RoleID,string FileID,string PValue)
        {
            // Inserts one role-file pairing with its permission value; all three travel as strings
            // in role, file, value order.
            return MFDAL.Insert(RoleID, FileID, PValue);
        }
        public List<Web.Model.Admin.Manager.Manager_FilePermissions> ReadList(string roleid)
        {
            return MFDAL.ReadList(roleid);
        }
        /// <summary>
        /// 返回添加设置
        /// </summary>
        /// <param name="roleIDS"></param>
        /// <returns></returns>
        public string ReadPid(string roleIDS)
        {
            return MFDAL.ReadPid(roleIDS);
        }
        /// <summary>
        /// 后台首页左边的共同操作
        /// </summary>
        /// <returns></returns>
        public string ReadPid()
        {
            return MFDAL.ReadPid();
        }
        /// <summary>
        /// 读取菜单功能的权限
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="roleIDS"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Manager_FilePermissions> ReadRoleFileID(string userID, string roleIDS, int CacheTime)
        {
            return MFDAL.ReadRoleFileID(userID, roleIDS, CacheTime);
        }
        /// <summary>
        /// 复制权限
        /// </summary>
        /// <param name="FromID">角色Id</param>
        /// <param name="ToID">角色Id</param>
        /// <returns></returns>
        public int CopyFilePermissions(string FromID, string ToID)
        {
            // The source role comes first and the target role second; swapping them copies in the
            // opposite direction.
            return MFDAL.CopyFilePermissions(FromID, ToID);
        }
    }
}
