/*
 * Hands caller-supplied SQL text, unchanged, to the data layer and returns the DataTable it
 * produces; Read_Num also passes on a second string named DateTime.
 */
using System;
using System.Data;
namespace Web.BLL.Admin.Manager
{
    public class UserLogTotal
    {
        Web.DAL.Admin.Manager.UserLogTotal ULTDAL=new Web.DAL.Admin.Manager.UserLogTotal();
        public DataTable Read_DataTable(string sql)
        {
            return ULTDAL.Read_DataTable(sql);
        }
        public DataTable Read_Num(string sql, string DateTime)
        {
            return ULTDAL.Read_Num(sql,DateTime);
        }
    }
}
