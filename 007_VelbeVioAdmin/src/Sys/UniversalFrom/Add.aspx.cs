/*
 * Creates a new custom form on a "save" post. It gathers the form name, table name and message
 * settings, and checks that any optional data execution file exists. It then packs the settings
 * into one option string and adds the model only if its table name is not taken. After that it
 * creates the system fields and the form and reloads the grid. Text inputs pass through fun.NoCon
 * and the description through fun.NoSql; any other action lets the page render normally.
 */
using System;
using System.Web;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Sys.UniversalFrom
{
    public partial class Add : Permissions
    {
        protected string action = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type = Web.Model.Admin.Content.Model.TypeEnum.Form;

        protected void Page_Load(object sender, EventArgs e)
        {
            //方法
            action = fun.NoCon(Fetch.getpost("action"));
            //--保存
            if (action.Equals("save"))
            {
                string codeTitle = "";
                string codeReload = "";
                string okUrl = "";
                string codeError = "";
                string ipError = "";

                string modelName = fun.NoCon(Fetch.post("modelName"));
                string description = fun.NoSql(Server.UrlDecode(Fetch.post("description")));
                // Every form table gets the VelbeVio_Form_ prefix, so a posted tableName of
                // "feedback" becomes VelbeVio_Form_feedback.
                string tableName = "VelbeVio_Form_" + fun.NoCon(Fetch.post("tableName"));
                string checkCode = Fetch.post("CheckCode").IsZero();
                string checkIp = Fetch.post("ip").IsZero();
                string mess = fun.NoCon(Fetch.getpost("mess"));
                string messOk = fun.NoCon(Fetch.getpost("Mess_OK"));
                string messCancel = fun.NoCon(Fetch.getpost("Mess_Can"));
                string messOking = fun.NoCon(Fetch.getpost("Mess_OKIng"));
                codeTitle = fun.NoCon(Fetch.getpost("Code_Title"));
                codeReload = fun.NoCon(Fetch.getpost("Code_ReLoad"));
                codeError = fun.NoCon(Fetch.getpost("Code_Error"));
                ipError = fun.NoCon(Fetch.getpost("Ip_Error"));
                string fileName = fun.NoCon(Fetch.post("filename"));
                string email = fun.NoCon(Fetch.getpost("email"));
                okUrl = fun.NoCon(Fetch.getpost("OkUrl"));
                string menuId = Fetch.getpost("memuid").IsZero();

                //---数据执行文件
                if (fileName.Length > 0)
                {
                    // Backslashes become forward slashes and leading slashes collapse to one. So
                    // "plus\form.aspx" and "//plus/form.aspx" both become "/plus/form.aspx" before
                    // being joined to the web root.
                    fileName = fileName.Replace("\\", "/");
                    fileName = "/" + fileName.TrimStart('/');
                    string webDir = Management.RealDirectory();
                    if (!Base.IO.File.isexist(webDir + fileName))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到数据执行文件。"));
                        // Response.End stops the request here, so no model is created when the
                        // file is missing.
                        Response.End();
                    }
                }

                // Settings are stored as letter:value pairs, each ending in ';'. The free-text
                // values are URL-encoded, which turns any ';' or ':' inside them into escapes. The
                // check code, IP flag and file name are stored as given, so a check code of 1
                // yields "C:1;P:...".
                Web.Model.Admin.Content.Model modelInfo = new Web.Model.Admin.Content.Model("0", modelName, description, tableName, Type,
                    "C:" + checkCode +
                    ";P:" + checkIp +
                    ";M:" + HttpUtility.UrlEncode(mess) +
                    ";O:" + HttpUtility.UrlEncode(messOk) +
                    ";Q:" + HttpUtility.UrlEncode(messCancel) +
                    ";Z:" + HttpUtility.UrlEncode(messOking) +
                    ";A:" + HttpUtility.UrlEncode(codeTitle) +
                    ";B:" + HttpUtility.UrlEncode(codeReload) +
                    ";F:" + fileName +
                    ";E:" + HttpUtility.UrlEncode(email) +
                    ";U:" + HttpUtility.UrlEncode(okUrl) +
                    ";D:" + HttpUtility.UrlEncode(codeError) +
                    ";I:" + HttpUtility.UrlEncode(ipError) + ";");

                Model modelBll = new Model();
                // The name check runs before Add. An existing table name yields an error alert
                // with the still-prefixed tableName formatted into the message.
                if (!modelBll.IsExistTableName(modelInfo))
                {
                    string newId = modelBll.Add(modelInfo);
                    if (!newId.pnumeric())
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                    }
                    else
                    {
                        // System fields are created for the new ID first. FormCreate then gets the
                        // table name with "VelbeVio_" removed, so VelbeVio_Form_feedback becomes
                        // Form_feedback.
                        Model_Field.CreateSysField(newId, Type);
                        tableName = tableName.Replace("VelbeVio_", "");
                        Model.FormCreate(newId, tableName, modelName, menuId);
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                        Response.Write(GridReload.flexReload("flex1", newId, true));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：表已经存在。"), tableName));
                }
                // Ends the save request whichever branch ran, so no page markup follows the alert.
                Response.End();
            }
        }
    }
}
