/*
 * Deletes the file named by the posted FileName through WebFile.Del and shows a success alert. An
 * empty name shows a parameter-error alert instead. The response ends in both cases.
 */
using System;
using System.Web;
using Base;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.Model.Admin.Manager;
using Web.UI.Admin.NoTable;
using Web.Language;

namespace VelbeVio.Admin.Sys.WebFile {
    public partial class Del:Permissions {

        protected void Page_Load(object sender, EventArgs e) {
            //--删除开始
            string filename = Fetch.getpost("FileName");
            if (filename.Length > 0) {
                Web.UI.Admin.NoTable.WebFile.Del(filename);
                WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("删除成功！"));
            }else {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
            //--删除结束
        }
    }
}
