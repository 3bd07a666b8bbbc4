/*
 * Attribute with a writable field name and boolean flags for index, insert, Guid, model, external
 * and date-time; it holds values only and has no logic.
 */
using System;
using System.Web;
using System.Web.Security;

namespace Base.Conn.Attribute
{
    /// <summary>
    /// 属性标记类
    /// </summary>
    public class FieldAttribute : System.Attribute
    {
        public bool IsIndex { get; set; }

        public bool IsInsert { get; set; }

        public bool IsGuid { get; set; }

        public string FieldName { get; set; }

        public bool IsModel { get; set; }

        public bool IsExternal { get; set; }

        public bool IsDateTime { get; set; }
    }
}
