/*
 * Loads one list and fills protected fields with option markup for its class group, its class's
 * lists and its blocks, which the page markup reads. A non-numeric id or an unknown list ends the
 * response with an error alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.Tem.Tem
{
    public partial class Lists_View : Web.UI.Permissions
    {
        protected string id = "";
        protected string classid = "";
        protected string groupclass = "";
        protected string classlist = "";
        protected string temclass = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                // View returns null when no list has this id.
                Web.Model.Admin.Tem.List lM = l.View(id);
                if (lM != null)
                {
                    classid = lM.Classid;
                    Web.UI.Admin.Tem.Class li = new Web.UI.Admin.Tem.Class();
                    // Group options are built from the list's class id.
                    groupclass = li.ViewOption(classid);
                    
                    
                
                      // The list options are built from the list's class and its own Id, with "1"
                      // passed as the first argument.
                      classlist = l.ViewOption("1",lM.Classid,lM.Id);
                        
                    Web.UI.Admin.Tem.Tem s = new Web.UI.Admin.Tem.Tem();
                    // Block options use the list id with an empty second argument, the same call
                    // made by the option-list endpoint.
                    temclass = s.ViewOption(id, "");
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
