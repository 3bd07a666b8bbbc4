/*
 * Adds a new Mdb record from a posted form. On action "save" it reads the posted fields and
 * requires Title, MdbName and ShortName to be non-empty, in that order. It alerts on the first
 * missing one and passes that field's name along. The record itself is built from the request by
 * SafeSC.GetModel, checked for a duplicate with AddTrue, and then inserted with Add. Any other
 * action only copies IsSetup into the page field, and exceptions are handed to
 * WriteError.WriteErrors.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Base.Fun;
using Web.UI.Admin.Tem;
using Base.Error;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Add : Web.UI.Permissions
    {
        /// <summary>
        /// Protected, so the page's markup class, which derives from this one, can read action and
        /// IsSetup after Page_Load.
        /// </summary>
        protected string action = "";
        protected string IsSetup = "";
        protected void Page_Load(object sender, EventArgs e)
        {
           
            try
            {
                action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    // Title, MdbName and ShortName serve only the emptiness checks below. The
                    // model that is saved is built separately by SafeSC.
                    string Title = fun.NoSql(Fetch.post("Title"));
                    string SqlLink = fun.NoSql(Fetch.post("SqlLink"));
                    string MdbName = fun.NoSql(Fetch.post("MdbName"));
                    string ShortName = fun.NoSql(Fetch.post("ShortName"));//简称
                    IsSetup = fun.IsZero(Fetch.post("IsSetup"));//引导
                    if (Title.Length > 0)
                    {
                        if (MdbName.Length > 0)
                        {
                            if (ShortName.Length > 0)
                            {
                                Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                                // The stored model is taken from the request by SafeSC.GetModel,
                                // not assembled from the local strings above.
                                Web.Model.Admin.Tem.Mdb Mdb = new Base.NetFramework40.SafeSC(Request)
                                    .GetModel<Web.Model.Admin.Tem.Mdb>();
                                // If AddTrue returns true, the duplicate alert is shown. Add runs
                                // only when AddTrue returns false.
                                if (!_Mdb.AddTrue(Mdb))
                                {
                                    // Add takes the model by ref, so the Mdb.Id used in the script
                                    // below is whatever value Add leaves in it.
                                    if (_Mdb.Add(ref Mdb))
                                    {
                                        // On success the page writes a script that reloads grid
                                        // flex1 around the new id. The same script then opens the
                                        // Modiy_Word dialog, 800 by 500, for that record, so field
                                        // settings follow straight after the add.
                                        Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", Mdb.Id, false) + ";GridModiy('" + Mdb.Id + "', 'Tem/Mdb/Modiy_Word.aspx','" + Language.getKeyValue("配置属性") + "', 'Tem/Mdb/Modiy_Word.aspx?action=save', 800, 500,null,null,null,\"" + Language.getKeyValue("配置字段显示属性") + "\", \"" + Language.getKeyValue("此功能是表内的字段能用于什么样的操作。") + "\");</script>");
                                        Response.End();
                                    }
                                    else
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                                        Response.End();
                                    }
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("存在相同项，请检查名称/数据库/简写。"));
                                    Response.End();
                                }
                            }
                            else
                            {
                                // Passes the field name ShortName with the alert, just as the two
                                // checks below pass MdbName and Title.
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库名简写必须填写。"), "ShortName");
                                Response.End();
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库必须填写。"), "MdbName");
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
                    IsSetup = fun.IsZero(Fetch.post("IsSetup"));
                }
            }
            catch (Exception ex)
            {
                WriteError.WriteErrors(ex);
            }
        }
    }
}
