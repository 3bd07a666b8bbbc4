/*
 * Holds everything parsed from one template label: its raw text, its inner text, a position
 * marker, its type, its iteration settings, and one attribute model for each label kind. The
 * Model_* properties are null until assigned, so code reading a label should check the model that
 * matches its LabelType. Two setters do more than store a value: LabelPosition wraps its value in
 * a marker, and LabelType switches IsVar on for "varvalue".
 */
using System;
using System.Web;
using Winista.Text.HtmlParser.Util;
using Winista.Text.HtmlParser;
namespace CmsHtml
{
    public class HtmlLabel
    {

        /// <summary>
        /// Starts at 0; this class only stores the count and never changes it itself.
        /// </summary>
        private int urlcount = 0;
        /// <summary>
        /// 记录URL数
        /// </summary>
        public int UrlCount
        {
            get { return urlcount; }
            set { urlcount = value; }
        }

        /// <summary>
        /// Full label text; like the other string fields here, it starts as "" rather than null, so
        /// Length checks are safe before assignment.
        /// </summary>
        private string _LabelString = "";
        /// <summary>
        /// 标签字符
        /// </summary>
        public string LabelString
        {
            get { return _LabelString; }
            set { _LabelString = value; }
        }
        private string _LabelHtmlString = "";
        /// <summary>
        /// 标签嵌套中的字符
        /// </summary>
        public string LabelHtmlString
        {
            get { return _LabelHtmlString; }
            set { _LabelHtmlString = value; }
        }
        /// <summary>
        /// Holds the wrapped form: setting "12" stores "()(12)()", and the getter returns that
        /// wrapped text, not the value passed in.
        /// </summary>
        private string _LabelPosition = "";
        /// <summary>
        /// 位置
        /// </summary>
        public string LabelPosition
        {
            get { return _LabelPosition; }
            // Wrapping happens on every set, so assigning the getter's result back wraps it twice,
            // e.g. "()(()(12)())()".
            set { _LabelPosition = "()(" + value + ")()"; }
        }

        /// <summary>
        /// Can be set directly or through LabelType; once true, only an explicit assignment of
        /// false here clears it.
        /// </summary>
        private bool _IsVar = false;
        /// <summary>
        /// 是否是Var类型
        /// </summary>
        public bool IsVar
        {
            get { return _IsVar; }
            set { _IsVar = value; }
        }

        /// <summary>
        /// Starts at 1, so a label is replaced once unless a caller raises the count.
        /// </summary>
        private int _ReplaceCount = 1;
        /// <summary>
        /// 替换次数（最大迭代-1）
        /// </summary>
        public int ReplaceCount
        {
            get { return _ReplaceCount; }
            set { _ReplaceCount = value; }
        }

        /// <summary>
        /// LabelIndex and RunDepth both start at 0 until the caller assigns them.
        /// </summary>
        private int _LabelIndex = 0;
        /// <summary>
        /// 对应标签所在的固定ID
        /// </summary>
        public int LabelIndex
        {
            get { return _LabelIndex; }
            set { _LabelIndex = value; }
        }

        private int _RunDepth=0;
        /// <summary>
        /// 对应标签所在的执行时深度
        /// </summary>
        public int RunDepth
        {
            get { return _RunDepth; }
            set { _RunDepth = value; }
        }

        private string _LabelType = "";

        /// <summary>
        /// 标签类型
        /// </summary>
        public string LabelType
        {
            get { return _LabelType; }
            // The comparison is exact and case-sensitive: only "varvalue" sets IsVar, and any
            // other value leaves IsVar as it was. Assigning null throws at Equals, because the
            // field is then null.
            set
            {
                _LabelType = value;
                if (_LabelType.Equals("varvalue"))
                {
                    _IsVar = true;
                }
            }
        }
        /// <summary>
        /// Null until assigned; every other Model_* field below follows the same pattern and has no
        /// initializer.
        /// </summary>
        private Model.Template.Template _Template;
        /// <summary>
        /// template标签的属性
        /// </summary>
        public Model.Template.Template Model_Template
        {
            get { return _Template; }
            set { _Template = value; }
        }

        private Model.Sys.Sys _Sys;
        /// <summary>
        /// Sys标签的属性
        /// </summary>
        public Model.Sys.Sys Model_Sys
        {
            get { return _Sys; }
            set { _Sys = value; }
        }

        private Model.Get.Get _Get;
        /// <summary>
        /// Get标签的属性
        /// </summary>
        public Model.Get.Get Model_Get
        {
            get { return _Get; }
            set { _Get = value; }
        }

        private Model.Label.List _List;
        /// <summary>
        /// List标签的属性
        /// </summary>
        public Model.Label.List Model_List
        {
            get { return _List; }
            set { _List = value; }
        }

