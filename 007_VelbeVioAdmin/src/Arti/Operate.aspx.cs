/*
 * Serves the property dialog for one or more content items in a category or special. On a "save"
 * action it stores the chosen properties through Arti.SaveProperty, then writes a script that
 * alerts, reloads the list grid and appends any extra script the save produced. Otherwise it
 * builds a checkbox list of the model's property fields in str. Both paths need classid and id to
 * pass pnumeric and need content-add permission on the class for the given Type.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.Model.BasicEnum;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window;
using System.Text;
namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 内容管理类
    /// </summary>
    public partial class Operate : Web.UI.Permissions
    {
        /// <summary>
        /// Raw id value from the request. It may be a comma-separated list of item ids.
        /// </summary>
        protected string id = "";
        protected string classID = "";
        protected string Type = "0";
        protected StringBuilder str = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {

                id = Fetch.getpost("id");
                classID = Fetch.getpost("classid");
                string action = Fetch.getpost("action");
                // Commas are removed before the check, so a list such as "12,15" is tested as
                // "1215". classid gets no such allowance.
                if (fun.pnumeric(classID) && fun.pnumeric(id.Replace(",", "")))
                {
                    Type = fun.IsZero(Fetch.getpost("Type"));
                    if (CatagroyPermissions.AddContent(classID, Type, true))
                    {
                        if (action.Equals("save"))
                        {
                            string strSpecialID = "";
                            // SaveProperty may fill strSpecialID with script. If it returns false,
                            // nothing is written here and the page goes on to render.
                            if (Web.UI.Admin.Arti.SaveProperty(classID, id, Type, ref strSpecialID))
                            {
                                Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, ""), Type, "property", classID, id, "", "", "", ""));
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("属性修改成功。"));
                                // The grid name is built from class and type, so classid 5 and
                                // Type 0 give "flex5_0". The script tag is left open so that
                                // strSpecialID lands inside the same block before it is closed.
                                Response.Write("<script type=\"text/javascript\">" + GridReload.flexReload("flex" + classID + "_" + Type, false));
                                if (strSpecialID.Length > 0)
                                {
                                    Response.Write(strSpecialID);
                                }
                                Response.Write("</script>");
                                Response.End();
                                return;
                            }
                        }
                        else
                        {
                            string ModelId = "";
                            string Models = "";
                            // Type "0" reads the model from the category, and any other Type reads
                            // it from the special.
                            if (Type.Equals("0"))
                            {
                                ModelId = Web.UI.Admin.Category.GetModelId(classID);
                                Models = Web.UI.Admin.Category.GetClass_Model(classID);
                            }
                            else
                            {
                                ModelId = Web.UI.Admin.Special.GetModelId(classID);
                                Models = Web.UI.Admin.Special.GetSpecial_Model(classID);
                            }
                            List<Model_Field> list = Web.UI.Admin.Content.Model_Field.GetModelPosid(ModelId, Models);
                            int i = 0;
                            foreach (Model_Field L in list)
                            {
                                // Fields of type "isaudit" are listed only when IsAudit is true.
                                if (!L.FieldType.Equals("isaudit") || IsAudit)
                                {
                                    // Each field gets a "_user" checkbox, checked by default, and
                                    // a selection checkbox whose id iid_N ties it to its label. N
                                    // comes from i, which only advances for fields actually
                                    // written, so the ids stay consecutive.
                                    str.Append("<li><span style=\"float:right;\"><input type=\"checkbox\" checked=\"checked\" value=\"1\" name=\"" + L.FieldName + "_user\" />" + Language.getKeyValue("有效") + "</span><input type=\"checkbox\" value=\"1\" name=\"" + L.FieldName + "\" id=\"iid_" + i + "\" /><label for=\"iid_" + i + "\">" + L.Description + "</label></li>");
                                    i++;
                                }

                            }
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此栏目权限。"));
                        Response.End();
                        return;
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
