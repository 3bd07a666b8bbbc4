/*
 * Data holder for a field group. The constructor takes OrderID, Title, IsSys and LayoutID in
 * property order, all as strings, so OrderID compares as text unless converted.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 字段分组
    /// </summary>
    public class Model_Field_Class
    {
        public Model_Field_Class()
        {
        }

        public Model_Field_Class(string OrderID, string Title, string IsSys, string LayoutID)
        {
            this.OrderID = OrderID;
            this.Title = Title;
            this.IsSys = IsSys;
            this.LayoutID = LayoutID;
        }

        public string OrderID { get; set; } = "";
        public string Title { get; set; } = "";
        public string IsSys { get; set; } = "";
        public string LayoutID { get; set; } = "";
    }
}
