/*
 * Edits an existing Mdb record's title and setup flag, and needs an id that passes fun.pnumeric
 * for every action. On "save" it builds a model from id, Title and issetup. It rejects the model
 * if AddTrue reports a matching record; otherwise it calls Modiy, alerts, and reloads row id of
 * grid flex1. Without "save" it loads the record to fill the form, and refuses system records
 * (IsSys "1") and missing records with an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.Language;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// These protected fields pass the loaded values to the page markup. The save branch uses a
        /// local Title, so the Title field is set only when the form is displayed.
        /// </summary>
        protected string action = "";
        protected string Title = "";
        protected string id = "";
        protected string issetup = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    string Title = fun.NoSql(Fetch.post("Title"));
                    issetup = fun.IsZero(Fetch.getpost("issetup"));
                    if (Title.Length > 0)
                    {
                        Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                        // Only id, Title and issetup carry values; the three middle constructor
                        // arguments are empty strings.
                        Web.Model.Admin.Tem.Mdb Mdb = new Web.Model.Admin.Tem.Mdb(id, Title, "", "", "", issetup);
                        // A true result from AddTrue means a matching record exists, and it leads
                        // to the "same name" alert instead of Modiy.
                        if (!_Mdb.AddTrue(Mdb))
                        {
                            if (_Mdb.Modiy(Mdb))
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置修改成功。"));
                                // Passes true for the existing row id, whereas Add.aspx passes
                                // false after inserting a new record.
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1",id,true));
                                Response.End();
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                Response.End();
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：名称存在相同项。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("名称必须填写"), "Title");
                        Response.End();
                    }
                }
                else
                {
                    Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                    Web.Model.Admin.Tem.Mdb Mdb = _Mdb.View(id);
                    if (Mdb != null)
                    {
                        // Records flagged IsSys "1" are not opened for editing; the page alerts
                        // and stops before the form values are filled.
                        if (Mdb.IsSys == "1")
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("系统参数无法修改。"));
                            Response.End();
                        }
                        else
                        {
                            Title = Mdb.Title;
                            issetup = Mdb.IsSetup;
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
