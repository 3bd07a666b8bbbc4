/*
 * Converts between ADO.NET tables and Excel workbooks through NPOI. Every export overload funnels
 * into one of the two MemoryStream builders. These set document properties on a new .xls (HSSF)
 * workbook and call DataTable2Sheet once per table. The file and web overloads then copy that
 * stream to disk or to the HTTP response. Import and ImportDataSet pick the .xls or .xlsx reader
 * by file extension and pass sheets to ISheet2DataTable, which reads each cell back as text.
 * Export writes typed cells, while import returns string columns only.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.HSSF.Util;
using System.Data.OleDb;
using Base.IO;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Web;
using NPOI.POIFS.Storage;
using NPOI.SS.Util;

namespace Base.Office
{
    /// <summary>
    /// All members are static and the class holds no fields, so calls share nothing except the
    /// files and responses they write.
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// DataTable导出到Excel文件
        /// </summary>
        /// <param name="dtSource">源DataTable</param>
        /// <param name="strHeaderText">表头文本</param>
        /// <param name="strFileName">保存位置</param>
        public static void Export(DataTable dtSource, string strHeaderText, string strFileName)
        {
            // Passing false gives the sheet a default name rather than the table name.
            Export(dtSource, strHeaderText, strFileName, false);
        }
        public static void Export(DataTable dtSource, string strHeaderText, string strFileName, bool IsDataTableCreateSheet)
        {
            // The whole workbook is built in memory before the target file is opened, so an error
            // while building leaves an existing file at that path untouched.
            using (MemoryStream ms = Export(dtSource, strHeaderText, IsDataTableCreateSheet))
            {
                // Creates every missing folder on the target path and leaves existing ones as they
                // are.
                Directory.CreateDirectory(Path.GetDirectoryName(strFileName));
                // FileMode.Create replaces an existing file of the same name.
                using (FileStream fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
                {
                    // ToArray copies all bytes of the stream whatever its Position is.
                    byte[] data = ms.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                }
            }
        }

        /// <summary>
        /// 将DataSet保存到Excel文件中
        /// </summary>
        /// <param name="dsSource"></param>
        /// <param name="strHeaderText"></param>
        /// <param name="strFileName"></param>
        public static void ExportDataSet(DataSet dsSource, string strHeaderText, string strFileName)
        {
            ExportDataSet(dsSource, strHeaderText, strFileName, false);
        }
        public static void ExportDataSet(DataSet dsSource, string strHeaderText, string strFileName, bool IsDataTableCreateSheet)
        {
            using (MemoryStream ms = ExportDataSet(dsSource, strHeaderText, IsDataTableCreateSheet))
            {
                // This overload creates no folders, so the target directory must already exist.
                using (FileStream fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
                {
                    byte[] data = ms.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                }
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it, as the file overloads do with
        /// using.
        /// </summary>
        public static MemoryStream Export(DataTable dtSource, string strHeaderText, bool IsDataTableCreateSheet)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();

            //document info
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            dsi.Company = "http://www.cms-vendor.example/";
            workbook.DocumentSummaryInformation = dsi;
            //Summary info
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Author = "示例作者";
            si.ApplicationName = "Cms内容管理系统";
            si.LastAuthor = "示例作者";
            si.Comments = "Cms内容管理系统";
            // For a header text of Users the workbook title becomes Users-Excel.
            si.Title = strHeaderText + "-Excel";
            si.Subject = "系统自动导出Excel文件";
            si.CreateDateTime = DateTime.Now;
            workbook.SummaryInformation = si;

            // This renames the caller's DataTable. The name then becomes the title row text and,
            // when IsDataTableCreateSheet is true, the sheet name. An empty strHeaderText
            // therefore means no title row.
            dtSource.TableName = strHeaderText;
            DataTable2Sheet(dtSource,IsDataTableCreateSheet, ref workbook);
            MemoryStream ms = new MemoryStream();
            

            workbook.Write(ms);
            ms.Flush();
            // Rewound so that a reader starts at the first byte of the workbook.
            ms.Position = 0;

            workbook = null;
            return ms;
        }
        /// <summary>
        /// 将DataSet转换为MemoryStream
        /// </summary>
        /// <param name="dsSource"></param>
        /// <param name="strHeaderText"></param>
        /// <returns></returns>
        public static MemoryStream ExportDataSet(DataSet dsSource, string strHeaderText)
        {
            return ExportDataSet(dsSource, strHeaderText, false);
        }
        /// <summary>
        /// Each table keeps its own TableName, so titles and sheet names come from the tables
        /// themselves. An empty DataSet leaves the workbook without sheets.
        /// </summary>
        public static MemoryStream ExportDataSet(DataSet dsSource, string strHeaderText, bool IsDataTableCreateSheet)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();

            //document info
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            dsi.Company = "http://www.cms-vendor.example/";
            workbook.DocumentSummaryInformation = dsi;
            //Summary info
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Author = "示例作者";
            si.ApplicationName = "Cms内容管理系统";
            si.LastAuthor = "示例作者";
            si.Comments = "Cms内容管理系统";
            si.Title = strHeaderText + "-Excel";
            si.Subject = "系统自动导出Excel文件";
            si.CreateDateTime = DateTime.Now;
            workbook.SummaryInformation = si;

            foreach (DataTable dtSource in dsSource.Tables)
            {
                // Each table adds at least one sheet of its own, plus one more for every further
                // 65533 data rows.
                DataTable2Sheet(dtSource, IsDataTableCreateSheet, ref workbook);
            }

            MemoryStream ms = new MemoryStream();

            workbook.Write(ms);
            ms.Flush();
            ms.Position = 0;

            workbook = null;
            return ms;
        }
        /// <summary>
        /// Writes one table into the workbook. It first sizes the columns from the longest text in
        /// the table. It then writes rows, and starts a fresh sheet with title and header rows
        /// whenever the current sheet fills up.
        /// </summary>
        private static void DataTable2Sheet(DataTable dtSource, bool IsDataTableCreateSheet, ref HSSFWorkbook workbook)
        {
            // The date style is created on each call, so a DataSet export adds one such style per
            // table.
            ICellStyle dateStyle = workbook.CreateCellStyle();
            IDataFormat format = workbook.CreateDataFormat();
            dateStyle.DataFormat = format.GetFormat("yyyy-mm-dd");

            // The first sheet is made here, before any row is looked at.
            ISheet sheet = IsDataTableCreateSheet ? workbook.CreateSheet(dtSource.TableName) : workbook.CreateSheet();

            //取得列宽 
            int[] arrColWidth = new int[dtSource.Columns.Count];
            foreach (DataColumn item in dtSource.Columns)
            {
                // Widths are measured as the byte length of the text under code page 936, starting
                // from the column name.
                arrColWidth[item.Ordinal] = Encoding.GetEncoding(936).GetBytes(item.ColumnName.ToString()).Length;
            }
            // Every cell of the whole table is scanned before writing. Widths therefore fit the
            // widest value in the table, and every overflow sheet reuses the same widths.
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                for (int j = 0; j < dtSource.Columns.Count; j++)
                {
                    int intTemp = Encoding.GetEncoding(936).GetBytes(dtSource.Rows[i][j].ToString()).Length;
                    if (intTemp > arrColWidth[j])
                    {
                        arrColWidth[j] = intTemp;
                    }
                }
            }

            int rowIndex = 0;

            // With no rows the loop never runs, so the sheet created above stays empty: no title
            // and no header row.
            foreach (DataRow row in dtSource.Rows)
            {
                #region 新建表，填充表头，填充列头，样式 
                // An HSSF sheet holds rows 0 to 65535. Row index 0 means the first data row, and
                // 65535 means the sheet is full. Each new sheet restarts data at row 2, so one
                // sheet holds rows 2 to 65534, which is 65533 data rows.
                if (rowIndex == 65535 || rowIndex == 0)
                {
                    // Only overflow sheets are made here, and they take default names even when
                    // IsDataTableCreateSheet is true.
                    if (rowIndex != 0)
                    {
                        sheet = workbook.CreateSheet();
                    }
                    // Without a table name no title is written and row 0 stays blank, since the
                    // header still goes on row 1.
                    if (dtSource.TableName.Length > 0)
                    {
                        //Row2
                        IRow headerRow2 = sheet.CreateRow(0);
                        headerRow2.HeightInPoints = 25;
                        headerRow2.CreateCell(0).SetCellValue(dtSource.TableName);
                        ICellStyle headStyle2 = workbook.CreateCellStyle();
                        headStyle2.Alignment = HorizontalAlignment.Center;
                        IFont font2 = workbook.CreateFont();
                        font2.FontHeightInPoints = 20;
                        font2.Boldweight = 700;
                        headStyle2.SetFont(font2);
                        headerRow2.GetCell(0).CellStyle = headStyle2;
                        // The title cell is merged across every column of the table (NPOI refuses a
                        // region of one cell).
                        if (dtSource.Columns.Count > 1)
                        {
                            // For a table with 4 columns this merges row 0 from column 0 to column
                            // 3, which is A1:D1.
                            sheet.AddMergedRegion(new CellRangeAddress(0, 0,0, dtSource.Columns.Count-1));
                        }
                        headerRow2 = null;
                    }
                    //Row3
                    IRow headerRow = sheet.CreateRow(1);
                    ICellStyle headStyle = workbook.CreateCellStyle();
                    headStyle.Alignment = HorizontalAlignment.Center;
                    IFont font = workbook.CreateFont();
                    font.FontHeightInPoints = 10;
                    font.Boldweight = 700;
                    headStyle.SetFont(font);
                    foreach (DataColumn column in dtSource.Columns)
                    {
                        headerRow.CreateCell(column.Ordinal).SetCellValue(column.ColumnName);
                        headerRow.GetCell(column.Ordinal).CellStyle = headStyle;

                        // Widths are given in 1/256 of a character. A column whose longest text is
                        // 10 bytes gets (10+1)*256 = 2816. From 255 bytes up, the width is fixed
                        // at 255*100 = 25500.
                        if (arrColWidth[column.Ordinal] + 1 > 255)
                        {
                            sheet.SetColumnWidth(column.Ordinal, 255 * 100);
                        }
                        else
                        {
                            sheet.SetColumnWidth(column.Ordinal, (arrColWidth[column.Ordinal] + 1) * 256);
                        }
                    }

                    headerRow = null;
                    // Data on this sheet starts below the title and header rows.
                    rowIndex = 2;
                }
                #endregion


                IRow dataRow = sheet.CreateRow(rowIndex);

                foreach (DataColumn column in dtSource.Columns)
                {
                    ICell newCell = dataRow.CreateCell(column.Ordinal);
                    // Each value is turned into text and parsed back by the column's declared
                    // type. A DBNull gives an empty string, so the parse fails and the cell gets
                    // that type's default value.
                    string drValue = row[column].ToString();

                    // The case is chosen by the column's DataType name, not by the runtime value.
                    // Types not listed, such as Single or Guid, fall to default and produce an
                    // empty text cell.
                    switch (column.DataType.ToString())
                    {
                        case "System.String"://字符串类型
                            newCell.SetCellValue(drValue);
                            break;
                        case "System.DateTime":
                            //日期类型
                            DateTime dateV;
                            // TryParse uses the current culture. On failure it leaves
                            // DateTime.MinValue, so a null date is shown as that value in the
                            // yyyy-mm-dd style.
                            DateTime.TryParse(drValue, out dateV);
                            newCell.SetCellValue(dateV);

                            newCell.CellStyle = dateStyle;//格式化显示
                            break;
                        case "System.Boolean"://布尔型
                            bool boolV = false;
                            bool.TryParse(drValue, out boolV);
                            newCell.SetCellValue(boolV);
                            break;
                        case "System.Int16"://整型
                        case "System.Int32":
                        case "System.Int64":
                        case "System.Byte":
                            // Byte and Int16 values also fit in a long, and a failed parse leaves
                            // 0.
                            long intV = 0;
                            // Values are parsed as long so that Int64 values keep their range.
                            long.TryParse(drValue, out intV);
                            newCell.SetCellValue(intV);
                            break;
                        case "System.Decimal"://浮点型
                        case "System.Double":
                            double doubV = 0;
                            // Decimal values are stored as double, so digits beyond double
                            // precision are lost.
                            double.TryParse(drValue, out doubV);
                            newCell.SetCellValue(doubV);
                            break;
                        case "System.DBNull"://空值处理
                            newCell.SetCellValue("");
                            break;
                        default:
                            newCell.SetCellValue("");
                            break;
                    }

                }
                // rowIndex counts rows on the current sheet, not rows of the table.
                rowIndex++;
            }
        }

        public static void ExportByWeb(DataTable dtSource, string strHeaderText, string strFileName)
        {
            ExportByWeb(dtSource, strHeaderText, strFileName, false);
        }
        /// <summary>
        /// Depends on HttpContext.Current, so it only works while an ASP.NET request is being
        /// handled.
        /// </summary>
        public static void ExportByWeb(DataTable dtSource, string strHeaderText, string strFileName, bool IsDataTableCreateSheet)
        {
            HttpContext curContext = HttpContext.Current;
            curContext.Response.ContentType = "application/vnd.ms-excel";
            curContext.Response.ContentEncoding = Encoding.UTF8;
            curContext.Response.Charset = "";
            curContext.Response.AppendHeader("Content-Disposition",
                "attachment;filename=" + HttpUtility.UrlEncode(strFileName, System.Text.Encoding.UTF8));
            curContext.Response.BinaryWrite(Export(dtSource, strHeaderText, IsDataTableCreateSheet).GetBuffer());
            // Response.End stops the request here, so nothing after the workbook bytes is added to
            // the download and the caller's code after this call does not run.
            curContext.Response.End();

        }
        #region
        /// <summary>
        /// 导入Excel
        /// </summary>
        /// <param name="strFileName">excel文档路径</param>
        /// <param name="isHead">excel文件是否包含表头</param>
        /// <returns></returns>
        public static DataTable Import(string strFileName, bool isHead = true, string sheetName = "")
        {
            DataTable dt = new DataTable();
            if (strFileName.isexist())
            {
                IWorkbook hssfworkbook = null;
                string ext = Base.IO.File.FileExt(strFileName);
                // The workbook is built from the stream inside this block, and the file is closed
                // before any sheet is read.
                using (FileStream file = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
                {
                    if (ext == "xlsx")
                    {
                        hssfworkbook = new XSSFWorkbook(file);
                    }
                    else if (ext == "xls")
                    {
                        hssfworkbook = new HSSFWorkbook(file);
                    }
                }
                if (hssfworkbook != null)
                {
                    // With an empty sheetName the first sheet is read; otherwise GetSheet finds
                    // the sheet by name and gives null if there is none.
                    ISheet sheet = String.IsNullOrEmpty(sheetName) ? hssfworkbook.GetSheetAt(0): hssfworkbook.GetSheet(sheetName);
                    dt = ISheet2DataTable(sheet, isHead);
                }
            }
            return dt;
        }
        /// <summary>
        /// Each sheet, in workbook order, becomes one table in the set, with isHead applied to
        /// every sheet alike.
        /// </summary>
        public static DataSet ImportDataSet(string strFileName, bool isHead = true)
        {
            DataSet ds = new DataSet();
            if (strFileName.isexist())
            {
                IWorkbook hssfworkbook = null;
                string ext = Base.IO.File.FileExt(strFileName);
                using (FileStream file = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
                {
                    if (ext == "xlsx")
                    {
                        hssfworkbook = new XSSFWorkbook(file);
                    }
                    else if (ext == "xls")
                    {
                        hssfworkbook = new HSSFWorkbook(file);
                    }
                }
                if (hssfworkbook != null)
                {
                    int num = hssfworkbook.NumberOfSheets;
                    for (int i = 0; i < num; i++)
                    {
                        ISheet sheet = hssfworkbook.GetSheetAt(i);
                        ds.Tables.Add(ISheet2DataTable(sheet, isHead));
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Turns one sheet into a table of string columns. A null sheet gives an empty table.
        /// </summary>
        private static DataTable ISheet2DataTable(ISheet sheet, bool isHead)
        {
            DataTable dt = new DataTable();
            if (sheet != null)
            {
                // Any exception stops the read and reaches the caller.
                try
                {
                    IRow hssfRow = sheet.GetRow(sheet.FirstRowNum);
                    // The column count and column names always come from the first row, whether or
                    // not isHead is set. A null cell in that row gets a default column name.
                    int cellCount = hssfRow.LastCellNum;
                    for (int j = 0; j < cellCount; j++)
                    {
                        ICell cell = hssfRow.GetCell(j);
                        // Two header cells with the same non-empty text make Columns.Add throw a
                        // DuplicateNameException.
                        dt.Columns.Add(cell == null ? "" : cell.ToString());
                    }
                    // With isHead true, the first row is used only for column names. With isHead
                    // false, it is also read as the first data row.
                    for (int i = (sheet.FirstRowNum + (isHead ? 1 : 0)); i <= sheet.LastRowNum; i++)
                    {
                        IRow row = sheet.GetRow(i);
                        // Rows the sheet does not store come back null and are skipped, so blank
                        // lines add no empty DataRow.
                        if (row == null)
                            continue;
                        DataRow dr = dt.NewRow();
                        // Cells at or beyond cellCount are dropped. Missing cells, and those
                        // before the row's first cell, stay DBNull.
                        for (int j = row.FirstCellNum; j < cellCount; j++)
                        {
                            if (row.GetCell(j) != null)
                                dr[j] = row.GetCell(j).ToString();
                        }
                        dt.Rows.Add(dr);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return dt;
        }
        #endregion
    }
}
