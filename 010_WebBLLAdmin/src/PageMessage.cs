/*
 * Turns a count of matching rows into a page count for admin list pages. Every ReadPage overload
 * feeds into the six-argument version, which gets the row count through ReadPageMessage and
 * divides it by the page size. The class keeps no state, and each count request builds a new
 * data-layer object.
 */
using System;
using Web.Model.Admin;
using Web.DAL.Admin;
using System.Data.SqlClient;

namespace Web.BLL.Admin
{
    /// <summary>
    /// PageMessage 的摘要说明。
    /// </summary>
    public class PageMessage
    {
        public PageMessage()
        {
        }

        #region************************自定义方法************************

        /// <summary>
        /// Returns the count the data layer reports for this table, field, value, filter and
        /// ordering. A new data-layer object is created on every call.
        /// </summary>
        public static int ReadPageMessage(string TableName, string FieldName, string FieldValue, string Where, string orderby)
        {
            Web.DAL.Admin.PageMessage PageMessageDAL = new Web.DAL.Admin.PageMessage();
            return PageMessageDAL.ReadPageMessage(TableName, FieldName, FieldValue, Where, orderby);
        }


        /// <summary>
        /// The shorter overloads pass empty strings for whichever of FieldName, Where and orderby
        /// they omit.
        /// </summary>
        public static string ReadPage(string FieldValue, int PageSize, string TableName)
        {
            return ReadPage(FieldValue, PageSize, TableName, "", "", "");
        }


        public static string ReadPage(string FieldValue, int PageSize, string TableName, string Where)
        {
            return ReadPage(FieldValue, PageSize, TableName, "", Where, "");
        }


        public static string ReadPage(string FieldValue, int PageSize, string TableName, string FieldName, string Where)
        {
            return ReadPage(FieldValue, PageSize, TableName, FieldName, Where, "");
        }


        public static string ReadPage(string FieldValue, int PageSize, string TableName, string FieldName, string Where, string orderby)
        {
            // Starting at "1" means zero rows, a negative count, or any count up to PageSize all
            // still report one page.
            string maxPage = "1";
            int maxRecordCount = ReadPageMessage(TableName, FieldName, FieldValue, Where, orderby);
            if (maxRecordCount > PageSize)
            {
                // Rounds up so that a partly filled last page still counts. Example: 45 rows with
                // PageSize 20 gives Ceiling(2.25) = 3.
                maxPage = ((int)Math.Ceiling((double)maxRecordCount / (double)PageSize)).ToString();

            }
            return maxPage;
        }
        #endregion
    }
}
