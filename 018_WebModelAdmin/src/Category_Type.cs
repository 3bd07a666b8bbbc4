/*
 * Category type row. Id carries the Field attribute with IsIndex set and column name Id; the other
 * properties carry no attribute, and type and IsArti are ints.
 */
using Base.Conn.Attribute;

namespace Web.Model.Admin
{
    /// <summary>
    /// 栏目分类（Category_Type），由 Database.insert/update/select 按属性名读写
    /// </summary>
    public class Category_Type
    {
        [Field(IsIndex = true, FieldName = "Id")]
        public string Id { get; set; } = "";
        public int type { get; set; }
        public string title { get; set; } = "";
        public int IsArti { get; set; }
        public string TypeStr { get; set; } = "";
        public string KeyName { get; set; } = "";
        public string ViewContent { get; set; } = "";
    }
}
