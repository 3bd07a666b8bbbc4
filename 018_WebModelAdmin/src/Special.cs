/*
 * Data holder for a special topic, covering its tree position, addresses, templates, page metadata
 * and flags. Every property is a string with an initial value, so none starts as null.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 专题
    /// </summary>
    public class Special
    {
        public string SpecialId { get; set; } = "";
        public string SpecialName { get; set; } = "";
        public string ModelId { get; set; } = "";
        public string Property { get; set; } = "";
        /// <summary>
        /// ChildNum and OrderId default to "0" rather than empty, so a fresh instance still parses
        /// as a number there.
        /// </summary>
        public string ChildNum { get; set; } = "0";
        public string Depth { get; set; } = "";
        /// <summary>
        /// ParentId, ParentPath and Depth are stored as given, and nothing here keeps them
        /// consistent with each other.
        /// </summary>
        public string ParentId { get; set; } = "";
        public string ParentPath { get; set; } = "";
        public string OrderId { get; set; } = "0";
        public string Type { get; set; } = "";
        public string SpecialUrl { get; set; } = "";
        public string ListUrl { get; set; } = "";
        public string Content { get; set; } = "";
        public string Summary { get; set; } = "";
        public string PicUrl { get; set; } = "";
        public string SpecialPic { get; set; } = "";
        public string IsNavi { get; set; } = "";
        public string PageTitle { get; set; } = "";
        public string PageKeyWord { get; set; } = "";
        public string PageDescription { get; set; } = "";
        /// <summary>
        /// The three template fields are separate from SpecialUrl, ListUrl and Content_Url, so
        /// setting a template does not change any address.
        /// </summary>
        public string Index_Tem { get; set; } = "";
        public string List_Tem { get; set; } = "";
        public string Content_Tem { get; set; } = "";
        public string Content_Url { get; set; } = "";
        public string Special_Model { get; set; } = "";
        public string DoMainId { get; set; } = "";
        public string IsPrivileges { get; set; } = "";
        public string WorkFlowID { get; set; } = "";
    }
}
