/*
 * Prepares values for the extended-style list page of one list. A numeric id is required, and page
 * defaults to 1. With action view, the list's title, its class id, the class title and the
 * prefixed ListSpread table name are loaded into protected fields for the markup. A missing list
 * or class ends the response with an error alert.
 */
using System;
using System.Collections.Generic;
using Web.Model.Admin.Tem;
using Web.BLL;
using Web.UI.Admin;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.Model.Admin;
using Web.Language;
using VelbeVio.Window;
using Base.Fun;
using Base.Xml;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    public partial class Lists : Permissions
    {
        /// <summary>
        /// These fields stay empty unless the view branch fills them; the page markup reads them.
        /// </summary>
        protected string page = "";
        protected string action = "";
        protected string listid = "";
        protected string classid = "";
        protected string classname = "";
        protected string listname = "";
        protected string TableName = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            listid = Fetch.getpost("id");

            if (fun.pnumeric(listid))
            {
                //获取列表
                page = Fetch.post("page");
                // page is read from the post only; a missing or non-numeric value falls back to
                // "1".
                if (!fun.pnumeric(page))
                {
                    page = "1";
                }

                action = Fetch.getpost("action");

                if (action.Equals("view"))
                {
                    Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List lm = l.View(listid);
                    if (lm != null)
                    {
                        listname = lm.Title;
                        Web.UI.Admin.Tem.Class c = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class cm = c.View(lm.Classid);
                        // classid is set before the class lookup succeeds, but the missing-class
                        // path ends the response anyway.
                        classid = lm.Classid;
                        if (cm != null)
                        {
                            // TablePrefix.GetTableName returns the ListSpread table name with its
                            // prefix applied, for use by the page markup.
                            TableName = TablePrefix.GetTableName("Tem_Tem_ListSpread");
                            classname = cm.Title;                      

                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                        Response.End();
                        return;
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误，参数传递错误。"));
                Response.End();
            }
        }
    }
}
