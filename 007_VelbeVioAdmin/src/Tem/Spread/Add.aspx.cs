/*
 * Handles adding an extended style to a list page. It reads the request values, resolves the list
 * id and the style module id, and on action save builds a ListSpread model, stores it with Add and
 * writes either script replies or a bracketed data reply. When waction is "win" together with
 * save, id first names an existing spread record, and that record's list id and style module id
 * replace the request values, so the result is a copy saved under a new name and CSS. Any
 * non-numeric or unresolved id ends the response with an error alert. Without save, the page only
 * checks that the list exists and then lets its markup render.
 */
using System;
using System.Web;
using Web.UI;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.Language;
using VelbeVio.Window;
using Base.Fun;
using Base.IO;
using Base.Xml;
using CmsHtml;
using Web.BLL;

namespace VelbeVio.Admin.Tem.Spread
{
    public partial class Add : Permissions
    {
        /// <summary>
        /// action and id are protected so the page markup can read them; id ends up as the list
        /// page id even when the request named a spread record.
        /// </summary>
        protected string action = "";
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            string backtwin = Fetch.getpost("waction");
            //列表页编号
            id = Fetch.getpost("id");
            //样式模块编号
            string stylemoduleid = Fetch.getpost("CssParent");
            string type = Fetch.getpost("Type");
            // In save-as mode, id arrives as a spread record id. It is replaced by that record's
            // ListId, and the record's StyleModuleId overrides the posted CssParent. Example: id=7
            // naming a record with ListId 3 and StyleModuleId 12 continues below as list 3 with
            // module 12.
            if (backtwin.Equals("win")&&action.Equals("save"))
            {
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                    Web.Model.Admin.Tem.ListSpread lsm = ls.View(id);
                    if (lsm != null)
                    {
                        id = lsm.ListId;
                        stylemoduleid = lsm.StyleModuleId;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
                        // Response.End stops the request here, so an unknown record never reaches
                        // the save branch.
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            if (fun.pnumeric(id))
            {
                
                if (action.Equals("save"))
                {
                    // Both posted values pass through fun.NoCon before they go into the model.
                    string CssName = fun.NoCon(Fetch.post("CssName"));
                    string CssContent =fun.NoCon(Fetch.post("CssContent"));
                    if (fun.pnumeric(stylemoduleid))
                    {
                        Web.UI.Admin.Tem.ListSpread lss = new Web.UI.Admin.Tem.ListSpread();
                        Web.Model.Admin.Tem.ListSpread model = new Web.Model.Admin.Tem.ListSpread();
                        model.StyleModuleId = stylemoduleid;
                        model.ListId = id;
                        model.CssName = CssName;
                        model.Css = CssContent;
                        // Add takes the model by ref, and model.Id is read afterward for the
                        // follow-up View and the grid reload, so Id must hold the new record's id
                        // once Add returns true.
                        if (lss.Add(ref model))
                        {
                            // A non-empty Type asks for a data reply instead of alerts. The reply
                            // is an array of '10', a message, the list's class id, the list id,
                            // the new record id and a label of the form [module title]css name. If
                            // any of the three lookups returns null, nothing is written.
                            if (type.Length > 0)
                            {
                                model = lss.View(model.Id);
                                if (model != null)
                                {
                                    Web.UI.Admin.Tem.StyleModule sm = new Web.UI.Admin.Tem.StyleModule();
                                    Web.Model.Admin.Tem.StyleModule sml = sm.View(model.StyleModuleId);
                                    if (sml != null)
                                    {
                                        Web.UI.Admin.Tem.List sl = new Web.UI.Admin.Tem.List();
                                        Web.Model.Admin.Tem.List ls = sl.View(model.ListId);
                                        if (ls != null)
                                        {                                            
                                            Response.Write("['10','"+  Language.getKeyValue("扩展样式添加成功。") +"','" + ls.Classid + "','" + model.ListId + "','" + model.Id + "','[" + sml.Title + "]" + model.CssName + "']");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // In save-as mode the new id is written right after the alert.
                                // Both modes then reload grid flex1 at the new record.
                                if (backtwin.Equals("win"))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("扩展样式另存为成功"));
                                    Response.Write(model.Id);
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("扩展样式添加成功"));
                                }
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", model.Id, true));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    }
                    // Every save path ends here, whether the add succeeded or not.
                    Response.End();
                }
                else
                {
                    // Without save, the list id is only checked for existence; the page's markup
                    // then renders.
                    Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List lm = l.View(id);
                     if (lm == null)
                     {
                         WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                         Response.End();
                         return;
                     }
                    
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
