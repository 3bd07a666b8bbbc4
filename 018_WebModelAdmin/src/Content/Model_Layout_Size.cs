/*
 * Window width, height and move values as strings, each starting as "0" rather than "".
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 布局窗口大小
    /// </summary>
    public class Model_Layout_Size
    {
        public string WinWidth { get; set; } = "0";
        public string WinHeight { get; set; } = "0";
        public string WinMove { get; set; } = "0";
    }
}
