/*
 * Applies a property change to one content item and writes the resulting script. It needs classid
 * and id to pass pnumeric and needs content-add permission on the class for Type. After that,
 * either a numeric FieldID or a passing Arti.AddUserRole is required, and only the "property"
 * action does anything. After Arti.SetProperty succeeds, its output is written; when FieldID is
 * not numeric, the model's run-file hook follows, and generation scripts follow too if the item is
 * marked for creation.
 */
using System;
using Base.Fun;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin;
using Web.Model.BasicEnum;
using System.Web.UI;
using VelbeVio.Window;
namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 内容管理类
    /// </summary>
    public partial class Operate_Property : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

                string ClassId = Fetch.post("classid");
                string id = Fetch.post("id");
                string Type = fun.IsZero(Fetch.getpost("Type"));
                string strwordtype = Fetch.post("wordtype");
                string FieldID = Fetch.getpost("FieldID");

                if (fun.pnumeric(ClassId) && fun.pnumeric(id))
                {
                    if (CatagroyPermissions.AddContent(ClassId, Type, true))
                    {

                        // A numeric FieldID skips the per-item role check.
                        if (fun.pnumeric( FieldID) || Web.UI.Admin.Arti.AddUserRole(Type, ClassId, id))
                        {
                        string action = Fetch.post("action");
                        // Any action other than "property" leaves the switch without writing
                        // anything, and the page renders.
                        switch (action)
                        {
                            case "property":
                                Web.Model.Admin.Arti L = new Web.Model.Admin.Arti();
                                // SetProperty fills L by ref, and its IsCreate flag decides below
                                // whether generation scripts are emitted. An empty return string
                                // is treated as failure.
                                string strreturn = Web.UI.Admin.Arti.SetProperty(id, ClassId, strwordtype, Type, FieldID, ref L);
                                if (strreturn.Length == 0)
                                {
                                    WindowsReturn.WindowsReturnAlert("" + Language.getKeyValue("错误：设置属性失败。"));
                                }
                                else
                                {
                                    Response.Write(strreturn);

                                    if (!fun.pnumeric(FieldID))
                                    {
                                        Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassId, FieldID), Type, "property", ClassId, id, strwordtype, FieldID, "", ""));
                                        // For ClassId 7, id 42 and Type 0 this yields
                                        // CreateHtml({action:'contentone',classid:'7',specialid:'7',id:'42',ClassType:'0'},1);
                                        // with ClassId used for both classid and specialid.
                                        strreturn = (L.IsCreate) ? "CreateHtml({action:'contentone',classid:'" + ClassId + "',specialid:'" + ClassId + "',id:'" + id + "',ClassType:'" + Type + "'},1);" : "";
                                        // Related category or special pages are generated for a
                                        // Property change only when IsCreate is set.
                                        strreturn += (L.IsCreate) ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassId, Type, strwordtype, id, new ManageType[] { ManageType.Property }) : "";
                                        if (strreturn.Length > 0)
                                        {
                                            Response.Write("<script type=\"text/javascript\">" + strreturn + "</script>");
                                        }
                                    }
                                }
                                Response.End();
                                return;

                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("" + Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
                        return;
                    }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("" + Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
                        return;
                    }
                }
        }
    }
}
