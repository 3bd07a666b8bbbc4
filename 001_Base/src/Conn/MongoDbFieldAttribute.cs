using System;

namespace Base.Conn
{
    /// <summary>
    /// MongoDb字段特性类
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class MongoDbFieldAttribute : System.Attribute
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="_isIndex">是否索引属性</param>
        public MongoDbFieldAttribute(bool _isIndex)
        {
            // Unique defaults to false and Ascending to true. Both only matter when IsIndex is
            // true, and AllowMultiple false permits one per property.
            this.IsIndex = _isIndex;
            this.Unique = false;
            this.Ascending = true;
        }

        /// <summary>
        /// 是否为索引
        /// </summary>
        public bool IsIndex { get; set; }
        /// <summary> 
        /// 索引属性是否唯一(只有属性为索引时才有效)
        /// </summary>
        public bool Unique { get; set; }
        /// <summary>
        /// 索引属性排序方式(只有属性为索引时才有效)
        /// </summary>
        public bool Ascending { get; set; }
    }
}
