/*
 * Saves a copy of an existing template under a new name and path. The source record is loaded by
 * id before anything else, so both showing the form and saving need it to exist. A save inserts a
 * new record in the same class and copies the source template's folder under Template to the new
 * record's folder. It then alerts and reloads the grid on the new id. Without save, Title and Path
 * are prefilled from the source.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.Tem;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 另存模板
    /// </summary>
    public partial class Add_Other : Web.UI.Permissions
    {



        /// <summary>
        /// 操作类型
        /// </summary>
        protected string action = "";



        /// <summary>
        /// 模板名称
        /// </summary>
        protected string Title = "";


        /// <summary>
        /// 模板路径
        /// </summary>
        protected string Path = "";


        /// <summary>
        /// 模板ID
        /// </summary>
        protected string id = "";





        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {

                Web.UI.Admin.Tem.List dlist = new Web.UI.Admin.Tem.List();
                // model is the source template; its Classid becomes the copy's class.
                Web.Model.Admin.Tem.List model = dlist.View(id);
                if (model != null)
                {

                    if (action.Equals("save"))
                    {

                        //标题
                        Title = fun.NoSql(Fetch.post("Title"));
                        //模板路径
                        Path = fun.NoSql(Fetch.post("Path"));

                        if (Title.Length > 0)
                        {
                            // The copy gets an empty id for Add to fill, the source's class and
                            // the posted Title and Path. It also gets fixed "0", "0" and an empty
                            // file name, so its create-content value is "0" and it has no file
                            // name.
                            Web.Model.Admin.Tem.List saveModel = new
                                Web.Model.Admin.Tem.List("", model.Classid, Title,
                                                           Path, "0", "0", "");
                            // The copy is inserted only when AddTrue finds no match; a match sends
                            // the name-exists alert instead.
                            if (!dlist.AddTrue(saveModel))
                            {

                                if (dlist.Add(ref saveModel))
                                {
                                    // rid holds the id that Add wrote into saveModel, and it is
                                    // what the grid reload selects.
                                    string rid = saveModel.Id;
                                    //添加路径
                                    string parentPath = dlist.ReadPath(saveModel.Id);
                                    string oldPath = dlist.ReadPath(id);

                                    //物理路径
                                    string FileRealPath = Management.RealDirectory();
                                    //复制文件夹
                                    Dir.CopyDir(FileRealPath + "Template/" + oldPath,FileRealPath + "Template/" + parentPath);

                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("另存成功。"));
                                    Response.Write(
                                        VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", rid,
                                                                                     SiteInfo.MaxPage, true));
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("另存失败！"));
                                    Response.End();
                                }


                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：名称已经存在。"));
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
                        // Without save, the form shows the source's Title and Path as starting
                        // values.
                        Title = model.Title;
                        Path = model.Path;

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
                //参数传递错误
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
