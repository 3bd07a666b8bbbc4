/*
 * Edits a content model. Without action=save it loads the stored model into the page fields; with
 * save it validates and writes the posted values. The save path repeats the add page's data-file
 * check and refuses a table name that IsExistTableName reports as taken. After Modi succeeds, it
 * calls ModiTableName when the posted name differs from tableNameOld, or otherwise calls
 * Mdb.ModiTableName with the unchanged name and the model name. Success writes a flexReload for
 * grid "flex1" at the model ID, and every save path ends the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Modi : Permissions
    {
        protected string action = "";
        protected string filename = "";
        protected string modelID = "";
        protected string modelName = "";
        protected string description = "";
        protected string tableName = "";
        protected string tableNameOld = "";
        protected string Type = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Request[...] searches the query string, form, cookies and server variables, so
            // action and ID can arrive either way. A null or empty action is turned into "" below
            // so that Equals can be called.
            action = fun.NoCon(Request["action"]);
            modelID = fun.IsZero(Request["ID"]);
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("save"))
            {
                modelName = fun.NoCon(Fetch.post("modelName"));
                description = fun.NoCon(Fetch.post("description"));
                Type = fun.IsZero(Fetch.post("Type"));
                tableName = "VelbeVio_" + fun.NoCon(Fetch.post("tableName"));
                // Both names get the same prefix, so the rename test below compares full table
                // names such as "VelbeVio_news" and "VelbeVio_article".
                tableNameOld = "VelbeVio_" + fun.NoCon(Fetch.post("tableNameOld"));

                filename = fun.NoCon(Fetch.post("filename"));
                // Same rule as the add page: names containing ":" are kept as posted, and others
                // get forward slashes and one leading slash and must exist under the management
                // directory.
                if (filename.Length > 0 && filename.Contains(":") == false)
                {
                    filename = filename.Replace("\\", "/");
                    filename = "/" + filename.TrimStart('/');
                    string ManFile = Management.RealManagementDirectory();
                    if (Base.IO.File.isexist(ManFile + filename) == false)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到数据执行文件。"));
                        // Response.End stops the request here, so the model is not modified.
                        Response.End();
                    }

                }

                Web.Model.Admin.Content.Model models = new Web.Model.Admin.Content.Model(modelID, modelName, description,
                    tableName, (Web.Model.Admin.Content.Model.TypeEnum) int.Parse(Type), filename);
                Web.UI.Admin.Content.Model modelSave = new Web.UI.Admin.Content.Model();
                // IsExistTableName receives the model with its own ID along with the new table
                // name.
                if (!modelSave.IsExistTableName(models))
                {
                    bool falg = modelSave.Modi(models);
                    if (falg == false)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                    }
                    else
                    {
                        // tableNameOld comes from the posted form, not from the stored model.
                        if (!tableNameOld.Equals(tableName))
                        {
                            Web.UI.Admin.Content.Model.ModiTableName(tableNameOld, tableName, modelName,
                                Web.UI.Admin.Content.Model.GetModelTableType(modelID));
                        }
                        else
                        {
                            Mdb mdb = new Mdb();
                            mdb.ModiTableName(tableName, modelName);
                        }
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：表已经存在。"), tableName));
                }
                Response.End();
            }
            else
            {
                Web.Model.Admin.Content.Model modelinfo = Web.UI.Admin.Content.Model.GetInfo(modelID);
                modelName = modelinfo.ModelName;
                description = modelinfo.Description;
                // Drops everything up to and including the first "_", so "VelbeVio_news" gives
                // "news" and "VelbeVio_my_table" gives "my_table". With no "_", IndexOf returns -1
                // and the whole name is kept.
                tableName = modelinfo.TableName.Substring(modelinfo.TableName.IndexOf("_") + 1);
                Type = ((int) modelinfo.Type).ToString();
                filename = modelinfo.FileName;
            }
        }
    }
}
