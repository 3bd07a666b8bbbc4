/*
 * Holds the settings for one Ajax request issued from a page. These are the URL to call, the data
 * to submit, the function run on success and on error, a parent node ID, a dialog title, the alert
 * position offsets, and the NoScript and NoError flags. Each property except Content is a plain
 * get and set over its field. All string fields start empty except content, which starts as a
 * single space.
 */
namespace VelbeVio.Window.Model
{
    /// <summary>
    /// Ajax函数
    /// </summary>
    public class M_AjaxFun
    {
        /// <summary>
        /// 请求页
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// 数据提交
        /// </summary>
        public string Data
        {
            get { return data; }
            set { data = value; }
        }
        /// <summary>
        /// POST请求时 内容无用如需提交数据请设置Data
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = ""; }
        }
        /// <summary>
        /// 执行的函数 (返回提示消息)
        /// </summary>
        public string _Function
        {
            get { return function; }
            set { function = value; }
        }
        /// <summary>
        /// 防止弹出ID重复 页面
        /// 如10086
        /// </summary>
        public string ParentNode
        {
            get { return parentnode; }
            set { parentnode = value; }
        }
        /// <summary>
        /// 弹窗标题
        /// </summary>
        public string Window
        {
            get { return window; }
            set { window = value; }
        }
        /// <summary>
        /// 错误时执行的函数
        /// </summary>
        public string ErrorFunction
        {
            get { return errorfunction; }
            set { errorfunction = value; }
        }

        #region 28号新版添加属性
        /// <summary>
        /// 对话框默认显示相对于 粘附点位置调整X值
        /// </summary>
        public string Alert_X
        {
            // Offsets are stored as strings with no numeric check, so an unset offset reads back
            // as an empty string.
            get { return alert_x; }
            set { alert_x = value; }
        }

        /// <summary>
        /// 对话框默认显示相对于 粘附点位置调整Y值
        /// </summary>
        public string Alert_Y
        {
            get { return alert_y; }
            set { alert_y = value; }
        }
       
        #endregion

        #region 构造函数

        private string url = "";
        private string data = "";
        private string content = " ";
        private string function = "";
        private string parentnode = "";
        private string window = "";
        private string errorfunction = "";
        private string alert_x = "";
        private string alert_y = "";
        /// <summary>
        /// Both flags default to false. NoError has no summary, so its effect is decided by
        /// whatever code reads it.
        /// </summary>
        private bool noscript = false;
        private bool noerror = false;

        /// <summary>
        /// 不输出脚本标记
        /// </summary>
        public bool NoScript
        {
            get { return noscript; }
            set { noscript = value; }
        }
        public bool NoError
        {
            get { return noerror; }
            set { noerror = value; }
        }

        #endregion
    }
}
