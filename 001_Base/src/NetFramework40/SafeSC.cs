/*
 * Creates a new T and fills each public, writable, non-indexed property from the current request,
 * leaving the property untouched whenever no usable value is found.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Web;
using Base.Fun;

namespace Base.NetFramework40
{
    /// <summary>
    /// 从提交的表单(其次是查询字符串)安全地填充Model:按属性名(不区分大小写)取值,
    /// 字符串经 fun.NoSql 过滤,其它类型转换失败或无值时保留默认值。
    /// </summary>
    public class SafeSC
    {
        private HttpRequest request;

        public SafeSC(HttpRequest Request)
        {
            request = Request;
        }

        public T GetModel<T>() where T : new()
        {
            T t = new T();
            foreach (PropertyInfo pp in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!pp.CanWrite || pp.GetIndexParameters().Length > 0) continue;
                // A field present in Form, even as "", wins over QueryString; a name absent from
                // both leaves the default.
                string value = request.Form[pp.Name] ?? request.QueryString[pp.Name];
                if (value == null) continue;
                // Nullable types convert to their underlying type, so "5" fills an int? with 5.
                Type type = Nullable.GetUnderlyingType(pp.PropertyType) ?? pp.PropertyType;
                if (type == typeof(string))
                {
                    pp.SetValue(t, fun.NoSql(value), null);
                    continue;
                }
                // Blank values are skipped only for non-strings; strings are set even when blank.
                if (value.Trim().Length == 0) continue;
                try
                {
                    // Enums accept a name in any case or a number. InvariantCulture keeps "1.5"
                    // parsing as 1.5 whatever the server culture. A failed conversion leaves the
                    // default.
                    object v = type.IsEnum ? System.Enum.Parse(type, value.Trim(), true) : Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);
                    pp.SetValue(t, v, null);
                }
                catch (Exception) { }
            }
            return t;
        }
    }
}
