/*
 * Extends Info_Setup with the category name and depth, both strings defaulting to "".
 */
namespace Web.Model.Admin.ArtiFun
{
    /// <summary>
    /// 栏目、专题及其信息附加规则
    /// </summary>
    public class InfoSetupCategory : Info_Setup
    {
        public string ClassName { get; set; } = "";
        public string Depth { get; set; } = "";
    }
}
