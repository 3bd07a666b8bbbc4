/*
 * Static pass-through that returns the data layer's table-name result unchanged.
 */
using System.Data.SqlClient;
namespace Web.BLL
{
    public class TablePrefix
    {
        public static string GetTableName(string TableName)
        {
            return Web.DAL.TablePrefix.GetTableName(TableName);
        }
    }
}
