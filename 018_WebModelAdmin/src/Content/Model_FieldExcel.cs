/*
 * Data holder for a field and its choice lists, used for import and export. MF and the three lists
 * have no initializer and start null, unlike the two strings, which start as "".
 */
using System.Collections.Generic;

namespace Web.Model.Admin.Content
{
    /// <summary>
    /// 字段及其可选值（导入导出用）
    /// </summary>
    public class Model_FieldExcel
    {
        public string FieldName { get; set; } = "";
        public string FieldType { get; set; } = "";
        public bool IsStatic { get; set; }
        public Model_Field MF { get; set; }
        public List<Model_FieldOption.Option> FieldValue_Option { get; set; }
        public List<Model_FieldOption.Intelligent> FieldValue_Intelligent { get; set; }
        public List<Model_FieldOption.HtmlnoJoin> FieldValue_HtmlnoJoin { get; set; }
    }
}
