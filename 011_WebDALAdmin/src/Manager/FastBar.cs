/*
 * Manages per-user quick-link entries in the prefixed Manager_Fast_Bar table: insert, delete by
 * IDs or by user, list, reorder and a paged JSON listing. Each method opens and disposes its own
 * Database. Both listings order by orderid ascending and then by ID descending, and SetOrder
 * changes the orderid that drives that order. ID lists written into SQL text are first reparsed by
 * ToIntList.
 */
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Page;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Web.Model.Admin.Manager;

namespace Web.DAL.Admin.Manager
{
    public class FastBar
    {
        public Web.Model.Admin.Manager.FastBar Insert(Web.Model.Admin.Manager.FastBar FBModel)
        {
            Database Da = new Database();
            DbParameter[] Parameters= new DbParameter[]
            {
                Da.CreateParameter("@UserID",FBModel.UserID,DbType.Int32),
                Da.CreateParameter("@Name",FBModel.Name,DbType.String),
                Da.CreateParameter("@Url",FBModel.Url,DbType.String),
                Da.CreateParameter("@Parameter",FBModel.Parameter,DbType.String)
            };
            // Every new row gets orderid 30. The new ID from GetNewID passes through fun.IsZero
            // and int.Parse before it is stored on the model, and that same model is returned.
            FBModel.ID = int.Parse(fun.IsZero(Da.GetNewID("insert into [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "]([UserID],[Name],[Url],[Parameter],[orderid]) values(@UserID,@Name,@Url,@Parameter,30)", Parameters).ToString()));
            Da.Dispose();
            return FBModel;
        }

        public int Delete(string ids)
        {
            Database Da = new Database();
            // A list such as "3,8" removes both entries, whichever user owns them.
            int Count = Da.GetRowCount("delete from [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] where [id] in(" + ToIntList(ids) + ")");
            Da.Dispose();
            return Count;
        }

        public int DeleteOnUser(string userID)
        {
            Database Da = new Database();
            // string.Format puts the ToIntList output into {0}, and userID may be a list, so one
            // call can clear the entries of several users.
            int Count=Da.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] Where [UserID] in({0})",ToIntList(userID)));
            Da.Dispose();
            return Count;
        }

        /// <summary>
        /// 用来管理快捷工具栏
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string ShowPageLists(int PageSize, string UserID)
        {
            StringBuilder Strb = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage DPage = new Dividepage();
            try
            {
                // A PageSize of zero or below falls back to 15.
                if (PageSize <= 0) { PageSize = 15; }
                DPage.PageSize = PageSize;
                DPage.TableName = "[" + TablePrefix.GetTableName("Manager_Fast_Bar") + "]";
                DPage.OrderBy = "ORDER BY [orderid] asc,[ID] desc";
                DPage.Index = "[ID]";
                DPage.Field = "[ID],[orderid],[name],[url]";
                // The user filter is a parameter, so only this user's entries are paged.
                DPage.CreateParameter("@UserID", UserID, DbType.Int32);
                DPage.Filter = "[userid]=@UserID";
                dt = DPage.getrows();
                Strb.Append(Json.DataTable2Json(DPage.Page, DPage.TotalRow, dt, null));
            }
            catch (Exception ex)
            {
                // Failures are logged, and an empty string is returned.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                DPage.Dispose();
            }
            return Strb.ToString();
        }


        public List<Web.Model.Admin.Manager.FastBar> ReadList(string UserID)
        {
            Database Da = new Database();
            // UserID must be one integer, because the ToIntList output is written into the WHERE
            // clause. The ordering matches ShowPageLists, so entries with equal orderid list the
            // higher ID first.
            DataTable dt = Da.GetData("select [id], [userID], [name],[url], [parameter] from [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] where [userid]=" + ToIntList(UserID) + " order by [orderid] asc,[ID] desc");
            Da.Dispose();
            List<Web.Model.Admin.Manager.FastBar> FBarModelList = new List<Web.Model.Admin.Manager.FastBar>();
            foreach (DataRow dr in dt.Rows)
            {
                FBarModelList.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return FBarModelList;
        }

        public void SetOrder(string OrderID, string ID)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@OrderID",OrderID,DbType.Int32),
                Da.CreateParameter("@ID",ID,DbType.Int32)
            };
            // Changes the orderid of one entry and returns nothing to the caller.
            Da.ExeSql("UPDATE [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] SET [OrderID]=@OrderID WHERE [id]=@ID", Parameters);
            Da.Dispose();
        }
        /// <summary>
        /// Uses the same parse-and-rejoin as the other classes: each comma-separated piece must be
        /// an integer, or the method throws.
        /// </summary>
        private static string ToIntList(string Values)
        {
            string[] Items = (Values ?? string.Empty).Split(',');
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = long.Parse(Items[i].Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", Items);
        }

        private Web.Model.Admin.Manager.FastBar DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Manager.FastBar FBModel = new Web.Model.Admin.Manager.FastBar();
            // fun.IsZero is applied to each ID string before int.Parse.
            FBModel.ID=int.Parse( fun.IsZero(dr["id"].ToString()));
            FBModel.UserID=int.Parse(fun.IsZero(dr["UserID"].ToString()));
            FBModel.Name=dr["Name"].ToString();
            FBModel.Url=dr["Url"].ToString();
            FBModel.Parameter=dr["Parameter"].ToString();
            return FBModel;
        }
    }
}
