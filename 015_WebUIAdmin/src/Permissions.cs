/*
 * ASP.NET page base that gates every admin page in OnInit. It first checks the login, then checks
 * the permission required for the raw URL. Only after both checks pass does it load the user's
 * identity and decode the URL's permission bit mask into the Is* flags that derived pages read. A
 * failed check ends the response before base.OnInit runs.
 */
using System;
using VelbeVio.Window;
using Web.UI.Admin.Manager;

namespace Web.UI
{
    /// <summary>
    /// 后台页面基类：只给已登录、且角色有此页面权限的管理员运行。
    /// 页面所需的权限按文件名取(Lists为查看、Add为添加、Modi为修改、Del为删除...)，
    /// 在页面所属菜单文件上判断；未登录返回登录提示，没有权限返回“权限不够”并结束输出。
    /// </summary>
    public class Permissions : global::System.Web.UI.Page
    {
        /// <summary>
        /// These fields are filled in OnInit only after both checks pass; they keep their defaults
        /// on a request that was ended early.
        /// </summary>
        protected string UserID = "";
        protected string UserName = "";
        protected string UserRoles = "";
        /// <summary>
        /// Set from Roles.GetSuperRole applied to the user's role list.
        /// </summary>
        protected bool SuperAdmin = false;
        //当前管理员在此页面所属菜单文件上的各项权限
        protected bool IsOperate = false;
        protected bool IsAdd = false;
        protected bool IsModi = false;
        protected bool IsDel = false;
        protected bool IsAudit = false;
        protected bool IsOrder = false;
        protected bool IsPush = false;
        protected bool IsLayout = false;
        protected bool IsExport = false;
        protected bool IsRecycle = false;
        protected bool IsFormat = false;

        protected override void OnInit(EventArgs e)
        {
            if (!Users.CheckLogin())
            {
                // Response.End halts the request, so neither the field setup nor base.OnInit runs
                // for a user who is not logged in.
                WindowsReturn.Login();
                Context.Response.End();
                return;
            }
            string Url = Context.Request.RawUrl;
            // The requirement for this URL comes from GetPermissionsValue and is checked before
            // any user data is loaded.
            if (!Users.CheckPermission(Url, Users.GetPermissionsValue(Url)))
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：权限不够。"));
                Context.Response.End();
                return;
            }
            Web.Model.Admin.Manager.UserLogin info = Users.GetUserInfo();
            UserID = info.UserID;
            UserName = info.UserName;
            UserRoles = info.RoleIDS;
            SuperAdmin = Roles.GetSuperRole(UserRoles);
            // A separate bit mask of the rights held on this URL's menu file; each flag below
            // tests one bit of it.
            int Value = Users.GetUrlPermissionsValue(Url);
            IsOperate = Has(Value, Web.Model.AdminFileType.Operate);
            IsAdd = Has(Value, Web.Model.AdminFileType.Add);
            IsModi = Has(Value, Web.Model.AdminFileType.Modi);
            IsDel = Has(Value, Web.Model.AdminFileType.Del);
            IsAudit = Has(Value, Web.Model.AdminFileType.Audit);
            IsOrder = Has(Value, Web.Model.AdminFileType.Order);
            IsPush = Has(Value, Web.Model.AdminFileType.Push);
            IsLayout = Has(Value, Web.Model.AdminFileType.Layout);
            IsExport = Has(Value, Web.Model.AdminFileType.Export);
            IsRecycle = Has(Value, Web.Model.AdminFileType.Recycle);
            IsFormat = Has(Value, Web.Model.AdminFileType.Format);
            base.OnInit(e);
        }

        /// <summary>
        /// This is true only when every bit of Type is set in Value. Example: if Type were 2 and
        /// Value 6 (binary 110), the result is true; with Type 1 it is false. A Type of 0 is always
        /// true.
        /// </summary>
        private static bool Has(int Value, Web.Model.AdminFileType Type)
        {
            return (Value & (int)Type) == (int)Type;
        }
    }
}
