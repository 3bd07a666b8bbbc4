/*
 * Deletes one or more content records, or field sub-records when FieldID is numeric, either
 * outright or from the recycle flow selected by action "recycle". After the category and
 * per-record permission checks, main content first runs CreateClass, then Arti.Del. On success,
 * the matching content-model hook runs ("del" or "delrecycle") and any returned or field-removal
 * script is written before a success alert.
 */
using System;
using Base;
using Base.Fun;
using System.Web.UI.HtmlControls;
using Web.UI.Admin.Manager;
using Web.Model.Admin;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Arti
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id, Type="0", classid = "0", FieldID = "",action;
            id = Fetch.getpost("id");
            classid = Fetch.getpost("classID");
            FieldID = Fetch.getpost("FieldID");
            action = Fetch.getpost("action");
            // id may be a comma list. Example: "4,12" becomes "412" and passes, so the check
            // validates every entry at once.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                Type = fun.IsZero(Fetch.getpost("Type"));
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classid, Type, true))
                {
                    // A numeric FieldID bypasses the per-record role check.
                    if (Web.UI.Admin.Arti.AddUserRole(Type, classid, id) || (fun.pnumeric(FieldID)))
                    {
                        if(!fun.pnumeric(FieldID))
                        {
                            // Runs before the delete and its return value is discarded; main
                            // content only.
                            Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classid, Type, "125", id);
                        }
                        string result=string.Empty;
                        // The fifth argument is true for every action except "recycle"; result
                        // receives a script to run on the client.
                        bool IsOk = Web.UI.Admin.Arti.Del(classid, id, Type, FieldID, !action.Equals("recycle"), out result);
                        if (IsOk)
                        {
                            // Outside recycle, only main content runs the "del" hook and the
                            // returned script.
                            if (!action.Equals("recycle"))
                            {
                                if (!fun.pnumeric(FieldID))
                                {
                                    string modelId = Web.UI.Admin.Arti.ContentModelID(Type, classid, FieldID);
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelId, Type, "del", classid, id, "", FieldID, "", ""));
                                    //执行字段索引结果
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        Response.Write("<script type=\"text/javascript\">" + result + "</script>");
                                    }
                                }
                            }
                            else
                            {
                                // In recycle, the "delrecycle" hook runs for both main content and
                                // field records.
                                string modelId = Web.UI.Admin.Arti.ContentModelID(Type, classid, FieldID);
                                Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelId, Type, "delrecycle", classid, id, "", FieldID, "", ""));
                                //彻底删除
                                if(fun.pnumeric(FieldID))
                                {
                                    Response.Write("<script type=\"text/javascript\">Content_Arti_RemoveField('FieldName_" + classid + "_" + Type + "_" + FieldID + "', '" + id + "');</script>");
                                }
                            }

                            // The success alert follows any scripts written above.
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此栏目权限。"));
                }
            }

            Response.End();
        }
    }
}
