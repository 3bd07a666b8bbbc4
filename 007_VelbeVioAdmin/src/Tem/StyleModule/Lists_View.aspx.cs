/*
 * Resolves which template, list, spread and class a style view page should preselect, and builds
 * the option lists the markup reads. A spread record given by spid can redirect listid to its own
 * list, and a template given by id supplies a list when none was posted. When neither id nor
 * listid is usable, only the class groups are filled. ylistid keeps the originally posted list so
 * client script can reload spreads against it.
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
using Web.UI.Admin.Tem;


namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists_View 的摘要说明
    /// </summary>

    public partial class Lists_View : Web.UI.Permissions
    {
        protected string id = "";
        /// <summary>
        /// ylistid holds listid as posted, before any spread record overrides it.
        /// </summary>
        protected string ylistid = "";
        protected string listid = "";
        protected string classid = "";
        protected string groupclass = "";
        protected string classlist = "";
        protected string temclass = "";
        protected string spid = "";
        protected string url = "about:blank";
        protected void Page_Load(object sender, EventArgs e)
        {

            spid = Fetch.getpost("spid");
            listid = Fetch.getpost("listid");

            ylistid = listid;

            if (fun.pnumeric(spid))
            {
                ListSpread LSpread = new ListSpread();
                Web.Model.Admin.Tem.ListSpread mLSpread = LSpread.View(spid);
                // Example: with spid 5 whose ListId is 9 and a posted listid of 4, listid becomes
                // 9 and ylistid stays 4.
                if (mLSpread != null && !listid.Equals(mLSpread.ListId))
                {
                    listid = mLSpread.ListId;
                }
            }

            id = Fetch.getpost("id");

            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Tem UTem = new Web.UI.Admin.Tem.Tem();
                Web.Model.Admin.Tem.Tem Tem = UTem.View(id);

                if (Tem != null)
                {

                    // temclass starts as the template options for the template's own list. It is
                    // overwritten by the spread options below when both the list and its class are
                    // found.
                    temclass = UTem.ViewOption(Tem.Listid, id);


                    // The template's list is used only when no numeric listid was posted or taken
                    // from the spread.
                    if (!fun.pnumeric(listid))
                    {
                        listid = Tem.Listid;
                    }


                    Web.UI.Admin.Tem.List UList = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List Model = UList.View(listid);
                    if (Model != null)
                    {
                        classlist = UList.ViewOption("1", Model.Classid, listid);
                        Web.UI.Admin.Tem.Class Class = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class mClass = Class.View(Model.Classid);
                        if (mClass != null)
                        {
                            groupclass = Class.ViewOption(Model.Classid);

                            ListSpread LSpread = new ListSpread();
                            temclass = LSpread.ViewOption(listid, spid);

                            if (fun.pnumeric(spid))
                            {
                                // The script is given the posted listid when that is numeric, else
                                // the resolved one, and runs only when spid is numeric.
                                Response.Write("<script type=\"text/javascript\">LoadTemSpread('.ListViewTem #SpId'," + (fun.pnumeric(ylistid) ? ylistid : listid) + ");</script>");
                            }
                        }

                    }




                }
            }
            else if (fun.pnumeric(listid))
            {
                // Without a template, classlist and temclass are filled whenever the list exists;
                // groupclass still needs the class record.
                Web.UI.Admin.Tem.List UList = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List Model = UList.View(listid);
                if (Model != null)
                {
                    classlist = UList.ViewOption("1", Model.Classid, listid);

                    Web.UI.Admin.Tem.Class Class = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class mClass = Class.View(Model.Classid);
                    if (mClass != null)
                    {
                        groupclass = Class.ViewOption(Model.Classid);
                    }


                    ListSpread LSpread = new ListSpread();
                    temclass = LSpread.ViewOption(listid, spid);
                }
            }
            else
            {

                Web.UI.Admin.Tem.Class Class = new Web.UI.Admin.Tem.Class();
                groupclass = Class.ViewOption("");
            }

            // ylistid falls back to the resolved listid when none was posted, so the markup sees
            // the list actually used.
            if (!fun.pnumeric(ylistid))
            {
                ylistid = listid;
            }
        }
    }
}
