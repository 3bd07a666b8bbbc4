/*
 * Data holder for the model window size and move values of a category or special, keyed by Type
 * and ClassID. The five-argument constructor takes WinWidth before WinHeight, unlike Model_Layout,
 * which declares WinHeight first.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 栏目、专题的模型窗口参数
    /// </summary>
    public class Model_Setup
    {
        public Model_Setup()
        {
        }

        public Model_Setup(string Type, string ClassID, string WinWidth, string WinHeight, string WinMove)
        {
            this.Type = Type;
            this.ClassID = ClassID;
            this.WinWidth = WinWidth;
            this.WinHeight = WinHeight;
            this.WinMove = WinMove;
        }

        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string WinWidth { get; set; } = "";
        public string WinHeight { get; set; } = "";
        public string WinMove { get; set; } = "";
    }
}
