/*
 * Data holder for the associated-generation setting of a category or special. The six-argument
 * constructor sets every field by position, Type first and Property last, in the same order as the
 * properties.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 栏目、专题的关联生成设置
    /// </summary>
    public class CategorySpecial_AssociateCreate
    {
        /// <summary>
        /// Leaves all six strings as "".
        /// </summary>
        public CategorySpecial_AssociateCreate()
        {
        }

        public CategorySpecial_AssociateCreate(string Type, string ClassID, string AssociateID, string Conventional, string Order, string Property)
        {
            this.Type = Type;
            this.ClassID = ClassID;
            this.AssociateID = AssociateID;
            this.Conventional = Conventional;
            this.Order = Order;
            this.Property = Property;
        }

        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string AssociateID { get; set; } = "";
        public string Conventional { get; set; } = "";
        public string Order { get; set; } = "";
        public string Property { get; set; } = "";
    }
}
