/*
 * Sends a template class's Template.zip as a download named after the class title plus the
 * localized word for template. It derives from Page, not Permissions, so it runs its own checks:
 * IsSelfRefer and CheckLogin must both pass. A non-numeric id or an unknown class gives an empty
 * response.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.Tem;
using System.Web.UI;
using System.Web;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Operate_Down
    /// </summary>
    public class Operate_Down : System.Web.UI.Page
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                string Id = Fetch.getpost("id");
                if (fun.pnumeric(Id))
                {
                    var bll=new Web.UI.Admin.Tem.Class();
                    var model=bll.View(Id);
                    if (model!=null)
                    {
                        string path = Management.RealDirectory() + "Template/" + model.Path + "/Template.zip";
                        File.DownFile(path, model.Title + "_" + Web.Language.Language.getKeyValue("模板"), false);
                    }
                }
            }
            Response.End();
        }
    }
}
