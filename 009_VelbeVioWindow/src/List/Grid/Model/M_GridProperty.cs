/*
 * Holds the settings for a grid's property or query action as four string properties (grid ID,
 * query handler URL, hidden-field ID and a class ID), each a plain get and set over a backing
 * field.
 */
namespace VelbeVio.Window.List.Grid.Model
{
    /// <summary>
    /// 模式构造属性方法
    /// M_GridEventLis.cs
    /// </summary>
    public class M_GridProperty
    {
        #region 构造函数
        /// <summary>
        /// All four fields default to an empty string, so an unset property never reads back as
        /// null unless null was assigned.
        /// </summary>
        private string gridlist = "";//表格ID
        private string url = "";//查询
        private string parentname = "";//隐藏域ID
        private string classid = "";//ClassID

        /// <summary>
        /// 表格ID
        /// </summary>
        public string _gridList
        {
            get { return gridlist; }
            set { gridlist = value; }
        }

        /// <summary>
        /// 查询程序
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
        /// ClassID
        /// </summary>
        public string ClassID
        {
            get { return classid; }
            set { classid = value; }
        }

        #endregion
    }
}
