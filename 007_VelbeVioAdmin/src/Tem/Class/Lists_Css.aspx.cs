/*
 * Prepares the stylesheet list page for a template class. A non-numeric ID ends the request with
 * an empty response. For the view action, TableName receives the prefixed name of the
 * Tem_Tem_Class table for the markup.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.BLL;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// View_Css
    /// </summary>
    public class Lists_Css : Permissions
    {
        protected string action = "";
        protected string ClassID = "";
        protected string TableName = "";
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            // The class id arrives in the ID parameter, not in ClassID.
            ClassID = Fetch.getpost("ID");
            if (!fun.pnumeric(ClassID))
            {
                Response.End();
                return;
            }
            if (action.Equals("view"))
            {
                TableName = TablePrefix.GetTableName("Tem_Tem_Class");
            }
        }
    }
}
