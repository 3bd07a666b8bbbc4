/*
 * Restores records by comma-separated id under a model ID, gated only by Roles.GetRolePer rather
 * than a per-category check. It then runs the model's "restore" hook, writes any returned script
 * and shows a success alert.
 */
using System;
using Base;
using Base.Fun;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.ArtiList
{
    public class Restore : Web.UI.Permissions
    {
        public Restore()
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string ReModelID = fun.IsZero(Fetch.getpost("modelID"));
            // As in deletion, commas are stripped so "4,12" validates as "412".
            if (fun.pnumeric(id.Replace(",", "")))
            {
                string Type = fun.IsZero(Fetch.getpost("Type"));

                if (Web.UI.Admin.Manager.Roles.GetRolePer())
                {
                    string result = Web.UI.Admin.Arti.Restore(ReModelID, id, Type);
                    // The hook receives an empty category ID and runs whatever Restore returned.
                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(ReModelID, Type, "restore", "", id, "", "", "", ""));
                    if(!string.IsNullOrEmpty(result))
                    {
                        Response.Write("<script type=\"text/javascript\">" + result + "</script>");
                    }
                    // The success alert is shown whether or not Restore returned a script.
                    Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("还原成功！"));
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此栏目权限。"));
                }
            }

            Response.End();
        }
    }
}
