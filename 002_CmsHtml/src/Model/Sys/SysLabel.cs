/*
 * Holds a system label's variable name, its type and a Sys_Style as plain get/set properties. Each
 * field starts non-null, as an empty string or a new Sys_Style.
 */
namespace CmsHtml.Model.Sys
{
    /// <summary>
    /// 系统标签的模型
    /// </summary>
    public class Sys
    {
        private string name = "";
        private string genre = "";
        private Sys_Style style = new Sys_Style();

        //系统变量名
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        //类型
        public string Genre
        {
            get { return genre; }
            set { genre = value; }
        }
        //样式
        public Sys_Style Style
        {
            get { return style; }
            set { style = value; }
        }
    }
}
