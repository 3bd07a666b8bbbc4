/*
 * Reads and writes rows of the Repeat_Url table, each holding a Url for a Type and ClassID pair
 * with an optional TemID. Update changes Url in place and returns the affected count, Install
 * inserts a row, Delete removes rows by Type and ClassID, and ReadList finds rows that already use
 * a given Url. None of the methods catch exceptions, so database errors reach the caller.
 */
using System;
using Base.Conn;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using Base.Fun;
using Base.Page;
using Base.DataBase;
namespace Web.DAL.Admin
{
	public class Repeat_Url
	{
		/// <summary>
		/// Sets the Url of rows matching Type, ClassID and the TemID condition. It returns the
		/// number of rows changed, so 0 means no row matched.
		/// </summary>
		public int Update(Web.Model.Admin.Repeat_Url UrlModel)
		{
			string TemIDWhere = "";
			// A TemID that passes fun.pnumeric is appended as a literal, e.g. "5" gives " and
			// [TemID]=5". Otherwise rows match when the Difference.Ntext_IsNull condition on
			// [TemID] holds or TemID equals 0.
			if(fun.pnumeric(UrlModel.TemID)==true){ TemIDWhere = " and [TemID]=" + UrlModel.TemID; }
			else{TemIDWhere = " and("+ Difference.Ntext_IsNull("","[TemID]",true) +" or [TemID]=0)";}
			Database data = new Database();
			DbParameter[] parm = new DbParameter[] {
				data.CreateParameter("@Url", UrlModel.Url, DbType.String),                                            
				data.CreateParameter("@Type", UrlModel.Type, DbType.Int32),                                            
				data.CreateParameter("@ClassID", UrlModel.ClassID, DbType.Int32)
                                             };

			int i = data.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Repeat_Url") + "] SET [Url] = @Url WHERE [Type]=@Type and [ClassID]=@ClassID" + TemIDWhere, parm);
			data.Dispose();
			return i;
		}


		/// <summary>
		/// Inserts one row; TemID goes through fun.IsZero before being sent as Int32.
		/// </summary>
		public void Install(Web.Model.Admin.Repeat_Url UrlModel)
		{
			Database data = new Database();
			DbParameter[] parm = new DbParameter[] {
		     data.CreateParameter("@Type", UrlModel.Type, DbType.Int32),                                            
		     data.CreateParameter("@ClassID", UrlModel.ClassID, DbType.Int32),                                            
		     data.CreateParameter("@Url", UrlModel.Url, DbType.String),                                            
		     data.CreateParameter("@TemID", fun.IsZero(UrlModel.TemID), DbType.Int32)
                                             };

			data.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Repeat_Url") + "] ([Type],[ClassID],[Url],[TemID]) VALUES(@Type,@ClassID,@Url,@TemID)", parm);
			data.Dispose();
		}


		/// <summary>
		/// Removes every row for the Type and ClassID pair, whatever its TemID.
		/// </summary>
		public void Delete(Web.Model.Admin.Repeat_Url UrlModel)
		{

			Database data = new Database();
			DbParameter[] parm = new DbParameter[] {
		     data.CreateParameter("@Type", UrlModel.Type, DbType.Int32),
		     data.CreateParameter("@ClassID", UrlModel.ClassID, DbType.Int32)
                                             };
			data.ExeSql("DELETE FROM [" + TablePrefix.GetTableName("Repeat_Url") + "] WHERE [Type]=@Type and [ClassID]=@ClassID", parm);
			data.Dispose();
		}

		/// <summary>
		/// Returns rows whose Url equals the given Url. When ClassID passes fun.pnumeric, rows of
		/// that same class are left out, so only other classes using the Url are returned.
		/// </summary>
		public List<Web.Model.Admin.Repeat_Url> ReadList(string ClassID,string Url)
		{
			Database data = new Database();
            DataTable dt = new DataTable();
            if (fun.pnumeric(ClassID))
			{
                dt = data.GetData("SELECT [Type],[ClassID],[TemID],[Url] FROM [" + TablePrefix.GetTableName("Repeat_Url") + "] Where [ClassID]<>"+ClassID+" and [Url]=@Url", data.CreateParameter("@Url", Url, DbType.String));
			}
			else
			{
                dt = data.GetData("SELECT [Type],[ClassID],[TemID],[Url] FROM [" + TablePrefix.GetTableName("Repeat_Url") + "] Where [Url]=@Url", data.CreateParameter("@Url", Url, DbType.String));
			}
			// The rows are already held in dt, so the connection is closed before they are mapped.
			data.Dispose();
			List<Web.Model.Admin.Repeat_Url> Modes=new List<Web.Model.Admin.Repeat_Url>();
			foreach (DataRow dr in dt.Rows) {
				Modes.Add(DataRowToModel(dr));
			}

			dt.Dispose();
			return Modes;
		}
		private Web.Model.Admin.Repeat_Url DataRowToModel(DataRow dr){
			Web.Model.Admin.Repeat_Url model=new Web.Model.Admin.Repeat_Url();
			// Type is the only field converted: its text goes through fun.IsZero and then
			// int.Parse, which throws if the result is not an integer.
			model.Type=int.Parse(fun.IsZero(dr["Type"].ToString()));			
			model.ClassID=dr["ClassID"].ToString();
			model.TemID=dr["TemID"].ToString();
			model.Url=dr["Url"].ToString();
			return model;
		}


	}
}
