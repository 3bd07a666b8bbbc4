/*
 * Prepares the template block list page for one list. The protected fields are filled here for the
 * page markup to read. Only the "view" action loads the list title, its class id and title, and
 * the block table name. A non-numeric id, a missing list, or a missing class ends the response
 * with an error alert.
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
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string listid = "";
        protected string classid = "";
        protected string classname = "";
        protected string listname = "";
        protected string TableName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id names a list, read from either the query string or the form.
            listid = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(listid))
            {
                // The page number comes from the form only and falls back to "1" when it is not
                // numeric.
                page = Base.Fun.Fetch.post("page");
                if (!Base.Fun.fun.pnumeric(page)) page = "1";
                action = Base.Fun.Fetch.getpost("action");
                // Any other action leaves listname, classid, classname and TableName empty, and
                // the page still renders.
                if (action.Equals("view"))
                {
                    Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List lM = l.View(listid);
                    if (lM != null)
                    {
                        listname = lM.Title;
                        Web.UI.Admin.Tem.Class li = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class liM = li.View(lM.Classid);
                        // classid is assigned before the class lookup, so it is set even when the
                        // class is then not found.
                        classid = lM.Classid;
                        if (liM != null)
                        {
                            classname= liM.Title;
                            // The table name is resolved through the configured table prefix only
                            // after both the list and its class have been found.
                            TableName = Web.BLL.TablePrefix.GetTableName("Tem_Tem_Tem");
                        }
                        else
                        {
                            // The list exists but its class does not.
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        
                        // No list exists for this id.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                        Response.End();
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                Response.End();
            }
        }
    }
}
