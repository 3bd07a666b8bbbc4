/*
 * Holds the mutable state for a style module, exposed through get/set properties that hand out the
 * live objects: lists of labels, names, relations and indexes, a few strings, and two text
 * builders. It has no methods and requires no call order, so the code that fills these members
 * decides how they relate. Each field starts as an empty instance, so a fresh object returns no
 * nulls until a setter assigns one.
 */
using System.Text;
using System.Web;

using Web.Model.Admin.Tem;
using System.Collections.Generic;
using CmsHtml.Model.Word;

namespace CmsHtml.Model
{
    /// <summary>
    /// Getting a list or builder and changing it changes this object too. A setter swaps the whole
    /// reference, so anyone holding the earlier instance keeps the old one.
    /// </summary>
    public class StyleModule_Word
    {

        //节点集合
        private List<HtmlLabel> _WordLabel = new List<HtmlLabel>();
        //分组集合
        private List<string> _GroupMdb = new List<string>();
        //数据表
        private Mdb _MdbModel = new Mdb();
        //关系表
        private List<Relation> _RelationList = new List<Relation>();
        //字段集合
        private List<Web.Model.Admin.Tem.Word> _WordList = new List<Web.Model.Admin.Tem.Word>();
        //字段样式集合(节点样式)
        private List<CmsHtml.Model.Word.Word> _WordLabelStyle = new List<CmsHtml.Model.Word.Word>();
        //单节点名集合
        private List<int> _WordLabelHtml = new List<int>();
        //实名节点名集合
        private List<int> _WordLabelName = new List<int>();
        //列名集合
        private List<string> _WordName = new List<string>();
        /// <summary>
        /// Starts empty like the other collections, so a caller can add to it on a fresh object
        /// without a null check.
        /// </summary>
        private List<WordInfoModel> _WordInfo = new List<WordInfoModel>();

        /// <summary>
        /// FromString and SqlLink start as empty strings rather than null, so concatenating onto a
        /// fresh object yields just the other operand.
        /// </summary>
        private string _FromString = "";
        private string _SqlLink = "";

        /// <summary>
        /// A new StyleModule is built for every StyleModule_Word, so StyleModuleModel is non-null
        /// until it is replaced.
        /// </summary>
        private StyleModule _StyleModuleModel = new StyleModule();

        //最终组合
        private StringBuilder _WordString = new StringBuilder();
        /// <summary>
        /// Both builders collect text across calls and nothing here clears them, so a reused object
        /// keeps appending to earlier output unless the caller clears or replaces them.
        /// </summary>
        private StringBuilder _WordGroup = new StringBuilder();


        public List<HtmlLabel> WordLabel
        {
            get { return _WordLabel; }
            set { _WordLabel = value; }
        }
        public List<string> GroupMdb
        {
            get { return _GroupMdb; }
            set { _GroupMdb = value; }
        }
        public Mdb MdbModel
        {
            get { return _MdbModel; }
            set { _MdbModel = value; }
        }
        public List<Relation> RelationList
        {
            get { return _RelationList; }
            set { _RelationList = value; }
        }
        public List<Web.Model.Admin.Tem.Word> WordList
        {
            get { return _WordList; }
            set { _WordList = value; }
        }
        public List<CmsHtml.Model.Word.Word> WordLabelStyle
        {
            get { return _WordLabelStyle; }
            set { _WordLabelStyle = value; }
        }
        public List<int> WordLabelHtml
        {
            get { return _WordLabelHtml; }
            set { _WordLabelHtml = value; }
        }
        public List<int> WordLabelName
        {
            get { return _WordLabelName; }
            set { _WordLabelName = value; }
        }
        public List<string> WordName
        {
            get { return _WordName; }
            set { _WordName = value; }
        }
        public List<WordInfoModel> WordInfo
        {
            get { return _WordInfo; }
            set { _WordInfo = value; }
        }
        public string FromString
        {
            get { return _FromString; }
            set { _FromString = value; }
        }
        public string SqlLink
        {
            get { return _SqlLink; }
            set { _SqlLink = value; }
        }
        public StyleModule StyleModuleModel
        {
            get { return _StyleModuleModel; }
            set { _StyleModuleModel = value; }
        }

        public StringBuilder WordString
        {
            get { return _WordString; }
            set { _WordString = value; }
        }
        public StringBuilder WordGroup
        {
            get { return _WordGroup; }
            set { _WordGroup = value; }
        }

    }
}
