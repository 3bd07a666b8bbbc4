/*
 * Edits the condition settings of a custom form model once modelID is numeric. A "save" action
 * stores the posted xml, URL-encoded, through Model.SaveModelAT. Any other action looks up the
 * model's table and database id. It then writes a script call that opens the editor with the
 * stored settings and a save URL that points back to this page.
 */
using System;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.Language;
using Web.UI.Admin.Content;
using Web.UI;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom.Field
{
    public partial class Add_Where : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            if (modelID.pnumeric())
            {
                string action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    string xmlContent = Fetch.getpost("xml");
                    Model.SaveModelAT(modelID, Server.UrlEncode(xmlContent));
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                }
                else
                {
                    string TableName = Model.GetModelTableName(modelID);
                    // The editor is written only when the table maps to a numeric database id;
                    // otherwise an error alert is sent.
                    string mdbID = Mdb.GetMdbID(TableName);
                    if (mdbID.pnumeric())
                    {
                        string tempStr = Model.GetModelAT(modelID);
                        // The stored text passes through JScript.htmltojavascriptNoS before going
                        // inside the single-quoted script argument. The save URL carries
                        // action=save and the same model id, for example ModelID=12.
                        Response.Write("<script type=\"text/javascript\">FormAtHtmlFun('" +
                            JScript.htmltojavascriptNoS(tempStr) + "', '" + mdbID +
                            "','System/UniversalFrom/Field/Add_Where.aspx?action=save&ModelID=" + modelID + "');</script>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：相关参数不正确。"));
                    }
                }

            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            // Every path ends the response here.
            Response.End();
        }
    }
}
