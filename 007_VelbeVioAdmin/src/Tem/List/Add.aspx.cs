/*
 * Handles the page that adds a template record under one template class. Every request needs a
 * classid that passes fun.pnumeric. With action "save", the posted fields are checked, a duplicate
 * is rejected through AddTrue, and the record is stored through Add. The reply is then script that
 * alerts, opens the new item and reloads the grid. Any other action only loads the class, so the
 * page markup can show classname and mdbid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.Tem;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     数据表添加文件
    /// </summary>
    public partial class Add : Web.UI.Permissions
    {
        /// <summary>
        ///     操作类型
        /// </summary>
        protected string action = "";

        /// <summary>
        ///     所属分类ID
        /// </summary>
        protected string classid = "";

        /// <summary>
        ///     所属分类名称
        /// </summary>
        protected string classname = "";

        /// <summary>
        ///     是否会员添加
        /// </summary>
        protected string mdbid = "";

        /// <summary>
        ///     页面加载
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            classid = Fetch.getpost("classid");
            // A failing classid sends the alert and Response.End stops the page here, before
            // either branch reads the value.
            if (!fun.pnumeric(classid))
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
            else
            {
                if (action.Equals("save"))
                {
                    string Title = fun.NoSql(Fetch.post("Title"));
                    string Path = fun.NoSql(Fetch.post("Path"));
                    // isCreateContent is whatever fun.IsZero makes of the posted Listid; if it
                    // then passes fun.pnumeric, a FileName becomes required.
                    string isCreateContent = fun.IsZero(Fetch.post("Listid"));
                    string FileName = fun.NoCon(Fetch.post("FileName"));
                    if (Title.Length > 0)
                    {
                        // Example: when isCreateContent passes fun.pnumeric and FileName is empty,
                        // the alert is sent and Response.End stops the page. When it fails,
                        // FileName is blanked, so no name is stored without it.
                        if (fun.pnumeric(isCreateContent))
                        {
                            if (FileName.Length <= 0)
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：生成名称必须填写。"));
                                Response.End();
                            }
                        }
                        else
                        {
                            FileName = "";
                        }
                        // The empty first argument leaves the id for Add to fill. The fifth
                        // argument is fixed at "1", where Add_Other passes "0" in the same slot.
                        Web.Model.Admin.Tem.List model = new Web.Model.Admin.Tem.List("", classid, Title, Path, "1", isCreateContent,
                                                                              FileName);
                        Web.UI.Admin.Tem.List dlist = new Web.UI.Admin.Tem.List();
                        // AddTrue returning true is treated as an existing record with the same
                        // details, so nothing is inserted and the duplicate alert is shown.
                        if (dlist.AddTrue(model))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("存在相同项，请检查模板名称。"));
                            Response.End();
                        }
                        else
                        {
                            // Add takes the model by ref, and the model.Id read below is the value
                            // it leaves there.
                            if (dlist.Add(ref model))
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                                /*菜单选中加载页面*/
                                 Response.Write("<script type=\"text/javascript\">AllHtmlWinFun('" + model.Id + "',null,'" + fun.NoCon(model.Title) + "');</script>");
                                // Grid flex1 reloads at SiteInfo.MaxPage selecting the new Id,
                                // after the script that opens the item. Response.End then stops,
                                // so no page markup follows the scripts.
                                Response.Write(
                                    VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", model.Id,
                                                                                 SiteInfo.MaxPage, true));
                                Response.End();
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                                Response.End();
                            }
                        }
                    }
                    else
                    {
                        // The second argument "Title" is passed along with the alert, naming the
                        // empty field.
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：标题必须填写。"), "Title");
                        Response.End();
                    }
                }
                else
                {
                    // Display path: the class record supplies classname and mdbid for the markup.
                    // If the class is missing, an alert is written and loading carries on.
                    Web.UI.Admin.Tem.Class dclass = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class modelclass = dclass.View(classid);
                    if (modelclass != null)
                    {
                        classname = modelclass.Title;
                        mdbid = modelclass.MdbId;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    }
                }
            }
        }
    }
}
