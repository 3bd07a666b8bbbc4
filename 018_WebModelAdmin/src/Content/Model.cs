/*
 * Data holder for a content model and its type. TypeEnum gives several names to each stored type
 * number from 0 to 12. Type is set only by the six-argument constructor or by assignment and
 * defaults to 0 (Article). IsOpen starts as "0".
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 内容模型
    /// </summary>
    public class Model
    {
        /// <summary>
        /// 模型类型（Content_Model.Type 的存储值）
        /// </summary>
        public enum TypeEnum
        {
            /// <summary>
            /// Aliases share a value, so Enum.ToString on 0 may yield Article, Artic, Content or
            /// ContentModel; compare values, not names.
            /// </summary>
            Article = 0, Artic = 0, Content = 0, ContentModel = 0,
            Category = 1, Class = 1, ColumnModel = 1, Catalog = 1,
            Form = 2, System = 2, ArtiRel = 2, TYPE_NODATATABLE = 2,
            Module = 3, StaticArti = 3,
            User = 4, UserType = 4, App = 4, 会员模型 = 4,
            Special = 5,
            Comment = 6,
            Product = 7,
            Local = 8,
            Page = 9,
            Honor = 10,
            Sort = 11,
            TableType = 12
        }

        public Model()
        {
        }

        public Model(string ModelID, string ModelName, string Description, string TableName, TypeEnum Type, string FileName)
        {
            this.ModelID = ModelID;
            this.ModelName = ModelName;
            this.Description = Description;
            this.TableName = TableName;
            this.Type = Type;
            this.FileName = FileName;
        }

        public string ModelID { get; set; } = "";
        public string ModelName { get; set; } = "";
        public string Description { get; set; } = "";
        public string TableName { get; set; } = "";
        public TypeEnum Type { get; set; }
        public string FileName { get; set; } = "";
        public string IsOpen { get; set; } = "0";
    }
}
