/*
 * Wraps the role data layer for admin pages: lookups, listing, duplicate-name checks, add, modify
 * and delete, logging each successful change. Static helpers test whether a role list includes
 * role 1, the super administrator, and render role options. A successful delete also removes each
 * deleted role's file permissions and calls CatagroyPermissions.RoleDel with types "0" and "1".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Base.Fun;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 角色：角色1为超级管理员
    /// </summary>
    public class Roles
    {
        private Web.BLL.Admin.Manager.Roles RoleBLL = new Web.BLL.Admin.Manager.Roles();

        /// <summary>
        /// 当前管理员是否为超级管理员
        /// </summary>
        public static bool GetRolePer()
        {
            return Users.UserSuperAdmin();
        }

        /// <summary>
        /// 角色IDS中是否含超级管理员角色(1)
        /// </summary>
        public static bool GetSuperRole(string RoleIDS)
        {
            // Wrapping the list in commas after removing spaces makes the match cover whole IDs
            // only. "3, 1" becomes ",3,1," and matches, while "11,21" becomes ",11,21," and does
            // not.
            return ("," + (RoleIDS ?? "").Replace(" ", "") + ",").Contains(",1,");
        }

        /// <summary>
        /// 全部角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetRoleLists()
        {
            Web.BLL.Admin.Manager.Roles bll = new Web.BLL.Admin.Manager.Roles();
            return bll.ReadList();
        }

        /// <summary>
        /// RoleIDS 中的角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetRoleIds(string RoleIDS)
        {
            // Commas are removed before the fun.pnumeric check, so "2,5" is tested as "25". A list
            // that fails the check returns an empty list without querying.
            if (!fun.pnumeric((RoleIDS ?? "").Replace(",", "")))
            {
                return new List<Web.Model.Admin.Manager.Roles>();
            }
            Web.BLL.Admin.Manager.Roles bll = new Web.BLL.Admin.Manager.Roles();
            return bll.ReadList(RoleIDS);
        }

        /// <summary>
        /// 不在 RoleIDS 中的角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetNoRoleIds(string RoleIDS)
        {
            Web.BLL.Admin.Manager.Roles bll = new Web.BLL.Admin.Manager.Roles();
            return bll.ReadListNoIDS(RoleIDS ?? "");
        }

        /// <summary>
        /// 角色下拉选项，RoleID 为选中项
        /// </summary>
        public static string GetOptionList(string RoleID)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Web.Model.Admin.Manager.Roles r in GetRoleLists())
            {
                // The selected option is chosen by exact string equality with r.Id, and role names
                // are HTML-encoded.
                sb.Append("<option value=\"" + r.Id + "\"" + (r.Id == RoleID ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(r.RoleName) + "</option>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 读取角色
        /// </summary>
        public Web.Model.Admin.Manager.Roles View(string id)
        {
            return fun.pnumeric(id) ? RoleBLL.View(id) : null;
        }

        /// <summary>
        /// 除ID外是否已有同名角色
        /// </summary>
        public bool GetRID(string RoleName, string ID)
        {
            // The lookup returns an ID; a numeric result means another role, other than ID,
            // already uses the name.
            return fun.pnumeric(RoleBLL.GetRID(RoleName, ID));
        }

        /// <summary>
        /// 添加角色；成功时 RoleModel.Id 为新ID
        /// </summary>
        public bool Add(Web.Model.Admin.Manager.Roles RoleModel)
        {
            // Success is judged by the Id on the model that Insert returns.
            bool bo = fun.pnumeric(RoleBLL.Insert(RoleModel).Id);
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Manager_Roles"));
            }
            return bo;
        }

        /// <summary>
        /// 是否已有同名角色
        /// </summary>
        public bool GetRID(string RoleName)
        {
            return fun.pnumeric(RoleBLL.GetRID(RoleName));
        }

        /// <summary>
        /// 角色列表(Json)
        /// </summary>
        public string ViewList(string RoleName)
        {
            return RoleBLL.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), RoleName);
        }

        /// <summary>
        /// 修改角色
        /// </summary>
        public bool Modi(Web.Model.Admin.Manager.Roles RoleModel)
        {
            // A non-numeric Id short-circuits, so no update is attempted.
            bool bo = fun.pnumeric(RoleModel.Id) && RoleBLL.Update(RoleModel) > 0;
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_Roles"));
            }
            return bo;
        }

        /// <summary>
        /// 删除角色及其文件、栏目、专题权限(超级管理员角色1不删除)
        /// </summary>
        public bool Del(string ids)
        {
            if (!fun.pnumericArray(ids))
            {
                return false;
            }
            // Dependent permissions are removed only when at least one role row was deleted.
            bool bo = RoleBLL.Delete(ids) > 0;
            if (bo)
            {
                Web.BLL.Admin.Manager.Manager_FilePermissions MFBLL = new Web.BLL.Admin.Manager.Manager_FilePermissions();
                CatagroyPermissions CP = new CatagroyPermissions();
                foreach (string id in ids.Split(','))
                {
                    // Non-numeric entries and role 1 are skipped here, so role 1's permissions
                    // remain even when "1" appears in ids.
                    if (fun.pnumeric(id) && !id.Equals("1"))
                    {
                        MFBLL.Delete(id);
                        CP.RoleDel("0", id);
                        CP.RoleDel("1", id);
                    }
                }
                Base.Log.Log.Add(Base.Log.LogType.Del, Web.BLL.TablePrefix.GetTableName("Manager_Roles"));
            }
            return bo;
        }
    }
}
