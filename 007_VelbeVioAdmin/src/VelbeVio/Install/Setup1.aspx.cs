/*
 * Install step page; on load it only calls Installed.IsContinue before rendering.
 */
using System;

namespace VelbeVio.Install
{
    public partial class Setup1 : System.Web.UI.Page
    {
        /// <summary>
        /// 页加载时
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
        }
    }
}
