/*
 * Edits one content item of a category or a special after the class ID and content permission are
 * checked. A save passes the posted values to Arti.Modi, and any other action writes the edit form
 * from Arti.GetAddStr. A non-empty string from Arti.Modi is written as the error. On success,
 * picture cleanup, an alert and a grid reload follow, with optional static HTML generation. A
 * numeric FieldID addresses a sub-grid keyed by class, type and field, and every path ends the
 * response.
 */
using System;
using VelbeVio.Window;
using VelbeVio.Window.List;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.Language;
using Web.Model.BasicEnum;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.Arti
{
    public class Modi : Permissions
    {
        protected string action;
        protected string Type = "0";
        protected string classID = "", id = "", FieldID = "", ViewFieldID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            classID = Fetch.getpost("classid");
            id = Fetch.getpost("id");
            ViewFieldID = fun.IsZero(Fetch.getpost("ViewFieldID"));
            if (fun.pnumeric(classID))
            {
                Type = fun.IsZero(Fetch.getpost("Type"));
                // The third argument to AddContent is true. Failing this check gives the
                // no-column-permission alert.
                if (CatagroyPermissions.AddContent(classID, Type, true))
                {
                    action = Fetch.getpost("action");
                    if (fun.pnumeric(id))
                    {
                        FieldID = Fetch.getpost("FieldID");
                        if (action.Equals("save"))
                        {
                            // 修改
                            Web.Model.Admin.Arti Arti = new Web.Model.Admin.Arti();
                            string str = Web.UI.Admin.Arti.Modi(classID, id, Type, FieldID, IsOperate, ViewFieldID, this.UserRoles, ref Arti);
                            if (str.Length > 0)
                            {
                                Response.Write(str);
                            }
                            else
                            {
                                // The posted ImgListInput value is handed to Arti_Pic.DelDarbage
                                // only after a successful save.
                                Web.UI.Admin.Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                                WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("修改成功！"));
                                if (fun.pnumeric(FieldID))
                                {
                                    // The sub-grid ID joins class, type and field, e.g. class 5,
                                    // type 0 and field 9 give "flex5_0_9".
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type + "_" + FieldID, id, true));
                                }
                                else
                                {
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID), Type, "modi", classID, id, "", FieldID, "", ""));
                                    Web.Model.Admin.System.SiteInfo SiteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    // With static HTML on, one script reloads the grid. It also
                                    // calls CreateHtml when Arti.IsCreate is set, and adds the
                                    // associated class pages only for items that are audited, have
                                    // status set and are not deleted.
                                    if (SiteInfo.IsCreateHtml.Equals(1))
                                    {
                                        Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type, id, false) + (Arti.IsCreate ? "CreateHtml({action:'contentone',classid:'" + classID + "',specialid:'" + classID + "',id:'" + id + "',ClassType:'" + Type + "'},1);" : "") + (Arti.IsAudit && Arti.IsStatus && !Arti.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classID, Type, id, new ManageType[] { ManageType.CategoryCreate, ManageType.BeCreatingHtml, ManageType.BeReplaceName }) : "") + "</script>");
                                    }
                                    else
                                    {
                                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type, id, true));
                                    }
                                }
                            }
                        }
                        else if (!fun.pnumeric(FieldID) && !Web.UI.Admin.Arti.AddUserRole(Type, classID.ToString(), id.ToString()))
                        {
                            WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此操作权限。"));
                        }
                        else
                        {
                            // 查看
                            Response.Write(Web.UI.Admin.Arti.GetAddStr(classID, id, Type, FieldID, "", IsOperate, Web.Model.Admin.Content.Model_Layout.TypeLayout.Original, ViewFieldID, this.UserRoles));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此栏目权限。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
