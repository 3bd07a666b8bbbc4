/*
 * Imports a content model from the file named by ModelFile, creating it under the posted table
 * name with Import_Model. Import_Model returns the new model ID and reports errors through its ref
 * message, so a non-empty message is shown and nothing else runs. For a model of type Form, the
 * page also calls FormCreate with the table name minus "VelbeVio_", the model name and the memuid
 * request value. Every save path ends with Response.End; other actions let the page render.
 */
using System;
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
using Web.UI.Admin.Plus;

namespace VelbeVio.Admin.Content.Model
{
    public partial class Add_Import : Permissions
    {
        protected string type = "";

        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            type = fun.IsZero(Fetch.getpost("type"));
            string xmlpath = Fetch.getpost("ModelFile");
            string tableName = fun.NoCon(Fetch.post("tableName"));
            action = Fetch.getpost("action");

            if (action.Equals("save"))
            {
                // Both the file path and the table name must be non-empty. This branch's message
                // is passed without Language.getKeyValue.
                if (xmlpath.Length > 0 && tableName.Length > 0)
                {
                    // The path is checked exactly as given, with none of the prefixing or slash
                    // normalisation the add and edit pages apply.
                    if (Base.IO.File.isexist(xmlpath))
                    {
                        string backmsginfo = "";
                        string modelID = Web.UI.Admin.Content.Model_Field.Import_Model(tableName, xmlpath, type,
                            ref backmsginfo);
                        // A non-empty message means the import failed, and modelID isn't used.
                        if (backmsginfo.Length > 0)
                        {
                            WindowsReturn.WindowsReturnAlert(backmsginfo);
                        }
                        else
                        {
                            Web.Model.Admin.Content.Model modelinfo = Web.UI.Admin.Content.Model.GetInfo(modelID);
                            if (modelinfo.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Form))
                            {
                                // Replace removes every "VelbeVio_" in the name, not only the
                                // prefix; for example, "VelbeVio_Ask" becomes "Ask".
                                string formTableName = modelinfo.TableName.Replace("VelbeVio_", "");
                                string formModelName = modelinfo.ModelName;
                                Web.UI.Admin.Content.Model.FormCreate(modelID, formTableName, formModelName, Fetch.getpost("memuid"));
                            }
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("导入成功！"));
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：未找到模型文件。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(false, "参数传递错误");
                }
                Response.End();
            }
        }
    }
}
