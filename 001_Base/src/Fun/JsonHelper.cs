/*
 * Thin wrappers over Json.NET's JsonConvert with its default settings, turning objects into JSON
 * text and back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Base.Fun
{
    /// <summary>
    /// JSON序列化
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// 对象转JSON
        /// </summary>
        public static string GetJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// JSON转对象
        /// </summary>
        public static T ParseFormJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// JSON对象转字典
        /// </summary>
        public static Dictionary<string, object> JsonToDictionary(string json)
        {
            // A JSON literal null deserializes to null, so the ?? gives callers an empty
            // dictionary instead.
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json) ?? new Dictionary<string, object>();
        }
    }
}
