/*
 * Pushes links to selected records into categories and specials, and on first load resolves the
 * starting class, category type and model for the push form. First ClassId or ModelId must pass
 * Fun.fun.pnumeric, then Id must pass with its commas removed. Saving also requires a valid
 * ModelId. It calls Arti.ArtiPushLink for each target list that passes, with the user's ID, name
 * and roles. Each failure path shows its own alert and ends the response.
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
    public partial class Push_SpeTree : Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected int cateType = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            Action = Fetch.getpost("action");
            ClassId = Fetch.getpost("ClassId");
            ModelId = Fetch.getpost("ModelId");
            string Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            if (Fun.fun.pnumeric(ClassId) || Fun.fun.pnumeric(ModelId))
            {
                string Id = Fetch.getpost("Id");
                // Id is checked with its commas stripped, so "7,8,9" is tested as "789". The move
                // and push pages use pnumericArray for this check instead.
                if (Fun.fun.pnumeric(Id.Replace(",", "")))
                {
                    if (Action.Equals("save"))
                    {
                        // Saving needs ModelId itself. A request carrying only ClassId is rejected
                        // with the model-id alert, even though it passed the first check.
                        if (Fun.fun.pnumeric(ModelId))
                        {
                            string CateId = Fetch.getpost("AddClassId");
                            string ConId = Fetch.getpost("AddSpecialid");
                            // At least one of the two target lists must pass once commas are
                            // removed; otherwise the alert in the else branch is shown.
                            if (Fun.fun.pnumeric(CateId.Replace(",", "")) || Fun.fun.pnumeric(ConId.Replace(",", "")))
                            {
                                if (Fun.fun.pnumeric(CateId.Replace(",", "")))
                                {
                                    Web.UI.Admin.Arti art = new Web.UI.Admin.Arti();
                                    // Kind "0" pushes into the AddClassId categories and kind "1"
                                    // below into AddSpecialid. Each kind gets its own Arti
                                    // instance.
                                    art.ArtiPushLink(Type, ModelId, Id, CateId, "0", UserID, UserName, UserRoles);
                                }
                                if (Fun.fun.pnumeric(ConId.Replace(",", "")))
                                {
                                    Web.UI.Admin.Arti art = new Web.UI.Admin.Arti();
                                    art.ArtiPushLink(Type, ModelId, Id, ConId, "1", UserID, UserName, UserRoles);
                                }

                                WindowsReturn.WindowsReturnAlert(true, Language.Language.getKeyValue("推送链接成功。"));
                                Response.End();
                                return;
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.Language.getKeyValue("错误：没有选择任何推送栏目。"));
                                Response.End();
                                return;
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：模型ID错误。"));
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        if (Fun.fun.pnumeric(ModelId))
                        {
                            // When ModelId is given, ClassId comes from the selected records and
                            // overrides the request value.
                            ClassId = Web.UI.Admin.Arti.readArtiClassId(Type, ModelId, Id);
                        }
                        if (Fun.fun.pnumeric(ClassId))
                        {
                            // cateType stays 0 unless Type is "0".
                            if (Type.Equals("0"))
                            {
                                cateType = Web.UI.Admin.Category.GetCateType(ClassId);
                            }
                            if (!Fun.fun.pnumeric(ModelId))
                            {
                                // Type "0" resolves the model through Category, and any other Type
                                // through Special.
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
