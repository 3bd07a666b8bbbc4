/*
 * Returns an enum value's DescriptionAttribute text, falling back to the value's name, with the
 * generic overload forwarding to the Enum one.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Base.Fun
{
    /// <summary>
    /// 枚举帮助
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// 枚举值的Description说明，没有说明时返回枚举名
        /// </summary>
        public static string GetEnumName<T>(T value)
        {
            // A T that is not an enum makes "as Enum" yield null, and the result is then "".
            return GetDescriptionByEnum(value as Enum);
        }

        /// <summary>
        /// 枚举值的Description说明，没有说明时返回枚举名
        /// </summary>
        public static string GetDescriptionByEnum(Enum value)
        {
            if (value == null) return "";
            string name = value.ToString();
            // A combined flags value prints as "A, B", which names no field, so GetField returns
            // null and that text is returned as is.
            FieldInfo field = value.GetType().GetField(name);
            DescriptionAttribute attr = field == null ? null : Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return attr == null ? name : attr.Description;
        }
    }
}
