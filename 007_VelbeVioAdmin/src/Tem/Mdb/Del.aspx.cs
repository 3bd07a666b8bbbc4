/*
 * Deletes Mdb records named by the id parameter once it passes fun.pnumericArray. The record is
 * first loaded with View(id), and one whose IsSys is "1" is refused with an alert instead of being
 * deleted. Otherwise Del(id) runs, and its result picks the success or failure alert. If View
 * returns null no alert is written, and the request ends at the final Response.End in every case.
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
using Web.BLL.Admin.Content;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumericArray(id))
            {
                Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                Web.Model.Admin.Tem.Mdb Mdb = _Mdb.View(id);
                if (Mdb != null)
                {
                    if (Mdb.IsSys == "1")
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("系统参数无法删除。"));
                    }
                    else
                    {
                        if (_Mdb.Del(id))
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                        }
                    }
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
