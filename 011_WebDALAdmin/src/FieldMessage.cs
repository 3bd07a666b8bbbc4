/*
 * Thin data-access wrappers for schema work on database tables. They read field lists and
 * descriptions, add, rename, delete or retype columns, set defaults, handle field descriptions and
 * constraints, and add or drop indexes and full-text columns. Most methods create a
 * Base.DataBase.DataBase, make one call and dispose it. The two readers connect through the
 * supplied SqlLink, while the schema-changing methods use the parameterless constructor. The index
 * methods instead open a Base.Conn.Database and hand it to the static Index helpers. No state is
 * kept between calls, so any order of calls is handled by the caller.
 */
using System;
using System.Collections.Generic;
using Base.DataBase;
using Base.DataBase.Model;
using Base.Conn;
namespace Web.DAL.Admin
{
    public class FieldMessage
    {
         /// <summary>
        /// 读取MDB数据列表
        /// </summary>
        public List<Base.DataBase.Model.Word> ReadList(string TableName, string SqlLink)
        {
            // Connects through the supplied SqlLink rather than the default connection, so other
            // databases can be listed.
            Base.DataBase.DataBase db = new Base.DataBase.DataBase(SqlLink);
            List<Base.DataBase.Model.Word> WordList = db.ReadDataBase(TableName);
            db.Dispose(); 
            return WordList;
        }

        public string ReadDataDescription(string TableName, string FieldName, string SqlLink)
        {
            // Also goes through SqlLink, pairing with ReadList to read one field's description.
            Base.DataBase.DataBase db = new Base.DataBase.DataBase(SqlLink);
            string result = db .ReadDataDescription (TableName, FieldName);
            db.Dispose(); 
            return result;
        }
        
        /// <summary>
        /// 创建数据表字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        public bool CreateMdbField(string tableName,string fieldName,string FieldType,string FieldDefaultValue)
        {
            bool result = false;
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // An empty default and the literal two-quote text '' are both passed as an empty
            // string. For example, "''" becomes "", while "0" is passed as is.
            result = db.CreateWord(tableName, fieldName, FieldType, (!String.IsNullOrEmpty(FieldDefaultValue) && !FieldDefaultValue.Equals("''")) ? FieldDefaultValue : "");
            db.Dispose();
            return result;
        }

          /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        public void DeleteWord(string tableName,string fieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.DeleteWord(tableName,fieldName);
            db.Dispose();
        }

         /// <summary>
        /// 删除全文索引
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        public void DeleteFullText(string tableName, string fieldName)
        {
            Base.DataBase.FullText ft = new Base.DataBase.FullText();
            // The column is dropped from the full-text index only when IsOpen reports true.
            // Disable runs in either case.
            if (ft.IsOpen())
            {
                ft.TableName = tableName;
                ft.ColumnName = fieldName;
                ft.TableDropColumn();
            }
            ft.Disable();
        }

          /// <summary>
        /// 添加字段描述
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="description">描述信息</param>
        public void AddDataDescription(string tableName,string fieldName,string description)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.AddDataDescription(tableName, fieldName, description);
            db.Dispose();
        }

         /// <summary>
        /// 修改字段描述
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="description">描述信息</param>
        public void ModiyDataDescription(string tableName,string fieldName,string description)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.ModiyDataDescription(tableName, fieldName, description);
            db.Dispose();
        }

         /// <summary>
        /// 删除字段描述
        /// </summary>
        /// <param name="tableName">表名</param>
        public void DelDataDescription(string tableName, string fieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.DelDataDescription(tableName, fieldName);
            db.Dispose();
        }

        /// <summary>
        /// 删除约束
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        public void DelConstraint(string tableName, string fieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.DelConstraint(tableName, fieldName);
            db.Dispose();
        }

         /// <summary>
        /// 修改字段名
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="newFieldName">新字段名</param>
        /// <param name="oldFieldName">老字段名</param>
        public void ModiFieldName(string tableName,string newFieldName, string oldFieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // The arguments are passed as old name then new name, the reverse of this method's own
            // parameter order.
            db.ModiWordName(tableName, oldFieldName, newFieldName);
            db.Dispose();
        }

        /// <summary>
        /// 设置字段的默认值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="FieldDefaultValue">默认值</param>
        public void CreateWordDefault(string tableName, string fieldName, string FieldDefaultValue)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // The default value is passed as given, without the empty or '' check that
            // CreateMdbField applies.
            db.CreateWordDefault(tableName, fieldName, FieldDefaultValue);
            db.Dispose();
        }

         /// <summary>
        /// 修改字段类型
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldType">类型</param>
        public void LengthWord(string tableName, string fieldName, string fieldType)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // fieldType is handed to LengthWord unchanged, so it must be text that LengthWord
            // accepts as a column type.
            db.LengthWord(tableName, fieldName, fieldType);
            db.Dispose();
        }

         /// <summary>
        /// 删除索引
        /// </summary>
        public void DeleteMdbIndex(string TableName,string IndexName)
        {
            // The index helpers take an open Base.Conn.Database rather than the Base.DataBase
            // wrapper used above, so the connection is created here and disposed after the call.
            Database db = new Database();
            Base.DataBase.Index.Del(db, TableName, IndexName);
            db.Dispose();
        }

         /// <summary>
        /// 加点索引
        /// </summary>
        public void AddMdbIndex(string TableName, string IndexName, string IndexIDList, string IndexIDColumn)
        {
            Database db = new Database();
            // IndexIDList and IndexIDColumn are forwarded unchanged to Index.Add with the table
            // and index name.
            Base.DataBase.Index.Add(db, TableName, IndexName, IndexIDList, IndexIDColumn);
            db.Dispose();
        }

    }
}
