/*
 * Edits the stored AT XML of a content model. A save request URL-encodes the posted xml and stores
 * it with SaveModelAT. Any other request looks up the model's Mdb ID by table name; if that ID
 * passes fun.pnumeric, it writes a script calling FormAtHtmlFun with the stored XML, the Mdb ID
 * and this page's save URL. Every path ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Content.Model_Field
{
    public partial class Add_Where : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            if (fun.pnumeric(modelID))
            {
                string action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    string xml = Fetch.getpost("xml");
                    // Server.UrlEncode escapes the XML before it is stored.
                    Web.UI.Admin.Content.Model.SaveModelAT(modelID, Server.UrlEncode(xml));
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                }
                else
                {
                    String modelTableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
                    string mdbID = Mdb.GetMdbID(modelTableName);
                    if (fun.pnumeric(mdbID))
                    {
                        string xmlval = Web.UI.Admin.Content.Model.GetModelAT(modelID);

                        // The XML goes through JScript.htmltojavascriptNoS before it is placed
                        // inside single quotes, and the save URL carries the same modelID back
                        // with action=save.
                        Response.Write("<script type=\"text/javascript\">FormAtHtmlFun('" +
                                       JScript.htmltojavascriptNoS(xmlval) + "', '" + mdbID +
                                       "','Content/Model_Field/Add_Where.aspx?action=save&ModelID=" + modelID +
                                       "');</script>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
