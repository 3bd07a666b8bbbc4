/*
 * PageList label attributes: name, page type, LinkedDel and For strings, all starting empty.
 */
namespace CmsHtml.Model.PageList
{
    /// <summary>
    /// PageList标签的模型
    /// </summary>
    public class PageList
    {
       private string name="";
       /// <summary>
       /// 名称
       /// </summary>
       public string Name
       {
           get { return name; }
           set { name = value; }
       }

       private string pagetype="";

       /// <summary>
       /// 分页类型
       /// </summary>
       public string PageType
       {
           get { return pagetype; }
           set { pagetype = value; }
       }

       private string linkeddel = "";
       /// <summary>
       ///linkeddel属性
       /// </summary>
       public string LinkedDel
       {
           get { return linkeddel; }
           set { linkeddel = value; }
       }

       /// <summary>
       /// The backing field is named _for because for is a C# keyword.
       /// </summary>
       private string _for="";

       /// <summary>
       /// _for属性
       /// </summary>
       public string For
       {
           get { return _for; }
           set { _for = value; }
       }
    }
}
