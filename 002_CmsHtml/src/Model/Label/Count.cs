/*
 * Count label attributes: a content ID, a character count and a maximum, all kept as strings.
 */
namespace CmsHtml.Model.Label
{
   public class Count
    {
       private string content="";
       /// <summary>
       /// 统计标签的ID
       /// </summary>
       public string Content
       {
           get { return content; }
           set { content = value; }
       }

       /// <summary>
       /// The only string here with a non-empty default: an unset character count reads "2" rather
       /// than "".
       /// </summary>
       private string num = "2";

       /// <summary>
       /// 字符个数
       /// </summary>
       public string Num
       {
           get { return num; }
           set { num = value; }
       }

       private string max="";
       /// <summary>
       /// 最大对应的性号系统
       /// </summary>
       public string Max
       {
           get { return max; }
           set { max = value; }
       }
    }
}
