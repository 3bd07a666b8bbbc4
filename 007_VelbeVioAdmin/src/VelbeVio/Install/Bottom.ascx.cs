using System;
using Web.UI;
using Web.Model;
using VelbeVio.Window;
using Base.Fun;
using Web.Language;
using Web.UI.Admin.WebIIS;

namespace VelbeVio.Install
{
    public partial class Bottom : System.Web.UI.UserControl
    {
        /// <summary>
        /// 加载此控件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
