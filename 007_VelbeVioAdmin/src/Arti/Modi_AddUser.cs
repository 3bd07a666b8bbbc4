/*
 * Changes the adding user of one or more content items. ID may be a comma-separated list, and a
 * save with a numeric AddUserId calls Arti.ModiyAddUser, shows an alert and reloads the class
 * grid. Without a save, the method returns with ID set for the page to render; a bad class or ID
 * ends with an error alert.
 */
using System;
using VelbeVio.Window;
using VelbeVio.Window.List;
using Base.Fun;
using Web.UI;
using Web.Language;

namespace VelbeVio.Admin.Arti
{
    public class Modi_AddUser : Permissions
    {
        protected string ID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string action = Fetch.getpost("action");
            string Type = fun.IsZero(Fetch.getpost("Type"));
            string ClassID = Fetch.getpost("ClassID");
            ID = Fetch.getpost("ID");
            string userid = Fetch.getpost("AddUserId");
            
            // The commas are removed before the numeric test, so "3,8,15" is checked as "3815" and
            // the whole list reaches ModiyAddUser unchanged.
            if (fun.pnumeric(ClassID) && fun.pnumeric(ID.Replace(",", "")))
            {
                if (action.Equals("save"))
                {
                    if (fun.pnumeric(userid))
                    {
                        Web.UI.Admin.Arti.ModiyAddUser(Type, ClassID, ID, userid);
                        WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("成功：更改成功。"));
                        // The grid ID joins class and type, e.g. class 5 with type 0 reloads
                        // "flex5_0".
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + ClassID + "_" + Type, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                    }
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
