/*
 * While HtmlImports content is being imported, rewrites "shortname.field" references in condition
 * and order attribute values using the SortName mapping from old to new short names. It then
 * replaces the old attribute text in the content, both as written and in its attribute-encoded
 * form.
 */
using System.Web;

namespace Web.UI.Html
{
    public partial class HtmlImports
    {
        /// <summary>
        /// 条件(at)中各项的 "模型简称.字段" 换成导入后的模型简称，并在内容中同步替换
        /// 格式：AND:(:News.Title:=:值:);...
        /// </summary>
        private void ReplaceAt(ref string Content, string At)
        {
            // An empty attribute or an empty mapping leaves the content as it is.
            if (string.IsNullOrEmpty(At) || SortName.Count == 0)
            {
                return;
            }
            string[] items = At.Split(';');
            for (int i = 0; i < items.Length; i++)
            {
                // "AND:(:News.Title:=:值:)" splits into AND, (, News.Title, =, 值 and ). Part 2 is
                // the field, so with News mapped to Info it becomes "AND:(:Info.Title:=:值:)".
                // Items with fewer than three parts are kept unchanged.
                string[] attrib = items[i].Split(':');
                if (attrib.Length >= 3)
                {
                    attrib[2] = NewSortName(attrib[2]);
                    items[i] = string.Join(":", attrib);
                }
            }
            ReplaceValue(ref Content, At, string.Join(";", items));
        }

        /// <summary>
        /// 排序(order)中各项的 "模型简称.字段" 换成导入后的模型简称，并在内容中同步替换
        /// 格式：News.Title:desc;newid():asc
        /// </summary>
        private void ReplaceOrder(ref string Content, string Order)
        {
            if (string.IsNullOrEmpty(Order) || SortName.Count == 0)
            {
                return;
            }
            string[] items = Order.Split(';');
            for (int i = 0; i < items.Length; i++)
            {
                string[] attrib = items[i].Split(':');
                // The first part is the field. "newid():asc" has no dot, so it passes through
                // unchanged.
                attrib[0] = NewSortName(attrib[0]);
                items[i] = string.Join(":", attrib);
            }
            ReplaceValue(ref Content, Order, string.Join(";", items));
        }

        private string NewSortName(string Field)
        {
            string[] ABCDE = Field.Split('.');
            // Only a name with exactly one dot and a mapped prefix changes; "a.b.c" and unmapped
            // prefixes come back unchanged.
            if (ABCDE.Length == 2 && SortName.ContainsKey(ABCDE[0]))
            {
                return SortName[ABCDE[0]] + "." + ABCDE[1];
            }
            return Field;
        }

        /// <summary>
        /// 属性值在内容中可能是原样，也可能是 XML 转义后的样子，两种都替换
        /// </summary>
        private static void ReplaceValue(ref string Content, string OldValue, string NewValue)
        {
            // Skips the work when the mapping changed nothing.
            if (OldValue.Equals(NewValue))
            {
                return;
            }
            Content = Base.Fun.fun.Replace(Content, OldValue, NewValue);
            // The encoded form is replaced only when encoding changes the text, for example when
            // the value contains & or a quote. Otherwise this would be a second pass over the same
            // text.
            string oldEscaped = HttpUtility.HtmlAttributeEncode(OldValue);
            if (!oldEscaped.Equals(OldValue))
            {
                Content = Base.Fun.fun.Replace(Content, oldEscaped, HttpUtility.HtmlAttributeEncode(NewValue));
            }
        }
    }
}
