/*
 * Data holder for a model layout, whose Type is a TypeLayout code from 0 to 14. The constructors
 * build up in steps: type only; then ID, ModelID and type; then those plus Content, which chains
 * to the previous one. RoleID, CateType, ClassID and the window sizes are set only by assignment.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 模型布局
    /// </summary>
    public class Model_Layout
    {
        /// <summary>
        /// 布局类型（Content_Model_Layout.Type 的存储值）
        /// </summary>
        public enum TypeLayout
        {
            /// <summary>
            /// Names sharing a value are one layout: Add, 添加页 and ThreeColumns all equal 0, so two
            /// of them cannot appear as separate case labels in one switch.
            /// </summary>
            UserAdd = 0, Add = 0, 添加页 = 0, ThreeColumns = 0,
            UserModi = 1, Modi = 1, 修改页 = 1, Original = 1,
            UserView = 2, View = 2, view = 2,
            UserSearch = 3,
            List = 4, Lists = 4,
            WebAdd = 5, Form = 5,
            WebModi = 6,
            WebView = 7,
            Print = 8,
            ExcelLayout = 9,
            Register = 10,
            UserType = 11,
            Move = 12,
            MoveAdd = 13,
            DataCall = 14
        }

        public Model_Layout()
        {
        }

        public Model_Layout(TypeLayout Type)
        {
            this.Type = Type;
        }

        public Model_Layout(string ID, string ModelID, TypeLayout Type)
        {
            this.ID = ID;
            this.ModelID = ModelID;
            this.Type = Type;
        }

        public Model_Layout(string ID, string ModelID, TypeLayout Type, string Content)
            : this(ID, ModelID, Type)
        {
            this.Content = Content;
        }

        public string ID { get; set; } = "";
        public string RoleID { get; set; } = "";
        public string ModelID { get; set; } = "";
        public TypeLayout Type { get; set; }
        public string CateType { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string WinHeight { get; set; } = "";
        public string WinWidth { get; set; } = "";
        public string WinMove { get; set; } = "";
        public string Content { get; set; } = "";
    }
}
