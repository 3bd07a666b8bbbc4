/*
 * Defines three independent data holders used when processing statements in style modules: a
 * keyword with two optional format objects, a typed condition string that carries a DataTable, and
 * a keyword's translated value with its table name and range settings. None of them has behaviour
 * beyond storing values.
 */
using System;
using System.Web;
using System.Data;

namespace CmsHtml.Model.Var
{
    //语名处理的样式实体
    public class Var
    {
        private string name = "";//关键字名
        /// <summary>
        /// Format and htmlFormat stay null until assigned, so readers must check them before use.
        /// </summary>
        private Word.Word format = null;//样式
        private HtmlFormat htmlformat = null;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public Word.Word Format
        {
            get { return format; }
            set { format = value; }
        }
        public HtmlFormat htmlFormat
        {
            get { return htmlformat; }
            set { htmlformat = value; }
        }
    }
    //APPDATA处理的语名中包含的类型处理
    public class VarItem
    {
        //语名
        private string varName = "";
        //范围
        private int range = 0;
        //条件
        //相关类型0表示最前端；1表示结尾带变量
        private string type = "0";
        //类型不同，判断内容不同
        //0表示前面条件，如 ,web, ,$  web:为条件，$为变量
        //1表示结尾变量，如
        //  web,  为条件，,$ 为变量
        private string str = "";
        //获取的数据表
        private DataTable dt = new DataTable();

        /// <summary>
        /// This overload leaves VarName empty and Range at 0. The table reference is stored as
        /// passed, so later changes to that DataTable show through DT.
        /// </summary>
        public VarItem(string type, string str, DataTable dt)
        {
            this.type = type;
            this.str = str;
            this.dt = dt;
        }

        /// <summary>
        /// Fills all five values. Range has no bounds check here, so a negative number is kept as
        /// given.
        /// </summary>
        public VarItem(string VarName, int Range, string type, string str, DataTable dt)
        {
            varName = VarName;
            range = Range;
            this.type = type;
            this.str = str;
            this.dt = dt;
        }


        public string VarName { get { return varName; } set { varName = value; } }
        public int Range { get { return range; } set { range = value; } }
        public string Type { get { return type; } set { type = value; } }
        public string Str { get { return str; } set { str = value; } }
        public DataTable DT { get { return dt; } set { dt = value; } }

    }
    //样式模块中出现的AppData变量的值
    public class VarValue
    {
        //关键字
        private string name = "";
        //关键字转化语名
        private string _value = "";
        //数据表名
        private string mdbname = "";
        //AT-条件范围
        private string at = "";
        //是否替换样式AT
        private string replace = "";

        /// <summary>
        /// All five values start as empty strings, and this class never parses or validates them.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public string MdbName
        {
            get { return mdbname; }
            set { mdbname = value; }
        }
        public string At
        {
            get { return at; }
            set { at = value; }
        }
        public string Replace
        {
            get { return replace; }
            set { replace = value; }
        }
    }
}
