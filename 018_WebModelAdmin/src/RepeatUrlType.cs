/*
 * Names the address kinds stored in Repeat_Url.Type, with each value from 0 to 7 fixed explicitly.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 地址登记的类型
    /// </summary>
    public class RepeatUrlType
    {
        /// <summary>
        /// 地址类型（Repeat_Url.Type 的存储值）
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// These numbers are what gets stored, so renumbering a member would misread records
            /// that already exist.
            /// </summary>
            Category = 0,
            CategoryList = 1,
            CategoryChildList = 2,
            CategoryListChildList = 3,
            Category_Special_IndexUrl = 4,
            Category_Special_ListUrl = 5,
            Category_Special_IndexTem = 6,
            Category_Special_ListTem = 7
        }
    }
}
