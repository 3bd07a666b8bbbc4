/*
 * Groups a column's attribute metadata, its database type and its value, all set together through
 * the constructor.
 */
using System;
using System.Data;
using Base.Conn.Attribute;

namespace Base.Fun
{
    //列名，值，类型
    public class ModelTypeValue
    {
        public FieldAttribute faModel { get; set; }
        public DbType dbType { get; set; }
        public Object value { get; set; }

        public ModelTypeValue(DbType _dbType, Object _value, FieldAttribute _faModel)
        {
            dbType = _dbType;
            value = _value;
            faModel = _faModel;
        }

    }
}
