/*
 * Supplies the page number, action, library id and prefixed table name that the style-module list
 * markup reads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.BLL;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Lists 的摘要说明
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action="";
        protected string MdbId="";
        protected string TableName="";
        protected void Page_Load(object sender, EventArgs e)
        {
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }

            action = Fetch.getpost("action");
            MdbId = Fetch.getpost("MdbId");

            // TableName and the MdbId fallback to Mdb.ViewListOne() are set only for the "view"
            // action; other actions keep MdbId as posted.
            if (action.Equals("view"))
            {
                TableName = TablePrefix.GetTableName("Tem_Tem_StyleModule");
                
                if (!fun.pnumeric(MdbId))
                {
                    MdbId = Web.UI.Admin.Tem.Mdb.ViewListOne();
                }
            }

        }
    }
}
