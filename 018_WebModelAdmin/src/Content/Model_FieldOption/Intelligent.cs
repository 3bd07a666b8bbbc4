namespace Web.Model.Admin.Content.Model_FieldOption
{
    /// <summary>
    /// 智能文本框的一项（由 JSON 读入）
    /// </summary>
    public class Intelligent
    {
        public string name { get; set; } = "";
        public string value { get; set; } = "";
    }
}