        /// <summary>
        /// Navigate and Nav further down are separate model types with different attributes.
        /// </summary>
        private Model.Label.Navigate _Navigate;
        /// <summary>
        /// 导航标签的属性
        /// </summary>
        public Model.Label.Navigate Model_Navigate
        {
            get { return _Navigate; }
            set { _Navigate = value; }
        }

        private Model.Label.Seo _Seo;
        /// <summary>
        /// Seo标签的属性
        /// </summary>
        public Model.Label.Seo Model_Seo
        {
            get { return _Seo; }
            set { _Seo = value; }
        }

        private Model.BasicTem.BasicTem _BasicTem;
        /// <summary>
        /// 通用部件标签的属性
        /// </summary>
        public Model.BasicTem.BasicTem Model_BasicTem
        {
            get { return _BasicTem; }
            set { _BasicTem = value; }
        }
        private Model.Cookie.Cookie _Cookie;
        /// <summary>
        /// Cookie标签的属性
        /// </summary>
        public Model.Cookie.Cookie Model_Cookie
        {
            get { return _Cookie; }
            set { _Cookie = value; }
        }

        private Model.Plus.Plus _Plus;
        /// <summary>
        /// Plus标签的属性
        /// </summary>
        public Model.Plus.Plus Model_Plus
        {
            get { return _Plus; }
            set { _Plus = value; }
        }
        private Model.Form.Form _Form;
        /// <summary>
        /// 表单标签的属性模型
        /// </summary>
        public Model.Form.Form Model_Form
        {
            get { return _Form; }
            set { _Form = value; }
        }
        private Model.Label.Count _Count;
        /// <summary>
        /// 统计标签的属性模型
        /// </summary>
        public Model.Label.Count Model_Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        /// <summary>
        /// The If, For and Or models each carry an item list that is itself null until set, so two
        /// null checks are needed before reading their items.
        /// </summary>
        private Model.Factor.If _If;
        /// <summary>
        /// If因子标签的属性模型
        /// </summary>
        public Model.Factor.If Model_If
        {
            get { return _If; }
            set { _If = value; }
        }

        private Model.Factor.For _For;
        /// <summary>
        /// For因子标签的属性模型
        /// </summary>
        public Model.Factor.For Model_For
        {
            get { return _For; }
            set { _For = value; }
        }

        private Model.Factor.Or _Or;
        /// <summary>
        /// Or因子标签的属性模型
        /// </summary>
        public Model.Factor.Or Model_Or
        {
            get { return _Or; }
            set { _Or = value; }
        }
        private Model.Var.VarValue _VarValue;
        /// <summary>
        /// 变量值的属性模型
        /// </summary>
        public Model.Var.VarValue Model_VarValue
        {
            get { return _VarValue; }
            set { _VarValue = value; }
        }

        private Model.Var.Var _Var;
        /// <summary>
        /// 变量标签的属性模型
        /// </summary>
        public Model.Var.Var Model_Var
        {
            get { return _Var; }
            set { _Var = value; }
        }

        private Model.PageList.PageList _PageList;
        /// <summary>
        /// 列表分页标签的属性模型
        /// </summary>
        public Model.PageList.PageList Model_PageList
        {
            get { return _PageList; }
            set { _PageList = value; }
        }

        private Model.User.Login _Login;
        /// <summary>
        /// 会员登陆标签属性模型
        /// </summary>
        public Model.User.Login Model_Login
        {
            get { return _Login; }
            set { _Login = value; }
        }

        private Model.User.GoUrl _GoUrl;
        /// <summary>
        /// 会员跳转标签属性模型
        /// </summary>
        public Model.User.GoUrl Model_GoUrl
        {
            get { return _GoUrl; }
            set { _GoUrl = value; }
        }

        /// <summary>
        /// Comes from Model.Sys, not Model.User like the login and jump models above.
        /// </summary>
        private Model.Sys.GoToUrl _GoToUrl;
        /// <summary>
        /// 内容页标签属性模型
        /// </summary>
        public Model.Sys.GoToUrl Model_GoToUrl
        {
            get { return _GoToUrl; }
            set { _GoToUrl = value; }
        }

        private Model.Word.Word _Word;
        /// <summary>
        /// 关键词标签属性模型
        /// </summary>
        public Model.Word.Word Model_Word
        {
            get { return _Word; }
            set { _Word = value; }
        }

        private Model.Label.Nav _Nav;
        /// <summary>
        /// 快速导航标签属性模型
        /// </summary>
        public Model.Label.Nav Model_Nav
        {
            get { return _Nav; }
            set { _Nav = value; }
        }

        private Model.Label.TemSys _TemSys;
        /// <summary>
        /// 系统模板标签属性模型
        /// </summary>
        public Model.Label.TemSys Model_TemSys
        {
            get { return _TemSys; }
            set { _TemSys = value; }
        }
    }
}
