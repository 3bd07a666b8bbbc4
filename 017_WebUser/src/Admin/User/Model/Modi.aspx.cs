/*
 * Edits a member model identified by the posted ID. Without a save action, it loads the model into
 * the protected fields for the form. On save, the table name comes from the stored model, while
 * the posted name, description and optional data file are cleaned and checked the same way as on
 * the add page. Modi is called only when IsExistTableName reports no clash, and the response ends
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI;
using VelbeVio.Window;

namespace WebUser.Admin.User.Model
{
    public partial class Modi : Permissions
    {
        protected string action = "";
        protected string modelID = "";
        protected string modelName = "";
        protected string description = "";
        protected string tableName = "";
        protected string filename = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type = Web.Model.Admin.Content.Model.TypeEnum.会员模型;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            modelID = Fetch.getpost("ID");
            if (fun.pnumeric(modelID))
            {
                if (action.Equals("save"))
                {
                    Web.Model.Admin.Content.Model mm = Web.UI.Admin.Content.Model.GetInfo(modelID);
                    // The table name is read from the stored model rather than from the post, so a
                    // save never renames the table.
                    this.tableName = mm.TableName;
                    modelName = fun.NoCon(Fetch.post("modelName"));
                    description = fun.NoCon(Fetch.post("description"));
                    filename = fun.NoCon(Fetch.post("filename"));
                    if (filename.Length > 0)
                    {
                        //替换相对路径
                        filename = filename.Replace("\\", "/");
                        // Same normalization as the add page: slashes are unified and exactly one
                        // leading slash is kept.
                        filename = "/" + filename.TrimStart('/');

                        string path = Base.Fun.Management.RealDirectory();
                        // A missing file ends the request before the model is changed.
                        if (!Base.IO.File.isexist(path + filename)) { WindowsReturn.WindowsReturnAlert("未找到数据执行文件。"); Response.End(); }
                    }
                    // A given file is stored in the F:path; form; with no file, an empty string is
                    // stored.
                    Web.Model.Admin.Content.Model m = new Web.Model.Admin.Content.Model(modelID, modelName, description, tableName, Type, filename.Length > 0 ? "F:" + filename + ";" : "");
                    Web.UI.Admin.Content.Model u = new Web.UI.Admin.Content.Model();
                    if (!u.IsExistTableName(m))
                    {
                        bool result = u.Modi(m);
                        if (!result)
                        {
                            WindowsReturn.WindowsReturnAlert("修改失败。");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：表【" + tableName + "】已经存在。");
                    }
                    Response.End();
                }
                else
                {
                    Web.Model.Admin.Content.Model m = Web.UI.Admin.Content.Model.GetInfo(modelID);
                    this.modelName = m.ModelName;
                    this.description = m.Description;
                    // Pulls the path back out of the F:path; value that the add and save branches
                    // store.
                    this.filename = Base.Fun.Regxp.RegExpValue(m.FileName, "F");
                    // The form shows only the suffix; for example, VelbeVio_User_Vip is shown as
                    // Vip.
                    tableName = m.TableName.Replace("VelbeVio_User_", "");
                }
            }
            else
            {
                // A non-numeric ID only raises an alert; the response is not ended here.
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
        }
    }
}
