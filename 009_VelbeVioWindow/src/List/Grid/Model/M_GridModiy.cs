/*
 * Carries the options for a grid's edit action that opens a dialog window. It holds which grid it
 * acts on, the window URL, title and size, the form and hidden field involved, and the
 * confirmation text shown before saving. It also holds JavaScript snippets run when the window
 * shows, when it saves and after a successful save. Every member is a plain get and set over a
 * private field, with no validation or conversion. String fields default to empty, SelectEd to
 * true, Diag to false and OtherSave to null.
 */
using System.Collections.Generic;
using VelbeVio.Window.Model;
namespace VelbeVio.Window.List.Grid.Model
{
    /// <summary>
    /// 模式构造修改方法
    /// M_GridEventLis.cs
    /// </summary>
    public class M_GridModiy
    {
        #region 构造函数
        private string gridlist = "";//表格ID
        private string url = "";//调用窗体的URL
        private string title = "";//窗体标题
        private string returnurl = "";//保存后加载的URL
        /// <summary>
        /// Width and height are kept as text, and nothing here checks that they are numeric, so any
        /// value, including an empty string, is passed on unchanged.
        /// </summary>
        private string w = "";//默认窗体宽度
        private string h = "";//默认窗体高度
        private string formname = "";//表单名
        private string parentname = "";//隐藏域ID
        private string messagetitle = "";//保存前时所需确认的标题
        private string message = "";//保存前时所需确认的内容
        private string showfunction = "";//显示时函数
        private string postreturnfunction = "";//保存成功后时执行的js代码
        /// <summary>
        /// Unlike the string fields this starts as null, so code reading OtherSave must handle null
        /// when it was never assigned.
        /// </summary>
        private VelbeVio.Window.Model.M_CreateWindow_OtherSave othersave = null;//其他保存信息
        //toolbar 版本修饰
        private bool selected = true;//判断是否拥有选中参数必须条件
        private bool diag = false;//是否需要内部判断
        /// <summary>
        /// These two fields back PostFunction and CancelEvent and, like the other strings, start
        /// empty.
        /// </summary>
        private string postFunction = "";
        private string cancelEvent = "";

        /// <summary>
        /// 表格ID
        /// </summary>
        public string _gridList
        {
            get { return gridlist; }
            set { gridlist = value; }
        }

        /// <summary>
        /// 调用窗体的URL
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 窗体标题
        /// </summary>
        public string _Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 保存后加载的URL
        /// </summary>
        public string _ReturnUrl
        {
            get { return returnurl; }
            set { returnurl = value; }
        }
        /// <summary>
        /// 默认窗体宽度
        /// </summary>
        public string _W
        {
            get { return w; }
            set { w = value; }
        }
        /// <summary>
        /// 默认窗体高度
        /// </summary>
        public string _H
        {
            get { return h; }
            set { h = value; }
        }
        /// <summary>
        /// 表单名
        /// </summary>
        public string _FormName
        {
            get { return formname; }
            set { formname = value; }
        }
        /// <summary>
        /// 隐藏域ID
        /// </summary>
        public string ParentName
        {
            get { return parentname; }
            set { parentname = value; }
        }

        /// <summary>
        /// 保存前时所需确认标题
        /// </summary>
        public string MessageTitle
        {
            get { return messagetitle; }
            set { messagetitle = value; }
        }

        /// <summary>
        /// 保存前时所需确认的内容
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// 显示时函数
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
        /// 其他保存信息(包含别名,提交Url,提交时执行的Js代码,返回js代码) 
        /// 弃用
        /// </summary>
        public VelbeVio.Window.Model.M_CreateWindow_OtherSave OtherSave
        {
            // Uses the same M_CreateWindow_OtherSave type as M_CreateWindow.OtherSave, so an
            // object built for one can be assigned to the other; the getter returns the assigned
            // reference itself.
            get { return othersave; }
            set { othersave = value; }
        }

        /// <summary>
        /// 判断是否拥有选中参数下不是必须参数
        /// </summary>
        public bool SelectEd
        {
            get { return selected; }
            set { selected = value; }
        }
        /// <summary>
        /// 是否需要内部判断
        /// </summary>
        public bool Diag
        {
            get { return diag; }
            set { diag = value; }
        }

        /// <summary>
        /// 保存时执行的函数 
        /// </summary>
        public string PostFunction
        {
            get { return postFunction; }
            set { postFunction = value; }
        }
        /// <summary>
        /// 弹窗关闭联动事件
        /// fun() 
        /// thisDialog 当前窗口
        /// parentNode 父节点
        /// opWindow 操作的父窗口
        /// </summary>
        public string CancelEvent
        {
            // The script text is returned exactly as assigned; the names listed in the summary are
            // not checked or substituted by this class.
            get { return cancelEvent; }
            set { cancelEvent = value; }
        }
        #endregion
    }
}
