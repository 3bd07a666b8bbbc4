/*
 * Moves selected records to new categories and specials, and on a first visit works out the class
 * and model that the move dialog starts from. A request that fails Fun.fun.IsSelfRefer or
 * Fun.fun.ispost ends at once, and nothing further runs unless Users.CheckLogin succeeds. With
 * action "save" and Move "true", Arti.ArtiMove is called once per target list and the scripts it
 * returns are concatenated. A success alert and a grid reload are then written. Without "save",
 * the fields ClassId, ModelId and cateType are filled for the page's markup.
 */
using System;
using System.Text;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.BLL;
using Web.UI.Admin.Content;
using Web.Model.BasicEnum;
using Web.Model.Admin.Content;
using Web.UI.Admin.NoTable;
using Fun = Base.Fun;
using Language = Web.Language;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Modi_Move : Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected string Move = "";
        protected int cateType = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request that fails either check gets an empty response, and none of the fields are
            // set.
            if (!Fun.fun.IsSelfRefer() || !Fun.fun.ispost())
            {
                Response.End();
                return;
            }
            else
            {
                // If CheckLogin fails, Page_Load simply returns and the page renders with its
                // default field values.
                if (Users.CheckLogin())
                {
                    Action = Fetch.getpost("action");
                    ClassId = Fetch.getpost("ClassId");
                    ModelId = Fetch.getpost("ModelId");
                    Move = Fetch.getpost("Move");
                    string Type = Fun.fun.IsZero(Fetch.getpost("Type"));
                    // Either id is enough. A missing ClassId is later derived from ModelId and the
                    // selected records, and a missing ModelId from ClassId.
                    if (Fun.fun.pnumeric(ClassId) || Fun.fun.pnumeric(ModelId))
                    {
                        string Id = Fetch.getpost("Id");
                        // Id may hold several record ids, which are checked together by
                        // Fun.fun.pnumericArray. If the check fails, the alert in the else branch
                        // ends the request.
                        if (Fun.fun.pnumericArray(Id))
                        {
                            if (Action.Equals("save"))
                            {
                                string ConId = Fetch.getpost("AddSpecialid");
                                string CateId = Fetch.getpost("AddClassId");
                                // Commas are stripped before the check, so a list such as "3,5" is
                                // tested as "35". At least one of the two target lists has to
                                // pass.
                                if (Fun.fun.pnumeric(CateId.Replace(",", "")) || Fun.fun.pnumeric(ConId.Replace(",", "")))
                                {
                                    StringBuilder ResponseJs = new StringBuilder();
                                    Web.UI.Admin.Arti art = new Web.UI.Admin.Arti();
                                    // Any Move value other than "true" skips the move entirely and
                                    // just ends the response.
                                    if (Move.Equals("true"))
                                    {
                                        if (Fun.fun.pnumeric(CateId.Replace(",", "")))
                                        {
                                            // The last argument selects the target kind: "0" for
                                            // the AddClassId list, and "1" for AddSpecialid below.
                                            ResponseJs.Append(art.ArtiMove(Type, ClassId, ModelId, Id, CateId, "0"));
                                        }
                                        if (Fun.fun.pnumeric(ConId.Replace(",", "")))
                                        {
                                            ResponseJs.Append(art.ArtiMove(Type, ClassId, ModelId, Id, ConId, "1"));
                                        }
                                        // An empty builder means neither ArtiMove call returned
                                        // any script, and that is treated as a failed move.
                                        if (ResponseJs.Length > 0)
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, Language.Language.getKeyValue("移动成功。"));
                                            if (Fun.fun.pnumeric(ClassId))
                                            {
                                                // Reloads the grid of the source class, so ClassId
                                                // 12 with Type 0 targets #flex12_0, and then runs
                                                // the returned scripts. Without a class id, the grid
                                                // #flex1 is reloaded instead.
                                                Response.Write("<script type=\"text/javascript\">$('#flex" + ClassId + "_" + Type + "').flexReload();" + ResponseJs + "</script>");
                                            }
                                            else
                                            {
                                                Response.Write("<script type=\"text/javascript\">$('#flex1').flexReload();" + ResponseJs + "</script>");
                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：移动失败。"));
                                        }
                                    }
                                    Response.End();
                                    return;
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
                                if (Fun.fun.pnumeric(ModelId))
                                {
                                    // When ModelId is given, the class read for the selected
                                    // records replaces any ClassId sent in the request.
                                    ClassId = Web.UI.Admin.Arti.readArtiClassId(Type, ModelId, Id);
                                }
                                if (Fun.fun.pnumeric(ClassId))
                                {
                                    // cateType is only looked up for Type "0"; for any other Type
                                    // it stays 0.
                                    if (Type.Equals("0"))
                                    {
                                        cateType = Web.UI.Admin.Category.GetCateType(ClassId);
                                    }
                                    if (!Fun.fun.pnumeric(ModelId))
                                    {
                                        // Type "0" resolves the model through Category, and any
                                        // other Type through Special.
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
                            WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：没有选择任何栏目。"));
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
    }
}
