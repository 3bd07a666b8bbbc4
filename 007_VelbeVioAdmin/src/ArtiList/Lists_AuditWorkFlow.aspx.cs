/*
 * Handles the workflow audit of one content item, identified by a model ID, a row ID and a Type
 * flag. Page_Load first looks up the item's category value through the model's "catid" field. It
 * then finds the workflow bound to that category or special and reads its AuditType and
 * AuditLevel. With action=save, it encodes the posted step's approval or rejection into a new
 * audit value, stores it, logs it, updates task messages and writes a grid-reload script.
 * Otherwise it renders the step buttons, a remark box and the audit log. When there is no numeric
 * workflow ID, auditors get a single audit toggle instead.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.BLL;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using Web.Model.BasicEnum;
using Web.UI.Admin.NoTable;
using Fun = Base.Fun;
using Language = Web.Language;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Lists_AuditWorkFlow : Permissions
    {
        /// <summary>
        /// Table selector read from the request. "1" appends "_Special" to the model table and
        /// takes the workflow from Special, and "0" takes it from Category. Any other value also
        /// takes the workflow from Special but keeps the plain table name.
        /// </summary>
        protected string Type = "";
        /// <summary>
        /// Model and row IDs from the request. Both must pass pnumeric, or the page writes nothing
        /// and stops at the final Response.End.
        /// </summary>
        protected string modelID = "";
        protected string ID = "";
        /// <summary>
        /// Collects the HTML of the display branch only; the save branch writes its output directly
        /// to the response.
        /// </summary>
        protected StringBuilder str = new StringBuilder();
        /// <summary>
        /// 页面加载事件。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            modelID = Fetch.getpost("modelID");
            ID = Fetch.getpost("ID");
            string workflowid = "";
            // Each failed check in this nested chain falls through to the final Response.End with
            // an empty body, and no error is shown.
            if (Fun.fun.pnumeric(modelID) && Fun.fun.pnumeric(ID))
            {
                // Columns are located by FieldType, so the actual column names come from the model
                // definition. A model lacking an "isaudit" or a "catid" field produces no output.
                List<Web.Model.Admin.Content.Model_Field> list_field = Web.UI.Admin.Content.Model_Field.GetAllModel_Field(modelID, "");
                if (list_field.Count > 0)
                {
                    string tableName = Model.GetModelTableName(modelID);
                    if (tableName.Length > 0)
                    {
                        Web.Model.Admin.Content.Model_Field mfield = list_field.Find(mf => mf.FieldType == "isaudit");
                        if (mfield != null)
                        {
                            // The audit column name is used only by the fallback toggle, which
                            // runs when the category has no workflow.
                            string isaudit = mfield.FieldName;
                            mfield = list_field.Find(mf => mf.FieldType == "catid");
                            if (mfield != null)
                            {
                                string catid = mfield.FieldName;
                                // The helper exists only for the category lookup and is disposed
                                // right after it, before any workflow calls run.
                                Base.Conn.Database helper = new Base.Conn.Database();
                                if (Type.Equals("1"))
                                {
                                    // The suffixed table name is also what ArtiCreateUrl receives
                                    // below, so both read the same row.
                                    tableName = tableName + "_Special";
                                }
                                // Reads the category or special value of the row; this value
                                // selects the workflow and keys the log and task messages.
                                string readClassid = helper.GetValue("select top 1 [" + catid + "] From [" + tableName + "] Where [ID]=" + ID).ToString();
                                helper.Dispose();
                                // A non-numeric category value stops all processing silently.
                                if (Fun.fun.pnumeric(readClassid))
                                {
                                    // Type "0" reads the workflow bound to the category; every
                                    // other Type reads it from the special.
                                    if (Type.Equals("0"))
                                    {
                                        workflowid = Web.UI.Admin.Category.GetWorkFlowID(readClassid);
                                    }
                                    else
                                    {
                                        workflowid = Web.UI.Admin.Special.GetWorkFlowID(readClassid);
                                    }
                                    // A numeric workflow ID enables the step-based audit;
                                    // otherwise the else branch at the end applies the
                                    // single-switch audit.
                                    if (Fun.fun.pnumeric(workflowid))
                                    {
                                        Web.Model.Admin.System.Workflow model = Workflow.ReadWorkFlowModelMessage(workflowid);
                                        if (model != null)
                                        {
                                            // Stays empty unless the user is a non-super auditor,
                                            // which is why each permission test checks SuperAdmin
                                            // first. Keys are step numbers as text and are matched
                                            // against the posted Step and the loop index.
                                            Dictionary<string, string> AuditStepDic = new Dictionary<string, string>();
                                            if (!SuperAdmin && IsAudit)
                                            {
                                                AuditStepDic = Workflow.UserWorkFlowStep(workflowid, UserID, UserRoles);
                                            }
                                            // "save" applies a decision; any other value renders
                                            // the audit panel.
                                            string action = Fetch.getpost("action");
                                            // setup carries the item's status, deletion flag,
                                            // current AuditValue, title, author, URL and template.
                                            // It is passed by ref to SetPropertyAudit later.
                                            Web.Model.Admin.Arti setup = Web.UI.Admin.Arti.ArtiCreateUrl(modelID, tableName, Type, ID);
                                            // Only live, non-deleted items are audited; drafts and
                                            // recycled items get an alert instead.
                                            if (setup.IsStatus && !setup.IsDel)
                                            {
                                                // Audit value encoding as read and written here. "1"
                                                // shows every level as passed. AuditType "0" stores
                                                // the approved step digits followed by "0", so "130"
                                                // means steps 1 and 3. Other types store the latest
                                                // step followed by "00001", so "200001" means step
                                                // 2. A leading "-" marks a rejection.
                                                string auditvalue = setup.AuditValue;
                                                if (action.Equals("save"))
                                                {
                                                    string step = Fetch.getpost("Step");
                                                    if (Fun.fun.pnumeric(step))
                                                    {
                                                        // Super admins may act on any step. Other users need
                                                        // IsAudit and the posted step among their own
                                                        // workflow steps.
                                                        if (SuperAdmin || (IsAudit && AuditStepDic.ContainsKey(step)))
                                                        {
                                                            // NoContent is the remark typed into the panel's
                                                            // textarea; it is stored only in the log entry.
                                                            string nocontent = Fetch.getpost("NoContent");
                                                            string ok = Fetch.getpost("ok");
                                                            string ri = "";
                                                            // An empty, "0" or "1" value restarts from the
                                                            // posted step alone. For example, step "2" gives
                                                            // "20" for AuditType "0" and "200001" otherwise.
                                                            if ((auditvalue == "" || auditvalue == "0" || auditvalue == "1"))
                                                            {
                                                                if (model.AuditType.Equals("0"))
                                                                {
                                                                    ri = step + "0";
                                                                }
                                                                else
                                                                {
                                                                    ri = step + "00001";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (model.AuditType.Equals("0"))
                                                                {
                                                                    // Any-order mode rebuilds the set of approved steps.
                                                                    // It removes the step text, drops the sign with
                                                                    // Math.Abs, keeps digits 1 to 9 in ascending order
                                                                    // except the step, then appends the step and "0".
                                                                    // Example: value "-130" with step "2" becomes 130,
                                                                    // then "13", then "1320". A rejected value is
                                                                    // thereby resumed as approvals.
                                                                    auditvalue = auditvalue.Replace(step, "");
                                                                    string tmpa = Math.Abs(int.Parse(auditvalue)).ToString();
                                                                    ri = "";
                                                                    for (int i = 1; i <= 9; i++)
                                                                    {
                                                                        if (tmpa.Contains(i.ToString()) && !i.ToString().Equals(step))
                                                                        {
                                                                            ri += i.ToString();
                                                                        }
                                                                    }
                                                                    ri = ri + step + "0";
                                                                }
                                                                else
                                                                {
                                                                    // In-order mode records only the posted step as the
                                                                    // latest one, whatever the previous value was.
                                                                    ri = step + "00001";
                                                                }
                                                            }
                                                            // A rejection keeps the step encoding and negates
                                                            // it, for example "1320" becomes "-1320" and
                                                            // "300001" becomes "-300001". The display branch
                                                            // reads the sign back to mark the rejecting level.
                                                            if (ok.Equals("no"))
                                                            {
                                                                ri = "-" + ri;
                                                            }
                                                            else
                                                            {
                                                                // An approval completes the workflow once all levels
                                                                // are covered, and the value collapses to "1". In
                                                                // any-order mode the digits plus the trailing "0"
                                                                // must number AuditLevel+1 characters, so with level
                                                                // 3, "1230" becomes "1". In order mode the value
                                                                // must start with AuditLevel, so with level "3",
                                                                // step 3 turns "300001" into "1".
                                                                if (model.AuditType.Equals("0"))
                                                                {
                                                                    if (ri.Length == int.Parse(model.AuditLevel) + 1)
                                                                    {
                                                                        ri = "1";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (ri.StartsWith(model.AuditLevel))
                                                                    {
                                                                        ri = "1";
                                                                    }
                                                                }
                                                            }
                                                            // Stores the new value for the item. setup goes by
                                                            // ref, so the flags read when building the script
                                                            // below are taken after this call.
                                                            Web.UI.Admin.Arti.SetPropertyAudit(ID, readClassid, Type, ri, ref setup);
                                                            // Writes one log row per decision: Status "0" for a
                                                            // rejection and "1" otherwise, plus the step, user
                                                            // name and remark. The display branch lists these
                                                            // rows through ReadWorkFlowLog using the same Type,
                                                            // class and item keys.
                                                            Web.Model.Admin.System.Workflow_Log workflowlogmodel = new Web.Model.Admin.System.Workflow_Log();
                                                            workflowlogmodel.Type = Type;
                                                            workflowlogmodel.ClassID = readClassid;
                                                            workflowlogmodel.ArtiID = ID;
                                                            workflowlogmodel.Status = ok.Equals("no") ? "0" : "1";
                                                            workflowlogmodel.Step = step;
                                                            workflowlogmodel.UserName = UserName;
                                                            workflowlogmodel.Content = nocontent;
                                                            Web.BLL.Admin.System.Workflow_Log worlfowlog = new Web.BLL.Admin.System.Workflow_Log();
                                                            worlfowlog.Insert(workflowlogmodel);
                                                            // On a value of "0" or a rejection, pending task
                                                            // messages are replaced by a rebut message to the
                                                            // item's author. When the item has a URL, that URL
                                                            // is passed to ArtiDelFile with its template and
                                                            // domain.
                                                            if (ri == "0" || ri.StartsWith("-"))
                                                            {
                                                                TaskMess.Delete(Type, readClassid, ID);
                                                                TaskMess.Add_ArtiRebut(Type, readClassid, ID, setup.Title, setup.AddUser);
                                                                if (setup.Url.Length > 0)
                                                                {
                                                                    DelFile.ArtiDelFile(setup.Url, setup.TemPlate, setup.DoMainID);
                                                                }
                                                            }
                                                            else if (ri.Equals("1"))
                                                            {
                                                                TaskMess.Delete(Type, readClassid, ID);
                                                            }
                                                            else
                                                            {
                                                                // An intermediate approval adds an audit message
                                                                // carrying the step just approved, as a number.
                                                                Workflow.AddAuditMess(Type, readClassid, ID, setup.Title, int.Parse(step));
                                                            }
                                                            // Writes output for the calling page: first
                                                            // RunFileName's property output for the item's
                                                            // content model, then a script block.
                                                            Response.Write(Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, readClassid, ""), Type, "property", readClassid, ID, "isaudit", "", "", ""));
                                                            // The script reloads the grid row in
                                                            // "flex{classid}_{Type}". The class value is passed
                                                            // as both classid and specialid, so CreateHtml works
                                                            // for either Type. The CreateHtml call is added only
                                                            // when setup.IsCreate is set, and CreateClass output
                                                            // only when setup reports IsAudit and IsStatus and
                                                            // not IsDel.
                                                            Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + readClassid + "_" + Type, ID, false) + (setup.IsCreate ? "CreateHtml({action:'contentone',classid:'" + readClassid + "',specialid:'" + readClassid + "',id:'" + ID + "',ClassType:'" + Type + "'},1);" : "") + (setup.IsAudit && setup.IsStatus && !setup.IsDel ? CategorySpecial_AssociateCreate.CreateClass(readClassid, Type, "isaudit", ID, new[] { ManageType.custom }) : "") + "</script>");
                                                        }
                                                        else
                                                        {
                                                            WindowsReturn.WindowsReturnAlert(string.Format(Language.Language.getKeyValue("错误：你没有审的权限。"), step));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A missing or non-numeric Step is reported as no
                                                        // workflow step having been chosen.
                                                        WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：未选择工作流步骤。"));
                                                    }
                                                    // Ends every save outcome here, so the panel HTML in
                                                    // the else branch is never written after a decision.
                                                    Response.End();
                                                }
                                                else
                                                {
                                                    //当前审核等级。
                                                    str.Append("<div id=\"WorkFlowAudit\"><fieldset style=\"padding:5px;margin:5px;\"><legend>" + Language.Language.getKeyValue("工作流审核步骤") + "</legend><div class=\"audit_list\">");
                                                    // The step preselected for the next decision, posted
                                                    // back through the hidden Step input; it is 0 when
                                                    // none applies. It becomes the first rejected level
                                                    // the user may act on, otherwise the first level not
                                                    // yet reached.
                                                    int audindex = 0;
                                                    // Fully approved: every level is drawn as passed,
                                                    // and user="1" marks buttons the current user may
                                                    // click.
                                                    if (auditvalue.Equals("1"))
                                                    {
                                                        for (int i = 1; i <= int.Parse(model.AuditLevel); i++)
                                                        {
                                                            if (SuperAdmin || AuditStepDic.ContainsKey(i.ToString()))
                                                            {
                                                                str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_ok\">" + i + "</a>");
                                                            }
                                                            else
                                                            {
                                                                str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_ok view\">" + i + "</a>");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // In-order values keep the step in the digits above
                                                        // the "00001" suffix, so dividing by 100000 recovers
                                                        // it; for example "-300001" gives 3. Any-order
                                                        // values such as "130" give 0 and rely on the digit
                                                        // test below.
                                                        int auditstep = auditvalue.Length > 0 ? Math.Abs(int.Parse(auditvalue)) / 100000 : 0;
                                                        for (int i = 1; i <= int.Parse(model.AuditLevel); i++)
                                                        {
                                                            // A level counts as reached when it is at or below
                                                            // the in-order step (value ending in "1") or when
                                                            // its digit appears in an any-order value (ending in
                                                            // "0"). For example, "130" reaches levels 1 and 3
                                                            // but not 2.
                                                            if ((i <= auditstep && auditvalue.EndsWith("1")) || ((auditvalue.Contains(i.ToString()) && auditvalue.EndsWith("0"))))
                                                            {
                                                                // A reached level is the rejecting one in two cases.
                                                                // Either an in-order value starts with "-" and the
                                                                // level, or a rejected any-order value ends with the
                                                                // level and "0". For example, "-300001" and "-130"
                                                                // both mark level 3.
                                                                if ((auditvalue.StartsWith("-" + i) && auditvalue.EndsWith("1")) || (auditvalue.StartsWith("-") && auditvalue.EndsWith(i + "0") && auditvalue.EndsWith("0")))
                                                                {
                                                                    if (SuperAdmin || AuditStepDic.ContainsKey(i.ToString()))
                                                                    {
                                                                        // The first rejected level the user may act on gets
                                                                        // "select" and becomes the preselected step.
                                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_no" + (audindex == 0 ? " select" : "") + "\">" + i + "</a>");
                                                                        if (audindex == 0)
                                                                        {
                                                                            audindex = i;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_no\">" + i + "</a>");
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (SuperAdmin || AuditStepDic.ContainsKey(i.ToString()))
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_ok\">" + i + "</a>");
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_ok\">" + i + "</a>");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // In a rejected item, no unreached level is offered
                                                                // as a choice.
                                                                if (auditvalue.StartsWith("-"))
                                                                {
                                                                    str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i + "</a>");
                                                                }
                                                                else if (audindex == 0)
                                                                {
                                                                    // The first unreached level becomes audindex even
                                                                    // when the user cannot act on it, so no later level
                                                                    // is preselected. For example, "130" shows levels 1
                                                                    // and 3 as passed and selects level 2.
                                                                    if (SuperAdmin || AuditStepDic.ContainsKey(i.ToString()))
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view select\">" + i + "</a>");
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i + "</a>");
                                                                    }
                                                                    audindex = i;
                                                                }
                                                                else
                                                                {
                                                                    if (SuperAdmin || AuditStepDic.ContainsKey(i.ToString()))
                                                                    {
                                                                        // In-order workflows give later pending levels the
                                                                        // extra "view" class, while any-order workflows
                                                                        // leave them plain audit_view. user stays "1" in
                                                                        // both cases.
                                                                        if (model.AuditType.Equals("1"))
                                                                        {
                                                                            str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view view\">" + i + "</a>");
                                                                        }
                                                                        else
                                                                        {
                                                                            str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view\">" + i + "</a>");
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i + "</a>");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    str.Append("</div></fieldset>");
                                                    // Only auditors get the hidden Step, which the save
                                                    // request reads, and the remark box. Non-auditors
                                                    // get a taller log area instead.
                                                    if (IsAudit)
                                                    {
                                                        str.Append("<input type=\"hidden\" name=\"Step\" id=\"Step\" value=\"" + audindex + "\"/><fieldset style=\"padding:5px;margin:5px;\"><legend>" + Language.Language.getKeyValue("备注") + "</legend><textarea name=\"NoContent\" style=\"width:360px;height:50px;\"></textarea></fieldset>");
                                                    }
                                                    str.Append("<div style=\"height:" + (IsAudit ? "135px" : "185px") + ";overflow-x:hidden;overflow-y:auto;text-align:left;\">");
                                                    // Appends this item's workflow log below the
                                                    // buttons.
                                                    str.Append(Workflow_Log.ReadWorkFlowLog(Type, readClassid, ID));
                                                    str.Append("</div>");
                                                    str.Append("</div>");
                                                    // This branch has no Response.End of its own; the
                                                    // one at the end of the method closes it.
                                                    Response.Write(str.ToString());
                                                }
                                            }
                                            else
                                            {
                                                WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("草稿或回收站内容，不需要审核。"));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a workflow, only auditors may act, and their
                                        // request toggles the audit through the model's audit
                                        // column.
                                        if (IsAudit)
                                        {
                                            // An empty result means the update failed. A result
                                            // starting with "1" means approved, so pending task
                                            // messages are dropped.
                                            string ri = Web.UI.Admin.Arti.SetPropertyAudit(ID, modelID, isaudit, Type);
                                            if (ri.Length == 0)
                                            {
                                                WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：设置属性失败。"));
                                            }
                                            else
                                            {
                                                if (ri.StartsWith("1"))
                                                {
                                                    TaskMess.Delete(Type, readClassid, ID);
                                                }
                                                // Unlike the workflow path, RunFileName receives the
                                                // model ID directly with an empty class, and the raw
                                                // result is echoed after it.
                                                Response.Write(Model.RunFileName(modelID, Type, "property", "", ID, "isaudit", "", "", ""));
                                                Response.Write(ri);
                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：您没有此操作权限。"));
                                        }
                                        Response.End();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached by every failed check with nothing written, and by the display branch after
            // its HTML, including when no workflow model was found.
            Response.End();
        }
    }
}
