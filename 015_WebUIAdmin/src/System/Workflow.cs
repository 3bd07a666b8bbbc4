/*
 * Supports the admin pages for audit workflows. It lists workflows, renders option and checkbox
 * HTML, and switches a workflow open or closed. It also works out which audit steps, exemptions
 * and message recipients apply to a user or an article. Workflow records come through the business
 * layer, and the option list and single-record lookup read them through a cache keyed "WorkFlow"
 * that Dispose clears after a change. Per-workflow assignments are Workflow_User rows read
 * separately for roles and for users, each with a Step and an IsAudit flag, where "0" marks an
 * auditor at that step and "1" marks an exemption. Users whose roles pass GetSuperRole are left
 * out of the checkboxes, count as exempt, and are added as recipients when messages are sent.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Web.Model;
using Web.Model.Admin.Manager;
using Web.Model.Admin.System;
using Web.BLL;
using Web.BLL.Admin.Manager;
using Web.BLL.Admin.System;
using Web.Language;

using Base.Fun;
using Base.Cache;

namespace Web.UI.Admin.System
{
    /// <summary>   
    /// 类名：Workflow   
    /// </summary>   
    public class Workflow
    {
        //业务逻辑实体类
        Web.BLL.Admin.System.Workflow WFBLL = new Web.BLL.Admin.System.Workflow();

        public Workflow()
        {
        }

        /// <summary>
        /// 查看流程列表
        /// </summary>
        public string View()
        {
            // Page size comes from SiteInfo; the instance field WFBLL is used only here, while the
            // static members create their own business objects.
            return WFBLL.ReadList(SiteInfo.GetPageSize());
        }

        //清除缓存
        public static void Dispose()
        {
            // Removes the "WorkFlow" cache entry so the next cached ReadList reloads from storage;
            // call it after any change to workflow records, as SetIsOpen does.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("WorkFlow");
            cache.Dispose();
        }

        //获取流程信息
        public static Web.Model.Admin.System.Workflow ReadWorkFlowModelMessage(string ID)
        {
            Web.BLL.Admin.System.Workflow WFBLL = new Web.BLL.Admin.System.Workflow();
            // Reads through the cache under the "WorkFlow" key, kept for SiteInfo.CacheTime.
            List<Web.Model.Admin.System.Workflow> modelList2 = WFBLL.ReadList("WorkFlow", SiteInfo.CacheTime);
            // Find matches the ID by exact string equality and yields null when no workflow has
            // it, so callers must handle a null result.
            Web.Model.Admin.System.Workflow m = modelList2.Find(wf => wf.ID == ID); ;
            return m;
        }

        // 流程下拉选项
        public static string ReadOptionList(string SelectID)
        {
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.System.Workflow WFBLL = new Web.BLL.Admin.System.Workflow();
            List<Web.Model.Admin.System.Workflow> modelList = WFBLL.ReadList("WorkFlow", SiteInfo.CacheTime);
            foreach (Web.Model.Admin.System.Workflow model2 in modelList)
            {
                // Each workflow becomes one option, and the one whose ID equals SelectID is marked
                // selected; SelectID must not be null because Equals is called on it.
                str.Append("<option value=\"" + model2.ID + "\"" + (SelectID.Equals(model2.ID) ? " selected=\"selected\"" : "") + ">" + model2.Title + "</option>");
            }
            return str.ToString();
        }

        //中文数字
        private static string NumString(int i)
        {
            // The default of 一 covers 1 and every value outside 2 to 9, so NumString(0) and
            // NumString(10) both return 一.
            string str = "一";
            switch (i)
            {
                case 2:
                    str = "二";
                    break;
                case 3:
                    str = "三";
                    break;
                case 4:
                    str = "四";
                    break;
                case 5:
                    str = "五";
                    break;
                case 6:
                    str = "六";
                    break;
                case 7:
                    str = "七";
                    break;
                case 8:
                    str = "八";
                    break;
                case 9:
                    str = "九";
                    break;
                default:
                    break;
            }
            return str;
        }

        //复选框绑定角色和用户
        public static string ViewRoleUser(string WFID, int AuditLevel)
        {
            // All roles and users are loaded once and reused for all nine level rows and for the
            // exemption row.
            Web.BLL.Admin.Manager.Roles RBLL = new Web.BLL.Admin.Manager.Roles();
            List<Web.Model.Admin.Manager.Roles> RoleList = RBLL.ReadList();
            Web.BLL.Admin.Manager.Users MBLL = new Web.BLL.Admin.Manager.Users();
            List<Web.Model.Admin.Manager.Users> UserList = MBLL.Readlist();
            List<Web.Model.Admin.System.Workflow_User> Role_List = new List<Web.Model.Admin.System.Workflow_User>();
            List<Web.Model.Admin.System.Workflow_User> User_List = new List<Web.Model.Admin.System.Workflow_User>();
            // Existing assignments are loaded only for a numeric WFID; otherwise both lists stay
            // empty and every checkbox renders unchecked.
            if (fun.pnumeric(WFID))
            {
                Web.BLL.Admin.System.Workflow_User WUBLL = new Web.BLL.Admin.System.Workflow_User();
                Role_List = WUBLL.ReadList_Role(WFID);
                User_List = WUBLL.ReadList_User(WFID);
            }

            StringBuilder str = new StringBuilder();
            // Nine level rows are always written, and rows above AuditLevel are hidden with
            // display:none. The page can show them later by their audit_i class. With AuditLevel
            // 3, rows 1 to 3 are visible and rows 4 to 9 are hidden.
            for (int i = 1; i <= 9; i++)
            {
                str.Append("<tr class=\"audit_" + i + "\"" + (i <= AuditLevel ? "" : " style=\"display:none;\"") + ">");
                // The level header is a language lookup formatted with the numeral from NumString.
                str.Append("<th align=\"right\">" + string.Format(Web.Language.Language.getKeyValue("{0}级审核"), NumString(i)) + "：</th>");
                str.Append("<td align=\"left\">");
                str.Append("    <fieldset>");
                str.Append("        <legend>" + Web.Language.Language.getKeyValue("角色") + "</legend>");
                str.Append("        <ul>");
                foreach (Web.Model.Admin.Manager.Roles RL in RoleList)
                {
                    // The role with Id "1" is never offered. A box is checked when a role row has
                    // IsAudit "0", Step equal to i and UserID equal to the role Id, since role
                    // rows carry the role id in UserID. The shared name RoleID_0_i groups all
                    // boxes of one level in the posted form.
                    if (!RL.Id.Equals("1"))
                        str.Append("<li><input type=\"checkbox\" " + (Role_List.Count > 0 && Role_List.Find(u => u.IsAudit == "0" && u.Step == i.ToString() && u.UserID == RL.Id) != null ? " checked=\"checked\"" : "") + " name=\"RoleID_0_" + i.ToString() + "\" value=\"" + RL.Id + "\" id=\"RoleID_0_" + i.ToString() + "_" + RL.Id + "\"><label for=\"RoleID_0_" + i.ToString() + "_" + RL.Id + "\">" + RL.RoleName + "</label></li>");
                }
                str.Append("</ul>");
                str.Append("    </fieldset>");
                str.Append("    <fieldset>");
                str.Append("        <legend>" + Web.Language.Language.getKeyValue("用户") + "</legend>");
                str.Append("        <ul>");
                foreach (Web.Model.Admin.Manager.Users U in UserList)
                {
                    // Users passing GetSuperRole are not listed. Stored user ids are strings, so
                    // UserID is compared through ToString.
                    if (!Web.UI.Admin.Manager.Roles.GetSuperRole(U.RoleIDS))
                        str.Append("<li><input type=\"checkbox\" value=\"" + U.UserID + "\"" + (User_List.Count > 0 && User_List.Find(u => u.IsAudit == "0" && u.Step == i.ToString() && u.UserID == U.UserID.ToString()) != null ? " checked=\"checked\"" : "") + " name=\"UsersID_0_" + i.ToString() + "\" id=\"UsersID_0_" + i.ToString() + "_" + U.UserID + "\"><label for=\"UsersID_0_" + i.ToString() + "_" + U.UserID + "\">" + U.UserName + "</label></li>");
                }
                str.Append("</ul>");
                str.Append("</fieldset>");
                str.Append("</td>");
                str.Append("</tr>");
            }
            // The exemption row matches rows with IsAudit "1" and Step "0", and its boxes use the
            // names RoleID_1 and UsersID_1 with no level suffix.
            str.Append("<tr>");
            str.Append("<th align=\"right\">" + Web.Language.Language.getKeyValue("免审") + "：</th>");
            str.Append("<td align=\"left\">");
            str.Append("    <fieldset>");
            str.Append("        <legend>" + Web.Language.Language.getKeyValue("角色") + "</legend>");
            str.Append("        <ul>");
            foreach (Web.Model.Admin.Manager.Roles RL in RoleList)
            {
                if (!RL.Id.Equals("1"))
                    str.Append("<li><input type=\"checkbox\" " + (Role_List.Count > 0 && Role_List.Find(u => u.IsAudit == "1" && u.Step == "0" && u.UserID == RL.Id) != null ? " checked=\"checked\"" : "") + " name=\"RoleID_1\" value=\"" + RL.Id + "\" id=\"RoleID_1_" + RL.Id + "\"><label for=\"RoleID_1_" + RL.Id + "\">" + RL.RoleName + "</label></li>");
            }
            str.Append("</ul>");
            str.Append("    </fieldset>");
            str.Append("    <fieldset>");
            str.Append("        <legend>" + Web.Language.Language.getKeyValue("用户") + "</legend>");
            str.Append("        <ul>");
            foreach (Web.Model.Admin.Manager.Users U in UserList)
            {
                if (!Web.UI.Admin.Manager.Roles.GetSuperRole(U.RoleIDS))
                    str.Append("<li><input type=\"checkbox\" value=\"" + U.UserID + "\"" + (User_List.Count > 0 && User_List.Find(u => u.IsAudit == "1" && u.Step == "0" && u.UserID == U.UserID.ToString()) != null ? " checked=\"checked\"" : "") + " name=\"UsersID_1\" id=\"UsersID_1_" + U.UserID + "\"><label for=\"UsersID_1_" + U.UserID + "\">" + U.UserName + "</label></li>");
            }
            str.Append("</ul>");
            str.Append("</fieldset>");
            str.Append("</td>");
            str.Append("</tr>");
            return str.ToString();
        }

        /// <summary>
        /// 设置是否启用
        /// </summary>
        /// <param name="id">ID</param>
        public static string SetIsOpen(string id)
        {
            Web.BLL.Admin.System.Workflow bll = new Web.BLL.Admin.System.Workflow();
            // The id must name an existing workflow, because the returned model is used without a
            // null check.
            Web.Model.Admin.System.Workflow model = bll.Read(id);
            string Status = model.IsOpen;
            // "1" becomes "0" and any other value, including null, becomes "1"; the new value is
            // saved, the cache is cleared and the value is returned.
            if (Status == "1") Status = "0"; else Status = "1";
            bll.SetIsOpen(id, Status);
            Dispose();
            return Status;
        }
        #region 流程审核步骤
        /// <summary>
        /// 用户的审核步骤
        /// </summary>
        /// <param name="WFID">流程ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserRoles">用户所在角色</param>
        public static Dictionary<string, string> UserWorkFlowStep(string WFID, string UserID, string UserRoles)
        {
            Web.BLL.Admin.System.Workflow_User BLL = new Web.BLL.Admin.System.Workflow_User();
            // Role and user assignments are read directly, not through the "WorkFlow" cache.
            List<Web.Model.Admin.System.Workflow_User> Role_List = BLL.ReadList_Role(WFID);
            List<Web.Model.Admin.System.Workflow_User> User_List = BLL.ReadList_User(WFID);
            Dictionary<string, string> Stpes = new Dictionary<string, string>();

            foreach (Web.Model.Admin.System.Workflow_User WU in Role_List)
            {
                // Role membership wraps both sides in commas, so UserRoles "2,5" becomes ",2,5,"
                // and matches role "5" but not role "25". ContainsKey guards the Add, which would
                // throw on a repeated key.
                if (WU.IsAudit == "0" && ("," + UserRoles + ",").Contains("," + WU.UserID + ",") && !Stpes.ContainsKey(WU.Step))
                {
                    Stpes.Add(WU.Step, WU.Step);
                }
            }
            foreach (Web.Model.Admin.System.Workflow_User WU in User_List)
            {
                // Direct user assignments add further steps; with role step "1" and user steps "1"
                // and "2", the result holds keys "1" and "2".
                if (WU.IsAudit == "0" && WU.UserID.Equals(UserID) && !Stpes.ContainsKey(WU.Step))
                {
                    Stpes.Add(WU.Step, WU.Step);
                }
            }
            // Keys and values are both the step string, and the dictionary is empty when the user
            // audits no step.
            return Stpes;
        }

        /// <summary>
        /// 用户是否免审
        /// </summary>
        /// <param name="WFID">流程ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserRoles">用户角色</param>
        /// <param name="IsAudit">免审</param>
        public static void UserNoAudit(string WFID, string UserID, string UserRoles, ref string IsAudit)
        {
            // Super-role users are exempt without any assignment lookup. IsAudit is only ever set
            // to "1", so the caller's starting value stands when no exemption is found.
            if (Web.UI.Admin.Manager.Roles.GetSuperRole(UserRoles))
            {
                IsAudit = "1";
                return;
            }
            Web.BLL.Admin.System.Workflow_User BLL = new Web.BLL.Admin.System.Workflow_User();
            List<Web.Model.Admin.System.Workflow_User> Role_List = BLL.ReadList_Role(WFID);
            List<Web.Model.Admin.System.Workflow_User> User_List = BLL.ReadList_User(WFID);
            // An exemption row counts whatever its Step is, using the same comma-wrapped role test
            // as UserWorkFlowStep.
            Role_List = Role_List.FindAll(u => u.IsAudit == "1" && ("," + UserRoles + ",").Contains("," + u.UserID + ","));
            // Only a direct user exemption row with exactly this UserID counts here.
            User_List = User_List.FindAll(u => u.IsAudit == "1" && u.UserID.Equals(UserID));
            if (Role_List.Count > 0 || User_List.Count > 0)
            {
                IsAudit = "1";
            }
        }

        /// <summary>
        /// Nothing is sent when ClassID or the resolved workflow ID is not numeric, or when the
        /// workflow record is missing.
        /// </summary>
        public static void AddAuditMess(string Type, string ClassID, string ArtiID, string ArtiTitle, int Step)
        {
            if (fun.pnumeric(ClassID))
            {
                string WFID = "";
                // A Type of "0" takes the workflow from the category, and any other Type takes it
                // from the special.
                if (Type.Equals("0"))
                {
                    WFID = Category.GetWorkFlowID(ClassID);
                }
                else
                {
                    WFID = Special.GetWorkFlowID(ClassID);
                }
                if (fun.pnumeric(WFID))
                {
                    Web.BLL.Admin.System.Workflow WFBLL = new Web.BLL.Admin.System.Workflow();
                    Web.Model.Admin.System.Workflow WFMODEL = WFBLL.Read(WFID);
                    if (WFMODEL != null)
                    {
                        Web.BLL.Admin.System.Workflow_User WUBLL = new Web.BLL.Admin.System.Workflow_User();
                        List<Web.Model.Admin.System.Workflow_User> Role_List = WUBLL.ReadList_Role(WFID);
                        List<Web.Model.Admin.System.Workflow_User> User_List = WUBLL.ReadList_User(WFID);
                        List<string> Users = new List<string>();
                        List<string> Roless = new List<string>();
                        // For AuditType "0", every auditor at any step is a recipient, plus every
                        // super-role user. Lists are kept free of repeats with Contains.
                        if (WFMODEL.AuditType.Equals("0"))
                        {
                            foreach (Web.Model.Admin.System.Workflow_User WU in Role_List)
                            {
                                if (WU.IsAudit.Equals("0") && !Roless.Contains(WU.UserID))
                                {
                                    Roless.Add(WU.UserID);
                                }
                            }
                            foreach (Web.Model.Admin.System.Workflow_User WU in User_List)
                            {
                                if (WU.IsAudit.Equals("0") && !Users.Contains(WU.UserID))
                                {
                                    Users.Add(WU.UserID);
                                }
                            }
                            //查询管理员
                            Web.BLL.Admin.Manager.Users UBLL = new Web.BLL.Admin.Manager.Users();
                            List<Web.Model.Admin.Manager.Users> UList = UBLL.Readlist();
                            foreach (Web.Model.Admin.Manager.Users U in UList)
                            {
                                if (Web.UI.Admin.Manager.Roles.GetSuperRole(U.RoleIDS))
                                {
                                    if (!Users.Contains(U.UserID.ToString()))
                                    {
                                        Users.Add(U.UserID.ToString());
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other audit types notify only the next step, Step + 1, which wraps
                            // to 0 past AuditLevel. With AuditLevel "3", Step 1 gives 2 and Step 3
                            // gives 4, which becomes 0. AuditLevel must parse as an integer or
                            // int.Parse throws.
                            int sp = Step + 1;
                            if (int.Parse(WFMODEL.AuditLevel) < sp)
                            {
                                sp = 0;
                            }
                            foreach (Web.Model.Admin.System.Workflow_User WU in Role_List)
                            {
                                // Only auditor rows whose Step string equals the next step number
                                // are kept, so with sp 0 only rows stored with Step "0" and
                                // IsAudit "0" match.
                                if (WU.IsAudit.Equals("0") && sp.ToString().Equals(WU.Step) && !Roless.Contains(WU.UserID))
                                {
                                    Roless.Add(WU.UserID);
                                }
                            }
                            foreach (Web.Model.Admin.System.Workflow_User WU in User_List)
                            {
                                if (WU.IsAudit.Equals("0") && sp.ToString().Equals(WU.Step) && !Users.Contains(WU.UserID))
                                {
                                    Users.Add(WU.UserID);
                                }
                            }
                            //查询管理员
                            Web.BLL.Admin.Manager.Users UBLL = new Web.BLL.Admin.Manager.Users();
                            List<Web.Model.Admin.Manager.Users> UList = UBLL.Readlist();
                            foreach (Web.Model.Admin.Manager.Users U in UList)
                            {
                                // Super-role users are added only while a further step remains;
                                // when sp has wrapped to 0 they are not notified.
                                if (Web.UI.Admin.Manager.Roles.GetSuperRole(U.RoleIDS) && !sp.Equals(0))
                                {
                                    if (!Users.Contains(U.UserID.ToString()))
                                    {
                                        Users.Add(U.UserID.ToString());
                                    }
                                }
                            }
                        }
                        // The user id and role id lists passed on may be empty.
                        TaskMess.Add_ArtiAudit(Type, ClassID, ArtiID, ArtiTitle, Users, Roless);
                    }
                }
            }
        }
        #endregion
    }
}
