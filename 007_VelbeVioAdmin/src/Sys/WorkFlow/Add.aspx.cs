/*
 * Creates a workflow and its participants in one save. The workflow row is inserted first, and its
 * new ID keys every Workflow_User row written after it. For each audit level i from 1 to
 * AuditLevel, the posted RoleID_0_i and UsersID_0_i lists add role rows (Type 1) and user rows
 * (Type 0) at step i, with IsAudit "0". RoleID_1 and UsersID_1 then add auditor rows at step "0"
 * with IsAudit "1". After the inserts, Workflow.Dispose is called and the "flex1" grid reloads.
 */
using System;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.UI.Admin.System;
using Web.Language;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    public partial class Add : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save")) {

                string title = fun.NoSql(Fetch.getpost("Title"));
                string content = fun.NoSql(Fetch.getpost("Content"));
                string auditLevel = fun.IsZero(Fetch.getpost("AuditLevel"));
                string auditType = fun.IsZero(Fetch.getpost("AuditType"));
                string isOpen = fun.IsZero(Fetch.getpost("IsOpen"));


                Web.Model.Admin.System.Workflow modelInfo = new Web.Model.Admin.System.Workflow();
                modelInfo.Title = title;
                modelInfo.Content = content;
                modelInfo.AuditLevel = auditLevel;
                modelInfo.AuditType = auditType;
                modelInfo.IsOpen = isOpen;

                Web.BLL.Admin.System.Workflow bllWorkflow = new Web.BLL.Admin.System.Workflow();
                modelInfo = bllWorkflow.Insert(modelInfo);
                // A numeric ID on the model returned by Insert is taken as success. Otherwise no
                // participant rows are written.
                if (fun.pnumeric(modelInfo.ID)) {


                    Web.BLL.Admin.System.Workflow_User bllWorkflow_User = new Web.BLL.Admin.System.Workflow_User();
                    // One model object is reused for every insert. Each group must set Type, Step
                    // and IsAudit before its inserts, because earlier values stay on the object.
                    Web.Model.Admin.System.Workflow_User modelWorkflow_User = new Web.Model.Admin.System.Workflow_User();
                    modelWorkflow_User.WFID = modelInfo.ID;
                    modelWorkflow_User.IsAudit = "0";

                    // The loop bound is AuditLevel. For example, AuditLevel 2 reads RoleID_0_1,
                    // UsersID_0_1, RoleID_0_2 and UsersID_0_2. Level 0 runs no iterations.
                    for(int i=1;i<=int.Parse(auditLevel);i++){
                        string roleId = Fetch.getpost("RoleID_0_" + i);
                        string userId = Fetch.getpost("UsersID_0_" + i);

                        //插入部门
                        if (fun.pnumeric(roleId.Replace(",", ""))) {
                            modelWorkflow_User.Type = "1";
                            string[] arr = roleId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var s in arr) {
                                modelWorkflow_User.UserID = s;
                                modelWorkflow_User.Step = i.ToString();
                                bllWorkflow_User.Insert(modelWorkflow_User);
                            }
                        }

                        // Commas are dropped only for the numeric test, so "3,5" is tested as "35"
                        // and then split into rows for 3 and 5. RemoveEmptyEntries makes "3,,5"
                        // give the same two rows.
                        if (fun.pnumeric(userId.Replace(",", ""))) {
                            modelWorkflow_User.Type = "0";
                            string[] arr = userId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var s in arr) {
                                modelWorkflow_User.UserID = s;
                                modelWorkflow_User.Step = i.ToString();
                                bllWorkflow_User.Insert(modelWorkflow_User);
                            }
                        }
                    }

                    //审核部门
                    string roleId_1 = Fetch.getpost("RoleID_1");
                    // The auditor role list is split without a fun.pnumeric test. Each entry
                    // becomes a row at step "0".
                    string[] arr_1 = roleId_1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // IsAudit switches to "1" here and stays "1" for the user auditors below.
                    modelWorkflow_User.IsAudit = "1";
                    modelWorkflow_User.Type = "1";
                    foreach (var s in arr_1) {
                        modelWorkflow_User.UserID = s;
                        modelWorkflow_User.Step = "0";
                        bllWorkflow_User.Insert(modelWorkflow_User);
                    }

                    //审核人
                    string userId_1 = Fetch.getpost("UsersID_1");
                    // Type is set to "0" next, so these entries are stored as users rather than
                    // roles.
                    string[] arr_2 = userId_1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    modelWorkflow_User.IsAudit = "1";
                    modelWorkflow_User.Type = "0";
                    foreach (var s in arr_2) {
                        modelWorkflow_User.UserID = s;
                        modelWorkflow_User.Step = "0";
                        bllWorkflow_User.Insert(modelWorkflow_User);
                    }
                    // Workflow.Dispose runs only after every insert has finished.
                    Web.UI.Admin.System.Workflow.Dispose();
                    WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("添加成功！"));
                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                }else {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                }
                Response.End();
                return;
            }
        }
    }
}
