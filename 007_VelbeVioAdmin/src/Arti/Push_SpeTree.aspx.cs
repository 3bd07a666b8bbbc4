/*
 * Pushes links to content items into other categories and specials. Once ClassId or ModelId passes
 * pnumeric, a numeric ClassId first replaces ModelId with the model of the category or special. On
 * "save", the Id list is then sent through Arti.ArtiPushLink to each AddClassId target as kind "0"
 * and each AddSpecialid target as kind "1". Checks run in the order model id, item ids, targets,
 * and each failure ends the response with its own alert. Other actions with valid parameters do
 * nothing here.
 */
using System;
using System.Text;
using System.Web.UI;
using Base.Fun;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.BasicEnum;
using VelbeVio.Window;
namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 内容管理类
    /// </summary>
    public partial class Push_SpeTree : Web.UI.Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected int cateType;
        protected void Page_Load(object sender, EventArgs e)
        {

                Action = Fetch.getpost("action");
                ClassId = Fetch.getpost("ClassId");
                ModelId = Fetch.getpost("ModelId");
                string Type = fun.IsZero(Fetch.getpost("Type"));
                if (fun.pnumeric(ClassId) || fun.pnumeric(ModelId))
                {
                    // Unlike the save path of Push_CateTree, this lookup runs before the action
                    // check. A save therefore uses the model derived from ClassId whenever ClassId
                    // is numeric.
                    if (fun.pnumeric(ClassId))
                    {
                        if (Type.Equals("0"))
                        {
                            ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                            cateType = Web.UI.Admin.Category.GetCateType(ClassId);
                        }
                        else
                        {
                            ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                        }
                    }
                    if (Action.Equals("save"))
                    {
                        string Id = Fetch.getpost("Id");
                        if (fun.pnumeric(ModelId))
                        {
                            // Commas are removed, so "4,9" is checked as "49".
                            if (fun.pnumeric(Id.Replace(",", "")))
                            {
                                string AddClassId = Fetch.getpost("AddClassId");
                                string AddSpecialid = Fetch.getpost("AddSpecialid");
                                if (fun.pnumeric(AddClassId.Replace(",", "")) || fun.pnumeric(AddSpecialid.Replace(",", "")))
                                {
                                    StringBuilder str = new StringBuilder();
                                    if (fun.pnumeric(AddClassId.Replace(",", "")))
                                    {
                                        Web.UI.Admin.Arti arti = new Web.UI.Admin.Arti();
                                        // ArtiPushLink also takes UserName, and a separate Arti
                                        // instance is created for each target kind.
                                        str.Append(arti.ArtiPushLink(Type, ModelId, Id, AddClassId, "0", UserID, UserName, UserRoles));
                                    }
                                    if (fun.pnumeric(AddSpecialid.Replace(",", "")))
                                    {
                                        Web.UI.Admin.Arti arti = new Web.UI.Admin.Arti();
                                        str.Append(arti.ArtiPushLink(Type, ModelId, Id, AddSpecialid, "1", UserID, UserName, UserRoles));
                                    }
                                    // The alert precedes the joined link scripts, which are
                                    // written in one script block only when non-empty.
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("推送链接成功。"));
                                    if (str.Length > 0)
                                    {
                                        Response.Write("<script type=\"text/javascript\">" + str.ToString() + "</script>");
                                    }
                                    Response.End();
                                    return;
                                }
                                // Reached when the item ids passed but neither target list did.
                                // This alert is passed true, like the success alert above.
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("错误：没有选择任何推送栏目。"));
                                Response.End();
                                return;

                            }
                            // Reached when Id fails the check after comma removal.
                            WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：源错误。"));
                            Response.End();
                            return;
                        }
                        // Reached when ModelId, whether posted or looked up, fails pnumeric.
                        WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：模型ID错误。"));
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
        }
    }
}
