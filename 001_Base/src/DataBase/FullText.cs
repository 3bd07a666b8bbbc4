/*
 * Gives one entry point for full-text search operations and chooses the SQL Server or MySQL
 * implementation from the provider name that Base.Fun.fun.GetProviderName returns for the stored
 * connection string. An empty provider name is handled as SQL Server, and any other unknown name
 * makes a method return false, or an empty table for ListColumn. Every call builds a new provider
 * object from sqlstr, so nothing is kept between calls. Table-level methods copy TableName and,
 * where needed, ColumnName into that object, so those properties must be set before the call.
 */
using Base.Conn;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using Base.DataBase.MsSql;
using Base.DataBase.MySql;

namespace Base.DataBase
{
    /// <summary>
    /// Holds a connection string, a table name and a column name; none of them is checked here
    /// before it is passed on.
    /// </summary>
    public class FullText
    {
        /// <summary>
        /// 链接字符串
        /// </summary>
        public string SqlStr
        {
            get { return sqlstr; }
            set { sqlstr = value; }
        }
        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName
        {
            get { return columnname; }
            set { columnname = value; }
        }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get { return tablename; }
            set { tablename = value; }
        }

        /// <summary>
        /// An empty connection string is looked up under the literal shown in ProviderName, but the
        /// provider objects below still receive this empty value.
        /// </summary>
        private string sqlstr = "";
        private string columnname = "";
        private string tablename = "";


        /// <summary>
        /// The returned string is the only thing that decides which implementation handles a call;
        /// the fixed literal replaces the lookup key only when no connection string is set.
        /// </summary>
        private string ProviderName()
        {
            return Base.Fun.fun.GetProviderName(string.IsNullOrEmpty(sqlstr) ? "VelbeVio" : sqlstr);
        }

        /// <summary>
        /// 默认数据库支持全文检索
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            // False here means either that the database reports full-text search as off or that
            // the provider is not recognised; the caller cannot tell which.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                // An empty provider name falls through to the SQL Server case.
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).IsOpen();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).IsOpen();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 数据库开启全文本
        /// </summary>
        /// <returns></returns>
        public bool Enable()
        {
            // The result is whatever the chosen provider's Enable returns; unknown providers leave
            // it false.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Enable();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Enable();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 数据库禁用全文本
        /// </summary>
        /// <returns></returns>
        public bool Disable()
        {
            // Routed the same way as Enable, with false for an unrecognised provider.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Disable();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Disable();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 创建全文本引擎
        /// </summary>
        /// <returns></returns>
        public bool Create()
        {
            // Only the connection string is passed on; no table or column name is needed to create
            // the engine.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Create();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Create();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 重建索引
        /// </summary>
        /// <returns></returns>
        public bool Rebulid()
        {
            // Forwards to the provider's Rebulid, spelled as it stands, and returns false when the
            // provider is unknown.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Rebulid();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Rebulid();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 开始填充全文本
        /// </summary>
        /// <returns></returns>
        public bool Start_Full()
        {
            // Starts filling through the provider's Start_Full; an unknown provider returns false
            // without contacting the database.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Start_Full();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Start_Full();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 停止填充全文本
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            // Stops filling through the chosen provider; an unknown provider returns false.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Stop();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Stop();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 丢弃引擎
        /// </summary>
        /// <returns></returns>
        public bool Drop()
        {
            // Drops the engine through the chosen provider; nothing on this class changes
            // afterwards.
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    _result = new Base.DataBase.MsSql.FullText(sqlstr).Drop();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).Drop();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 创建表全文索引
        /// </summary>
        /// <returns></returns>
        public bool TableCreate()
        {
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    // TableName is copied in through an object initializer, so an empty tablename
                    // reaches the SQL Server implementation as empty.
                    _result = new Base.DataBase.MsSql.FullText(sqlstr) { TableName = tablename }.TableCreate();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).TableCreate();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 表删除全文索引
        /// </summary>
        /// <returns></returns>
        public bool TableDrop()
        {
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    // The SQL Server implementation is told which table to remove the index from
                    // through TableName.
                    _result = new Base.DataBase.MsSql.FullText(sqlstr) { TableName = tablename }.TableDrop();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).TableDrop();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 添加列名的全文检索
        /// </summary>
        /// <returns></returns>
        public bool TableAddColumn()
        {
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    // Both TableName and ColumnName are copied, because the SQL Server
                    // implementation works on one column of one table.
                    _result = new Base.DataBase.MsSql.FullText(sqlstr) { TableName = tablename, ColumnName = columnname }.TableAddColumn();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr).IsOpen();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 删除列名的全文检索
        /// </summary>
        /// <returns></returns>
        public bool TableDropColumn()
        {
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    // The SQL Server implementation receives the table and column whose entry is
                    // removed.
                    _result = new Base.DataBase.MsSql.FullText(sqlstr) { TableName = tablename, ColumnName = columnname }.TableDropColumn();
                    break;
                case "MySql.Data.MySqlClient":
                    // The MySQL implementation also receives both table and column names for this
                    // call.
                    _result = new Base.DataBase.MySql.FullText(sqlstr) { TableName = tablename, ColumnName = columnname }.TableDropColumn();
                    break;
                default:
                    break;
            }
            return _result;
        }
        /// <summary>
        /// 激活表全文检索
        /// </summary>
        /// <returns></returns>
        public bool TableActivate()
        {
            bool _result = false;
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    // Activation works on a whole table, so only TableName is copied.
                    _result = new Base.DataBase.MsSql.FullText(sqlstr) { TableName = tablename }.TableActivate();
                    break;
                case "MySql.Data.MySqlClient":
                    // The MySQL implementation receives the same table name.
                    _result = new Base.DataBase.MySql.FullText(sqlstr) { TableName = tablename }.TableActivate();
                    break;
                default:
                    break;
            }
            return _result;
        }

        /// <summary>
        /// 获取列名列表
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable ListColumn()
        {
            // Starts as an empty table, not null, so an unknown provider still returns something
            // callers can loop over.
            System.Data.DataTable _result = new System.Data.DataTable();
            string ProviderName = this.ProviderName();
            switch (ProviderName)
            {
                case "":
                case "System.Data.SqlClient":
                    // The provider's table replaces the empty default only for SQL Server or
                    // MySQL.
                    _result = new Base.DataBase.MsSql.FullText(sqlstr) { TableName = tablename }.ListColumn();
                    break;
                case "MySql.Data.MySqlClient":
                    _result = new Base.DataBase.MySql.FullText(sqlstr) { TableName = tablename }.ListColumn();
                    break;
                default:
                    break;
            }
            return _result;
        }
    }
}
