/*
 * Builds HTML input elements as strings for toolbar buttons. The picture and file helpers fill in
 * CreateButton with a fixed icon and an onclick call, while CreateImgButton emits a file input
 * carrying data-ext and data-call attributes instead. Values are concatenated without HTML
 * encoding, so callers pass attribute-safe text.
 */
namespace VelbeVio.Window
{
    /// <summary>
    /// Button 的摘要说明
    /// </summary>
    public class Button
    {
        public static string CreateButton(string Name, string Ico, string Click, string Value)
        {
            // Ico is prefixed with icon-, so save gives icon="icon-save". Name and id are both set
            // to Name, and both are omitted when Name is empty.
            return "<input icon=\"icon-" + Ico + "\" type=\"button\"" + (string.IsNullOrEmpty(Name) ? "" : " name=\"" + Name + "\" id=\"" + Name + "\" ") + "onclick=\"" + Click + "\" value=\"" + Value + "\" />";
        }

        /// <summary>
        /// 选择图片带按钮回写
        /// </summary>
        /// <param name="ReturnPicUrlID"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string CreateImgButton(string ReturnPicUrlID, string Value)
        {
            return "<input icon=\"icon-picture_add\" type=\"file\" title=\"" + Value + "\" data-ext=\"PIC\" data-call=\"" + ReturnPicUrlID + "\" />";
        }

        /// <summary>
        /// 图片编辑
        /// </summary>
        /// <param name="InputID"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string CreateCutImgButton(string InputID, string Value)
        {

            return CreateButton("", "picture_edit", "CutPicFun('" + InputID + "','');", Value);
        }

        /// <summary>
        /// 创建上传文件按钮
        /// </summary>
        /// <param name="ReturnPicUrlID"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string CreateFileButton(string ReturnPicUrlID, string Value)
        {
            return CreateButton("", "picture_add", "UploadFile('" + ReturnPicUrlID + "','Video');", Value);
        }

        /// <summary>
        /// 创建选择文件路径按钮
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string CreateSelectFileButton(string ReturnPicUrlID, string Value)
        {

            return CreateSelectFileButton(false, ReturnPicUrlID, Value);
        }

        /// <summary>
        /// 创建选择文件路径按钮
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string CreateSelectFileButton(bool TypeFunction, string ReturnPicUrlID, string Value)
        {
            // With TypeFunction true, ReturnPicUrlID is inserted as a raw JavaScript expression.
            // Otherwise it is treated as an element id, so pic1 yields DirImgWin($id('pic1'),0);.
            // The overload without TypeFunction always takes the id form.
            if (TypeFunction)
            {
                return CreateButton("", "pictures", "DirImgWin(" + ReturnPicUrlID + ",0);", Value);
            }
            else
            {
                return CreateButton("", "pictures", "DirImgWin($id('" + ReturnPicUrlID + "'),0);", Value);
            }
        }
    }
}
