/*
 * Deletes a custom form by numeric id. It reads the model to capture its table name, deletes the
 * model, and on success removes the form's Plus folders and its menu entry. The folders live under
 * both the management directory and the web root. It then alerts the outcome, and every path ends
 * the response.
 */
using System;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
using Base.IO;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Manager;
using Web.UI;

namespace VelbeVio.Admin.Sys.UniversalFrom
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //ID
            string ID = Fetch.getpost("id");
            if (ID.pnumeric())
            {
                // The table name is captured before Del runs, and the cleanup below runs only when
                // that name is non-empty.
                Web.Model.Admin.Content.Model morModel = Web.UI.Admin.Content.Model.GetInfo(ID);
                string TableName = morModel.TableName.Replace("VelbeVio_", "") ;
                bool flag = Web.UI.Admin.Content.Model.Del(ID);
                if (flag)
                {
                    if (string.IsNullOrEmpty(TableName) == false)
                    {
                        // Folder and menu names come from the id, not the table name. Id 5 gives
                        // VelbeVio_Form_5 under /Plus/ in each directory and the menu path
                        // VelbeVio_5.
                        string DirPath = Base.IO.Dir.Combine(Management.RealManagementDirectory(), "/Plus/", new string[] { "VelbeVio_Form_" + ID });
                        Base.IO.Dir.DelDir(DirPath);

                        DirPath = Base.IO.Dir.Combine(Management.RealDirectory("/Plus/"), "VelbeVio_Form_" + ID);
                        Base.IO.Dir.DelDir(DirPath);

                        Web.UI.Admin.Manager.MenuClass mcBLL = new Web.UI.Admin.Manager.MenuClass();
                        mcBLL.PathDel("VelbeVio_" + ID);
                    }

                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("删除失败！"));
                }
            }
            Response.End();
        }
    }
}
