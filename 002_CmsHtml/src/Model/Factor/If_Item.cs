/*
 * One condition of an If label; because it extends Item, it carries ItemV alongside Value, For and
 * At, and all four strings start empty.
 */
namespace CmsHtml.Model.Factor
{
   public class If_Item:Item
    {
       private string _value="";

       /// <summary>
       /// 条件
       /// </summary>
       public string Value
       {
           get { return _value; }
           set { _value = value; }
       }

       private string _for = "";


       /// <summary>
       /// 条件类型
       /// </summary>
       public string For
       {
           get { return _for; }
           set { _for = value; }
       }

       private string _at="";

       /// <summary>
       /// 条件运算值
       /// </summary>
       public string At
       {
           get { return _at; }
           set { _at = value; }
       }
    }
}
