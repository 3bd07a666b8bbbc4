/*
 * Resolves table names for the data layer by returning the given name unchanged.
 */
using System.Data.SqlClient;
using Base.Conn;

namespace Web.DAL
{
	public class TablePrefix
	{
		protected static string GetTablePrefix()
		{
		string Tp="";
		return Tp;
		}
		/// <summary>
		/// 取得数据表名
		/// </summary>
		/// <param name="TableName">表名</param>
		/// <returns>数据表名</returns>
		public static string GetTableName(string TableName)
		{
			// A null argument comes back as null.
			return TableName;
		}

	}
}
