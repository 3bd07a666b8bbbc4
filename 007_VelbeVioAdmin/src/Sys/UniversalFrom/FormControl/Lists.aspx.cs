/*
 * Writes the list layout for a custom form model, with the model id taken from ModelID or the
 * current URL. Width and Height are passed on only when they are empty or numeric. When IsAdmin is
 * "1", the modify, delete and operate rights are switched on before Model_Layout.ReadLayout_List
 * builds the markup with the page's role and permission flags.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.Language;
using Web.Model.Admin.Content;
using Web.UI;
using Base.IO;
using VelbeVio.Window;
using Web.BLL.Admin.Manager;
using Web.Model.Admin.Manager;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Lists : Permissions
    {
        private string ModelID;
        private string Width = "";
        private string Height = "";
        private string IsAdmin = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            ModelID = Fetch.getpost("ModelID");
            if (!ModelID.pnumeric())
            {
                ModelID = Web.UI.Admin.Content.Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (ModelID.pnumeric())
            {
                IsAdmin = Fetch.getpost("IsAdmin");//文章管理页面为1 自定数据页为0
                Width = Fetch.getpost("Width");
                // A non-numeric size is cleared rather than rejected, so Width "abc" becomes ""
                // while "600" is kept.
                if (!string.IsNullOrEmpty(Width) && (!Width.pnumeric()))
                {
                    Width = "";
                }
                Height = Fetch.getpost("Height");
                if (!string.IsNullOrEmpty(Height) && (!Height.pnumeric()))
                {
                    Height = "";
                }

                // Any IsAdmin value other than "1", including empty, leaves the inherited flags
                // unchanged and passes false to ReadLayout_List.
                if (IsAdmin.Equals("1"))
                {
                    IsModi = true;
                    IsDel = true;
                    IsOperate = true;
                }

                Response.Write(Web.UI.Admin.Content.Model_Layout.ReadLayout_List(ModelID, Width, Height, IsAdmin.Equals("1"), UserRoles, IsAdd, IsModi, IsDel, IsOperate, IsExport));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
        }
    }
}
