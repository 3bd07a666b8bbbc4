/*
 * Attribute model for a List label. List holds the flat string attributes and references one
 * object per attribute group: List_Scope for the range, List_Page for paging, and List_Pic,
 * List_Title, List_Content and List_Interval. The group references have no initializer and stay
 * null until set, while every string starts as "" so it can be tested without a null check.
 * Numeric settings such as page size, title length or range bounds are kept as text, so the code
 * that uses them must convert them.
 */
namespace CmsHtml.Model.Label
{
    /// <summary>
    /// List标签的模型
    /// </summary>
    public class List
    {

        /// <summary>
        /// Stored as plain text; its summary calls it an Id, though the property is Name.
        /// </summary>
        private string name = "";

        /// <summary>
        /// Id
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Its summary gives the expected form as a column ID followed by "-0"; nothing here parses
        /// or checks that.
        /// </summary>
        private string help = "";
        /// <summary>
        /// 帮助属性 格式是栏目ID-0
        /// </summary>
        public string Help
        {
            get { return help; }
            set { help = value; }
        }


        /// <summary>
        /// GetWhere and GetOrder hold the query condition and the requested order as text; Order
        /// below is a separate sort setting.
        /// </summary>
        private string getwhere = "";


        /// <summary>
        /// 搜索条件
        /// </summary>
        public string GetWhere
        {
            get { return getwhere; }
            set { getwhere = value; }
        }

        private string at = "";

        /// <summary>
        /// At
        /// </summary>
        public string At
        {
            get { return at; }
            set { at = value; }
        }

        private string getorder = "";

        /// <summary>
        /// Get属性order
        /// </summary>
        public string GetOrder
        {
            get { return getorder; }
            set { getorder = value; }
        }

        private string order = "";

        /// <summary>
        /// order排序方式
        /// </summary>
        public string Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Null until set; check it before reading Start or End.
        /// </summary>
        private List_Scope scope;

        /// <summary>
        /// 数据范围
        /// </summary>
        public List_Scope Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// Null until set, like every group reference in this class.
        /// </summary>
        private List_Page page;

        /// <summary>
        /// 分页属性
        /// </summary>
        public List_Page Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// A plain string here, unlike the Item lists in the factor models.
        /// </summary>
        private string item = "";

        /// <summary>
        /// 表项属性
        /// </summary>
        public string Item
        {
            get { return item; }
            set { item = value; }
        }



        private string style = "";
        /// <summary>
        /// List样式属性
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        private string stylemoduleid = "";
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleModuleID
        {
            get { return stylemoduleid; }
            set { stylemoduleid = value; }
        }

        /// <summary>
        /// Pic, Title, Content and Interval all follow the same null-until-set rule as Scope and
        /// Page.
        /// </summary>
        private List_Pic pic;
        /// <summary>
        /// 图片属性
        /// </summary>
        public List_Pic Pic
        {
            get { return pic; }
            set { pic = value; }
        }

        private List_Title title;
        /// <summary>
        /// 标题属性
        /// </summary>
        public List_Title Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Date is a single string attribute, not a group object.
        /// </summary>
        private string date = "";
        /// <summary>
        /// 日期属性
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private List_Content content;

        /// <summary>
        /// 内容
        /// </summary>
        public List_Content Content
        {
            get { return content; }
            set { content = value; }
        }
        /// <summary>
        /// A single string, separate from the Page group's paging settings.
        /// </summary>
        private string contentpage = "";
        /// <summary>
        /// 分页的TAG
        /// </summary>
        public string ContentPage
        {
            get { return contentpage; }
            set { contentpage = value; }
        }
        private List_Interval interval;
        /// <summary>
        /// 间隔模型
        /// </summary>
        public List_Interval Interval
        {
            get { return interval; }
            set { interval = value; }
        }
    }

    /// <summary>
    /// List范围
    /// </summary>
    public class List_Scope
    {
        /// <summary>
        /// End is declared before Start; both bounds are strings that start empty, so "" rather
        /// than 0 means unset.
        /// </summary>
        private string end = "";

        /// <summary>
        /// 结束范围
        /// </summary>
        public string End
        {
            get { return end; }
            set { end = value; }
        }

        private string start = "";

