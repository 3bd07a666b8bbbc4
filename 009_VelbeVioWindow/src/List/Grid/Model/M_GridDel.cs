/*
 * Holds the settings for a grid's delete action as four string properties (grid ID, delete handler
 * URL, hidden-field ID and a refresh parameter), each a plain get and set over its own backing
 * field.
 */
namespace VelbeVio.Window.List.Grid.Model
{
    /// <summary>
    /// 模式构造删除方法
    /// M_GridEventLis.cs
    /// </summary>
    public class M_GridDel
    {
        #region 构造函数
        /// <summary>
        /// Every backing field starts as an empty string, so an unset property reads back as ""
        /// rather than null; it becomes null only if null is assigned.
        /// </summary>
        private string gridlist = "";//表格ID
        private string url = "";//删除程序
        private string parentname = "";//隐藏域ID
        private string classid = "";//刷新参数

        /// <summary>
        /// 表格ID
        /// </summary>
        public string _gridList
        {
            get { return gridlist; }
            set { gridlist = value; }
        }

        /// <summary>
        /// 删除程序
        /// </summary>
        public string _Url
        {
            get { return url; }
            set { url = value; }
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
        /// 刷新后操作新的参数
        /// </summary>
        public string ClassID
        {
            get { return classid; }
            set { classid = value; }
        }


        #endregion
    }
}
