/*
 * Reflects over a model type's public readable instance properties and pairs each one with a
 * database type and its FieldAttribute markers for data-access code. Fields builds the map that
 * every public method reads. GetProperties<T>() lists column names, the instance overload gathers
 * values and fills generated GUIDs and timestamps on insert, and GetIndexIdName picks the key
 * column. Nothing is cached, so each call reflects again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Base.Conn.Attribute;

namespace Base.Fun
{
    /// <summary>
    /// 读取Model类的属性（列）信息，FieldAttribute标记主键、外部字段等（程序集内部使用，避免与其它命名空间的Model类同名冲突）
    /// </summary>
    internal class Model
    {
        private static Dictionary<PropertyInfo, modelField> Fields(Type type)
        {
            Dictionary<PropertyInfo, modelField> dic = new Dictionary<PropertyInfo, modelField>();
            foreach (PropertyInfo pp in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Write-only properties and indexers are skipped, since GetValue without index
                // arguments cannot read them.
                if (!pp.CanRead || pp.GetIndexParameters().Length > 0) continue;
                FieldAttribute fa = System.Attribute.GetCustomAttribute(pp, typeof(FieldAttribute), true) as FieldAttribute;
                Type t = Nullable.GetUnderlyingType(pp.PropertyType) ?? pp.PropertyType;
                // A property without the attribute gets a fresh FieldAttribute, so faModel is
                // never null and readers test its flags without null checks. Nullable types are
                // unwrapped first, so int? maps like int.
                dic.Add(pp, new modelField { IsValueType = t.IsValueType, dbType = ToDbType(t), faModel = fa ?? new FieldAttribute() });
            }
            return dic;
        }

        private static DbType ToDbType(Type t)
        {
            if (t == typeof(int)) return DbType.Int32;
            if (t == typeof(long)) return DbType.Int64;
            if (t == typeof(short)) return DbType.Int16;
            if (t == typeof(byte)) return DbType.Byte;
            if (t == typeof(bool)) return DbType.Boolean;
            if (t == typeof(DateTime)) return DbType.DateTime;
            if (t == typeof(decimal)) return DbType.Decimal;
            if (t == typeof(double)) return DbType.Double;
            if (t == typeof(float)) return DbType.Single;
            if (t == typeof(Guid)) return DbType.Guid;
            if (t == typeof(byte[])) return DbType.Binary;
            // Any other type, including enums, char and string, falls through to DbType.String.
            return DbType.String;
        }

        /// <summary>
        /// 表中的列：不含IsModel、IsExternal标记的属性名
        /// </summary>
        public static List<string> GetProperties<T>()
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<PropertyInfo, modelField> f in Fields(typeof(T)))
            {
                if (!f.Value.faModel.IsModel && !f.Value.faModel.IsExternal) list.Add(f.Key.Name);
            }
            return list;
        }

        /// <summary>
        /// 属性名对应的值、数据库类型与标记；插入时IsGuid属性为空则取新Guid，IsDateTime属性未赋值则取当前时间
        /// </summary>
        public static Dictionary<string, ModelTypeValue> GetProperties<T>(T t, bool isInsert)
        {
            Dictionary<string, ModelTypeValue> dic = new Dictionary<string, ModelTypeValue>();
            if (t == null) return dic;
            // Uses the runtime type of t rather than T, so the properties of a derived object
            // passed as its base type are included.
            foreach (KeyValuePair<PropertyInfo, modelField> f in Fields(t.GetType()))
            {
                object value = f.Key.GetValue(t, null);
                // A GUID column counts as unset when its string form is null or empty. The new
                // value is a Guid for Guid properties and its text form for other properties.
                if (isInsert && f.Value.faModel.IsGuid && string.IsNullOrEmpty(Convert.ToString(value)))
                    value = f.Value.dbType == DbType.Guid ? (object)Guid.NewGuid() : Guid.NewGuid().ToString();
                // Unset means null, the default DateTime or an empty string. Non-DateTime
                // properties receive the current time formatted as yyyy-MM-dd HH:mm:ss.
                if (isInsert && f.Value.faModel.IsDateTime && (value == null || value.Equals(default(DateTime)) || value.Equals("")))
                    value = f.Value.dbType == DbType.DateTime ? (object)DateTime.Now : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                dic[f.Key.Name] = new ModelTypeValue(f.Value.dbType, value, f.Value.faModel);
            }
            return dic;
        }

        /// <summary>
        /// 主键列名：IsIndex标记的属性（有FieldName时取FieldName），没有标记时取名为id的属性
        /// </summary>
        public static string GetIndexIdName<T>()
        {
            string id = "";
            foreach (KeyValuePair<PropertyInfo, modelField> f in Fields(typeof(T)))
            {
                // The first IsIndex property wins outright. Otherwise the first property named id,
                // in any letter case, is returned, and an empty string when neither exists.
                if (f.Value.faModel.IsIndex) return string.IsNullOrEmpty(f.Value.faModel.FieldName) ? f.Key.Name : f.Value.faModel.FieldName;
                if (id.Length == 0 && f.Key.Name.Equals("id", StringComparison.OrdinalIgnoreCase)) id = f.Key.Name;
            }
            return id;
        }
    }
}
