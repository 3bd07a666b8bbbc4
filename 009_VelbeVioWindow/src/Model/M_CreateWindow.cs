/*
 * Describes a dialog window to open. M_CreateWindow holds the window's URL, title, size, form and
 * hidden-field ID, plus the confirmation shown before saving. It also holds JavaScript snippets
 * for showing, saving and after a successful save, default HTML and script pieces, and whether the
 * window can be dragged. M_CreateWindow_OtherSave describes an additional save target with its own
 * name, URL, submit script, form and post-save script, and is attached through OtherSave. All
 * members are plain get and set properties with no checks; strings default to empty, Drag to false
 * and OtherSave to null.
 */
namespace VelbeVio.Window.Model
{
    /// <summary>
    /// M_OpenWindow.cs 弹窗
    /// </summary>
    public class M_CreateWindow
    {
        #region 构造函数
        private string url = "";//加载弹窗的URL
        private string title = "";//窗口标题
        private string returnurl = "";//表单提交时获取返回的URL；将直接覆盖旧URL
        /// <summary>
        /// Width and height are strings, so a value such as "600" is passed on as text and nothing
        /// here rejects non-numeric input.
        /// </summary>
        private string w = "";//窗体宽度
        private string h = "";//窗体高度
        private string formname = "";//表单ID
        private string parentname = "";//隐藏域ID
        private string messagetitle = "";//保存前时确认
        private string message = "";//保存前时确认
        private string showfunction = "";//js截断函数执行(页面显示执行)
        private string postreturnfunction = "";//保存成功后时执行的js代码
        /// <summary>
        /// HtmlFunction and HtmlCon are separate from the event scripts: one holds part of the
        /// generated JavaScript, the other the default HTML, and both stay empty unless set.
        /// </summary>
        private string htmlfunction = "";//生成默认Js的一部分代码
        private string htmlcon = "";//默认的html代码
        private string postfunction = "";//保存时执行的函数( true 效果 false 效果)
        /// <summary>
        /// Null until assigned, so code reading OtherSave must check for null before touching its
        /// members.
        /// </summary>
        private M_CreateWindow_OtherSave othersave = null;
        /// <summary>
        /// The only boolean in the class; a new window is not draggable unless Drag is set to true.
        /// </summary>
        private bool drag = false;//是否允许拖动
        /// <summary>
        /// 加载弹窗的URL
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 窗口标题
        /// </summary>
        public string _Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 表单提交时获取返回的URL；将直接覆盖旧URL
        /// </summary>
        public string _ReturnUrl
        {
            get { return returnurl; }
            set { returnurl = value; }
        }
        /// <summary>
        /// 窗体宽度
        /// </summary>
        public string _W
        {
            get { return w; }
            set { w = value; }
        }
        /// <summary>
        /// 窗体高度
        /// </summary>
        public string _H
        {
            get { return h; }
            set { h = value; }
        }
        /// <summary>
        /// 表单ID
        /// </summary>
        public string _FormName
        {
            get { return formname; }
            set { formname = value; }
        }

        /// <summary>
        /// 其他保存信息(包含别名,提交Url,提交时执行的Js代码,返回js代码)
        /// </summary>
        public M_CreateWindow_OtherSave OtherSave
        {
            // Returns the same object that was assigned, so changes made to it afterwards are
            // visible through this property.
            get { return othersave; }
            set { othersave = value; }
        }

        #region 28号添加新属性

        /// <summary>
        /// 隐藏域ID
        /// </summary>
        public string ParentName
        {
            get { return parentname; }
            set { parentname = value; }
        }

        /// <summary>
        /// 保存前时确认 标题
        /// </summary>
        public string MessageTitle
        {
            get { return messagetitle; }
            set { messagetitle = value; }
        }

        /// <summary>
        /// 保存前时确认  确认消息
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// js截断函数执行(页面显示执行)
        /// </summary>
        public string ShowFunction
        {
            get { return showfunction; }
            set { showfunction = value; }
        }

        /// <summary>
        /// 保存成功后时执行的js代码
        /// </summary>
        public string PostReturnFunction
        {
            get { return postreturnfunction; }
            set { postreturnfunction = value; }
        }

        /// <summary>
        /// 生成Js的一部分代码
        /// </summary>
        public string HtmlFunction
        {
            get { return htmlfunction; }
            set { htmlfunction = value; }
        }

        /// <summary>
        /// 默认的html代码
        /// </summary>
        public string HtmlCon
        {
            get { return htmlcon; }
            set { htmlcon = value; }
        }

        /// <summary>
        /// 保存时执行的函数( true 效果 false 效果)
        /// </summary>
        public string PostFunction
        {
            get { return postfunction; }
            set { postfunction = value; }
        }
        /// <summary>
        /// 是否允许拖动
        /// </summary>
        public bool Drag
        {
            get { return drag; }
            set { drag = value; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// 其他保存信息(包含别名,提交Url,提交时执行的Js代码,返回js代码)
    /// </summary>
    public class M_CreateWindow_OtherSave
    {
        #region 构造函数
        /// <summary>
        /// All five fields start as empty strings, so a freshly created OtherSave has no name, URL,
        /// script, form or post-save script until they are set.
        /// </summary>
        private string name = "";
        private string url = "";
        private string function = "";
        private string formname = "";
        private string postreturnfunction = "";
        #endregion

        /// <summary>
        /// 其他保存信息别名(无需添加Action=SaveNews&Url=default.aspx?Class=NewsAdministrator.Content)
        /// </summary>
        public string _Name
        {
            // The alias is stored exactly as given; this class does not add any Action or Url
            // query text to it.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 其他保存信息提交Url
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 其他保存信息提交时执行的Js代码
        /// </summary>
        public string Function
        {
            get { return function; }
            set { function = value; }
        }

        #region 28号添加新属性

        /// <summary>
        /// 其他保存信息所在表单名称可以为null 窗体需要适应高度
        /// </summary>
        public string FormName
        {
            get { return formname; }
            set { formname = value; }
        }

        /// <summary>
        /// 保存成功后时执行的js代码
        /// </summary>
        public string PostReturnFunction
        {
            // This post-save script is separate from M_CreateWindow.PostReturnFunction; setting
            // one does not change the other.
            get { return postreturnfunction; }
            set { postreturnfunction = value; }
        }
        #endregion
    }
}
