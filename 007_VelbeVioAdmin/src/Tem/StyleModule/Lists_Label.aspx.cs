/*
 * Fills option lists for a label page: list options, class-group options and extended-template
 * options for a given list. Without a list it fills only the class groups. It inherits
 * System.Web.UI.Page rather than Permissions and checks rights itself.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Web.Language;
using Base.Fun;
using Web.BLL.Admin;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_Label 的摘要说明
    /// </summary>

    public partial class Lists_Label : System.Web.UI.Page
    {
        protected string objid = "";
        protected string listid = "";
        protected string groupclass = "";
        protected string classlist = "";
        protected string temclass = "";
        protected bool IsStyleAdd = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsStyleAdd = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory()+"Tem/StyleModule/Add.aspx", Web.Model.AdminFileType.Column);


            // listid passes through fun.IsZero before the fun.pnumeric test below.
            listid = fun.IsZero(Fetch.getpost("listid"));

            objid = Fetch.getpost("objid");

            if (fun.pnumeric(listid))
            {
                Web.UI.Admin.Tem.List UList = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List Model = UList.View(listid);
                if (Model != null)
                {
                    classlist = UList.ViewOption("1",Model.Classid, listid);

                    Web.UI.Admin.Tem.Class Class = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class mClass = Class.View(Model.Classid);
                    if (mClass != null)
                    {
                        // groupclass is filled only when the list's class record exists; classlist
                        // and temclass do not depend on it.
                        groupclass = Class.ViewOption(Model.Classid);
                    }

                    ListSpread LSpread=new ListSpread();
                    temclass=LSpread.ViewOption(listid,"");



                    // The return ends the method once the options are built. A numeric listid with
                    // no list record leaves all three option strings empty, because the else
                    // branch is not reached.
                    return;
                }

            }
            else
            {
                
                // Without a usable listid, only the group options are filled, with ViewOption("").
                Web.UI.Admin.Tem.Class Class=new Web.UI.Admin.Tem.Class();
                groupclass=Class.ViewOption("");
               
            }
        }
    }
}
