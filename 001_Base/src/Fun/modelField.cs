/*
 * Describes a model field: whether it is a value type, its DbType, and its column attribute.
 */
using System.Data;
using Base.Conn.Attribute;


namespace Base.Fun
{
    public class modelField
    {
        public bool IsValueType { get; set; }//字段是否Value类型
        public  DbType dbType { get; set; }//数据库类型
        public FieldAttribute faModel { get; set; }//列名      
    }
}
