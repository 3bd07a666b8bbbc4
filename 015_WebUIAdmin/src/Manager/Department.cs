/*
 * Adds, edits, deletes and looks up departments through a department business-logic object, and
 * writes a log entry after each change that succeeds. It also builds HTML option markup for
 * department drop-downs. Those builders load the department list and filter it against
 * comma-separated ID lists, wrapping both the list and each ID in commas so that "1" never matches
 * inside "11". Users who are not super admins are limited to the IDs from
 * Users.GetAdminDepartmentID. ViewRoles merges the role lists of several departments without
 * duplicates, and GetUserIDs queries the user table directly.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 部门管理
    /// </summary>
    public class Department
    {
        /// <summary>
        /// 部门实例
        /// </summary>
        private Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();

        /// <summary>
        /// 添加部门信息
        /// </summary>
        /// <param name="DModel">部门实体</param>
        /// <returns>成功与否</returns>
        public bool Add(Web.Model.Admin.Manager.Department DModel)
        {
            bool bo = false;
            // Insert hands back the model, and success is judged only by whether its ID then
            // passes the pnumeric check.
            DModel = DBLL.Insert(DModel);
            if (Base.Fun.fun.pnumeric(DModel.ID))
            {
                bo = true;
                // The log entry is written only on the success path, so a failed insert leaves no
                // log record.
                Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Manager_Department"));
            }
            return bo;
        }

        /// <summary>
        /// 判断指定部门名称是否已经存在
        /// </summary>
        /// <param name="DName">部门名称</param>
        /// <returns>存在与否</returns>
        public bool GetDID(string DName)
        {
            // True when the ID that DBLL.GetDID returns for this name passes the pnumeric check,
            // which is how an existing name is detected.
            return Base.Fun.fun.pnumeric(DBLL.GetDID(DName));
        }
        /// <summary>
        /// 修改部门信息
        /// </summary>
        /// <param name="DModel">部门实体</param>
        /// <returns>成功与否</returns>
        public bool Modi(Web.Model.Admin.Manager.Department DModel)
        {
            bool bo = false;
            // An ID that fails the pnumeric check returns false without calling Update at all.
            if (Base.Fun.fun.pnumeric(DModel.ID))
            {
                int rows = DBLL.Update(DModel);
                // Zero affected rows returns false and skips the log entry.
                if (rows > 0)
                {
                    bo = true;
                    Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_Department"));
                }
            }
            return bo;
        }
        /// <summary>
        /// 判断指定部门名称是否已经存在但不等待指定部门ID
        /// </summary>
        /// <param name="DName">部门名称</param>
        /// <param name="ID">部门ID</param>
        /// <returns>存在与否</returns>
        public bool GetDID(string DName, string ID)
        {
            // Same test as the single-argument overload, but the department ID is also passed to
            // DBLL.GetDID.
            return Base.Fun.fun.pnumeric(DBLL.GetDID(DName, ID));
        }
        /// <summary>
        /// 获取指定部门的名称
        /// </summary>
        /// <param name="id">部门ID</param>
        /// <returns>部门名称</returns>
        public static string GetName(string id)
        {
            string DepName = "";
            // An invalid id returns the empty string without reading anything.
            if (Base.Fun.fun.pnumeric(id))
            {
                Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
                DepName = DBLL.Read(id).Title;
            }
            return DepName;
        }
        /// <summary>
        /// 获取所有的部门下拉框,但要包含默认选中项
        /// </summary>
        /// <param name="ID">默认选中项ID</param>
        /// <returns>部门下拉框选项</returns>
        public static string ViewSelect(string ID)
        {
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
            List<Web.Model.Admin.Manager.Department> LModel = DBLL.ReadList();
            string UserDepID = "";
            // UserDepID is used only to append the "your department" marker to the user's own
            // departments; super admins get no marker.
            if (!Users.UserSuperAdmin())//如果不是超管则显示相关部门
            {
                UserDepID = Users.GetAdminDepartmentID(Users.GetUserInfo().UserID);
            }
            if (LModel != null)
            {
                foreach (Web.Model.Admin.Manager.Department DModel in LModel)
                {
                    // ID may hold several IDs. For example, "2,5" becomes ",2,5,": department 5
                    // tests ",5," and is selected, while department 25 tests ",25," and is not.
                    sb.Append("<option value=\"" + DModel.ID + "\"" + (("," + ID + ",").Contains("," + DModel.ID + ",") ? " selected=\"selected\"" : "") + ">" + DModel.Title + (("," + UserDepID + ",").Contains("," + DModel.ID + ",") ? "[你的部门]" : "") + "</option>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取当前用户查询范围中的部门下拉框,但要将传入的对应的部门选中
        /// </summary>
        /// <param name="ID">默认部门ID</param>
        /// <returns>部门下拉框选项</returns>
        public static string ViewSelectList(string ID)
        {
            StringBuilder sb = new StringBuilder();
            // ID must not be null, because Replace is called on it. If ID fails the pnumeric check
            // once its commas are removed, an empty string is returned.
            if (Base.Fun.fun.pnumeric(ID.Replace(",", "")))
            {
                Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
                List<Web.Model.Admin.Manager.Department> LModel = DBLL.ReadList();
                if (Users.UserSuperAdmin())//如果是超管则显示传入的全部部门
                {
                    // Super admins get exactly the departments whose IDs appear in ID.
                    LModel = LModel.FindAll(delegate(Web.Model.Admin.Manager.Department d)
                    {
                        return ("," + ID + ",").Contains("," + d.ID + ",");
                    });
                }
                else//普通用户只显示自己管理的部门
                {
                    string IDList = Users.GetAdminDepartmentID(Users.GetUserInfo().UserID);
                    if (!Base.Fun.fun.pnumeric(IDList.Replace(",", "")))
                    {
                        // Falls back to "0" so that the membership test below can only match a
                        // department with ID 0.
                        IDList = "0";
                    }
                    LModel = LModel.FindAll(delegate(Web.Model.Admin.Manager.Department d)
                    {
                        // Keeps only the departments that appear in both ID and the user's own
                        // list.
                        return ("," + ID + ",").Contains("," + d.ID + ",") && ("," + IDList + ",").Contains("," + d.ID + ",");
                    });
                }
                foreach (Web.Model.Admin.Manager.Department DModel in LModel)
                {
                    sb.Append("<option value=\"" + DModel.ID + "\"" + (("," + ID + ",").Contains("," + DModel.ID + ",") ? " selected=\"selected\"" : "") + ">" + DModel.Title + "</option>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取除查询范围内不包括传入ID的部门
        /// </summary>
        /// <param name="ID">默认部门ID</param>
        /// <returns>部门下拉框选项</returns>
        public static string ViewNoSelectList(string ID)
        {
            StringBuilder sb = new StringBuilder();
            // An invalid ID becomes "0", so the exclusion filters below remove at most a
            // department with ID 0.
            if (!Base.Fun.fun.pnumeric(ID.Replace(",", "")))
            {
                ID = "0";
            }
            Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
            List<Web.Model.Admin.Manager.Department> LModel = DBLL.ReadList();
            if (Users.UserSuperAdmin())//如果是超管则显示全部的部门
            {
                LModel = LModel.FindAll(delegate(Web.Model.Admin.Manager.Department d)
                {
                    // Super admins get every department except those listed in ID.
                    return !("," + ID + ",").Contains("," + d.ID + ",");
                });
            }
            else//普通用户只显示自己管理的部门
            {
                string IDList = Users.GetAdminDepartmentID(Users.GetUserInfo().UserID);
                if (!Base.Fun.fun.pnumeric(IDList.Replace(",", "")))
                {
                    IDList = "0";
                }
                LModel = LModel.FindAll(delegate(Web.Model.Admin.Manager.Department d)
                {
                    // Other users get the departments they manage, minus those listed in ID.
                    return !("," + ID + ",").Contains("," + d.ID + ",") && ("," + IDList + ",").Contains("," + d.ID + ",");
                });
            }
            foreach (Web.Model.Admin.Manager.Department DModel in LModel)
            {
                sb.Append("<option value=\"" + DModel.ID + "\"" + (("," + ID + ",").Contains("," + DModel.ID + ",") ? " selected=\"selected\"" : "") + ">" + DModel.Title + "</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取指定部门ID的角色(去重)
        /// </summary>
        /// <param name="ID">部门ID(moren,1)</param>
        /// <returns>对应部门的角色</returns>
        public static string ViewRoles(string ID)
        {
            StringBuilder Roles = new StringBuilder();
            if (Base.Fun.fun.pnumeric(ID.Replace(",", "")))
            {
                Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
                // The whole comma-separated ID list is passed to ReadList in a single call.
                List<Web.Model.Admin.Manager.Department> LModel = DBLL.ReadList(ID);
                foreach (Web.Model.Admin.Manager.Department DModel in LModel)
                {
                    // Each department's role string gets a trailing comma. For example, "1,2" and
                    // "2,3" combine into "1,2,2,3,".
                    Roles.Append(DModel.Roles + ",");
                }
            }
            // If the merged text fails the pnumeric check after its commas are removed, for
            // instance because no departments or no roles were found, the result is "0".
            if (!Base.Fun.fun.pnumeric(Roles.ToString().Replace(",", "")))
            {
                return "0";
            }
            else
            {
                List<string> ArryList = new List<string>();
                // RemoveEmptyEntries drops the blanks left by the trailing commas. Find keeps only
                // the first occurrence of each role, so "1,2,2,3," yields "1,2,3" in first-seen
                // order.
                foreach (string Role in Roles.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (ArryList.Find(delegate(string s1) { return s1 == Role; }) == null)
                    {
                        ArryList.Add(Role);
                    }
                }
                return string.Join(",", ArryList.ToArray());
            }
        }
        /// <summary>
        /// 查看部门信息
        /// </summary>
        /// <param name="id">部门ID</param>
        /// <returns>部门实体</returns>
        public Web.Model.Admin.Manager.Department View(string id)
        {
            Web.Model.Admin.Manager.Department DModel = null;
            if (Base.Fun.fun.pnumeric(id))
            {
                DModel = DBLL.Read(id);
            }
            return DModel;
        }
        /// <summary>
        /// 删除部门信息
        /// </summary>
        /// <param name="ID">部门ID</param>
        /// <returns>成功与否</returns>
        public bool Del(string ID)
        {
            // Returns true in every case; the results of the deletion and of the user update are
            // not examined.
            DBLL.Delete(ID);
            Web.BLL.Admin.Manager.Users u = new Web.BLL.Admin.Manager.Users();
            // Runs after the deletion and resets the department ID of that department's users
            // through Update_DepartmentID.
            u.Update_DepartmentID(ID);//删除部门连带相关用户的部门id修改成默认值
            Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_Department"));
            return true;
        }
        /// <summary>
        /// 部门下管理员的ID列表(逗号分隔，以"0"开头，不会为空)
        /// </summary>
        /// <param name="ID">部门ID</param>
        public static string GetUserIDs(string ID)
        {
            // Seeding the list with "0" keeps the result non-empty. With no users it returns "0";
            // with users 7 and 9 it returns "0,7,9".
            List<string> IDs = new List<string> { "0" };
            Base.Conn.Database Conn = new Base.Conn.Database();
            // The department ID goes through IsZero and is bound as an Int32 parameter, and the
            // table name comes from TablePrefix.
            global::System.Data.DataTable dt = Conn.GetData("Select [UserID] From [" + Web.BLL.TablePrefix.GetTableName("Manager_Users") + "] Where [DepartmentID]=@ID", Conn.CreateParameter("@ID", Base.Fun.fun.IsZero(ID), global::System.Data.DbType.Int32));
            // The connection is disposed before the loop, which reads only the returned DataTable.
            Conn.Dispose();
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                IDs.Add(dr["UserID"].ToString());
            }
            return string.Join(",", IDs.ToArray());
        }
        /// <summary>
        /// 列表页面样式
        /// </summary>
        /// <param name="Title">查询关键字默认为空</param>
        /// <returns></returns>
        public string ViewList(string Title)
        {
            // The rendered list comes from DBLL.View, filtered by the keyword Title and using the
            // site cache time.
            return DBLL.View(Web.UI.Admin.System.SiteInfo.CacheTime, Title);
        }
    }
}
