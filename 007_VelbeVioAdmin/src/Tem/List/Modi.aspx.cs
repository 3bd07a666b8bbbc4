/*
 * Edits a template record's title and create-content settings. Every request needs an id that
 * passes fun.pnumeric. On save, the fields are checked, the stored record supplies the class id,
 * and a duplicate check runs. The record is then updated with Modiy, CSS is regenerated and the
 * grid reloads on the id. Without save, the stored record fills the fields the page shows. These
 * include the class of the linked data record in listClassId, which falls back to the template's
 * own class.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.Tem;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     数据编辑
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        #region  声明

        /// <summary>
        ///     操作类型
        /// </summary>
        protected string action = "";

        /// <summary>
        ///     模板名称
        /// </summary>
        protected string Title = "";


        /// <summary>
        ///     模板ID
        /// </summary>
        protected string id = "";

        /// <summary>
        ///     分类ID
        /// </summary>
        protected string classid = "";

        /// <summary>
        ///     数据ID
        /// </summary>
        protected string listid = "";

        /// <summary>
        ///     数据分类ID
        /// </summary>
        protected string listClassId = "";

        /// <summary>
        ///     文件名称
        /// </summary>
        protected string filename = "";

        /// <summary>
        ///     是否会员模板
        /// </summary>
        protected string mdbid = "";

        #endregion

        #region 页面事件

        /// <summary>
        ///     页面加载事件
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");

            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    //标题
                    string Title = fun.NoSql(Fetch.post("Title"));

                    // isCreateContent is fun.IsZero of the posted ListID; if it then passes
                    // fun.pnumeric, a FileName becomes required.
                    string isCreateContent = fun.IsZero(Fetch.post("ListID"));
                    string FileName = Fetch.post("FileName");

                    if (Title.Length > 0)
                    {
                        // Example: a numeric isCreateContent with an empty FileName alerts and
                        // ends the page. A value that fails the check blanks FileName.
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

                        Web.UI.Admin.Tem.List dlist = new Web.UI.Admin.Tem.List();
                        // The stored record is read only for its Classid, so the class is taken
                        // from storage and not from the post.
                        Web.Model.Admin.Tem.List models = dlist.View(id);
                        if (models != null)
                        {
                            string parentid = models.Classid;

                            // Path and the fifth argument are passed as empty strings. parentid
                            // goes both into the model and to Modiy.
                            Web.Model.Admin.Tem.List model = new
                                Web.Model.Admin.Tem.List(id, parentid, Title, "", "", isCreateContent,
                                                           FileName);

                            // AddTrue returning true is treated as a clash with these details and
                            // blocks the update.
                            if (!dlist.AddTrue(model))
                            {
                                // After a successful Modiy, CreateCss runs with "0" and the
                                // isCreateContent value, before the success alert and the grid
                                // reload on id.
                                if (dlist.Modiy(model, parentid))
                                {
                                    //生成css文件
                                    Web.UI.Admin.Tem.List.CreateCss("0", isCreateContent);

                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));

                                    Response.Write(
                                        VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id,
                                                                                     true));
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                    Response.End();
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("在相同项，请检查模板名称。"));
                                Response.End();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：标题必须填写。"), "Title");
                        Response.End();
                    }
                }
                else
                {
                    // Display path: the fields for the page come from the stored record.
                    Web.UI.Admin.Tem.List dlist = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List model = dlist.View(id);
                    if (model != null)
                    {
                        Title = model.Title;
                        classid = model.Classid;
                        listid = model.ListID;
                        filename = model.FileName;

                        Web.UI.Admin.Tem.Class dComclass = new Web.UI.Admin.Tem.Class();
                        // mdbid stays empty when the class record is missing.
                        Web.Model.Admin.Tem.Class ComModel = dComclass.View(model.Classid);
                        if (ComModel != null)
                        {
                            mdbid = ComModel.MdbId;
                        }
                        // listid names the linked data record. Its class becomes listClassId only
                        // when the record is found and its own Id passes fun.pnumeric.
                        if (fun.pnumeric(listid))
                        {
                            Web.BLL.Admin.Tem.List blist = new Web.BLL.Admin.Tem.List();
                            Web.Model.Admin.Tem.List cmodel = blist.Read(listid);
                            if (cmodel != null)
                            {
                                if (fun.pnumeric(cmodel.Id))
                                {
                                    listClassId = cmodel.Classid;
                                }
                            }
                        }
                        // Example: a missing linked record leaves listClassId empty, so it takes
                        // the template's classid.
                        if (!fun.pnumeric(listClassId))
                        {
                            listClassId = classid;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                    }
                }
            }
            else
            {
                // A bad id reports "not found" here rather than a parameter error.
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                Response.End();
            }
        }

        #endregion
    }
}
