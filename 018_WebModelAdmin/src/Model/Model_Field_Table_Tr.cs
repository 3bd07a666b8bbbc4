/*
 * Describes a layout table read from JSON. Each row keeps its cells in the Tr list, and each cell
 * carries a column span, a percentage width and its field ids.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.Model
{
    /// <summary>
    /// 布局表格中的一行（由布局 JSON 读入），Tr 为该行的单元格
    /// </summary>
    public class Model_Field_Table_Tr
    {
        public List<Model_Field_Table_Td> Tr { get; set; } = new List<Model_Field_Table_Td>();
    }

    /// <summary>
    /// 布局表格中的一个单元格：跨列数、宽度（百分比）与字段ID列表（"5,6|1"）
    /// </summary>
    public class Model_Field_Table_Td
    {
        /// <summary>
        /// Colspan defaults to "1", so a cell with no span set covers one column.
        /// </summary>
        public string Colspan { get; set; } = "1";
        public string Width { get; set; } = "";
        public string Content { get; set; } = "";
    }
}
