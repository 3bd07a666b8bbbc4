/*
 * Runs one admin request that either records a workflow audit decision for an article or renders
 * that article's audit panel. The ClassID and ID request values must pass fun.pnumeric. The
 * category or special topic then supplies the workflow ID, the model ID and the content table. The
 * workflow model and the current user's permitted steps decide which steps can be acted on. A save
 * request encodes the decision into the article's audit value, writes a workflow log entry and
 * updates pending tasks. Any other request renders step links, the remark box and the log history
 * from that same audit value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using Web.Language;
using Web.Model.Admin;
using Web.Model.Admin.System;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.NoTable;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 审核工作流
    /// </summary>
    public partial class Lists_AuditWorkFlow : Web.UI.Permissions
    {
        /// <summary>
        /// "0" makes the category lookups run; any other value uses the special-topic lookups, and
        /// only "1" adds the "_Special" table suffix.
        /// </summary>
        protected string Type = "";
        protected string ClassID = "";
        protected string ID = "";
        /// <summary>
        /// Collects the audit panel HTML, which is written out in a single Response.Write at the
        /// end of the display branch.
        /// </summary>
        protected StringBuilder str=new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // All three values come from the request. Type passes through fun.IsZero, while
            // ClassID and ID are used as received once pnumeric accepts them.
            this.Type = fun.IsZero(Fetch.getpost("Type"));
            this.ClassID =Fetch.getpost("ClassID");
            this.ID = Fetch.getpost("ID");
            string workflowid = "";
            // If either check fails, nothing is written and the request falls through to the final
            // Response.End.
            if (fun.pnumeric(ClassID) && fun.pnumeric(ID))
            {
                //获取信息
                string modelid = "";
                // The workflow and model IDs are read from the category or the special topic, so
                // the same article ID resolves against different tables depending on Type.
                if (Type.Equals("0"))
                {
                    workflowid = Web.UI.Admin.Category.GetWorkFlowID(ClassID);
                    modelid = Web.UI.Admin.Category.GetModelId(ClassID);
                }
                else
                {
                    workflowid = Web.UI.Admin.Special.GetWorkFlowID(ClassID);
                    modelid = Web.UI.Admin.Special.GetModelId(ClassID);
                }
                if (fun.pnumeric(workflowid) && fun.pnumeric(modelid))
                {
                    string tablename = Web.UI.Admin.Content.Model.GetModelTableName(modelid);
                    if (tablename.Length > 0)
                    {
                        // Special-topic content sits in the model table name with "_Special"
                        // appended.
                        if(Type.Equals("1"))
                        {
                            tablename +="_Special";
                        }
                        //工作流信息
                         Web.Model.Admin.System.Workflow mw=Web.UI.Admin.System.Workflow.ReadWorkFlowModelMessage(workflowid); 
                         // If no workflow model is found, the response stays empty.
                         if(mw!=null){  
                             //获取当前用户审核权限级别
                             Dictionary<string, string> art = new Dictionary<string, string>();
                             // A super admin skips the permission lookups, so art stays empty and
                             // every later SuperAdmin check grants access without it.
                             if (!base.SuperAdmin)
                             {
                                 if (IsAudit)
                                 {
                                     // AddContent receives the permission flags by ref and may
                                     // rewrite them for this class, so IsAudit is tested again
                                     // afterwards instead of reusing this result.
                                     CatagroyPermissions.AddContent(ClassID, Type, true,ref IsOperate, ref IsAdd,ref IsModi, ref IsDel,ref IsAudit,ref IsOrder);
                                 }
                                 // art holds the workflow steps this user or their roles may
                                 // audit, keyed by step number as a string.
                                 if (IsAudit)
                                 {
                                     art = Web.UI.Admin.System.Workflow.UserWorkFlowStep(workflowid, base.UserID, base.UserRoles);
                                 }
                             }
                            // modelart is passed by ref to SetPropertyAudit later, so its flags
                            // read after that call come from whatever that call leaves in it.
                            Web.Model.Admin.Arti modelart= Web.UI.Admin.Arti.ArtiCreateUrl(modelid, tablename, Type, ID);
                             //审核文章
                             if (modelart.IsStatus && !modelart.IsDel)
                             {
                                 // Audit value encoding: "1" means fully approved, "0" or no value
                                 // means not started, and a leading "-" marks a rejection.
                                 // Sequential workflows store the passed step digits followed by
                                 // "0", e.g. "120". Workflows of any other type store the step
                                 // followed by "00001", e.g. "300001".
                                 string audit = modelart.AuditValue;
                                 string act = Fetch.getpost("action");
                                 // A save request writes its result and ends the response; any
                                 // other action renders the audit panel.
                                 if (act.Equals("save"))
                                 {
                                     string step = Fetch.getpost("Step");
                                     string nocontent = Fetch.getpost("NoContent");
                                     string ok = Fetch.getpost("ok");
                                     if (fun.pnumeric(step))
                                     {
                                         // A non-super admin needs both the IsAudit flag and the
                                         // posted step among their permitted workflow steps.
                                         if (base.SuperAdmin || (IsAudit && art.ContainsKey(step)))
                                         {
                                             string newaudit = "";
                                             // Having no value, "0" or a completed "1" all restart
                                             // encoding from the posted step alone, e.g. step "1"
                                             // gives "10" sequentially or "100001" otherwise.
                                             if (audit == "" || audit == "0" || audit == "1")
                                             {
                                                 if (mw.AuditType.Equals("0"))
                                                 {
                                                     newaudit = step + "0";
                                                 }
                                                 else
                                                 {
                                                     newaudit = step + "00001";
                                                 }
                                             }
                                             else
                                             {
                                                 // In sequential mode the posted step is removed from
                                                 // the existing digits and appended last, so the
                                                 // final digit before "0" is always the step just
                                                 // acted on.
                                                 if (mw.AuditType.Equals("0"))
                                                 {
                                                     audit = audit.Replace(step, "");
                                                     // Math.Abs drops a leading "-", so a rejected value
                                                     // is rebuilt the same way as an open one, e.g. "-10"
                                                     // becomes "10".
                                                     string Values = Math.Abs(int.Parse(audit)) + "";
                                                     newaudit = "";
                                                     // Collects, in ascending order, the digits 1 to 9
                                                     // still present. The trailing "0" is never
                                                     // collected, so it is not duplicated.
                                                     for (int i = 1; i <= 9; i++)
                                                     {
                                                         if (Values.Contains(i + "") && !i.ToString().Equals(step))
                                                         {
                                                             newaudit += i;
                                                         }
                                                     }
                                                     // Example: audit "10" with step "2" leaves Values
                                                     // "10"; digit 1 is kept, and appending "2" and "0"
                                                     // gives "120".
                                                     newaudit = newaudit + step+ "0";
                                                 }
                                                 else
                                                 {
                                                     // Outside sequential mode only the latest step is
                                                     // kept, whatever was recorded before.
                                                     newaudit = step + "00001";
                                                 }
                                             }
                                             // A rejection keeps the encoded steps but adds a
                                             // leading "-", e.g. "-120"; only approvals can
                                             // complete the workflow.
                                             if (ok.Equals("no"))
                                             {
                                                 newaudit = "-" + newaudit;
                                             }
                                             else
                                             {
                                                 // Sequential completion means one digit per level
                                                 // plus the trailing "0", e.g. AuditLevel "2" and
                                                 // "120" give length 3 and the value becomes "1". In
                                                 // the other mode, completion is tested by whether
                                                 // the encoded value begins with the AuditLevel text,
                                                 // e.g. level "3" and "300001".
                                                 if (mw.AuditType.Equals("0"))
                                                 {
                                                     //顺序审核
                                                     if (newaudit.Length == int.Parse(mw.AuditLevel) + 1)
                                                     {
                                                         newaudit = "1";
                                                     }
                                                 }
                                                 else
                                                 {
                                                     //任意审核
                                                     if (newaudit.StartsWith(mw.AuditLevel))
                                                     {
                                                         newaudit = "1";
                                                     }
                                                 }
                                             }
                                             //更新文章状态
                                             Web.UI.Admin.Arti.SetPropertyAudit(ID, ClassID, Type, newaudit,ref modelart);
                                             //写入工作流日志
                                             Web.Model.Admin.System.Workflow_Log wl = new Web.Model.Admin.System.Workflow_Log();
                                             // Every decision, approval or rejection, gets a log
                                             // row, with the remark text taken from the NoContent
                                             // field.
                                             wl.Type = Type;
                                             wl.ClassID = ClassID;
                                             wl.ArtiID = ID;
                                             // Only an ok value of "no" logs status "0"; any other
                                             // value, including a missing one, counts as approval.
                                             wl.Status = ok.Equals("no") ? "0" : "1";
                                             wl.Step = step;
                                             wl.UserName = base.UserName;
                                             wl.Content = nocontent;
                                             Web.BLL.Admin.System.Workflow_Log wl2 = new Web.BLL.Admin.System.Workflow_Log();
                                             wl2.Insert(wl);
                                             // On rejection, existing tasks for the article are
                                             // replaced by a rebut task for the article's author,
                                             // and its generated page file is removed if a URL
                                             // exists.
                                             if (newaudit == "0" || newaudit.StartsWith("-"))
                                             {
                                                 //删除原退稿任务
                                                 Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                                 Web.UI.Admin.System.TaskMess.Add_ArtiRebut(Type, ClassID, ID, modelart.Title, modelart.AddUser);
                                                 //删除文件
                                                 if (modelart.Url.Length > 0)
                                                 {
                                                     DelFile.ArtiDelFile(modelart.Url, modelart.TemPlate, modelart.DoMainID);
                                                 }
                                             }
                                             else if (newaudit.Equals("1"))
                                             {
                                                 //删除原退稿任务
                                                 Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                             }
                                             else
                                             {
                                                 // A partial approval queues an audit message keyed
                                                 // by the numeric step just completed.
                                                 Web.UI.Admin.System.Workflow.AddAuditMess(Type, ClassID,ID, modelart.Title, int.Parse(step));
                                             }
                                             // Writes the output of RunFileName for the "isaudit"
                                             // property on this article's content model before the
                                             // client script.
                                             base.Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassID, ""), Type, "property", ClassID, ID, "isaudit", "","","")); 
                                             // The client script reloads this class's grid row,
                                             // regenerates the article page when IsCreate is set,
                                             // and runs the associated class creation only for
                                             // audited, active, non-deleted content.
                                             base.Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + ClassID + "_" + Type,ID,false) + (modelart.IsCreate ? "CreateHtml({action:'contentone',classid:'" + ClassID + "',specialid:'" + ClassID + "',id:'" + ID + "',ClassType:'" + Type + "'},1);" : "") + (modelart.IsAudit && modelart.IsStatus && !modelart.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, Type, "isaudit", ID,Web.Model.BasicEnum.ManageType.Add) : "") + "</script>");
                                         }
                                         else
                                         {
                                             // The format argument is the posted step.
                                             WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：您没有此审的权限。"), step));
                                         }
                                     }
                                     else
                                     {
                                         WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：未选择工作流步骤。"));
                                     }
                                     // Ends the save request here, so the panel-rendering branch
                                     // never runs after a save.
                                     Response.End();
                                 }
                                 else
                                 {
                                     
                                     // In the panel, each step becomes a link whose user attribute
                                     // is "1" when the viewer may act on that step, and whose CSS
                                     // classes show its state.
                                     str.Append("<div id=\"WorkFlowAudit\"><fieldset style=\"padding:5px;margin:5px;\"><legend>" + Language.getKeyValue("工作流审核步骤") + "</legend><div class=\"audit_list\">");
                                     // view receives the first step the viewer should act on and
                                     // is posted back in the hidden Step field; it stays 0 when
                                     // there is none.
                                     int view = 0;
                                     // When fully approved, every level from 1 to AuditLevel is
                                     // shown as passed.
                                     if (audit.Equals("1"))
                                     {
                                         //审核完成
                                         for (int i = 1; i <= int.Parse(mw.AuditLevel); i++)
                                         {
                                             if (base.SuperAdmin || art.ContainsKey(i.ToString()))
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
                                         // Recovers the step number in the non-sequential
                                         // encoding, e.g. "300001" or "-300001" gives 3. A
                                         // sequential value such as "120" gives 0.
                                         int Values = audit.Length > 0 ? Math.Abs(int.Parse(audit)) / 100000 : 0;
                                         //审核中
                                         for (int i = 1; i <= int.Parse(mw.AuditLevel); i++)
                                         {
                                             // A step counts as handled if, in the step+"00001"
                                             // form, it is at or below the recorded step, or if,
                                             // in the digits+"0" form, its digit appears. Example:
                                             // sequential "10" marks step 1 handled, and "200001"
                                             // marks steps 1 and 2 handled.
                                             if (i <= Values && audit.EndsWith("1") || audit.Contains(i.ToString()) && audit.EndsWith("0"))
                                             {
                                                 //审核不通过的
                                                 if ((audit.StartsWith("-" + i) && audit.EndsWith("1")) || (audit.StartsWith("-") && audit.EndsWith(i + "0") && audit.EndsWith("0")))
                                                 {
                                                     // The rejecting step is the one right after "-" in
                                                     // the step+"00001" form, or the last digit before
                                                     // "0" in the sequential form. The first such step
                                                     // the viewer may act on is preselected.
                                                     if (base.SuperAdmin || art.ContainsKey(i.ToString()))
                                                     {
                                                         str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_no" + (view == 0 ? " select" : "") + "\">" + i + "</a>");
                                                         if (view == 0)
                                                         {
                                                             view = i;
                                                         }
                                                     }
                                                     else
                                                     {
                                                         str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_no\">" + i + "</a>");
                                                     }
                                                 }
                                                 else
                                                 {
                                                     //其他
                                                     if (base.SuperAdmin || art.ContainsKey(i.ToString()))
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
                                                 //未审核的
                                                 //被否决的
                                                 if (audit.StartsWith("-"))
                                                 {
                                                     // Once rejected, steps past the handled ones are
                                                     // shown without the user flag, so nobody can select
                                                     // them.
                                                     str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i + "</a>");
                                                 }
                                                 else
                                                 {
                                                     // The first unhandled step becomes the current one.
                                                     // view is set to it even when the viewer lacks that
                                                     // step, which blocks later steps from taking it.
                                                     if (view == 0)
                                                     {
                                                         //当前审核
                                                         if (base.SuperAdmin || art.ContainsKey(i.ToString()))
                                                         {
                                                             str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view select\">" + i + "</a>");
                                                         }
                                                         else
                                                         {
                                                             str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i + "</a>");
                                                         }
                                                         view = i;
                                                     }
                                                     else
                                                     {
                                                         //未审核
                                                         if (base.SuperAdmin || art.ContainsKey(i.ToString()))
                                                         {
                                                             // For later steps the viewer may audit, AuditType
                                                             // "1" adds the "view" class and the sequential mode
                                                             // leaves it off.
                                                             if (mw.AuditType.Equals("1"))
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
                                     }
                                     str.Append("</div></fieldset>");
                                     if (IsAudit)
                                     {
                                         // The remark box and hidden Step field appear only for
                                         // users holding IsAudit. Super admins rely on that flag
                                         // too, since it is not overridden for them.
                                         str.Append("<input type=\"hidden\" name=\"Step\" id=\"Step\" value=\"" + view + "\"/>");
                                         str.Append("<fieldset style=\"padding:5px;margin:5px;\"><legend>"+Language.getKeyValue("备注")+"</legend><textarea name=\"NoContent\" style=\"width:360px;height:50px;\"></textarea></fieldset>");
                                     }
                                     // The log area is taller when the remark box is absent, which
                                     // keeps the overall panel height about the same.
                                     str.Append("<div style=\"height:"+(IsAudit?"135":"185")+"px;overflow-x:hidden;overflow-y:auto;text-align:left;\">");
                                     str.Append(Web.UI.Admin.System.Workflow_Log.ReadWorkFlowLog(Type, ClassID, ID));
                                     str.Append("</div>");
                                     str.Append("</div>");
                                     Response.Write(str.ToString());
                                 }
                             }
                             else
                             {
                                 // Content that fails the IsStatus and not-IsDel check gets an
                                 // alert instead of the panel.
                                 WindowsReturn.WindowsReturnAlert(Language.getKeyValue("草稿或回收站内容，不需要审核。"));
                             } 
                         }
                    }
                }
            }
             // Ends every path that reaches here, including failed lookups, which return an empty
             // response.
             Response.End();     
        }
    }
}
