/*
 * Data holder for a custom field title within a category or special. The constructor takes
 * FieldID, Title, Type and ClassID in that order, all strings defaulting to "".
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 栏目、专题中字段的自定义名称
    /// </summary>
    public class Model_Name
    {
        public Model_Name()
        {
        }

        public Model_Name(string FieldID, string Title, string Type, string ClassID)
        {
            this.FieldID = FieldID;
            this.Title = Title;
            this.Type = Type;
            this.ClassID = ClassID;
        }

        public string FieldID { get; set; } = "";
        public string Title { get; set; } = "";
        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
    }
}
