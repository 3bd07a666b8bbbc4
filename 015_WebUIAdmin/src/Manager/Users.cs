/*
 * Handles admin login, logout, identifying the current admin, page permission checks and thin
 * wrappers over the users business layer. Login checks the password hash, counts failed attempts
 * and may lock the account. On success it stores a four-element string array in the session.
 * GetUserInfo turns that array into a UserLogin, re-reads the admin record once per request and
 * caches the result in HttpContext.Items. Permission checks map a URL to menu file IDs, bitwise-OR
 * the role permission values for those files and test them against a mask taken from the page's
 * file name. Login and LogOut clear the cached user and role items so the same request sees the
 * new state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.Manager;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 管理员：登录、登录判断、页面权限判断及管理员信息
    /// 登录后 Session["UserInfo"] 保存 string[]{用户ID,用户名,角色IDS,部门ID}(日志记录也读取它)
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Business-layer instance used only by the instance members; the static members create
        /// their own.
        /// </summary>
        private Web.BLL.Admin.Manager.Users UsersBLL = new Web.BLL.Admin.Manager.Users();
        private const string SessionName = "UserInfo";
        /// <summary>
        /// Keys into HttpContext.Items for the per-request caches of the current user, all menu
        /// files and the current admin's role file permissions.
        /// </summary>
        private const string ItemUser = "VelbeVio_Admin_UserInfo";
        private const string ItemFiles = "VelbeVio_Admin_MenuFiles";
        private const string ItemRoleFiles = "VelbeVio_Admin_RoleFiles";

        #region 登录、退出
        /// <summary>
        /// 管理员登录：密码与库中保存的 Md5.MD5 值比对；同一IP连续输错达到网站信息中的
        /// AdminLoginErrorTimes 次时锁定管理员(为0时不锁定)，锁定的管理员不能登录
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="PassWord">密码(明文)</param>
        /// <param name="Message">失败时的提示</param>
        /// <returns>是否登录成功</returns>
        public static bool Login(string UserName, string PassWord, out string Message)
        {
            Message = "";
            // Drops any cached user from this request and the old session before authenticating,
            // so a failed login leaves the caller logged out.
            ClearItems();
            Session.ClearSession(SessionName);
            Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
            Web.Model.Admin.Manager.Users model = string.IsNullOrEmpty(UserName) ? null : bll.Read(UserName);
            if (model == null)
            {
                Message = Web.Language.Language.getKeyValue("错误：管理员登录失败，请检查。");
                return false;
            }
            string UserID = model.UserID.ToString();
            // The lock check comes before the password check, so a locked admin gets the locked
            // message even with the correct password.
            if (model.IsLock == 1)
            {
                Message = Web.Language.Language.getKeyValue("错误：管理员已被锁定。");
                return false;
            }
            string IP = fun.GetRealIP();
            // Compares case-insensitively because the stored hash text may differ in letter case
            // from the Md5.MD5 output; a null password is hashed as an empty string.
            if (!string.Equals(Md5.MD5(PassWord ?? ""), model.UserPass, StringComparison.OrdinalIgnoreCase))
            {
                // Failure count for this attempt. Example: LoginErrorTimes 4 from the same IP with
                // AdminLoginErrorTimes 5 gives 5, which reaches the limit and locks the account.
                int ErrorTimes = model.LoginErrorTimes + 1;
                //IP改变时重新计数
                if (!IP.Equals(model.LastLoginIP ?? ""))
                {
                    // A different IP from the last recorded one starts the count again at 1, so
                    // failures spread across IPs only lock the account when the limit is 1.
                    bll.SaveLoginErrorMessage(UserID, IP);
                    ErrorTimes = 1;
                }
                bll.SaveLoginErrorNum(UserID, IP);
                // A limit of 0 or less turns locking off, so every failure then returns the plain
                // login-failed message.
                int MaxTimes = new Web.UI.Admin.System.SiteInfo().GetInfo().AdminLoginErrorTimes;
                if (MaxTimes > 0 && ErrorTimes >= MaxTimes)
                {
                    bll.SetLock(UserID, "1");
                    Message = Web.Language.Language.getKeyValue("错误：管理员已被锁定。");
                }
                else
                {
                    Message = Web.Language.Language.getKeyValue("错误：管理员登录失败，请检查。");
                }
                return false;
            }
            bll.SaveLoginMessage(UserID, IP);
            // Session layout read back by GetUserInfo: ID, name, role IDs (null becomes empty) and
            // DepartmentID passed through fun.IsZero.
            Session.AddObjSession(SessionName, new string[] { UserID, model.UserName, model.RoleIDS ?? "", fun.IsZero(model.DepartmentID) });
            // Cleared again so the next GetUserInfo in this request rebuilds from the new session
            // instead of the empty UserLogin possibly cached before.
            ClearItems();
            Base.Log.Log.Add(Base.Log.LogType.登录, Web.BLL.TablePrefix.GetTableName("Manager_Users"), model.UserName);
            return true;
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="userID">用户ID</param>
        public static void LogOut(string userID)
        {
            // The logout time is written only for a numeric ID, but the session and per-request
            // caches are cleared in every case.
            if (fun.pnumeric(userID))
            {
                Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
                bll.UpdateLogout(userID);
            }
            Session.ClearSession(SessionName);
            ClearItems();
        }

        /// <summary>
        /// Removes the cached user and role permissions but keeps the menu file list, which does
        /// not depend on who is logged in; this does nothing outside a request.
        /// </summary>
        private static void ClearItems()
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items.Remove(ItemUser);
                HttpContext.Current.Items.Remove(ItemRoleFiles);
            }
        }
        #endregion

        #region 当前管理员
        /// <summary>
        /// 是否已登录
        /// </summary>
        public static bool CheckLogin()
        {
            // Logged in means GetUserInfo produced a numeric ID; an anonymous UserLogin has an
            // empty ID.
            return fun.pnumeric(GetUserInfo().UserID);
        }

        /// <summary>
        /// 当前登录的管理员(每次请求按库中记录核对一次，已删除或锁定的视为未登录)；未登录时各项为空
        /// </summary>
        public static UserLogin GetUserInfo()
        {
            HttpContext context = HttpContext.Current;
            // Returns the UserLogin cached for this request, so the database is read at most once
            // per request. Outside a request nothing is cached and each call reads the session
            // again.
            UserLogin info = context == null ? null : context.Items[ItemUser] as UserLogin;
            if (info == null)
            {
                info = new UserLogin();
                info.UserID = "";
                info.UserName = "";
                info.RoleIDS = "";
                string[] u = Session.GetObjSession(SessionName) as string[];
                // Needs a first element that is numeric and not "0"; anything else leaves the
                // empty UserLogin.
                if (u != null && u.Length > 0 && fun.pnumeric(u[0]) && !u[0].Equals("0"))
                {
                    Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
                    Web.Model.Admin.Manager.Users model = bll.View(u[0]);
                    // Re-checked against the database so a deleted or locked admin is logged out
                    // on their next request. A valid record also refreshes the session, so name,
                    // role or department changes apply at once.
                    if (model != null && model.IsLock == 0)
                    {
                        info.UserID = model.UserID.ToString();
                        info.UserName = model.UserName;
                        info.RoleIDS = model.RoleIDS ?? "";
                        Session.AddObjSession(SessionName, new string[] { info.UserID, info.UserName, info.RoleIDS, fun.IsZero(model.DepartmentID) });
                    }
                    else
                    {
                        Session.ClearSession(SessionName);
                    }
                }
                if (context != null)
                {
                    // The empty result for a visitor who is not logged in is cached too, so later
                    // calls in the request skip the session.
                    context.Items[ItemUser] = info;
                }
            }
            return info;
        }

        /// <summary>
        /// 当前管理员是否为超级管理员(角色含1)
        /// </summary>
        public static bool UserSuperAdmin()
        {
            // CheckLogin comes first so an empty role string is never tested for an anonymous
            // visitor.
            return CheckLogin() && Roles.GetSuperRole(GetUserInfo().RoleIDS);
        }
        #endregion

        #region 权限
        /// <summary>
        /// 当前页面的权限判断：未登录时返回登录提示，没有权限时返回“权限不够”，并结束输出
        /// </summary>
        public static bool CheckPermission()
        {
            HttpContext context = HttpContext.Current;
            if (!CheckLogin())
            {
                // Writes the login prompt and ends the response, so nothing after the call on the
                // page runs; the permission check is skipped.
                WindowsReturn.Login();
                context.Response.End();
                return false;
            }
            string Url = Fetch.CurrentUrl;
            // The required permission comes from the current page's file name. An unrecognised
            // name yields 0, which accepts any non-zero permission value.
            if (!CheckPermission(Url, GetPermissionsValue(Url)))
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：权限不够。"));
                context.Response.End();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当前管理员对地址 Url 是否有 Type 权限(Type 为0时有任一权限即可)
        /// </summary>
        /// <param name="Url">页面地址(可含后台目录和参数)</param>
        /// <param name="Type">权限类型</param>
        public static bool CheckPermission(string Url, Web.Model.AdminFileType Type)
        {
            if (!CheckLogin())
            {
                return false;
            }
            int Value = GetUrlPermissionsValue(Url);
            int Need = (int)Type;
            // Type 0 needs any permission bit; otherwise every bit of Type must be present.
            // Example: Value 6 with Need 2 gives 6 & 2 = 2, true; with Need 1 it gives 0, false.
            // The super admin's -1 passes any mask.
            return Need == 0 ? Value != 0 : (Value & Need) == Need;
        }

        /// <summary>
        /// 权限类型的值：Name 为类型名(add、modi、del、operate、audit、order、push、layout...)，
        /// 或页面地址(按文件名如 Lists、Add_Two、CategoryType_Del 取页面所需的权限)，不能识别时为0
        /// </summary>
        public static Web.Model.AdminFileType GetPermissionsValue(string Name)
        {
            // Lowercases the name, drops the query and fragment, and turns backslashes into
            // slashes so URLs and plain type names go through the same steps.
            string Key = (Name ?? "").ToLower().Split('?', '#')[0].Replace('\\', '/');
            // Keeps only the last path segment, then cuts from the first dot, so
            // "/Admin/Art/CategoryType_Del.aspx?id=3" becomes "categorytype_del".
            Key = Key.Substring(Key.LastIndexOf('/') + 1);
            if (Key.IndexOf('.') >= 0)
            {
                Key = Key.Substring(0, Key.IndexOf('.'));
            }
            // Tests the underscore-separated parts left to right and returns on the first known
            // word. "categorytype_del" gives Del, and "add_two" gives Add from its first part.
            foreach (string Part in Key.Split('_'))
            {
                switch (Part)
                {
                    case "view":
                    case "list":
                    case "lists":
                        return Web.Model.AdminFileType.View;
                    case "operate":
                        return Web.Model.AdminFileType.Operate;
                    case "add":
                        return Web.Model.AdminFileType.Add;
                    case "modi":
                    case "modiy":
                    case "move":
                        return Web.Model.AdminFileType.Modi;
                    case "del":
                        return Web.Model.AdminFileType.Del;
                    case "audit":
                    case "isaudit":
                        return Web.Model.AdminFileType.Audit;
                    case "order":
                        return Web.Model.AdminFileType.Order;
                    case "push":
                        return Web.Model.AdminFileType.Push;
                    case "layout":
                        return Web.Model.AdminFileType.Layout;
                    case "export":
                        return Web.Model.AdminFileType.Export;
                    case "recycle":
                    case "restore":
                        return Web.Model.AdminFileType.Recycle;
                    case "format":
                        return Web.Model.AdminFileType.Format;
                }
            }
            // No known part means value 0, which CheckPermission treats as needing any permission.
            return (Web.Model.AdminFileType)0;
        }

        /// <summary>
        /// 当前管理员对地址 Url 的权限值：Url 所属菜单文件(完整地址相同，否则同目录)上各角色权限值按位合并；
        /// 超级管理员或不属于任何菜单文件的页面为全部权限(-1)，未登录为0
        /// </summary>
        internal static int GetUrlPermissionsValue(string Url)
        {
            UserLogin info = GetUserInfo();
            if (!fun.pnumeric(info.UserID))
            {
                return 0;
            }
            // A super role returns -1, every bit set, so no per-file value is read.
            if (Roles.GetSuperRole(info.RoleIDS))
            {
                return -1;
            }
            List<string> FileIDs = UrlFileIDs(Url);
            // A URL that matches no menu file is not governed by file permissions and gets every
            // permission.
            if (FileIDs.Count == 0)
            {
                return -1;
            }
            int Value = 0;
            foreach (Web.Model.Admin.Manager.Manager_FilePermissions fp in RoleFiles(info))
            {
                if (FileIDs.Contains(fp.FileID))
                {
                    // Values are OR-ed across every role row for the matched files. Example: rows
                    // of 3 and 4 on the same file give 7.
                    Value |= int.Parse(fun.IsZero(fp.PValue));
                }
            }
            return Value;
        }

        //地址所属的菜单文件ID
        private static List<string> UrlFileIDs(string Url)
        {
            // Removes the admin directory prefix only when it is longer than "/", so a root
            // install keeps its path unchanged.
            string Path = (Url ?? "").Split('?', '#')[0].Replace('\\', '/');
            string Dir = Base.Fun.Management.GetDirectory();
            if (Dir.Length > 1 && Path.StartsWith(Dir, StringComparison.OrdinalIgnoreCase))
            {
                Path = Path.Substring(Dir.Length);
            }
            Path = "/" + Path.TrimStart('/');
            // Folder keeps the trailing slash, for example "/Article/Edit.aspx" gives "/Article/".
            string Folder = Path.Substring(0, Path.LastIndexOf('/') + 1);
            List<Web.Model.Admin.Manager.MenuFiles> Files = AllMenuFiles();
            List<string> IDs = new List<string>();
            foreach (Web.Model.Admin.Manager.MenuFiles f in Files)
            {
                // An exact path match across all menu files is tried first.
                if (FilePath(f).Equals(Path, StringComparison.OrdinalIgnoreCase)) IDs.Add(f.Id);
            }
            if (IDs.Count == 0)
            {
                foreach (Web.Model.Admin.Manager.MenuFiles f in Files)
                {
                    string fPath = FilePath(f);
                    // Only without an exact match: files directly in the same folder count. With
                    // Folder "/Article/", "/Article/Lists.aspx" matches but "/Article/Sub/X.aspx"
                    // does not, because its last slash lies past the folder.
                    if (fPath.StartsWith(Folder, StringComparison.OrdinalIgnoreCase) && fPath.LastIndexOf('/') == Folder.Length - 1) IDs.Add(f.Id);
                }
            }
            return IDs;
        }

        private static string FilePath(Web.Model.Admin.Manager.MenuFiles f)
        {
            // Applies the same query, fragment, backslash and leading-slash handling as the page
            // path so the two compare equal.
            return "/" + (f.AllUrl ?? "").Split('?', '#')[0].Replace('\\', '/').TrimStart('/');
        }

        //全部菜单文件(每次请求读取一次)
        private static List<Web.Model.Admin.Manager.MenuFiles> AllMenuFiles()
        {
            HttpContext context = HttpContext.Current;
            // Loaded once per request and shared by every permission check in it; ClearItems
            // leaves this entry in place.
            List<Web.Model.Admin.Manager.MenuFiles> list = context == null ? null : context.Items[ItemFiles] as List<Web.Model.Admin.Manager.MenuFiles>;
            if (list == null)
            {
                list = new Web.BLL.Admin.Manager.MenuFiles().ReadList();
                if (context != null) context.Items[ItemFiles] = list;
            }
            return list;
        }

        //当前管理员各角色的文件权限(每次请求读取一次)
        internal static List<Web.Model.Admin.Manager.Manager_FilePermissions> RoleFiles(UserLogin info)
        {
            HttpContext context = HttpContext.Current;
            List<Web.Model.Admin.Manager.Manager_FilePermissions> list = context == null ? null : context.Items[ItemRoleFiles] as List<Web.Model.Admin.Manager.Manager_FilePermissions>;
            if (list == null)
            {
                list = new List<Web.Model.Admin.Manager.Manager_FilePermissions>();
                // Reads permissions only when RoleIDS with commas removed is numeric, so empty
                // role IDs give an empty list without a database call.
                if (fun.pnumeric(info.RoleIDS.Replace(",", "")))
                {
                    list = new Web.BLL.Admin.Manager.Manager_FilePermissions().ReadRoleFileID(info.UserID, info.RoleIDS, 0);
                }
                // The cache is not keyed by user, so a later call in the same request returns this
                // list whatever UserLogin it is given, until ClearItems removes it.
                if (context != null) context.Items[ItemRoleFiles] = list;
            }
            return list;
        }
        #endregion

        #region 管理员信息
        private static Web.Model.Admin.Manager.Users Read(string userID)
        {
            // Non-numeric IDs return null without a database call; the Get* helpers below then
            // return an empty string.
            if (!fun.pnumeric(userID))
            {
                return null;
            }
            Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
            return bll.View(userID);
        }

        /// <summary>
        /// 读取管理员
        /// </summary>
        public Web.Model.Admin.Manager.Users View(string userID)
        {
            // Instance counterpart of Read that uses the shared business-layer field.
            return fun.pnumeric(userID) ? UsersBLL.View(userID) : null;
        }

        /// <summary>
        /// 管理员的角色IDS
        /// </summary>
        public static string GetUserRoleIds(string userID)
        {
            Web.Model.Admin.Manager.Users model = Read(userID);
            // A missing admin and null role IDs both give an empty string, never null.
            return model == null ? "" : (model.RoleIDS ?? "");
        }

        /// <summary>
        /// 管理员所属部门ID
        /// </summary>
        public static string GetDepartmentID(string userID)
        {
            Web.Model.Admin.Manager.Users model = Read(userID);
            return model == null ? "" : (model.DepartmentID ?? "");
        }

        /// <summary>
        /// 管理员负责管理的部门ID(逗号分隔)
        /// </summary>
        public static string GetAdminDepartmentID(string userID)
        {
            Web.Model.Admin.Manager.Users model = Read(userID);
            return model == null ? "" : (model.AdminDepartmentID ?? "");
        }

        /// <summary>
        /// 管理员用户名
        /// </summary>
        public static string GetuName(string userID)
        {
            Web.Model.Admin.Manager.Users model = Read(userID);
            // Unlike the other getters, the user name is returned as stored, without a null check.
            return model == null ? "" : model.UserName;
        }

        /// <summary>
        /// 管理员保存的密码(Md5值)
        /// </summary>
        public static string ViewPass(string userID)
        {
            Web.Model.Admin.Manager.Users model = Read(userID);
            return model == null ? "" : (model.UserPass ?? "");
        }

        /// <summary>
        /// 角色IDS对应的角色名称，逗号分隔
        /// </summary>
        public static string GetGroupName(string RoleIDS)
        {
            List<string> Names = new List<string>();
            // Empty or malformed role lists give "" without a query; names are joined in the order
            // ReadList returns them.
            if (fun.pnumeric((RoleIDS ?? "").Replace(",", "")))
            {
                Web.BLL.Admin.Manager.Roles bll = new Web.BLL.Admin.Manager.Roles();
                foreach (Web.Model.Admin.Manager.Roles r in bll.ReadList(RoleIDS))
                {
                    Names.Add(r.RoleName);
                }
            }
            return string.Join(",", Names.ToArray());
        }

        /// <summary>
        /// 当前管理员可见的第一个顶部菜单ID
        /// </summary>
        public static string GetFirstBMenuID()
        {
            List<Web.Model.Admin.Manager.MenuClass> list = MenuClass.TopMenuList();
            // Empty string when the current admin can see no top menu.
            return list.Count > 0 ? list[0].Id : "";
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public static bool ModiPass(string userID, string newPass)
        {
            // An empty new password is refused before hashing, so no empty password hash is stored
            // here.
            if (!fun.pnumeric(userID) || string.IsNullOrEmpty(newPass))
            {
                return false;
            }
            Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
            // Success means at least one row was updated; only then is a log entry written.
            bool bo = bll.SetUserPass(userID, Md5.MD5(newPass)) > 0;
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_Users"));
            }
            return bo;
        }

        /// <summary>
        /// 记住管理员在文件管理中最后打开的目录
        /// </summary>
        public static void SetDirMessage(string UserID, string UploadPath)
        {
            if (fun.pnumeric(UserID))
            {
                Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
                // A null path is stored as an empty string.
                bll.SetDirMessage(UserID, UploadPath ?? "");
            }
        }

        /// <summary>
        /// 读取管理员在上传目录 UploadPath 下最后打开的目录
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UploadPath">上传目录</param>
        /// <param name="DirPath">返回上传目录(不含开头的~/)</param>
        /// <returns>相对上传目录的路径，没有时为空</returns>
        public static string ReadDirMessage(string UserID, string UploadPath, ref string DirPath)
        {
            if (!fun.pnumeric(UserID) || string.IsNullOrEmpty(UploadPath))
            {
                return "";
            }
            Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
            // Both values lose a leading "~" and surrounding slashes before they are compared.
            string Root = UploadPath.TrimStart('~').Trim('/');
            string Last = bll.GetDirMessage(UserID).TrimStart('~').Trim('/');
            // The trailing slash in the prefix test keeps "upload2/x" from counting as inside
            // "upload". The directory itself, with nothing below it, gives no result.
            if (Root.Length == 0 || !Last.StartsWith(Root + "/", StringComparison.OrdinalIgnoreCase))
            {
                return "";
            }
            // A remembered directory that no longer exists on disk is ignored.
            if (!Directory.Exists(Base.Fun.Management.RealDirectory(Last)))
            {
                return "";
            }
            // DirPath is changed only on success. Example: UploadPath "~/upload/" and stored
            // "~/upload/news/img" give DirPath "upload" and return "news/img".
            DirPath = Root;
            return Last.Substring(Root.Length + 1);
        }
        #endregion

        #region 管理
        /// <summary>
        /// 添加管理员，密码以 Md5.MD5 保存；成功时 model.UserID 为新ID
        /// </summary>
        public bool Add(Web.Model.Admin.Manager.Users model)
        {
            // Hashes the password on the caller's model, so after the call the model holds the
            // hash, not the plain text.
            model.UserPass = Md5.MD5(model.UserPass);
            bool bo = UsersBLL.Insert(model).UserID > 0;
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Manager_Users"));
            }
            return bo;
        }

        /// <summary>
        /// 用户名是否已被使用
        /// </summary>
        public bool IsUserName(string UserName)
        {
            return UsersBLL.GetUserNameCount(UserName) > 0;
        }

        /// <summary>
        /// 用户名是否已被管理员 UserID 以外的管理员使用
        /// </summary>
        public bool IsUserName(string UserName, string UserID)
        {
            return UsersBLL.GetUserNameCount(UserName, UserID) > 0;
        }

        /// <summary>
        /// 修改管理员的名称、角色、部门、管理的部门和邮箱，密码和锁定状态不变
        /// </summary>
        public bool Modi(Web.Model.Admin.Manager.Users model)
        {
            // Empties the password on the caller's model before the update.
            model.UserPass = "";
            bool bo = UsersBLL.Update(model, false) > 0;
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_Users"));
            }
            return bo;
        }

        /// <summary>
        /// 管理员列表(Json)：超级管理员看全部，其他管理员只看自己管理的部门中的其他管理员
        /// </summary>
        public string ViewList(string UserName)
        {
            // A super admin passes an empty ID, so the list is not filtered. Others pass their own
            // ID and the departments they manage.
            string UserID = UserSuperAdmin() ? "" : GetUserInfo().UserID;
            return UsersBLL.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), UserName, UserID, UserID.Length > 0 ? GetAdminDepartmentID(UserID) : "");
        }

        /// <summary>
        /// 删除 UserIDs 后是否还有可用的超级管理员
        /// </summary>
        public bool IsAdmin(string UserIDs)
        {
            return UsersBLL.IsAdminCount(UserIDs) > 0;
        }

        /// <summary>
        /// 删除管理员(及其操作统计)
        /// </summary>
        public bool Del(string UserIDs)
        {
            // The comma-separated IDs are validated before deleting; the same list is split again
            // for the per-user log cleanup.
            if (!fun.pnumericArray(UserIDs))
            {
                return false;
            }
            bool bo = UsersBLL.Delete(UserIDs) > 0;
            if (bo)
            {
                // Operation totals are removed only after the delete changed at least one row.
                foreach (string id in UserIDs.Split(','))
                {
                    Base.Log.Log.DelUserTotal(id);
                }
                Base.Log.Log.Add(Base.Log.LogType.Del, Web.BLL.TablePrefix.GetTableName("Manager_Users"));
            }
            return bo;
        }

        /// <summary>
        /// 锁定、解锁管理员(解锁时登录错误次数清零)
        /// </summary>
        /// <returns>新的锁定状态(1锁定、0正常)，失败时为空</returns>
        public string SetLock(string UserID)
        {
            Web.Model.Admin.Manager.Users model = View(UserID);
            if (model == null)
            {
                return "";
            }
            // Toggles the state: a locked admin (1) becomes "0" and any other value becomes "1".
            string IsLock = model.IsLock == 1 ? "0" : "1";
            if (UsersBLL.SetLock(UserID, IsLock) <= 0)
            {
                return "";
            }
            if (IsLock.Equals("0"))
            {
                // On unlock, the same call Login makes when the IP changes is made with the last
                // login IP.
                UsersBLL.SaveLoginErrorMessage(UserID, model.LastLoginIP);
            }
            Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_Users"));
            return IsLock;
        }
        #endregion
    }
}
