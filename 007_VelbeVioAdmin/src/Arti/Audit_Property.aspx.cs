/*
 * Sets an audit property on one existing content record when action is "property", then writes its
 * result and any static-generation script. classid and id must be numeric, and the caller needs
 * both the category permission and, for main content, the per-record role check. For main content,
 * a numeric workflow ID on the category or special blocks the change. After a successful change,
 * the content-model hook runs and CreateHtml and CreateClass calls are queued according to the
 * returned model.
 */
using System;
using Base;
using Base.Fun;
using System.Web.UI.HtmlControls;
using Web.UI.Admin.Manager;
using Web.Language;
using Web.Model.Admin;
using VelbeVio.Window;

namespace VelbeVio.Admin.Arti
{
    public class Audit_Property : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // classid, id and wordtype are read with Fetch.post, while Type and FieldID use
            // Fetch.getpost.
            string ClassID = Fetch.post("classid");
            string ID = Fetch.post("id");
            string Type = fun.IsZero(Fetch.getpost("Type"));
            string WordType=Fetch.post("wordtype");
            string FieldID = Fetch.getpost("FieldID");
            // If either ID is non-numeric, nothing is written before Response.End.
            if (fun.pnumeric(ClassID) && fun.pnumeric(ID))
            {
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ClassID, Type, true))
                {
                    // Field sub-records skip the AddUserRole check; main content needs it.
                    if (fun.pnumeric(FieldID) || Web.UI.Admin.Arti.AddUserRole(Type,ClassID,ID))
                    {
                        string action = Fetch.post("action");
                        switch (action)
                        {
                            // Only "property" does any work; other actions return an empty
                            // response.
                            case "property":
                                string wfid="";
                                // The workflow is looked up only for main content: from Category
                                // when Type is "0", otherwise from Special.
                                if (!fun.pnumeric(FieldID))
                                {
                                    if (Type.Equals("0"))
                                    {
                                        wfid = Web.UI.Admin.Category.GetWorkFlowID(ClassID);
                                    }
                                    else
                                    {
                                        wfid = Web.UI.Admin.Special.GetWorkFlowID(ClassID);
                                    }
                                }
                                // With a numeric workflow ID the property is left unchanged and
                                // nothing is written.
                                if (!fun.pnumeric(wfid))
                                {
                                    //多模型
                                    Web.Model.Admin.Arti modelvr = new Web.Model.Admin.Arti();
                                    // An empty return means failure; otherwise the string is
                                    // written to the client as is.
                                    string result = Web.UI.Admin.Arti.SetPropertyAudit(ID, ClassID, WordType, Type, FieldID, out modelvr);
                                    if (result.Length == 0)
                                    {
                                        Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：设置属性失败。"));
                                    }
                                    else
                                    {
                                        Response.Write(result);
                                        //处理属性引发的静态生成
                                        if (!fun.pnumeric(FieldID))
                                        {
                                            string modelId = Web.UI.Admin.Arti.ContentModelID(Type, ClassID, "");
                                            Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelId, Type, "property", ClassID, ID, WordType, "", "", ""));
                                            // result is reused. The single item's static page is
                                            // queued only when IsCreate is set and Url and
                                            // TemPlate are non-empty.
                                            result = modelvr.IsCreate && modelvr.Url.Length > 0 && modelvr.TemPlate.Length > 0 ? "CreateHtml({action:'contentone',classid:'" + ClassID + "',specialid:'" + ClassID + "',id:'" + ID + "',ClassType:'" + Type + "'},1);" : "";
                                            // CreateClass runs whenever IsCreate is set, receiving
                                            // WordType and ManageType.Add.
                                            result += modelvr.IsCreate ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, Type, WordType, ID, Web.Model.BasicEnum.ManageType.Add) : "";
                                            if (result.Length > 0) Response.Write("<script type=\"text/javascript\">" + result + "</script>");
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                }
            }
            Response.End();
        }
    }
}
