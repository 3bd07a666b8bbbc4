/*
 * Lets a logged-in user view or replace the run key. Any request that is not a self-referred POST
 * ends with an empty response. On "save" it writes the posted keyname into VelbeVio_RunKey, saves
 * the config, clears zringCheckUnload and reloads the top window. Other actions load the current
 * key from Key.GetVelbeVioKey into keyName. Users failing CheckLogin get the default alert.
 */
using System;
using Base.Fun;
using Base.PassKey;
using Base.Xml;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.SiteInfo
{
    public class Lists : System.Web.UI.Page
    {
        protected string action = "";
        protected string keyName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                Response.End();
                return;
            }
            if (Users.CheckLogin())
            {
                action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    keyName = Fetch.getpost("keyname");
                    Config configHelper = new Config(0);
                    configHelper.modifyElement("VelbeVio_RunKey", keyName);
                    // The new key is not persisted until saveConfigDoc is called after
                    // modifyElement.
                    configHelper.saveConfigDoc();
                    configHelper = null;
                    Response.Write("<script type=\"text/javascript\">zringCheckUnload=false;top.location.reload();</script>");
                    Response.End();
                }
                else
                {
                    keyName = Key.GetVelbeVioKey();
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert();
            }
        }
    }
}
