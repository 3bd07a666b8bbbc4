/*
 * Edits one workflow record, chosen by a numeric id in the request. On a save action, it updates
 * the record's fields first. Only if that update succeeds does it rebuild the workflow's approver
 * rows: it deletes every existing row for the id, inserts role and user rows for each numbered
 * audit step from 1 to AuditLevel, and then inserts the final approvers as step 0 with IsAudit
 * "1". Without the save action, it loads the record and its approver rows into protected fields
 * for the page markup. It also builds input elements whose names match the ones the save branch
 * reads, so a load-then-save round trip keeps the same assignments.
 */
using System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    public class Modi : Permissions
    {
        protected string id = "";
        protected string Title = "";
        protected string Content = "";
        protected string AuditLevel = "";
        protected string AuditType = "";
        protected string IsOpen = "";
        /// <summary>
        /// Holds two input elements per step, from step 0 to AuditLevel; it is filled only on the
        /// non-save path and rendered by the markup.
        /// </summary>
        protected System.Text.StringBuilder StepUsers = new System.Text.StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Base.Fun.Fetch.getpost("id");
            // Both branches depend on this check; a missing or non-numeric id ends the request
            // with a parameter error alert.
            if (Base.Fun.fun.pnumeric(id))
            {
                string action = Base.Fun.Fetch.getpost("action");
                if (action == "save")
                {
                    Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.getpost("Title"));
                    Content = Base.Fun.fun.NoSql(Base.Fun.Fetch.getpost("Content"));
                    // The three numeric settings pass through IsZero, and AuditLevel's result is
                    // later given to int.Parse, so it must come out as an integer string.
                    AuditLevel = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("AuditLevel"));
                    AuditType = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("AuditType"));
                    IsOpen = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsOpen"));
                    var model = new Web.Model.Admin.System.Workflow
                                    {
                                        ID = id,
                                        Title = Title,
                                        Content = Content,
                                        AuditLevel = AuditLevel,
                                        AuditType = AuditType,
                                        IsOpen = IsOpen
                                    };
                    var bll = new Web.BLL.Admin.System.Workflow();
                    // Approver rows are rebuilt only after the main update succeeds; on failure
                    // the stored rows are left as they were.
                    if (bll.Update(model))
                    {
                        var bwu = new Web.BLL.Admin.System.Workflow_User();
                        // One model instance is reused for every insert; Type, UserID and Step are
                        // reassigned before each Insert, and IsAudit stays "0" until the
                        // final-step section below.
                        var mwu = new Web.Model.Admin.System.Workflow_User { WFID = id, IsAudit = "0" };
                        // All existing rows for this workflow are removed first, so the inserts
                        // below replace the saved assignments instead of adding to them.
                        bwu.Delete(id);
                        // Steps run from 1 to AuditLevel; with AuditLevel "3", the fields
                        // RoleID_0_1..RoleID_0_3 and UsersID_0_1..UsersID_0_3 are read, and with
                        // "0" the loop is skipped.
                        for (int i = 1; i <= int.Parse(AuditLevel); i++)
                        {
                            string RoleID = Base.Fun.Fetch.getpost("RoleID_0_" + i);
                            string UserID = Base.Fun.Fetch.getpost("UsersID_0_" + i);
                            // Commas are removed only for the numeric test, so "4,7," passes and
                            // is then split into two role rows, 4 and 7; the split drops the empty
                            // trailing entry.
                            if (Base.Fun.fun.pnumeric(RoleID.Replace(",", "")))
                            {
                                mwu.Type = "1";
                                string[] strTmp = RoleID.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in strTmp)
                                {
                                    mwu.UserID = str;
                                    mwu.Step = i.ToString();
                                    bwu.Insert(mwu);
                                }
                            }
                            if (Base.Fun.fun.pnumeric(UserID.Replace(",", "")))
                            {
                                // Type "0" marks user rows, as Type "1" marks role rows above.
                                mwu.Type = "0";
                                string[] strTmp = UserID.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in strTmp)
                                {
                                    mwu.UserID = str;
                                    mwu.Step = i.ToString();
                                    bwu.Insert(mwu);
                                }
                            }
                        }
                        //最终
                        string RoleID1 = Base.Fun.Fetch.getpost("RoleID_1");
                        string[] RoleIDStr = RoleID1.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // Final approvers are stored as step 0 with IsAudit "1"; these two
                        // assignments stay in effect for the user rows that follow.
                        mwu.IsAudit = "1";
                        mwu.Type = "1";
                        foreach (string str in RoleIDStr)
                        {
                            mwu.UserID = str;
                            mwu.Step = "0";
                            bwu.Insert(mwu);
                        }
                        //最终
                        string UserID1 = Base.Fun.Fetch.getpost("UsersID_1");
                        string[] UserIDStr = UserID1.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        mwu.IsAudit = "1";
                        mwu.Type = "0";
                        foreach (string str in UserIDStr)
                        {
                            mwu.UserID = str;
                            mwu.Step = "0";
                            bwu.Insert(mwu);
                        }
                        // Runs after all rows are written and before the success alert and the
                        // flex1 grid reload.
                        Web.UI.Admin.System.Workflow.Dispose();
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                        Response.Write(GridReload.flexReload("flex1", true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                    }
                    // Every save outcome ends the request here, so the edit form is never rendered
                    // after a save.
                    Response.End();
                    return;
                }
                var bllwf = new Web.BLL.Admin.System.Workflow();
                Web.Model.Admin.System.Workflow modelwf = bllwf.Read(id);
                Title = modelwf.Title;
                Content = modelwf.Content;
                AuditLevel = modelwf.AuditLevel;
                AuditType = modelwf.AuditType;
                IsOpen = modelwf.IsOpen;
                //各级审核的角色与用户（最终审核为第0级），表单名与保存时读取的一致
                var bwuRead = new Web.BLL.Admin.System.Workflow_User();
                var roles = bwuRead.ReadList_Role(id);
                var users = bwuRead.ReadList_User(id);
                // Starts at 0 to include the final step. With AuditLevel "2", it emits six inputs:
                // RoleID_1 and UsersID_1 for step 0, then RoleID_0_1, UsersID_0_1, RoleID_0_2 and
                // UsersID_0_2.
                for (int i = 0; i <= int.Parse(Base.Fun.fun.IsZero(AuditLevel)); i++)
                {
                    string step = i.ToString();
                    // Rows are matched by comparing Step strings and joined with commas, the same
                    // format the save branch splits.
                    StepUsers.Append("<input name=\"" + (i == 0 ? "RoleID_1" : "RoleID_0_" + i) + "\" value=\"" + string.Join(",", roles.FindAll(m => m.Step == step).ConvertAll(m => m.UserID).ToArray()) + "\" />");
                    StepUsers.Append("<input name=\"" + (i == 0 ? "UsersID_1" : "UsersID_0_" + i) + "\" value=\"" + string.Join(",", users.FindAll(m => m.Step == step).ConvertAll(m => m.UserID).ToArray()) + "\" />");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
