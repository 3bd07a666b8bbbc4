/*
 * Moves selected content items from a source category or special into one or more target
 * categories or specials, and otherwise prepares the model data the move page needs. Page_Load
 * reads the request values into the protected fields first. On a "save" action it checks the
 * source and target ids and calls Arti.ArtiMove once for each kind of target. It then writes the
 * content model's move output, a success alert and a script that reloads the grid. Every error
 * path writes an alert and ends the response.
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
    public partial class Modi_Move : Web.UI.Permissions
    {
        /// <summary>
        /// Protected so the derived .aspx page can read them after Page_Load; on the non-save path
        /// ModelId is replaced and cateType is filled from ClassId.
        /// </summary>
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected string Move = "";
        protected int cateType;
        protected void Page_Load(object sender, EventArgs e)
        {

                Action = Fetch.getpost("action");
                ClassId = Fetch.getpost("ClassId");
                ModelId = Fetch.getpost("ModelId");
                Move = Fetch.getpost("Move");
                // Type is passed through fun.IsZero and then selects the category branch ("0") or
                // the special branch below.
                string Type = fun.IsZero(Fetch.getpost("Type"));
                // Either ClassId or ModelId may identify the source; if neither passes
                // fun.pnumeric, the request ends with the parameter error alert.
                if (fun.pnumeric(ClassId) || fun.pnumeric(ModelId))
                {
                    if (Action.Equals("save"))
                    {
                        string Id = Fetch.getpost("Id");
                        if (fun.pnumericArray(Id))
                        {
                            string AddSpecialid = Fetch.getpost("AddSpecialid");
                            string AddClassId = Fetch.getpost("AddClassId");
                            // Commas are removed so a comma-separated list can pass the
                            // single-number check, e.g. "3,7" is tested as "37".
                            if (fun.pnumeric(AddClassId.Replace(",", "")) || fun.pnumeric(AddSpecialid.Replace(",", "")))
                            {
                                StringBuilder str = new StringBuilder();
                                Web.UI.Admin.Arti arti = new Web.UI.Admin.Arti();
                                if (Move.Equals("true"))
                                {
                                    // Category targets are tagged "0" and special targets "1" in
                                    // the last argument; both moves can run in one request, and
                                    // their returned script text is joined in str.
                                    if (fun.pnumeric(AddClassId.Replace(",", "")))
                                    {
                                        str.Append(arti.ArtiMove(Type, ClassId, ModelId, Id, AddClassId, "0"));
                                    }
                                    if (fun.pnumeric(AddSpecialid.Replace(",", "")))
                                    {
                                        str.Append(arti.ArtiMove(Type, ClassId, ModelId, Id, AddSpecialid, "1"));
                                    }
                                    // The result is judged only by whether ArtiMove returned any
                                    // text, so empty output from both calls counts as failure.
                                    if (str.Length > 0)
                                    {
                                        Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassId, ""), Type, "move", ClassId, Id, "", "", AddClassId, AddSpecialid));
                                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("移动成功。"));
                                        if (fun.pnumeric(ClassId))
                                        {
                                            // The grid id is built from the source class and Type,
                                            // e.g. ClassId 5 with Type 0 reloads flex5_0, and the
                                            // move scripts run in the same block.
                                            Response.Write("<script type=\"text/javascript\">$('#flex" + ClassId + "_" + Type + "').flexReload();" + str.ToString() + "</script>");
                                        }
                                        else
                                        {
                                            // This is reached when only ModelId identified the
                                            // source, so the fixed grid flex1 is reloaded.
                                            Response.Write("<script type=\"text/javascript\">$('#flex1').flexReload();" + str.ToString() + "</script>");
                                        }
                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：移动失败。"));
                                    }
                                }
                                // Response.End stops the page, and the return keeps control from
                                // reaching the error alerts that follow.
                                Response.End();
                                return;

                            }
                            WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：没有选择任何栏目。"));
                            Response.End();
                            return;
                        }
                        WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：源错误。"));
                        Response.End();
                        return;
                    }
                    else
                    {
                        if (fun.pnumeric(ClassId))
                        {
                            if (Type.Equals("0"))
                            {
                                // Only categories set cateType; for specials it keeps its default
                                // of 0.
                                ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                                cateType = Web.UI.Admin.Category.GetCateType(ClassId);
                            }
                            else
                            {
                                ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                            }
                        }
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
