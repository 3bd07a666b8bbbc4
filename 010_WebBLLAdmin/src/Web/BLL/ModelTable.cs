/*
 * Business-layer wrapper for model-table operations. Each public method passes its arguments
 * unchanged to one data-access object and returns whatever that object returns, with no checks or
 * changes of its own. That object is created once per instance of this class and reused by every
 * call, so any state it holds lasts as long as this object. The code here imposes no call order.
 */
using System.Data;
using System.Data.SqlClient;
namespace Web.BLL
{
    /// <summary>
    /// 模型库操作
    /// </summary>
    public class ModelTable
    {
        /// <summary>
        /// Created with each instance and shared by every method below; a new ModelTable gets its
        /// own data-access object.
        /// </summary>
        DAL.ModelTable mtDAL = new  Web.DAL.ModelTable();
        /// <summary>
        /// 修改栏目名称
        /// </summary>
        public void Update(string tableName, string FieldName, string FieldValue, string FieldIDName, string id)
        {
            mtDAL.Update(tableName, FieldName, FieldValue, FieldIDName, id);
        }
        /// <summary>
        ///  删除数据库中的指定的字段
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="FieldName">字段名</param>
        public void DelOpenModelField(string TableName, string FieldName, string FieldValue)
        {
            mtDAL.DelOpenModelField(TableName, FieldName, FieldValue);
        }

        /// <summary>
        /// 查询出数据库中的栏目表
        /// </summary>
        /// <param name="TableName">要查询的表名</param>
        /// <param name="ViewField">要查询出的字段名</param>
        public System.Data.DataTable ReadModelMdbClassDataTable(string TableName, string ViewField, string WhereFieldName, string WhereFieldValue)
        {
            // The DataTable from the data layer comes back as is, with the four arguments
            // forwarded in the order received.
            return mtDAL.ReadModelMdbClassDataTable(TableName, ViewField, WhereFieldName, WhereFieldValue);
        }
        /// <summary>
        /// 查询记录数
        /// </summary>
        public int Read_FieldWhereCount(string IDName, string TableName, string Where)
        {
            // The Where argument reaches the data layer as one raw string, beside the ID column
            // and table names; the count is returned unchanged.
            return mtDAL.Read_FieldWhereCount(IDName, TableName, Where);
        }
        /// <summary>
        /// 读取模型表的字段的值
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="FieldName">字段名</param>
        /// <param name="WhereFieldName">条件过滤字段名</param>
        /// <param name="WhereFieldValue">条件过滤字段值</param>
        public string ReadModelMdbFieldValue(string TableName, string FieldName, string WhereFieldName, string WhereFieldValue)
        {
            return mtDAL.ReadModelMdbFieldValue(TableName, FieldName, WhereFieldName, WhereFieldValue);
        }
        /// <summary>
        /// 批量替换Url函数
        /// </summary>
        /// <param name="MdbName">要替换的MDB数据库名</param>
        /// <param name="ClassIDName">MDB数据库的栏目ID名</param>
        /// <param name="Url">要替换的Url串片段</param>
        /// <param name="OldWebDomain">要替换的旧域名前缀</param>
        /// <param name="NewWebDomain">替换成新的域名前缀</param>
        public void Update_Url(string MdbName, string ClassIDName, string ClassId, string Url, string NewWebDomain, string OldWebDomain)
        {
            // The signature puts NewWebDomain before OldWebDomain. Values are forwarded by
            // position, so callers must pass them in that order.
            mtDAL.Update_Url(MdbName, ClassIDName, ClassId, Url, NewWebDomain, OldWebDomain);
        }
        /// <summary>
        ///•批量替换Url函数
        /// </summary>
        public void Update_Url(string MdbName, string ClassIDName, string ClassId, string Url, string NewWebDomain)
        {
            // This overload has no old-domain argument, so the call goes to the data layer's
            // five-argument form.
            mtDAL.Update_Url(MdbName, ClassIDName, ClassId, Url, NewWebDomain);
        }

        /// <summary>
        /// 批量修改Url函数
        /// </summary>
        public void Update_UrlReplace(string MdbName, string ClassIDName, string ClassId, string Url, string OldWebDomain)
        {
            // Takes only an old domain prefix, with no new one, and forwards it as the fifth
            // argument.
            mtDAL.Update_UrlReplace(MdbName, ClassIDName, ClassId, Url, OldWebDomain);
        }


        /// <summary>
        /// 批量修改字段值函数
        /// </summary>
        public void Update_FieldValue(string MdbName, string FieldName, string FieldValue, string ID)
        {
            mtDAL.Update_FieldValue(MdbName, FieldName, FieldValue, ID);
        }


    }
}