        /// <summary>
        /// 起始范围
        /// </summary>
        public string Start
        {
            get { return start; }
            set { start = value; }
        }

    }

    /// <summary>
    /// 列表分页
    /// </summary>
    public class List_Page
    {
        /// <summary>
        /// All four paging settings, Size and Max included, are strings; an unset page size is ""
        /// rather than 0.
        /// </summary>
        private string style = "";

        /// <summary>
        /// 分页样式
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        private string size = "";

        /// <summary>
        /// 页面大小
        /// </summary>
        public string Size
        {
            get { return size; }
            set { size = value; }
        }



        private string recordname = "";

        /// <summary>
        /// 大小单位
        /// </summary>
        public string RecordName
        {
            get { return recordname; }
            set { recordname = value; }
        }

        private string max = "";

        /// <summary>
        /// 最大翻页数
        /// </summary>
        public string Max
        {
            get { return max; }
            set { max = value; }
        }

    }

    /// <summary>
    /// 图片模型
    /// </summary>
    public class List_Pic
    {
        /// <summary>
        /// Width and Height are text, so a caller must convert them before using them as pixel
        /// sizes.
        /// </summary>
        private string width = "";

        /// <summary>
        /// 图片宽
        /// </summary>
        public string Width
        {
            get { return width; }
            set { width = value; }
        }

        private string height = "";

        /// <summary>
        /// 图片高
        /// </summary>
        public string Height
        {
            get { return height; }
            set { height = value; }
        }

        private string cut = "";

        /// <summary>
        /// 图片裁剪模式
        /// </summary>
        public string Cut
        {
            get { return cut; }
            set { cut = value; }
        }

        /// <summary>
        /// The only bool in the List models; it has no initializer and starts false.
        /// </summary>
        private bool logo;
        /// <summary>
        /// 是否是aso资源
        /// </summary>
        public bool Logo
        {
            get { return logo; }
            set { logo = value; }
        }
    }

    /// <summary>
    /// 标题模型
    /// </summary>
    public class List_Title
    {

        /// <summary>
        /// 标题的字只个数
        /// </summary>
        private string num = "";
        /// <summary>
        /// 标题的字只个数
        /// </summary>
        public string Num
        {
            // A title length limit arrives here unparsed, as text.
            get { return num; }
            set { num = value; }
        }

        /// <summary>
        /// 标题追加符
        /// </summary>
        private string added = "";

        /// <summary>
        /// 标题追加符
        /// </summary>
        public string Added
        {
            get { return added; }
            set { added = value; }
        }

        /// <summary>
        /// 标题裁剪追加符
        /// </summary>
        private string cut = "";

        /// <summary>
        ///标题裁剪追加符
        /// </summary>
        public string Cut
        {
            get { return cut; }
            set { cut = value; }
        }

    }
    /// <summary>
    /// 正文模型
    /// </summary>
    public class List_Content
    {
        /// <summary>
        /// Content and Summary each have their own cut suffix, ContentCut and SummaryCut, next to a
        /// separate Added string.
        /// </summary>
        private string content = "";

        /// <summary>
        /// 正文
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private string summary = "";
        /// <summary>
        /// 正文
        /// </summary>
        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }

        private string added = "";

        /// <summary>
        /// 追加符
        /// </summary>
        public string Added
        {
            get { return added; }
            set { added = value; }
        }
        private string contentcut = "";
        /// <summary>
        /// 内容裁剪追加符
        /// </summary>
        public string ContentCut
        {
            get { return contentcut; }
            set { contentcut = value; }
        }
        private string summarycut = "";
        /// <summary>
        /// 裁剪追加符
        /// </summary>
        public string SummaryCut
        {
            get { return summarycut; }
            set { summarycut = value; }
        }

    }
    /// <summary>
    /// 数据间隔模型
    /// </summary>
    public class List_Interval
    {
        /// <summary>
        /// LineSpace and LineNum are both strings that start empty.
        /// </summary>
        private string linespace = "";
        /// <summary>
        /// 隔行间隔
        /// </summary>
        public string LineSpace
        {
            get { return linespace; }
            set { linespace = value; }
        }

        private string linenum = "";
        /// <summary>
        /// 间隔数
        /// </summary>
        public string LineNum
        {
            get { return linenum; }
            set { linenum = value; }
        }
    }
}
