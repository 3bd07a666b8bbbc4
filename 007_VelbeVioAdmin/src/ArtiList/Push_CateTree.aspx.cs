/*
 * Pushes selected records into further categories or specials, and on first load resolves the
 * class, category type and model that the push dialog starts from. ClassId or ModelId must pass
 * Fun.fun.pnumeric, and Id must pass Fun.fun.pnumericArray. On action "save", Arti.ArtiPush runs
 * for the AddClassId list with kind "0" and for the AddSpecialid list with kind "1". Each call
 * receives the current user's ID and roles. A success alert is then shown and the response ends.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.BLL;
using Web.UI.Admin.Content;
using Web.Model.BasicEnum;
using Web.Model.Admin.Content;
using Fun = Base.Fun;
using Language = Web.Language;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Push_CateTree : Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected string Move = "";
        protected int cateType = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            Action = Fetch.getpost("action");
            ClassId = Fetch.getpost("ClassId");
            ModelId = Fetch.getpost("ModelId");
            Move = Fetch.getpost("Move");
            string Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            if (Fun.fun.pnumeric(ClassId) || Fun.fun.pnumeric(ModelId))
            {
                string Id = Fetch.getpost("Id");
                if (Fun.fun.pnumericArray(Id))
                {
                    if (Action.Equals("save"))
                    {
                        string ConId = Fetch.getpost("AddSpecialid");
                        string CateId = Fetch.getpost("AddClassId");
                        // Commas are removed before the check, so "4,9" is tested as "49". If
                        // neither list passes, the no-column alert is shown instead.
                        if (Fun.fun.pnumeric(CateId.Replace(",", "")) || Fun.fun.pnumeric(ConId.Replace(",", "")))
                        {
                            Web.UI.Admin.Arti art = new Web.UI.Admin.Arti();
                            if (Fun.fun.pnumeric(CateId.Replace(",", "")))
                            {
                                // ArtiPush's results are not checked, so the success alert follows
                                // whenever at least one list passed the check.
                                art.ArtiPush(Type, ClassId, ModelId, Id, CateId, "0", UserID, UserRoles);
                            }
                            if (Fun.fun.pnumeric(ConId.Replace(",", "")))
                            {
                                art.ArtiPush(Type, ClassId, ModelId, Id, ConId, "1", UserID, UserRoles);
                            }
                            WindowsReturn.WindowsReturnAlert(true, Language.Language.getKeyValue("推送成功。"));
                            Response.End();
                            return;
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：没有选择任何栏目。"));
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        if (Fun.fun.pnumeric(ModelId))
                        {
                            // With a valid ModelId, the ClassId of the selected records replaces
                            // the ClassId sent in the request.
                            ClassId = Web.UI.Admin.Arti.readArtiClassId(Type, ModelId, Id);
                        }
                        if (Fun.fun.pnumeric(ClassId))
                        {
                            // The category type is fetched here for every Type, not only Type "0"
                            // as on the move page.
                            cateType = Web.UI.Admin.Category.GetCateType(ClassId);
                            if (!Fun.fun.pnumeric(ModelId))
                            {
                                // Type "0" takes the model from Category, and other types take it
                                // from Special.
                                if (Type.Equals("0"))
                                {
                                    ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                                }
                                else
                                {
                                    ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                                }
                            }
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：源错误。"));
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
        }
    }
}
