/*
 * Writes the field list of one Mdb record, as returned by Word.ShowWordList(id), straight to the
 * response; an id that fails fun.pnumeric gets an error alert instead. Either way the request ends
 * at Response.End, so only this output is sent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Web.Language;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modi_LoadWord : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Word _Word = new Web.UI.Admin.Tem.Word();
                Response.Write(_Word.ShowWordList(id));
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
