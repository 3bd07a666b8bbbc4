/*
 * Data holder for one field of a content model, mixing string columns with int flags and order
 * values. The 19-argument constructor sets every property except IsDisable, which stays 0 unless
 * assigned.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 模型字段
    /// </summary>
    public class Model_Field
    {
        public Model_Field()
        {
        }

        /// <summary>
        /// Positional order matters. The strings FieldID to RegularTips come first, then the ints
        /// IsBaseInfo, IsSearchCondition, OrderID, IsSys, IsAuto, IsList and ParentID, and
        /// LikeSearch comes last as a string. Swapping two adjacent ints still compiles without
        /// error.
        /// </summary>
        public Model_Field(string FieldID, string ModelID, string Position, string FieldName, string Description, string Tips,
            string FieldType, string Parameters, string LongRange, string Regular, string RegularTips, int IsBaseInfo,
            int IsSearchCondition, int OrderID, int IsSys, int IsAuto, int IsList, int ParentID, string LikeSearch)
        {
            this.FieldID = FieldID;
            this.ModelID = ModelID;
            this.Position = Position;
            this.FieldName = FieldName;
            this.Description = Description;
            this.Tips = Tips;
            this.FieldType = FieldType;
            this.Parameters = Parameters;
            this.LongRange = LongRange;
            this.Regular = Regular;
            this.RegularTips = RegularTips;
            this.IsBaseInfo = IsBaseInfo;
            this.IsSearchCondition = IsSearchCondition;
            this.OrderID = OrderID;
            this.IsSys = IsSys;
            this.IsAuto = IsAuto;
            this.IsList = IsList;
            this.ParentID = ParentID;
            this.LikeSearch = LikeSearch;
        }

        public string FieldID { get; set; } = "";
        public string ModelID { get; set; } = "";
        public string Position { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Description { get; set; } = "";
        public string Tips { get; set; } = "";
        public string FieldType { get; set; } = "";
        public string Parameters { get; set; } = "";
        public string LongRange { get; set; } = "";
        public string Regular { get; set; } = "";
        public string RegularTips { get; set; } = "";
        public int IsBaseInfo { get; set; }
        public int IsSearchCondition { get; set; }
        /// <summary>
        /// OrderID is an int here, so it sorts numerically; in Model_Field_Class, OrderID is a
        /// string.
        /// </summary>
        public int OrderID { get; set; }
        public int IsSys { get; set; }
        public int IsAuto { get; set; }
        public int IsList { get; set; }
        public int IsDisable { get; set; }
        /// <summary>
        /// ParentID is an int, while FieldID and ModelID in this class are strings.
        /// </summary>
        public int ParentID { get; set; }
        public string LikeSearch { get; set; } = "";
    }
}
