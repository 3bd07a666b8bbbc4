/*
 * Creates a content model from a posted form, or prepares the blank form when the action isn't
 * save. On save it checks an optional data execution file and builds a Model with ID "0" and a
 * table name prefixed with "VelbeVio_". It refuses a name that IsExistTableName reports as taken,
 * then stores the model and calls CreateSysField for the new ID. Success also writes a flexReload
 * call that refreshes grid "flex1" at the new ID. Every save path ends the response.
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
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Add : Permissions
    {
        protected string action = "";
        protected string optionstr = "";
        protected string Type = "0";
        protected string filename = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = fun.NoCon(Fetch.getpost("action"));
            Type = fun.IsZero(Fetch.getpost("type"));
            if (action.Equals("save"))
            {
                string modelName = fun.NoCon(Fetch.post("modelName"));
                string description = fun.NoCon(Fetch.post("description"));
                // The posted name is always prefixed, so "news" is stored and checked as
                // "VelbeVio_news".
                string tableName = "VelbeVio_" + fun.NoCon(Fetch.post("tableName"));
                filename = fun.NoCon(Fetch.post("filename"));
                // Names containing ":" skip normalisation and the existence check and are saved as
                // posted. Other names are rewritten, so "tools\run.aspx" and "//tools/run.aspx"
                // both become "/tools/run.aspx", and the result must exist under the management
                // directory.
                if (filename.Length > 0 && filename.Contains(":") == false)
                {
                    filename = filename.Replace("\\", "/");
                    filename = "/" + filename.TrimStart('/');
                    string ManFile = Management.RealManagementDirectory();
                    if (Base.IO.File.isexist(ManFile + filename) == false)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到数据执行文件。"));
                        // Response.End stops the request here, so no model is saved.
                        Response.End();
                    }

                }
                // int.Parse throws if Type isn't an integer string, and the result is cast to
                // TypeEnum without a range check.
                Web.Model.Admin.Content.Model models = new Web.Model.Admin.Content.Model("0", modelName, description,
                    tableName, (Web.Model.Admin.Content.Model.TypeEnum) int.Parse(Type), filename);
                Web.UI.Admin.Content.Model modelSave = new Web.UI.Admin.Content.Model();
                if (!modelSave.IsExistTableName(models))
                {
                    string backmsg = modelSave.Add(models);
                    // Add returns the new model ID; anything that fails fun.pnumeric counts as
                    // failure.
                    if (fun.pnumeric(backmsg) == false)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                    else
                    {
                        Web.UI.Admin.Content.Model_Field.CreateSysField(backmsg, (Web.Model.Admin.Content.Model.TypeEnum) int.Parse(Type));
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));

                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", backmsg, true));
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
                // Non-save requests only build optionstr for the form.
                Web.UI.Admin.Tem.Class cl = new Web.UI.Admin.Tem.Class();
                optionstr = cl.ViewOption("");
            }
        }
    }
}
