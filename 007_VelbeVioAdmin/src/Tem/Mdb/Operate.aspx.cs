/*
 * Hands the posted id to Mdb.Operate and writes back whatever string it returns. An empty result
 * is reported as a failed change, and an id that fails fun.pnumeric gets a parameter-error alert.
 * The id is read with Fetch.post, and the request ends at the final Response.End in every case.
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
using Base.Fun;
using Web.UI.Admin.Tem;
using Base.IO;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.post("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                string _string = _Mdb.Operate(id);
                if (_string.Length > 0)
                {
                    Response.Write(_string);
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }

            Response.End();
        }
    }
}
