/*
 * Translates between a generic column-type vocabulary, the WordType enum, and the column type
 * names of Access, SQL Server, MySQL and SQLite, and uses that mapping to carry table structure
 * and row data through XML. A DataWordType instance fixes one dialect, taken from a connection
 * string or given directly. SqlType maps a native type name plus decimal scale to a WordType, and
 * GetDataWordType maps a WordType plus length and scale back to a DDL type string. The static
 * DataBaseToXml writes a table's columns, defaults, descriptions and indexes as root/database XML,
 * which XmlToDataBase reads to rebuild or alter the table. XmlToDataBaseValue instead reads
 * root/table/row elements and runs parameterized inserts, updates and deletes, returning the new
 * IDs per table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data.Common;
using System.Data;
using Base.DataBase.Model;
using Base.Conn;
using Base.Fun;

namespace Base.DataBase
{
    /// <summary>
    /// 数据库字段处理类
    /// </summary>
    public class DataWordType
    {
        /// <summary>
        /// Dialect that selects the branch in SqlType and GetDataWordType; it is set once by a
        /// constructor. For a value outside the four handled dialects, SqlType falls through to
        /// String and GetDataWordType returns an empty string.
        /// </summary>
        private DataBaseType.SqlDataBaseType DbType;

        /// <summary>
        /// 数据库字段处理
        /// </summary>
        /// <param name="SqlLink">连接字符串</param>
        public DataWordType(string SqlLink)
        {
            // The dialect is derived from the connection string by DataBaseType.GetDataBaseType,
            // the same call DataBaseToXml uses for its sqltype attribute.
            DbType = DataBaseType.GetDataBaseType(SqlLink);
        }
        /// <summary>
        /// 数据库字段处理
        /// </summary>
        /// <param name="DbType">数据库版本</param>
        public DataWordType(DataBaseType.SqlDataBaseType DbType)
        {
            // The caller's dialect is used as given. XmlToDataBase passes the type reported by its
            // open connection here.
            this.DbType = DbType;
        }

        /// <summary>
        /// 获取创建数据库的字段类型
        /// </summary>
        /// <param name="Wordtype">数据类型</param>
        /// <returns></returns>
        public string GetDataWordType(WordType Wordtype)
        {
            // Zero length and zero decimal places are passed on. For example, Int under Access
            // gives "long", and Int under MySQL gives "int", because neither the length nor the
            // scale rule fires.
            return GetDataWordType(Wordtype, 0);
        }

        /// <summary>
        /// 获取创建数据库的字段类型
        /// </summary>
        /// <param name="Wordtype">数据类型</param>
        /// <param name="Length">长度</param>
        /// <returns></returns>
        public string GetDataWordType(WordType Wordtype, int Length)
        {
            // Zero decimal places are passed on. For MySQL and SQL Server, Int can still become
            // decimal when Length is over 6: Int with Length 10 gives "decimal(18,0)".
            return GetDataWordType(Wordtype, Length, 0);
        }
        /// <summary>
        /// 获取数据类型
        /// </summary>
        /// <param name="String">类型名称</param>
        /// <returns></returns>
        public DataWordType.WordType WordTypeString(string String)
        {
            // String is the result for any name not matched below.
            WordType Word = WordType.String;
            // Matching ignores case, so "DateTime", "DATETIME" and "datetime" all give DateTime.
            // Only these seven names are recognized. Any other text gives String, including the
            // synonym names ID, Text and BigInt and an empty fieldtype attribute. A null argument
            // throws NullReferenceException at ToLower.
            switch (String.ToLower())
            {
                case "autoid":
                    Word = WordType.AutoID;
                    break;
                case "int":
                    Word = WordType.Int;
                    break;
                case "datetime":
                    Word = WordType.DateTime;
                    break;
                case "ntext":
                    Word = WordType.Ntext;
                    break;
                case "decimal":
                    Word = WordType.Decimal;
                    break;
                case "bool":
                    Word = WordType.Bool;
                    break;
                case "images":
                    Word = WordType.Images;
                    break;
            }
            return Word;
        }

        /// <summary>
        /// 获取SQL中的数据类型
        /// </summary>
        /// <param name="Type">类型名称</param>
        /// <param name="xscale">小数点</param>
        /// <returns></returns>
        public DataWordType.WordType SqlType(string Type, int xscale)
        {
            // String is also the result when DbType is none of the four dialects handled below,
            // because the outer switch has no default.
            WordType Word = WordType.String;
            // Each dialect has its own table of lowercased native type names, and the same name
            // can map differently per dialect. For example, timestamp is Images under SQL Server
            // but an integer type under MySQL.
            switch (DbType)
            {
                // The Access table accepts plain SQL names, ADO type names such as adInteger and
                // .NET names such as System.Int32. These cover the names the schema reader can
                // report.
                case DataBaseType.SqlDataBaseType.Access:
                    switch (Type.ToLower())
                    {
                        case "autonumber":
                            Word = WordType.AutoID;
                            break;
                        case "adboolean":
                        case "bit":
                            Word = WordType.Bool;
                            break;
                        case "system.int32":
                        case "adbigint":
                        case "currency":
                        case "int":
                        case "smallint":
                        case "tinyint":
                        case "adinteger":
                        case "adsmallint":
                        case "adtinyint":
                        case "adunsignedbigint"://(说明：表示8 字节的无符号整型值,范围 0 ～ 18,446,744,073,709,551,615)
                        case "adunsignedint"://规说明：表示4 字节的无符号整型值,范围 0 ～ 4,294,967,295。
                        case "adunsignedsmallint"://(说明：表示2 字节的无符号整型值,范围 0 ～ 65,535。)
                        case "adunsignedtinyint"://(说明：表示1 字节的无符号整型值,范围 0 ～ 255。)
                        case "advarnumeric":
                        case "adcurrency":
                            // For every integer-like name the decimal scale decides the result: a
                            // scale of 0 gives Int and any other scale gives Decimal. For example,
                            // "int" with xscale 2 gives Decimal.
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        case "money":
                        case "real":
                        case "float":
                        case "numeric":
                        case "addecimal":
                        case "addouble":
                        case "adnumeric":
                        case "adsingle":
                            // Floating and fixed-point names follow the same scale rule, so a
                            // "float" column reported with scale 0 becomes Int and one with scale
                            // 4 becomes Decimal.
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        // Every date and time variant collapses to DateTime. The date-only or
                        // time-only distinction is dropped here, and only defaults keep a
                        // date/datetime hint, through GetTimeType.
                        case "system.datetime":
                        case "smalldatetime":
                        case "datetime":
                        case "time":
                        case "date":
                        case "addate":
                        case "addbdate":
                        case "addbtime":
                        case "addbtimestamp":
                            Word = WordType.DateTime;
                            break;
                        // In Access, "text" is a bounded string and maps to String. "memo" and
                        // "ntext" are the long-text types and map to Ntext.
                        case "system.string":
                        case "text":
                        case "nvarchar":
                            Word = WordType.String;
                            break;
                        case "ntext":
                        case "memo":
                            Word = WordType.Ntext;
                            break;
                        case "image":
                            Word = WordType.Images;
                            break;
                        default:
                            Word = WordType.String;
                            break;
                    }
                    break;
                // SQL Server names. cursor, money, smallmoney and real sit in the integer group,
                // so the scale alone decides between Int and Decimal.
                case DataBaseType.SqlDataBaseType.SqlServer:
                    switch (Type.ToLower())
                    {
                        case "bit":
                            Word = WordType.Bool;
                            break;
                        case "cursor":
                        case "tinyint":
                        case "int":
                        case "smallint":
                        case "money":
                        case "smallmoney":
                        case "real":
                        case "system.int32":
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        case "numeric":
                        case "float":
                        case "decimal":
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        case "system.datetime":
                        case "smalldatetime":
                        case "datetime":
                            Word = WordType.DateTime;
                            break;
                        case "system.string":
                        case "char":
                        case "varchar":
                        case "nchar":
                        case "nvarchar":
                            Word = WordType.String;
                            break;
                        // uniqueidentifier is grouped with the long-text types, so a GUID column
                        // comes back as Ntext.
                        case "text":
                        case "ntext":
                        case "uniqueidentifier":
                            Word = WordType.Ntext;
                            break;
                        // timestamp joins image as Images here, unlike MySQL, where timestamp is
                        // numeric.
                        case "image":
                        case "timestamp":
                            Word = WordType.Images;
                            break;
                        default:
                            Word = WordType.String;
                            break;
                    }
                    break;
                // MySQL names. timestamp sits in the integer group, so with scale 0 it becomes
                // Int.
                case DataBaseType.SqlDataBaseType.MySql:
                    switch (Type.ToLower())
                    {
                        case "bit":
                            Word = WordType.Bool;
                            break;
                        case "mediumint":
                        case "bigint":
                        case "integer":
                        case "timestamp":
                        case "tinyint":
                        case "int":
                        case "smallint":
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        case "double":
                        case "real":
                        case "numeric":
                        case "float":
                        case "decimal":
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        // year is treated as a date type.
                        case "time":
                        case "datetime":
                        case "date":
                        case "year":
                            Word = WordType.DateTime;
                            break;
                        case "char":
                        case "varchar":
                            Word = WordType.String;
                            break;
                        case "text":
                        case "tinytext":
                        case "mediumtext":
                        case "longtext":
                            Word = WordType.Ntext;
                            break;
                        case "blob":
                        case "tinyblob":
                        case "mediumblob":
                        case "longblob":
                            Word = WordType.Images;
                            break;
                        default:
                            Word = WordType.String;
                            break;
                    }
                    break;
                // SQLite names are compared whole after lowercasing, including multi-word names
                // such as "unsigned big int". A declared type that carries a size, such as
                // "varchar(50)", matches no case and becomes String.
                case DataBaseType.SqlDataBaseType.SqLite:
                    switch (Type.ToLower())
                    {
                        case "boolean":
                            Word = WordType.Bool;
                            break;
                        case "int":
                        case "integer":
                        case "tinyint":
                        case "smallint":
                        case "mediumint":
                        case "bigint":
                        case "unsigned big int":
                        case "int2":
                        case "int8":
                        case "system.int32":
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        case "real":
                        case "double":
                        case "double presision":
                        case "float":
                        case "decimal":
                        case "numeric":
                            if (xscale == 0)
                            {
                                Word = WordType.Int;
                                break;
                            }
                            else
                            {
                                Word = WordType.Decimal;
                                break;
                            }
                        case "system.datetime":
                        case "datetime":
                        case "date":
                            Word = WordType.DateTime;
                            break;
                        case "system.string":
                        case "character":
                        case "varchar":
                        case "varing character":
                        case "nchar":
                        case "native character":
                        case "nvarchar":
                            Word = WordType.String;
                            break;
                        case "text":
                        case "clob":
                            Word = WordType.Ntext;
                            break;
                        case "blob":
                        // The literal name "no datatype specified" is treated as binary and maps
                        // to Images.
                        case "no datatype specified":
                            Word = WordType.Images;
                            break;
                        default:
                            Word = WordType.String;
                            break;
                    }
                    break;
            }
            return Word;
        }
        /// <summary>
        /// 获取数据字段类型名称
        /// </summary>
        /// <param name="TypeId">类型id</param>
        /// <returns></returns>
        public static string GetDataWordTypeName(string TypeId)
        {
            // The text must be the enum's numeric value, since int.Parse throws FormatException on
            // anything else. With the declared order AutoID=0, Int=1, String=2, DateTime=3,
            // Ntext=4, Decimal=5, Bool=6, Images=7, "2" gives the String label. A number outside
            // 0–7 is still cast and gives an empty name.
            return GetDataWordTypeName((WordType)int.Parse(TypeId));
        }
        /// <summary>
        /// 获取数据字段类型名称
        /// </summary>
        /// <param name="WordType">类型id</param>
        /// <returns></returns>
        public static string GetDataWordTypeName(WordType WordType)
        {
            // The name stays empty for any numeric value that is not a declared member.
            string TypeName = "";
            switch (WordType)
            {
                // AutoID and Int share one display label. The synonyms ID and BigInt have the same
                // numeric values, so they reach these cases too.
                case WordType.AutoID:
                case WordType.Int:
                    TypeName = "数  值";
                    break;
                case WordType.String:
                    TypeName = "字符串";
                    break;
                case WordType.DateTime:
                    TypeName = "日  期";
                    break;
                case WordType.Ntext:
                    TypeName = "字符集";
                    break;
                case WordType.Decimal:
                    TypeName = "小  数";
                    break;
                case WordType.Bool:
                    TypeName = "真  假";
                    break;
                case WordType.Images:
                    TypeName = "图  片";
                    break;
            }
            return TypeName;
        }

        /// <summary>
        /// 获取创建数据库的字段类型
        /// </summary>
        /// <param name="Wordtype">数据类型</param>
        /// <param name="Length">长度</param>
        /// <param name="number">小数点数位</param>
        /// <returns></returns>
        public string GetDataWordType(WordType Wordtype, int Length, int number)
        {
            // The result stays empty when DbType is unhandled, and for Images under SQLite.
            string WordType = "";
            switch (DbType)
            {
                case DataBaseType.SqlDataBaseType.Access:
                    switch (Wordtype)
                    {
                        case DataWordType.WordType.AutoID:
                            // The Access auto-number type already carries its own primary key
                            // clause. Callers append " NOT NULL" after it.
                            WordType = "autoincrement(1,1) primary key";
                            break;
                        case DataWordType.WordType.Int:
                            // Access integers use long. Any positive number of decimal places
                            // switches to double; Length is not used.
                            WordType = "long";
                            if (number > 0)
                            {
                                WordType = "double";
                            }
                            break;
                        case DataWordType.WordType.String:
                            // For Access strings, Length -1 or anything over 500 becomes memo.
                            // Otherwise the size written is Length halved with integer division:
                            // 100 gives "text(50)", 501 gives "memo", 7 gives "text(3)".
                            if (Length == -1)
                            {
                                WordType = "memo";
                            }
                            else if (Length > 500)
                            {
                                WordType = "memo";
                            }
                            else
                            {
                                WordType = "text(" + (Length / 2).ToString() + ")";
                            }
                            break;
                        case DataWordType.WordType.DateTime:
                            // Access dates are declared as "time" for every DateTime column.
                            WordType = "time";
                            break;
                        case DataWordType.WordType.Ntext:
                            WordType = "memo";
                            break;
                        case DataWordType.WordType.Decimal:
                            WordType = "double";
                            break;
                        case DataWordType.WordType.Bool:
                            WordType = "Bit";
                            break;
                        case DataWordType.WordType.Images:
                            WordType = "Binary";
                            break;
                    }
                    break;
                // MySQL column types.
                case DataBaseType.SqlDataBaseType.MySql:
                    switch (Wordtype)
                    {
                        case DataWordType.WordType.AutoID:
                            WordType = "int primary key auto_increment";
                            break;
                        case DataWordType.WordType.Int:
                            WordType = "int";
                            // Either a Length over 6 or a positive number of places gives
                            // decimal(18, number). Length 4 with number 2 gives "decimal(18,2)",
                            // Length 8 with number 0 gives "decimal(18,0)", and Length 4 with
                            // number 0 stays "int".
                            if (Length > 6)
                            {
                                WordType = "decimal(18," + number.ToString() + ")";
                            }
                            else if (number > 0)
                            {
                                WordType = "decimal(18," + number.ToString() + ")";
                            }
                            break;
                        case DataWordType.WordType.String:
                            // MySQL string lengths are used as given, not halved. -1 becomes
                            // varchar(1000), 1000 gives "varchar(1000)" and 1001 gives "text".
                            if (Length == -1)
                            {
                                WordType = "varchar(1000)";
                            }
                            else if (Length > 1000)
                            {
                                WordType = "text";
                            }
                            else
                            {
                                WordType = "varchar(" + Length.ToString() + ")";
                            }
                            break;
                        case DataWordType.WordType.DateTime:
                            WordType = "datetime";
                            break;
                        case DataWordType.WordType.Ntext:
                            WordType = "text";
                            break;
                        case DataWordType.WordType.Decimal:
                            // Decimal always has precision 18 with the given scale; number 0 gives
                            // "decimal(18,0)".
                            WordType = "decimal(18," + number.ToString() + ")";
                            break;
                        case DataWordType.WordType.Bool:
                            WordType = "Bit";
                            break;
                        case DataWordType.WordType.Images:
                            WordType = "blob";
                            break;
                    }
                    break;
                case DataBaseType.SqlDataBaseType.SqlServer:
                    switch (Wordtype)
                    {
                        case DataWordType.WordType.AutoID:
                            // SQL Server identity columns use decimal(18,0) rather than int, with
                            // seed 1 and step 1, and include the primary key clause.
                            WordType = "[decimal](18, 0) IDENTITY(1,1) primary key";
                            break;
                        case DataWordType.WordType.Int:
                            // The same Length-over-6 or positive-places rule as MySQL decides
                            // between [int] and [decimal](18,number).
                            WordType = "[int]";
                            if (Length > 6)
                            {
                                WordType = "[decimal](18," + number.ToString() + ")";
                            }
                            else if (number > 0)
                            {
                                WordType = "[decimal](18," + number.ToString() + ")";
                            }
                            break;
                        case DataWordType.WordType.String:
                            // For SQL Server strings, -1 gives nvarchar(max) and anything over
                            // 8000 gives ntext. Otherwise the length is halved: 200 gives
                            // "[nvarchar](100)" and 8000 gives "[nvarchar](4000)".
                            if (Length == -1)
                            {
                                WordType = "[nvarchar](max)";
                            }
                            else if (Length > 8000)
                            {
                                WordType = "[ntext]";
                            }
                            else
                            {
                                WordType = "[nvarchar](" + (Length / 2).ToString() + ")";
                            }
                            break;
                        case DataWordType.WordType.DateTime:
                            WordType = "[datetime]";
                            break;
                        case DataWordType.WordType.Ntext:
                            WordType = "[ntext]";
                            break;
                        case DataWordType.WordType.Decimal:
                            WordType = "[decimal](18," + number.ToString() + ")";
                            break;
                        case DataWordType.WordType.Bool:
                            WordType = "[Bit]";
                            break;
                        case DataWordType.WordType.Images:
                            WordType = "[Image]";
                            break;
                    }
                    break;
                // SQLite column types. Names are bracketed like SQL Server's, and Length only
                // affects strings.
                case DataBaseType.SqlDataBaseType.SqLite:
                    switch (Wordtype)
                    {
                        case DataWordType.WordType.AutoID:
                            // The SQLite auto ID is declared as an INTEGER PRIMARY KEY column.
                            WordType = "INTEGER PRIMARY KEY";
                            break;
                        case DataWordType.WordType.Int:
                            // Int and Decimal use the same SQLite rule: a positive number of
                            // places gives DOUBLE, otherwise NUMERIC.
                            if (number > 0)
                            {
                                WordType = "[DOUBLE]";
                            }
                            else
                            {
                                WordType = "[NUMERIC]";
                            }
                            break;
                        case DataWordType.WordType.String:
                            // -1 or over 500 gives TEXT; otherwise the length is halved, so 60
                            // gives "[NVARCHAR](30)".
                            if (Length == -1)
                            {
                                WordType = "[TEXT]";
                            }
                            else if (Length > 500)
                            {
                                WordType = "[TEXT]";
                            }
                            else
                            {
                                WordType = "[NVARCHAR](" + (Length / 2).ToString() + ")";
                            }
                            break;
                        case DataWordType.WordType.DateTime:
                            WordType = "[DATETIME]";
                            break;
                        case DataWordType.WordType.Ntext:
                            WordType = "[TEXT]";
                            break;
                        case DataWordType.WordType.Decimal:
                            if (number > 0)
                            {
                                WordType = "[DOUBLE]";
                            }
                            else
                            {
                                WordType = "[NUMERIC]";
                            }
                            break;
                        case DataWordType.WordType.Bool:
                            WordType = "[BOOLEAN]";
                            break;
                        case DataWordType.WordType.Images:
                            // An empty type leaves an image column with no declared type. The
                            // CREATE TABLE text then reads "[name]  NULL" with only the
                            // nullability after the name.
                            WordType = "";
                            break;
                    }
                    break;
            }
            return WordType;
        }

        /// <summary>
        /// 字段类型
        /// </summary>
        public enum WordType
        {
            /// <summary>
            /// Int 自动循环
            /// </summary>
            AutoID,
            /// <summary>
            /// 数值
            /// </summary>
            Int,
            /// <summary>
            /// 字符串
            /// </summary>
            String,
            /// <summary>
            /// 时间
            /// </summary>
            DateTime,
            /// <summary>
            /// 字符集
            /// </summary>
            Ntext,
            /// <summary>
            /// 小数
            /// </summary>
            Decimal,
            /// <summary>
            /// 真/假
            /// </summary>
            Bool,
            /// <summary>
            /// 图片
            /// </summary>
            Images,
            // 调用处使用的同义名
            ID = AutoID,
            /// <summary>
            /// The synonyms share the numeric values of Ntext (4) and Int (1), and ID shares
            /// AutoID's 0. Every switch here treats a synonym exactly like its base member.
            /// </summary>
            Text = Ntext,
            BigInt = Int
        }

        #region//------------------- 数据库操作XML转换操作------------------------

        /// <summary>
        /// 数据库结构转换为XML
        /// </summary>
        /// <param name="SqlLink">连接字符串</param>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public static string DataBaseToXml(string SqlLink, string TableName)
        {
            // The XML is built only when the table reports at least one column; otherwise an empty
            // string is returned and no root element is written.
            StringBuilder Content = new StringBuilder();
            // DataBase reads the schema: columns, descriptions, indexes and index columns all come
            // from it for the given table name.
            Base.DataBase.DataBase dataBase = new Base.DataBase.DataBase(SqlLink);

            //先读取数据库信息
            List<Base.DataBase.Model.Word> word = dataBase.ReadDataBase(TableName);
            if (word.Count > 0)
            {
                Content.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n");
                Content.Append("<root>\r\n");
                // isdel is always written as "1", so XmlToDataBase calls DeleteMdb on the table
                // before applying the fields. sqltype and datetime record the source dialect and
                // the export time. Attribute values are concatenated in as they are.
                Content.Append("    <database tablename=\"" + TableName + "\" isdel=\"1\" sqltype=\"" + DataBaseType.GetDataBaseType(SqlLink) + "\" datetime=\"" + DateTime.Now.ToString() + "\">\r\n");
                Content.Append("        <fields>\r\n");

                // A mapper for the source dialect turns each column's native type name into a
                // WordType.
                DataWordType dot = new DataWordType(SqlLink);
                foreach (Base.DataBase.Model.Word s in word)
                {
                    // A column flagged ColStat is written only with its name and identity="1".
                    // XmlToDataBase turns that flag into an AutoID column, so its own type, length
                    // and default are not carried over.
                    if (s.ColStat)
                    {
                        //生成自动编号字段
                        Content.Append("            <field fieldname=\"" + s.ColName + "\" identity=\"1\"></field>\r\n");
                    }
                    else
                    {
                        // The native type name and scale become a WordType. The enum name written
                        // into fieldtype is what WordTypeString reads back on import.
                        DataWordType.WordType Type = dot.SqlType(s.TypeName, s.Xscale);
                        // number is written only for a scale above 0, and null="0" only for a
                        // non-nullable column. Omitted attributes read back as an empty number (0
                        // places) and as a NULL column.
                        Content.Append("            <field fieldname=\"" + s.ColName  //生成字段
                            + "\" fieldtype=\"" + Type + "\" length=\"" + s.Length.ToString() + "\"" + (s.Xscale > 0 ? " number=\"" + s.Xscale.ToString() + "\"" : "") + (!s.IsNullable ? " null=\"0\"" : "") + ">");

                        // A default is written only when DefaultValue is non-empty. DefaultValue
                        // must not be null, since its Length is read.
                        if (s.DefaultValue.Length > 0)
                        {
                            // The default's name is the stored constraint name, or else DF_ plus
                            // table and column, as in DF_Users_Age. A DateTime default is replaced
                            // by GetTimeType's "date"/"datetime" hint, which XmlToDataBase later
                            // turns back into dialect SQL; other defaults are copied verbatim.
                            Content.Append("\r\n                <default name=\"" + (s.DefaultKeyName.Length > 0 ? s.DefaultKeyName : "DF_" + TableName + "_" + s.ColName) + "\">"
                                + (Type.Equals(DataWordType.WordType.DateTime) ? GetTimeType(s.DefaultValue) : s.DefaultValue) + "</default>\r\n            ");
                        }
                        // The closing tag follows directly after ">" when there is no default,
                        // giving an empty field element on one line.
                        Content.Append("</field>\r\n");

                    }
                }
                Content.Append("        </fields>\r\n");

                // Column descriptions go into a directions section only when at least one exists.
                // CDATA keeps each description text from being parsed as markup.
                List<WordDes> Describe = dataBase.ReadDataDescription(TableName);
                if (Describe.Count > 0)
                {
                    Content.Append("        <directions>\r\n");
                    foreach (WordDes r in Describe)
                    {
                        Content.Append("            <direction fieldname=\"" + r.ObjName + "\"><![CDATA[" + r.Value + "]]></direction>\r\n");
                    }
                    Content.Append("        </directions>\r\n");
                }
                Describe = null;

                //添加索引
                List<TableIndex> IndexList = dataBase.ReadIndex(TableName);
                if (IndexList.Count > 0)
                {
                    StringBuilder Ind = new StringBuilder();
                    foreach (TableIndex rd in IndexList)
                    {
                        // Each index's columns are read separately. An index reporting no columns
                        // is left out entirely.
                        List<IndexWord> IndexWord = dataBase.ReadIndexRow(TableName, rd.Name);
                        if (IndexWord.Count > 0)
                        {
                            Ind.Append("            <index name=\"" + rd.Name + "\">\r\n");
                            foreach (IndexWord rs in IndexWord)
                            {
                                // XmlToDataBase treats issncluded "1" as a key column and any
                                // other value as an included one. For a key column, descending "0"
                                // means ascending and any other value descending. The properties
                                // are written through their default string form.
                                Ind.Append("                <field name=\"" + rs.Name + "\" descending=\"" + rs.Descending + "\" issncluded=\"" + rs.IsIncluded + "\" />\r\n");
                            }
                            Ind.Append("            </index>\r\n");
                        }
                        IndexWord = null;
                    }
                    // The indexs wrapper is written only if at least one index produced columns,
                    // so an empty section never appears.
                    if (Ind.Length > 0)
                    {
                        Content.Append("        <indexs>\r\n");
                        Content.Append(Ind.ToString());
                        Content.Append("        </indexs>\r\n");
                    }
                    Ind = null;
                }
                IndexList = null;
                Content.Append("    </database>\r\n");
                Content.Append("</root>\r\n");
            }
            word = null;
            return Content.ToString();
        }

        /// <summary>
        /// 获取默认值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string GetTimeType(string str)
        {
            // The value is lowercased first, so every check below ignores case. Exactly "now()"
            // gives "date". Anything containing getdate() gives "datetime" when it also contains
            // convert, otherwise "date". strftime gives "datetime" when it contains "%h:%m:%s"
            // (for example '%Y-%m-%d %H:%M:%S'), otherwise "date". Every other default gives an
            // empty string.
            string retStr = "";
            str = str.ToLower();
            if (str.Equals("now()"))
            {
                retStr = "date";
            }
            else if (str.Contains("getdate()"))
            {
                if (str.Contains("convert"))
                {
                    retStr = "datetime";
                }
                else
                {
                    retStr = "date";
                }
            }
            else if (str.ToLower().Contains("strftime"))
            {
                if (str.Contains("%h:%m:%s"))
                {
                    retStr = "datetime";
                }
                else
                {
                    retStr = "date";
                }
            }
            return retStr;
        }

        #region//----------------XML转换为数据库-------------------------

        /// <summary>
        /// XML结构转换成数据库值,返回参数判断
        /// </summary>
        /// <param name="SqlLink">数据库连接字符串</param>
        /// <param name="XmlContent">格式如：Base.SQLData.DataReadXml方法返回的内容</param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> XmlToDataBaseValue(string SqlLink, string XmlContent)
        {
            // The dialect is left as Auto, which is passed on to the Database helper.
            return XmlToDataBaseValue(SqlLink, DataBaseType.SqlDataBaseType.Auto, XmlContent);
        }
        /// <summary>
        /// XML结构转换成数据库值
        /// </summary>
        /// <param name="SqlLink">数据库连接字符串</param>
        /// <param name="sqlDataBaseType">类型</param>
        /// <param name="XmlContent">格式如：Base.SQLData.DataReadXml方法返回的内容</param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> XmlToDataBaseValue(string SqlLink, DataBaseType.SqlDataBaseType sqlDataBaseType, string XmlContent)
        {
            // The results map each lowercased table name to the IDs returned by its insert rows,
            // in document order. Delete and update rows add nothing.
            Dictionary<string, List<string>> Result = new Dictionary<string, List<string>>();
            // Null or empty XML returns the empty dictionary without opening a Database. Malformed
            // XML throws from LoadXml.
            if (!string.IsNullOrEmpty(XmlContent))
            {
                Database sqlData = new Database(SqlLink, sqlDataBaseType, false);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(XmlContent);
                XmlElement root = doc.DocumentElement;

                //键名临时列表
                List<DbParameter> parameter = new List<DbParameter>();
                List<DbParameter> parameter2 = new List<DbParameter>();
                StringBuilder keyName = new StringBuilder();
                StringBuilder wordName = new StringBuilder();
                // This map lets a later row reuse an ID produced earlier. An insert row on table
                // Orders with save="o1" that returns 42 stores the key "Table:Orders:o1". A later
                // field whose text is exactly that key is sent as "42".
                Dictionary<string, string> table = new Dictionary<string, string>();
                string value = "";//临时值
                if (root.ChildNodes.Count > 0)
                {
                    foreach (XmlNode tableNode in root.ChildNodes)
                    {
                        // Only children named table, ignoring case, are processed; any other
                        // element under the root is skipped.
                        if (tableNode.Name.Equals("table", StringComparison.CurrentCultureIgnoreCase))
                        {
                            string tableName = ReadAttributesValue(tableNode, "tablename").Trim();
                            if (tableName.Length > 0)
                            {
                                // The result list is created before any SQL runs. A second table
                                // element with the same lowercased name makes Dictionary.Add throw
                                // ArgumentException.
                                Result.Add(tableName.ToLower(), new List<string>());
                                // When isdel is "1", every row of the table is deleted before this
                                // element's rows are applied.
                                if (ReadAttributesValue(tableNode, "isdel").Equals("1"))
                                {
                                    sqlData.ExeSql("Delete From [" + tableName + "]");
                                }
                                foreach (XmlNode rowNode in tableNode.ChildNodes)//数据行
                                {
                                    // A row without children is skipped. Only its first child is
                                    // looked at, and only when that child is named fields,
                                    // ignoring case.
                                    if (rowNode.ChildNodes.Count > 0)
                                    {
                                        // The row's Type attribute is read with exactly this
                                        // casing. "delete" and "update" select those statements;
                                        // any other value, including a missing one, means insert.
                                        string XmlType = ReadAttributesValue(rowNode, "Type");
                                        XmlNode fields = rowNode.ChildNodes[0];
                                        if (fields.Name.Equals("fields", StringComparison.CurrentCultureIgnoreCase))//读取字段
                                        {
                                            #region//---------------生成键名和键值----------------
                                            //生成键名和键值
                                            wordName.Remove(0, wordName.Length); keyName.Remove(0, keyName.Length); parameter.RemoveRange(0, parameter.Count);
                                            parameter2.RemoveRange(0, parameter2.Count);
                                            foreach (XmlNode wordNode in fields.ChildNodes)
                                            {
                                                // For a delete, every field becomes a condition
                                                // "[name]=@name", whatever its while attribute.
                                                if (XmlType.Equals("delete"))
                                                {
                                                    //删除类型只判断字段
                                                    wordName.Append("[" + wordNode.Name + "]=@" + wordNode.Name + ",");//键值
                                                }
                                                else if (XmlType.Equals("update"))
                                                {
                                                    // For an update, fields with while="1" go to the
                                                    // WHERE list in keyName, and the rest go to the SET
                                                    // list in wordName.
                                                    if (ReadAttributesValue(wordNode, "while").Equals("1"))//存在条件
                                                        keyName.Append("[" + wordNode.Name + "]=@" + wordNode.Name + ",");//键值
                                                    else
                                                        wordName.Append("[" + wordNode.Name + "]=@" + wordNode.Name + ",");//键值1
                                                }
                                                else
                                                {
                                                    // For an insert, wordName gathers the column list
                                                    // and keyName gathers the matching parameter names
                                                    // in the same order.
                                                    wordName.Append("[" + wordNode.Name + "],");//键名
                                                    keyName.Append("@" + wordNode.Name + ",");//键值
                                                }

                                                value = wordNode.InnerText;
                                                //如果是来源表,这替换成对应的数据
                                                if (value.StartsWith("Table:"))
                                                {
                                                    if (table.ContainsKey(value))
                                                        value = table[value];
                                                    else
                                                        value = "";
                                                }

                                                // The field's own Type attribute sets the parameter
                                                // type: int values pass through fun.IsZero, datetime
                                                // and all others are sent as the raw text. while="1"
                                                // routes the parameter to the condition list.
                                                switch (ReadAttributesValue(wordNode, "Type").ToLower().ToString())
                                                {
                                                    case "int"://如果是数值类型不能为空值
                                                        if (ReadAttributesValue(wordNode, "while").Equals("1"))
                                                            parameter2.Add(sqlData.CreateParameter("@" + wordNode.Name, fun.IsZero(value), System.Data.DbType.Int32));//条件参数
                                                        else
                                                            parameter.Add(sqlData.CreateParameter("@" + wordNode.Name, fun.IsZero(value), System.Data.DbType.Int32));//数据参数
                                                        break;
                                                    case "datetime":
                                                        if (ReadAttributesValue(wordNode, "while").Equals("1"))
                                                            parameter2.Add(sqlData.CreateParameter("@" + wordNode.Name, value, System.Data.DbType.DateTime));//条件参数
                                                        else
                                                            parameter.Add(sqlData.CreateParameter("@" + wordNode.Name, value, System.Data.DbType.DateTime));//数据参数
                                                        break;
                                                    default:
                                                        if (ReadAttributesValue(wordNode, "while").Equals("1"))
                                                            parameter2.Add(sqlData.CreateParameter("@" + wordNode.Name, value, System.Data.DbType.String));//条件参数
                                                        else
                                                            parameter.Add(sqlData.CreateParameter("@" + wordNode.Name, value, System.Data.DbType.String));//数据参数
                                                        break;
                                                }
                                            }
                                            #endregion
                                            //增加条件参数
                                            parameter.AddRange(parameter2);
                                            // A row is executed only if wordName and the parameter
                                            // list are both non-empty. An update whose fields all
                                            // have while="1" has an empty SET list and is skipped.
                                            if (wordName.Length > 0 && parameter.Count > 0)
                                            {
                                                switch (XmlType)
                                                {
                                                    case "delete":
                                                        // The trailing comma is trimmed and the remaining
                                                        // commas become " And ". Fields id and code give
                                                        // "Delete From [T] Where [id]=@id And [code]=@code".
                                                        sqlData.GetRowCount_List("Delete From [" + tableName + "] Where " + wordName.ToString().TrimEnd(new char[] { ',' }).Replace(",", " And "), parameter);
                                                        break;
                                                    case "update":
                                                        // The SET list keeps its commas, and the WHERE list
                                                        // is joined with " And ". With no while fields the
                                                        // WHERE clause is left out and the update runs
                                                        // against the whole table. The return value is not
                                                        // used.
                                                        sqlData.GetRowCount_List("Update [" + tableName + "] Set " + wordName.ToString().TrimEnd(new char[] { ',' }) + (keyName.Length > 0 ? " Where " + keyName.ToString().TrimEnd(new char[] { ',' }).Replace(",", " And ") : ""), parameter).ToString();
                                                        break;
                                                    default:
                                                        // Only inserts record a result: the returned new ID
                                                        // is converted to a string and added under the
                                                        // table's lowercased name.
                                                        string RetuValue = sqlData.GetNewID_List("Insert into [" + tableName + "](" + wordName.ToString().TrimEnd(new char[] { ',' }) + ")VALUES(" + keyName.ToString().TrimEnd(new char[] { ',' }) + ")", parameter).ToString();
                                                        Result[tableName.ToLower()].Add(RetuValue);
                                                        string Temptable = ReadAttributesValue(rowNode, "save").Trim();
                                                        // When the row has a save attribute, the new ID is
                                                        // stored under "Table:" + table + ":" + save.
                                                        // Reusing the same save name for the same table
                                                        // makes Dictionary.Add throw.
                                                        if (Temptable.Length > 0)
                                                            table.Add("Table:" + tableName + ":" + Temptable, RetuValue);
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The Database helper is disposed only after every table element has been
                // processed.
                sqlData.Dispose();
            }
            return Result;
        }

        /// <summary>
        /// 结构转换成数据库,返回参数判断
        /// </summary>
        /// <param name="SqlLink">数据库连接字符串</param>
        /// <param name="XmlContent">XML编辑器上的内容</param>
        /// <returns></returns>
        public static bool XmlToDataBase(string SqlLink, string XmlContent)
        {
            // The dialect is left as Auto, which is passed to both database helpers.
            return XmlToDataBase(SqlLink, DataBaseType.SqlDataBaseType.Auto, XmlContent);
        }


        /// <summary>
        /// 结构转换成数据库
        /// </summary>
        /// <param name="SqlLink">数据库连接字符串</param>
        /// <param name="XmlContent">XML编辑器上的内容</param>
        /// <returns></returns>
        public static bool XmlToDataBase(string SqlLink, DataBaseType.SqlDataBaseType providerName, string XmlContent)
        {
            // Null or empty XML does nothing and still returns true.
            if (!string.IsNullOrEmpty(XmlContent))
            {
                // DataBase performs the schema operations (delete, add and remove columns,
                // descriptions), and Database runs raw SQL. The dialect reported by GetSQL drives
                // every type mapping and dialect-specific clause below.
                DataBase dataBase = new DataBase(SqlLink, providerName);
                Database sqlData = new Database(SqlLink, providerName, false);
                //获取数据库类型
                DataBaseType.SqlDataBaseType Type = sqlData.GetSQL();
                DataWordType dot = new DataWordType(Type);
                //-----执行数据库操作---------
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(XmlContent);
                XmlElement root = doc.DocumentElement;
                string value = "";
                if (root.ChildNodes.Count > 0)
                {
                    foreach (XmlNode tableNode in root.ChildNodes)
                    {
                        // Only database elements, the layout DataBaseToXml writes, are processed;
                        // other root children are ignored.
                        if (tableNode.Name.Equals("database", StringComparison.CurrentCultureIgnoreCase))
                        {
                            string tableName = ReadAttributesValue(tableNode, "tablename");
                            if (tableName.Length > 0)
                            {
                                // isdel="1" calls DeleteMdb before any field section is applied,
                                // so the CREATE TABLE that follows can run against a table of the
                                // same name.
                                if (ReadAttributesValue(tableNode, "isdel").Equals("1"))
                                {
                                    dataBase.DeleteMdb(tableName);
                                }
                                foreach (XmlNode rowNode in tableNode.ChildNodes)
                                {
                                    // Child names are matched with exact case. Sections are
                                    // applied in document order, so fields must come before
                                    // directions and indexs for those to refer to existing
                                    // columns; DataBaseToXml writes them in that order.
                                    switch (rowNode.Name)
                                    {
                                        case "fields":
                                            // The fields type attribute chooses the action: "add"
                                            // adds columns, "delete" removes columns, and anything
                                            // else, including no attribute, builds a CREATE TABLE.
                                            switch (ReadAttributesValue(rowNode, "type"))
                                            {
                                                case "add":
                                                    #region//--------追加字段------------
                                                    foreach (XmlNode Node in rowNode.ChildNodes)
                                                    {
                                                        // The default text is reset for each field and taken
                                                        // from the field's first child when there is one.
                                                        value = "";
                                                        if (Node.ChildNodes.Count > 0)
                                                        {
                                                            value = Node.ChildNodes[0].InnerText;
                                                        }
                                                        // An identity field is always created as AutoID with
                                                        // " NOT NULL". Its length and number attributes are
                                                        // passed on but do not change the AutoID type
                                                        // string.
                                                        if (ReadAttributesValue(Node, "identity").Equals("1"))
                                                        {
                                                            dataBase.CreateWord(tableName, ReadAttributesValue(Node, "fieldname"), dot.GetDataWordType(WordType.AutoID,
                                                            int.Parse(fun.IsZero(ReadAttributesValue(Node, "length"))),
                                                            int.Parse(fun.IsZero(ReadAttributesValue(Node, "number")))) + " NOT NULL", value);
                                                        }
                                                        else
                                                        {
                                                            // fieldtype goes through WordTypeString, so an
                                                            // unknown name becomes a string column. null="0"
                                                            // gives NOT NULL; anything else gives NULL.
                                                            WordType Word = dot.WordTypeString(ReadAttributesValue(Node, "fieldtype"));
                                                            dataBase.CreateWord(tableName, ReadAttributesValue(Node, "fieldname"), dot.GetDataWordType(Word,
                                                            int.Parse(fun.IsZero(ReadAttributesValue(Node, "length"))),
                                                            int.Parse(fun.IsZero(ReadAttributesValue(Node, "number")))) + (ReadAttributesValue(Node, "null").Equals("0") ? " NOT NULL" : " NULL"), value);
                                                        }
                                                    }
                                                    #endregion
                                                    break;
                                                case "delete":
                                                    #region//--------删除字段------------
                                                    foreach (XmlNode Node in rowNode.ChildNodes)
                                                    {
                                                        // Each listed column is removed by its fieldname
                                                        // attribute; other attributes are not read.
                                                        dataBase.DeleteWord(tableName, ReadAttributesValue(Node, "fieldname"));
                                                    }
                                                    #endregion
                                                    break;
                                                default:
                                                    #region//----------创建字段-----------
                                                    // The statement is built one column per line. Every
                                                    // column except identity ones may get a default
                                                    // clause, and each ends with a comma that is trimmed
                                                    // after the loop.
                                                    StringBuilder sb = new StringBuilder();
                                                    sb.Append("CREATE TABLE [" + tableName + "](");
                                                    foreach (XmlNode Node in rowNode.ChildNodes)
                                                    {
                                                        if (ReadAttributesValue(Node, "identity").Equals("1"))
                                                        {
                                                            // length and number pass through fun.IsZero and then
                                                            // int.Parse, so a value that is not numeric after
                                                            // that call makes int.Parse throw.
                                                            sb.Append("\r\n[" + ReadAttributesValue(Node, "fieldname") + "] " + dot.GetDataWordType(WordType.AutoID,
                                                                int.Parse(fun.IsZero(ReadAttributesValue(Node, "length"))), //字符串长度
                                                                int.Parse(fun.IsZero(ReadAttributesValue(Node, "number")))) + //数据保留小数位数
                                                                " NOT NULL,");
                                                        }
                                                        else
                                                        {
                                                            WordType Word = dot.WordTypeString(ReadAttributesValue(Node, "fieldtype"));
                                                            sb.Append("\r\n[" + ReadAttributesValue(Node, "fieldname") + "] " + dot.GetDataWordType(Word,
                                                                int.Parse(fun.IsZero(ReadAttributesValue(Node, "length"))), //字符串长度
                                                                int.Parse(fun.IsZero(ReadAttributesValue(Node, "number")))) + //数据保留小数位数
                                                                (ReadAttributesValue(Node, "null").Equals("0") ? " NOT NULL" : " NULL"));
                                                            // A default exists only when the field has a child
                                                            // element, and its text comes from that first child.
                                                            if (Node.ChildNodes.Count > 0)
                                                            {
                                                                value = Node.ChildNodes[0].InnerText;

                                                                //如果是日期类型的转换
                                                                if (Word.Equals(WordType.DateTime))
                                                                {
                                                                    // A DateTime default holds GetTimeType's hint.
                                                                    // "datetime" asks Time_GetTimeFormat for a
                                                                    // date-and-time expression for this dialect; any
                                                                    // other text asks for a date-only one.
                                                                    value = Difference.Time_GetTimeFormat(Type, value.Equals("datetime"));
                                                                }
                                                                else if (Word.Equals(WordType.Ntext) || Word.Equals(WordType.String))
                                                                {
                                                                    // String and Ntext defaults are wrapped in single
                                                                    // quotes unless they already contain one, so abc
                                                                    // becomes 'abc' while 'abc' or ((N'x')) are kept as
                                                                    // they are.
                                                                    if (!value.Contains("'"))
                                                                    {
                                                                        value = "'" + value + "'";
                                                                    }
                                                                }

                                                                // SQL Server gets a named constraint, using the name
                                                                // attribute of the default element. MySQL gets the
                                                                // value with "((" and "))" removed. Access and
                                                                // SQLite get no DEFAULT clause at all, and any other
                                                                // dialect gets a plain DEFAULT.
                                                                if (dot.DbType.Equals(DataBaseType.SqlDataBaseType.SqlServer))
                                                                {
                                                                    sb.Append(" CONSTRAINT [" + ReadAttributesValue(Node.ChildNodes[0], "name") + "] DEFAULT " + value);//如果是SQL
                                                                }
                                                                else if (dot.DbType.Equals(DataBaseType.SqlDataBaseType.MySql))
                                                                {
                                                                    sb.Append(" DEFAULT " + value.Replace("((", "").Replace("))", ""));
                                                                }
                                                                else if (!dot.DbType.Equals(DataBaseType.SqlDataBaseType.Access) && !dot.DbType.Equals(DataBaseType.SqlDataBaseType.SqLite))
                                                                {
                                                                    sb.Append(" DEFAULT " + value);
                                                                }
                                                            }
                                                            // Non-identity columns get their separating comma
                                                            // here; identity columns already ended with " NOT
                                                            // NULL,".
                                                            sb.Append(",");
                                                        }
                                                    }
                                                    // The comma after the last column is dropped before
                                                    // the closing parenthesis.
                                                    sb = sb.Remove(sb.Length - 1, 1);
                                                    sb.Append(")");
                                                    // SQL Server adds a filegroup clause. For MySQL the
                                                    // engine and charset text is appended directly after
                                                    // ")".
                                                    if (Type.Equals(DataBaseType.SqlDataBaseType.SqlServer))
                                                    {
                                                        sb.Append(" ON [PRIMARY]");
                                                    }
                                                    else if (Type.Equals(DataBaseType.SqlDataBaseType.MySql))
                                                    {
                                                        sb.Append("ENGINE=InnoDB DEFAULT CHARSET=utf8");
                                                    }
                                                    // If the CREATE statement fails, its SQL is passed
                                                    // to Error.WriteError and the method returns false
                                                    // at once; later sections and tables are not
                                                    // applied.
                                                    if (!sqlData.ExeSql(sb.ToString()))
                                                    {
                                                        Base.Error.Error.WriteError(sb.ToString());
                                                        return false;
                                                    }
                                                    #endregion
                                                    break;
                                            }
                                            break;
                                        case "directions":
                                            #region//------------字段说明-------------
                                            // Each direction stores its text as the description of
                                            // the column named by fieldname.
                                            foreach (XmlNode Node in rowNode.ChildNodes)
                                            {
                                                dataBase.AddDataDescription(tableName, ReadAttributesValue(Node, "fieldname"), Node.InnerText);
                                            }
                                            #endregion
                                            break;
                                        case "indexs":
                                            #region//--------创建索引------
                                            // sTrue collects key columns with their sort order,
                                            // and sFals collects included columns. Both are
                                            // cleared after each index so columns never carry over
                                            // to the next one.
                                            string IndexName = "";
                                            StringBuilder sTrue = new StringBuilder();
                                            StringBuilder sFals = new StringBuilder();
                                            foreach (XmlNode Node in rowNode.ChildNodes)
                                            {
                                                IndexName = ReadAttributesValue(Node, "name");
                                                foreach (XmlNode Nodes in Node.ChildNodes)
                                                {
                                                    string wordName = ReadAttributesValue(Nodes, "name");
                                                    string Descending = ReadAttributesValue(Nodes, "descending");//是否降序
                                                    string issncluded = ReadAttributesValue(Nodes, "issncluded");
                                                    // issncluded "1" makes a key column, written as
                                                    // "[col] asc" or "[col] desc"; descending "0" means
                                                    // asc and anything else desc. Other columns are
                                                    // listed by bracketed name only.
                                                    if (issncluded.Equals("1"))
                                                    {
                                                        sTrue.Append("[" + wordName + "] " + (Descending.Equals("0") ? "asc" : "desc") + ",");
                                                    }
                                                    else
                                                    {
                                                        sFals.Append("[" + wordName + "],");
                                                    }
                                                }
                                                // Outer commas are trimmed from both lists before
                                                // Index.Add receives the connection, table, index
                                                // name, key columns and included columns.
                                                Index.Add(sqlData, tableName, IndexName, sTrue.ToString().Trim(new char[] { ',' }), sFals.ToString().Trim(new char[] { ',' }));
                                                sTrue.Remove(0, sTrue.Length);
                                                sFals.Remove(0, sFals.Length);
                                            }
                                            #endregion
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                doc = null;
                dataBase.Dispose();
                sqlData.Dispose();
            }
            // true is returned whenever no CREATE TABLE failed; results of column, description and
            // index operations are not checked.
            return true;
        }
        /// <summary>
        /// A missing attribute gives an empty string, never null, so callers can chain Equals, Trim
        /// or Length directly. Lookup uses the exact attribute name, so "Type" and "type" are
        /// different attributes.
        /// </summary>
        private static string ReadAttributesValue(XmlNode Node, string Name)
        {
            XmlAttribute Attribut = (XmlAttribute)Node.Attributes[Name];
            if (Attribut != null)
            {
                return Attribut.Value;

            }
            else
            {
                return "";
            }
        }
        #endregion

        #endregion
    }
}
