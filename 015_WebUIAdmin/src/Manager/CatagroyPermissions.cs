/*
 * Manages per-role operation permissions on content categories or special topics. It reads which
 * categories the current user's roles reach, rebuilds role permission rows from posted form
 * fields, pushes a parent's settings down to its descendants, renders the role checkbox list, and
 * decides whether the current user may act on a category. Saving follows one pattern: clear
 * existing rows with Del, then write one row per accepted role, with bit values summed from posted
 * checkboxes by UserRolePermPvalue. A user who is not a super admin only reaches roles in their
 * department's viewable set plus their own roles, matched as ",id," inside a comma-wrapped list.
 * Every AddContent overload funnels into the ten-argument form, which merges the bits of the
 * user's role rows and tests them against named permission values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 分类权限控制
    /// </summary>
    public class CatagroyPermissions
    {
        /// <summary>
        /// 权限判断条件实例
        /// </summary>
        private Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();

        /// <summary>
        /// 删除对应的权限信息
        /// </summary>
        /// <param name="type">0为内容,1为专题</param>
        /// <param name="classid">对应的栏目或专题ID</param>
        public void Del(string type, string classid)
        {
            if (Users.UserSuperAdmin())//超级管理员
            {
                CPBLL.Delete(type, classid);
            }
            else//普通管理员,只能修改查询范围内的信息
            {
                // The role scope is worked out on every call from the current user's department.
                // Both Add and ParentAdd reach this method, so their clearing step is scoped the
                // same way.
                CPBLL.Delete(type, classid, Department.ViewRoles(Users.GetDepartmentID(Users.GetUserInfo().UserID)));
            }
        }
        /// <summary>
        /// 删除对应的角色下的权限信息
        /// </summary>
        /// <param name="type">0为内容,1为专题</param>
        /// <param name="roleid">角色ID</param>
        public void RoleDel(string type, string roleid)
        {
            // Unlike Del, this call does not branch on super-admin status. Every call passes
            // straight to the BLL.
            CPBLL.DeleteRole(type, roleid);
        }
        /// <summary>
        /// 复制指定栏目或专题设置的权限(父级栏目及其下的所有子栏目权限)
        /// </summary>
        /// <param name="SourceClassID">复制权限的源栏目或专题ID</param>
        /// <param name="TargetClassID">要设置的目标栏目或专题ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        public static void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            // A static method cannot use the instance field, so it builds its own BLL object.
            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
            CPBLL.CopyAdd(SourceClassID, TargetClassID, Type);
        }
        /// <summary>
        /// 当前用户的分类及其分类相对应的操作权限集合
        /// </summary>
        /// <param name="Type">0为内容,1为专题</param>
        /// <returns>当前用户的分类及其分类相对应的操作权限集合</returns>
        public static List<Web.Model.Admin.Manager.UserPermissionsCatagroy> UserCateSpeClassID(string Type)
        {
            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
            List<Web.Model.Admin.Manager.UserPermissionsCatagroy> LModel = new List<Web.Model.Admin.Manager.UserPermissionsCatagroy>();
            // The user ID goes through IsZero before the role lookup. RoleIds comes back as a
            // comma-separated list.
            string RoleIds = Users.GetUserRoleIds(Base.Fun.fun.IsZero(Users.GetUserInfo().UserID));
            // The query runs only when fun.pnumeric accepts the role list with its commas removed;
            // for example, "3,7" is checked as "37". Otherwise the empty list from the line above
            // is returned.
            if (Base.Fun.fun.pnumeric(RoleIds.Replace(",", "")))
            {
                LModel = CPBLL.ReadListClassID(Type, RoleIds);
            }
            return LModel;
        }
        /// <summary>
        /// 添加权限
        /// </summary>
        /// <param name="Classid">对应的分类ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <returns>成功与否</returns>
        public static bool Add(string Classid, string Type)
        {
            bool bo = true;
            // These are the comma-separated role IDs of the checked boxes that ViewList renders
            // under the name UserRolePerm.
            string Roles = Base.Fun.Fetch.post("UserRolePerm");
            //先删除专题下的所有信息,再进行添加
            CatagroyPermissions cp = new CatagroyPermissions();
            // The clear runs even when no roles were posted, so submitting with every box
            // unchecked removes all rows within the user's scope.
            cp.Del(Type, Classid);
            //先将之前的权限全部删除,再修改
            if (Roles.Length > 0)
            {
                //首先判断当前用户有没有超管角色或添加的角色Id是不是用户权限角色之内
                bool boS = Users.UserSuperAdmin();
                string RoleList = "";
                //判断用户是否为超管
                if (!boS)
                {
                    // Wrapping the list in commas lets Contains match whole IDs only. For example,
                    // ",12,5," contains ",5," but not ",2,".
                    RoleList = "," + Department.ViewRoles(Users.GetDepartmentID(Users.GetUserInfo().UserID)) + "," + Users.GetUserInfo().RoleIDS + ",";
                }
                string[] strRoles = Roles.Split(',');
                // Remembers the role IDs already written, so a posted list such as "5,5" produces
                // a single write.
                Dictionary<string, string> Hash = new Dictionary<string, string>();
                // One model is shared by every role. ClassID and Type are set once, and the
                // per-role fields are overwritten on each pass.
                Web.Model.Admin.Manager.CatagroyPermissions CPModel = new Web.Model.Admin.Manager.CatagroyPermissions();
                CPModel.ClassID = Classid;
                CPModel.Type = Type;
                for (int i = 0; i < strRoles.Length; i++)
                {
                    if (Base.Fun.fun.pnumeric(strRoles[i]))
                    {
                        if (boS || RoleList.Contains("," + strRoles[i] + ","))
                        {
                            if (!Hash.ContainsKey(strRoles[i]))
                            {
                                Hash.Add(strRoles[i], "");
                                CPModel.Pvalue = UserRolePermPvalue(strRoles[i], "UserRolePerm_Pvalue_");
                                CPModel.PArtiValue = UserRolePermPvalue(strRoles[i], "UserRolePerm_PArtiValue_");
                                CPModel.RoleID = strRoles[i];
                                // bo keeps only the result of the last Add1 call. It stays true if
                                // no role passes the checks.
                                bo = cp.Add1(CPModel);
                            }
                        }
                    }
                }
                Hash.Clear();
            }
            return bo;
        }
        /// <summary>
        /// 读取对应的角色操作权限返回权限值
        /// </summary>
        /// <param name="RoleID">角色ID</param>
        /// <param name="InputValue">输入框前缀</param>
        /// <returns>返回权限值</returns>
        public static string UserRolePermPvalue(string RoleID, string InputValue)
        {
            // Checkboxes that share one name post their values as a comma list. The field read is
            // InputValue + RoleID; for example, UserRolePerm_Pvalue_5 posted as "1,4,16" gives
            // "21".
            int Pvalue = 0;
            string PvalueTemp = Base.Fun.Fetch.post(InputValue + RoleID);
            // The whole string is checked first, with its commas removed, and each piece is
            // checked again before parsing. A missing field, or one that is rejected, returns "0".
            if (!string.IsNullOrEmpty(PvalueTemp) && Base.Fun.fun.pnumeric(PvalueTemp.Replace(",", "")))
            {
                string[] Pvalues = PvalueTemp.Split(',');
                for (int i = 0; i < Pvalues.Length; i++)
                {
                    if (Base.Fun.fun.pnumeric(Pvalues[i]))
                    {
                        Pvalue += int.Parse(Pvalues[i]);
                    }
                }
            }
            return Pvalue.ToString();
        }
        /// <summary>
        /// 父级栏目设置
        /// </summary>
        /// <param name="ClassID">要设置的栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="ClassCompetence">子栏目权限处理 0:跟随父栏目 1:独立设置</param>
        /// <param name="IsPrivileges">子栏目权限开启状态</param>
        public static void ParentAdd(string ClassID, string Type, string ClassCompetence, string IsPrivileges)
        {
            // The same posted role list that Add uses. ParentAdd applies it to every descendant
            // found below.
            string Roles = Base.Fun.Fetch.post("UserRolePerm");//角色ID
            DataTable dt = new DataTable();
            Base.Conn.Database Conn = new Base.Conn.Database();
            try
            {
                // On this early return the finally block still disposes the table and the
                // connection.
                if (!Base.Fun.fun.pnumeric(ClassID) || !Base.Fun.fun.IsNumeric(IsPrivileges))
                {
                    return;
                }
                if (Type.Equals("0"))
                {
                    // Selects the IDs of category rows whose ParentPath expression matches
                    // '%,ClassID,%', meaning rows that list ClassID among their ancestors.
                    dt = Conn.GetData("Select [ClassID] From [" + Web.BLL.TablePrefix.GetTableName("Category") + "] Where " + Base.DataBase.Difference.SplitJointString("", "[ParentPath]", "','") + " like '%," + ClassID + ",%'");
                }
                else
                {
                    // The same descendant lookup, run on the Special table and keyed by SpecialID.
                    dt = Conn.GetData("Select [SpecialID] From [" + Web.BLL.TablePrefix.GetTableName("Special") + "] Where " + Base.DataBase.Difference.SplitJointString("", "[ParentPath]", "','") + " like '%," + ClassID + ",%'");

                }
                string[] strRoles = Roles.Split(',');
                bool boS = Users.UserSuperAdmin();
                string RoleList = "";
                if (!boS)
                {
                    // This is the same comma-wrapped role scope that Add builds. Roles outside it
                    // are skipped for each descendant.
                    RoleList = "," + Department.ViewRoles(Users.GetDepartmentID(Users.GetUserInfo().UserID)) + "," + Users.GetUserInfo().RoleIDS + ",";
                }
                //修改栏目为同父栏目设置
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (Type.Equals("0"))
                    {
                        // Every matched row receives the posted IsPrivileges value, which was
                        // checked with IsNumeric on entry.
                        Conn.ExeSql("Update [" + Web.BLL.TablePrefix.GetTableName("Category") + "] set [IsPrivileges]=" + IsPrivileges + " Where [ClassID]=" + dt.Rows[i][0].ToString());
                    }
                    else
                    {
                        Conn.ExeSql("Update [" + Web.BLL.TablePrefix.GetTableName("Special") + "] set [IsPrivileges]=" + IsPrivileges + " Where [SpecialID]=" + dt.Rows[i][0].ToString());
                    }
                    Web.Model.Admin.Manager.CatagroyPermissions CModel = new Web.Model.Admin.Manager.CatagroyPermissions();
                    // A fresh wrapper and model are created for each descendant, so the model's
                    // ClassID always refers to the current row.
                    CatagroyPermissions bll = new CatagroyPermissions();
                    CModel.ClassID = dt.Rows[i][0].ToString();
                    CModel.Type = Type;
                    // When ClassCompetence is "1", rows are upserted through Add1, and rows for
                    // roles that were not posted stay in place. Any other value first clears the
                    // row's permissions through Del (scoped by user), then inserts plain rows
                    // through Add2.
                    if (ClassCompetence.Equals("1"))//同父栏目设置
                    {
                        //判断有没有该角色ID
                        for (int j = 0; j < strRoles.Length; j++)
                        {
                            if (Base.Fun.fun.pnumeric(strRoles[j]) && (boS || RoleList.Contains("," + strRoles[j] + ",")))
                            {
                                //修改
                                CModel.Pvalue = UserRolePermPvalue(strRoles[j], "UserRolePerm_Pvalue_");
                                CModel.PArtiValue = UserRolePermPvalue(strRoles[j], "UserRolePerm_PArtiValue_");
                                CModel.RoleID = strRoles[j];
                                bll.Add1(CModel);
                            }
                        }
                    }
                    else
                    {
                        // After the clear, the per-role rows are written with Add2. Add2 inserts
                        // without first trying an update, because the old rows are already gone.
                        bll.Del(CModel.Type, CModel.ClassID);//原来的权限全部删掉,再添加数据
                        for (int j = 0; j < strRoles.Length; j++)
                        {
                            if (Base.Fun.fun.pnumeric(strRoles[j]) && (boS || RoleList.Contains("," + strRoles[j] + ",")))
                            {
                                CModel.Pvalue = UserRolePermPvalue(strRoles[j], "UserRolePerm_Pvalue_");
                                CModel.PArtiValue = UserRolePermPvalue(strRoles[j], "UserRolePerm_PArtiValue_");
                                CModel.RoleID = strRoles[j];
                                bll.Add2(CModel);
                            }
                        }
                    }
                }
            }
            catch (Exception e) { Base.Error.Error.WriteError(e); }
            finally
            {
                // Runs on every exit path, including the early return and an exception logged by
                // the catch block.
                dt.Dispose();
                Conn.Dispose();
            }
        }
        /// <summary>
        /// 更新对应的栏目或专题ID中 角色ID的操作权限
        /// </summary>
        /// <param name="CPModel">实体权限信息</param>
        /// <returns>成功与否</returns>
        public bool Add1(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            bool bo = true;
            // Tries an update first and inserts only when Update reports false. The method returns
            // true whatever either call does.
            if (!CPBLL.Update(CPModel))
            {
                CPBLL.Insert(CPModel);
            }
            return bo;
        }
        /// <summary>
        /// 插入角色权限数据
        /// </summary>
        /// <param name="CPModel">角色权限数据实体</param>
        /// <returns>成功与否</returns>
        public bool Add2(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            bool bo = true;
            // A plain insert with no update attempt. Callers use it right after clearing the
            // class's rows with Del.
            CPBLL.Insert(CPModel);
            return bo;
        }


        /// <summary>
        /// 根据传入ID获取树形列表
        /// </summary>
        /// <param name="Classid">类别ID</param>
        /// <param name="Type">(0:内容 1:专题)</param>
        /// <returns>返回所有对应的所有该用户对应的栏目或专题列表框</returns>
        public static string ViewList(string Classid, string Type)
        {
            // Builds HTML for a list of role fieldsets. Each fieldset holds a role checkbox and up
            // to two groups of permission checkboxes whose names match the fields that Add and
            // ParentAdd read back.
            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
            StringBuilder sb = new StringBuilder();
            bool boS = Users.UserSuperAdmin();
            string DIds = "";
            string RIds = "";
            string DisAbled = "";

            // DIds holds the viewable roles of the user's admin department, which decides which
            // boxes are enabled. RIds holds the user's own roles, which can pre-check boxes. A
            // super admin leaves both empty.
            if (!boS)
            {
                string UserIDS = Users.GetUserInfo().UserID;
                DIds = "," + Department.ViewRoles(Users.GetAdminDepartmentID(UserIDS)) + ",";
                RIds = "," + Users.GetUserRoleIds(UserIDS) + ",";
            }
            try
            {
                // The page path passed in depends on Type: the Special list page for "1" and the
                // Category list page otherwise.
                List<Web.Model.Admin.Manager.CategoryPermissionsAndRoleName> listModel = CPBLL.ReadCate(Type, Classid, Type.Equals("1") ? "/Special/Lists.aspx?action=view" : "/Category/Lists.aspx?action=view");
                int len = listModel.Count;
                if (len > 0)
                {
                    sb.Append("<ul>");
                    int index = 0;
                    foreach (Web.Model.Admin.Manager.CategoryPermissionsAndRoleName Item in listModel)
                    {
                        // Each checkbox starts disabled. It is enabled for a super admin, or when
                        // the role ID is in DIds.
                        DisAbled = " disabled=\"disabled\"";
                        if (!boS)
                        {
                            if (DIds.Contains("," + Item.ID + ","))
                            {
                                DisAbled = "";
                            }
                        }
                        else
                        {
                            DisAbled = "";
                        }

                        // A row whose Fpvalue fails IsNumeric renders nothing. index still
                        // advances below, so the checkbox IDs can skip numbers.
                        if (Base.Fun.fun.IsNumeric(Item.Fpvalue))
                        {
                            sb.Append("<li style=\"text-align:left;padding-bottom:5px;\">");
                            // The box is checked when the row's stored ClassID equals Classid. It
                            // is also checked when Classid is not accepted by pnumeric and a
                            // non-super-admin holds this role, which pre-selects the user's own
                            // roles when no ID is given.
                            sb.Append("<fieldset><legend><input type=\"checkbox\" onmousedown=\"Cateondblclick(this,'UserRolePerm')\" value=\"" + Item.ID + "\"" + (Classid.Equals(((Web.Model.Admin.Manager.CatagroyPermissions)Item).ClassID) || (!Base.Fun.fun.pnumeric(Classid) && !boS && RIds.Contains("," + Item.ID + ",")) ? " checked" : "") + DisAbled + " name=\"UserRolePerm\" id=\"UserRolePerm_" + index + "\"><label for=\"UserRolePerm_" + index + "\">" + Item.RoleName + (string.IsNullOrEmpty(Item.RoleDescription) ? "" : "&nbsp;[" + Base.Fun.fun.StripHtml(Item.RoleDescription) + "]") + "</label></legend>");
                            // The first group is drawn from the row's Fpvalue and its stored
                            // Pvalue.
                            if (Base.Fun.fun.pnumeric(Item.Fpvalue))
                            {
                                sb.Append("<div style=\"clear:both;");
                                // A separating border is added only when the second group below
                                // will also render.
                                if (Base.Fun.fun.IsNumeric(Item.Fpvalue) && Base.Fun.fun.pnumeric(Item.FArtipvalue))
                                {
                                    sb.Append("border-bottom:1px solid #c0c0c0;");//内容移除权限存在就加上下划线
                                }
                                sb.Append("padding-bottom:5px;\"><span style=\"color:red;\">栏目移除权限：</span>");
                                int Fpvalue = int.Parse(Item.Fpvalue);
                                // The stored Pvalue passes through IsZero before int.Parse. It
                                // marks which boxes CategorySpecailRoles shows as already set.
                                int c_Pvalue = int.Parse(Base.Fun.fun.IsZero(((Web.Model.Admin.Manager.CatagroyPermissions)Item).Pvalue));
                                Web.Model.AdminFileType CFType = new Web.Model.AdminFileType();
                                // The UserRolePerm_Pvalue_ prefix plus the role ID is the field
                                // name that UserRolePermPvalue reads on save.
                                string SCategorySpecailRoles = CFType.CategorySpecailRoles(Fpvalue, c_Pvalue, index, Item.ID, "UserRolePerm_Pvalue_", DisAbled, " onmousedown=\"Cateondblclick(this,'UserRolePerm_Pvalue_" + Item.ID + "')\"");
                                // The float span is written only when CategorySpecailRoles
                                // returned markup.
                                if (SCategorySpecailRoles.Length > 0)
                                {
                                    sb.Append("<span style=\"float:right;\">");
                                    sb.Append(SCategorySpecailRoles);
                                    sb.Append("&nbsp;</span>");
                                }
                                sb.Append("</div>");
                            }
                            if (Base.Fun.fun.IsNumeric(Item.Fpvalue) && Base.Fun.fun.pnumeric(Item.FArtipvalue))
                            {
                                sb.Append("<div style=\"clear:both;padding-bottom:5px;\"><span style=\"color:red;\">内容移除权限：</span>");
                                // The second group is built from FArtipvalue and the row's stored
                                // PArtiValue, in the same way as the first group.
                                int Fpvalue = int.Parse(Item.FArtipvalue);
                                int c_Pvalue = int.Parse(Base.Fun.fun.IsZero(((Web.Model.Admin.Manager.CatagroyPermissions)Item).PArtiValue));
                                Web.Model.AdminFileType CFType = new Web.Model.AdminFileType();
                                string SCategorySpecailRoles = CFType.CategorySpecailRoles(Fpvalue, c_Pvalue, index, Item.ID, "UserRolePerm_PArtivalue_", DisAbled, " onmousedown=\"Cateondblclick(this,'UserRolePerm_PArtivalue_" + Item.ID + "')\"");
                                if (SCategorySpecailRoles.Length > 0)
                                {
                                    sb.Append("<span style=\"float:right;\">");
                                    sb.Append(SCategorySpecailRoles);
                                    sb.Append("&nbsp;</span>");
                                }
                                sb.Append("</div>");
                            }
                            sb.Append("</fieldset>");
                            sb.Append("</li>");
                        }
                        index++;
                    }
                    sb.Append("</ul>");
                }
            }
            catch (Exception ex)
            {
                // After a logged error, the method returns whatever markup was already appended.
                // That markup may be partial.
                Base.Error.Error.WriteError(ex);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 判断用户有无操作指定栏目权限(增删查改)
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="List">true内容列表的栏目权限判断,false内容修改页中栏目权限判断</param>
        /// <returns>是否没有权限(true为禁止用户操作,false为用户可操作)</returns>
        public static bool AddContent(string ClassId, string Type, bool List)
        {
            bool NotOperate = false;
            // Every shorter overload supplies false locals for the ref flags it does not expose,
            // then calls the full form.
            return AddContent(ClassId, Type, List, ref NotOperate);
        }

        /// <summary>
        /// 判断用户有无操作指定栏目权限(增删查改)
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="List">true内容列表的栏目权限判断,false内容修改页中栏目权限判断</param>
        /// <param name="IsOperate">0=有权限 1=没有权限</param>
        /// <returns>是否没有权限(true为禁止用户操作,false为用户可操作)</returns>
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate)
        {
            bool Add = false, Modi = false, Del = false, Audit = false, Order = false, Push = false;
            // Passing false for a flag means it is never updated. A flag changes only from true to
            // false, so a caller must pass true to learn about that permission.
            return AddContent(ClassId, Type, List, ref IsOperate, ref Add, ref Modi, ref Del, ref Audit, ref Order, ref Push);
        }

        /// <summary>
        /// 判断用户有无操作指定栏目权限(增删查改)
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="List">true内容列表的栏目权限判断,false内容修改页中栏目权限判断</param>
        /// <param name="IsOperate">0=有权限 1=没有权限</param>
        /// <param name="IsAdd">0=有权限 1=没有权限</param>
        /// <param name="IsModi">0=有权限 1=没有权限</param>
        /// <param name="IsDel">0=有权限 1=没有权限</param>
        /// <returns>是否没有权限(true为禁止用户操作,false为用户可操作)</returns>
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel)
        {
            bool Audit = false, Order = false, Push = false;
            return AddContent(ClassId, Type, List, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref Audit, ref Order, ref Push);
        }

        /// <summary>
        /// 判断用户有无操作指定栏目权限(增删查改)
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="List">true内容列表的栏目权限判断,false内容修改页中栏目权限判断</param>
        /// <param name="IsOperate">0=有权限 1=没有权限</param>
        /// <param name="IsAdd">0=有权限 1=没有权限</param>
        /// <param name="IsModi">0=有权限 1=没有权限</param>
        /// <param name="IsDel">0=有权限 1=没有权限</param>
        /// <param name="IsAudit">0=有权限 1=没有权限</param>
        /// <returns>是否没有权限(true为禁止用户操作,false为用户可操作)</returns>
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel, ref bool IsAudit)
        {
            bool Order = false, Push = false;
            return AddContent(ClassId, Type, List, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref Order, ref Push);
        }

        /// <summary>
        /// 判断用户有无操作指定栏目权限(增删查改)
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="List">true内容列表的栏目权限判断,false内容修改页中栏目权限判断</param>
        /// <param name="IsOperate">0=有权限 1=没有权限</param>
        /// <param name="IsAdd">0=有权限 1=没有权限</param>
        /// <param name="IsModi">0=有权限 1=没有权限</param>
        /// <param name="IsDel">0=有权限 1=没有权限</param>
        /// <param name="IsAudit">0=有权限 1=没有权限</param>
        /// <param name="IsOrder">0=有权限 1=没有权限</param>
        /// <returns>是否没有权限(true为禁止用户操作,false为用户可操作)</returns>
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel, ref bool IsAudit, ref bool IsOrder)
        {
            bool Push = false;
            return AddContent(ClassId, Type, List, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder, ref Push);
        }
        /// <summary>
        /// 判断用户有无操作指定栏目权限(增删查改)
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">0为内容,1为专题</param>
        /// <param name="List">true内容列表的栏目权限判断,false内容修改页中栏目权限判断</param>
        /// <param name="IsOperate">0=有权限 1=没有权限</param>
        /// <param name="IsAdd">0=有权限 1=没有权限</param>
        /// <param name="IsModi">0=有权限 1=没有权限</param>
        /// <param name="IsDel">0=有权限 1=没有权限</param>
        /// <param name="IsAudit">0=有权限 1=没有权限</param>
        /// <param name="IsOrder">0=有权限 1=没有权限</param>
        /// <param name="IsPush">0=有权限 1=没有权限</param>
        /// <returns>是否没有权限(true为禁止用户操作,false为用户可操作)</returns>
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel, ref bool IsAudit, ref bool IsOrder, ref bool IsPush)
        {
            // true means the user may not operate. It starts as false, so any path that does not
            // set it allows the action.
            bool NotOperate = false;
            // When Roles.GetRolePer() returns true, the result is denied straight away without
            // reading any rows.
            if (!Roles.GetRolePer())
            {
                // A ClassId that pnumeric rejects is always denied.
                if (Base.Fun.fun.pnumeric(ClassId))
                {
                    Base.Conn.Database Conn = new Base.Conn.Database();
                    try
                    {
                        string RoleIds = Users.GetUserInfo().RoleIDS;
                        //当角色ID不为空
                        if (Base.Fun.fun.pnumeric(RoleIds.Replace(",", "")))
                        {
                            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
                            // Returns only this class's rows for the user's roles. If no rows come
                            // back, NotOperate stays false and the action is allowed.
                            List<Web.Model.Admin.Manager.CatagroyPermissions> CPModelLists = CPBLL.ReadList(Type, ClassId, RoleIds);
                            if (CPModelLists.Count > 0)
                            {
                                string RoleIdPvalue = "";
                                // Each named permission is a bit value looked up through
                                // Users.GetPermissionsValue. The page's required value on the line
                                // below is keyed by the lowercase raw URL.
                                int operate = (int)Users.GetPermissionsValue("operate");
                                int add = (int)Users.GetPermissionsValue("add");
                                int modi = (int)Users.GetPermissionsValue("modi");
                                int del = (int)Users.GetPermissionsValue("del");
                                int audit = (int)Users.GetPermissionsValue("audit");
                                int order = (int)Users.GetPermissionsValue("order");
                                int push = (int)Users.GetPermissionsValue("push");
                                int NotOperatePvalue = (int)Users.GetPermissionsValue(global::System.Web.HttpContext.Current.Request.RawUrl.ToString().ToLower());//页面的默认权限值
                                int RoleIDPValue = 0;
                                int TempRoleIdPV = 0;
                                bool OperateBool = true;
                                bool AddBool = true;
                                bool ModiBool = true;
                                bool DelBool = true;
                                bool AuditBool = true;
                                bool OrderBool = true;
                                bool PushBool = true;
                                foreach (Web.Model.Admin.Manager.CatagroyPermissions CPModel in CPModelLists)
                                {
                                    // List selects the stored value: PArtiValue for content-list
                                    // checks, Pvalue otherwise.
                                    RoleIdPvalue = CPModel.Pvalue;
                                    if (List)
                                    {
                                        RoleIdPvalue = CPModel.PArtiValue;
                                    }

                                    // Rows with an empty or "0" value add nothing and do not count
                                    // toward the early stop.
                                    if (!string.IsNullOrEmpty(RoleIdPvalue) && ! RoleIdPvalue.Equals("0"))
                                    {
                                        RoleIDPValue = int.Parse(RoleIdPvalue);
                                        //为了保证权限值唯一,这地方用TempRoleIdPV一直记录权限值
                                        if (OperateBool && (RoleIDPValue & operate) == operate)
                                        {
                                            TempRoleIdPV += operate;
                                            OperateBool = false;
                                        }
                                        if (AddBool && (RoleIDPValue & add) == add)
                                        {
                                            TempRoleIdPV += add;
                                            AddBool = false;
                                        }
                                        if (ModiBool && (RoleIDPValue & modi) == modi)
                                        {
                                            TempRoleIdPV += modi;
                                            ModiBool = false;
                                        }
                                        if (DelBool && (RoleIDPValue & del) == del)
                                        {
                                            TempRoleIdPV += del;
                                            DelBool = false;
                                        }
                                        if (AuditBool && (RoleIDPValue & audit) == audit)
                                        {
                                            TempRoleIdPV += audit;
                                            AuditBool = false;
                                        }
                                        if (OrderBool && (RoleIDPValue & order) == order)
                                        {
                                            TempRoleIdPV += order;
                                            OrderBool = false;
                                        }
                                        if (PushBool && (RoleIDPValue & push) == push)
                                        {
                                            TempRoleIdPV += push;
                                            PushBool = false;
                                        }
                                        //当对应的权限权全部都取到就没有必要再求权限值了
                                        if (!OperateBool && !AddBool && !ModiBool && !DelBool && !AuditBool && !OrderBool && !PushBool)
                                        {
                                            break;
                                        }
                                    }
                                }
                                //当权限值为0时
                                if (TempRoleIdPV == 0) { NotOperate = true; }
                                else
                                {
                                    // Denied when the page's required bits are not all present, or
                                    // when the page value is 0. For example, a required 6 against
                                    // a sum of 3 gives 3 & 6 = 2, which is not 6, so the result is
                                    // denied.
                                    if ((TempRoleIdPV & NotOperatePvalue) != NotOperatePvalue || NotOperatePvalue == 0) { NotOperate = true; }
                                    // Clears each caller-supplied flag whose bit is present. A
                                    // flag that was passed in as false is left unchanged.
                                    if (IsOperate && (TempRoleIdPV & operate) == operate) { IsOperate = false; }
                                    if (IsAdd && (TempRoleIdPV & add) == add) { IsAdd = false; }
                                    if (IsModi && (TempRoleIdPV & modi) == modi) { IsModi = false; }
                                    if (IsDel && (TempRoleIdPV & del) == del) { IsDel = false; }
                                    if (IsAudit && (TempRoleIdPV & audit) == audit) { IsAudit = false; }
                                    if (IsOrder && (TempRoleIdPV & order) == order) { IsOrder = false; }
                                    if (IsPush && (TempRoleIdPV & push) == push) { IsPush = false; }
                                }
                            }
                        }
                    }
                    catch (Exception ex) { NotOperate = true; Base.Error.Error.WriteError(ex); }
                    finally { Conn.Dispose(); }
                }
                else
                {
                    NotOperate = true;
                }
            }
            else
            {
                NotOperate = true;
            }
            return NotOperate;
        }
    }
}
