/*
 * Stores and reads departments, each with an ID, a title and a Roles string, in the prefixed
 * Manager_Department table. Each method opens its own Database, runs one statement and disposes
 * it, and IDs written into SQL text pass through ToIntList first. Insert returns the model with
 * its new ID filled in, the GetDID overloads look up IDs by title, and View returns one page of ID
 * and title as JSON through Dividepage.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using System.Globalization;
using System.Text;
using Base.Fun;
using Base.Page;
using Base.Conn;
using Base.DataBase;
using System.Collections.Generic;
using Web.Model.Admin.Manager;
namespace Web.DAL.Admin.Manager
{
   public class Department
    {
       public Web.Model.Admin.Manager.Department Insert(Web.Model.Admin.Manager.Department DModel)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
           {
               Da.CreateParameter("@Title",DModel.Title,DbType.String),
               Da.CreateParameter("@Roles",DModel.Roles,DbType.String)
           };
           string Str = "INSERT INTO [" + TablePrefix.GetTableName("Manager_Department") + "]([Title],[Roles])VALUES(@Title,@Roles)";
           // The result of GetNewID is stored as a string in DModel.ID, and the same model object
           // is returned, so the caller's instance carries the new ID too.
           DModel.ID = Da.GetNewID(Str, Parameters).ToString();
           Da.Dispose();
           return DModel;
       }

       public int Update(Web.Model.Admin.Manager.Department DModel)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
           {
               Da.CreateParameter("@Title",DModel.Title,DbType.String),
               Da.CreateParameter("@Roles",DModel.Roles,DbType.String),
               Da.CreateParameter("@ID",DModel.ID,DbType.Int32)
           };
           string Str = "UPDATE [" + TablePrefix.GetTableName("Manager_Department") + "] SET [Title] = @Title,[Roles]=@Roles WHERE [ID]=@ID";
           // Title and Roles are both replaced. The value from GetRowCount is returned, which is 0
           // when no department has the ID.
           int Count = Da.GetRowCount(Str, Parameters);
           Da.Dispose();
           return Count;
       }

       public Web.Model.Admin.Manager.Department Read(string ID)
       {
           Database Da = new Database();
           // ID is reparsed by ToIntList, so an empty or non-numeric ID throws before the query
           // runs.
           DataTable DTable = Da.GetData("Select [id],[title],[Roles] from [" + TablePrefix.GetTableName("Manager_Department") + "] where [id]="+ToIntList(ID));
           Da.Dispose();
           // When no row matches, a newly constructed model is returned instead of null, unlike
           // CatagroyPermissions.Read.
           Web.Model.Admin.Manager.Department DModel = new Web.Model.Admin.Manager.Department();
           if (DTable.Rows.Count > 0)
           {
                DModel = DataRowToModel(DTable.Rows[0]) ;
           }
           DTable.Dispose();
           return DModel;
       }

       public List<Web.Model.Admin.Manager.Department> ReadList(string IDs)
       {
           Database Da = new Database();
           // IDs such as "4,7" become the IN list. With no ORDER BY, the rows do not follow the
           // order of the IDs given.
           DataTable DTable = Da.GetData("Select [id],[title],[Roles] from [" + TablePrefix.GetTableName("Manager_Department") + "] where [id] in(" + ToIntList(IDs) + ")");
           Da.Dispose();
           List<Web.Model.Admin.Manager.Department> DModelList = new List<Web.Model.Admin.Manager.Department>();
           foreach(DataRow dr in DTable.Rows)
           {
               DModelList.Add(DataRowToModel(dr));
           }
           DTable.Dispose();
           return DModelList;
       }

       public List<Web.Model.Admin.Manager.Department> ReadList()
       {
           Database Da = new Database();
           DataTable DTable = Da.GetData("Select [id],[title],[Roles] from [" + TablePrefix.GetTableName("Manager_Department") + "] order by [id]");
           Da.Dispose();
           List<Web.Model.Admin.Manager.Department> DModelList = new List<Web.Model.Admin.Manager.Department>();
           foreach (DataRow dr in DTable.Rows)
           {
               DModelList.Add(DataRowToModel(dr));
           }
           DTable.Dispose();
           return DModelList;
       }
       public int Delete(string ID)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
           {
               Da.CreateParameter("@ID",ID,DbType.Int32)
           };
           int Count = Da.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_Department") + "] Where [ID]=@ID", Parameters);
           Da.Dispose();
           return Count;
       }

       public string GetDID(string DName)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
         {
            Da.CreateParameter("@title",DName,DbType.String)
         };
           // Looks up a department by exact title, with the title passed as a parameter.
           string ID=Da.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Manager_Department") + "] Where [title]=@title",Parameters).ToString();
           Da.Dispose();
           return ID;
       }

       public string GetDID(string DName,string ID)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
         {
            Da.CreateParameter("@id",ID,DbType.Int32),
            Da.CreateParameter("@title",DName,DbType.String)
         };
           // Does the same lookup but skips the row with the given ID, so it finds whether another
           // department already uses the title, for example while renaming department 3.
           string ID0 = Da.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Manager_Department") + "] Where [ID]<>@id and [title]=@title", Parameters).ToString();
           Da.Dispose();
           return ID0;
       }

       public string View(int PageSize, string Title)
       {
           StringBuilder Strb = new StringBuilder();
           DataTable Table = new DataTable();
           Dividepage DPage = new Dividepage();
           try
           {
               // Page sizes of zero or below fall back to 15, so View(0, "") lists 15 rows per
               // page.
               if (PageSize <= 0)
               {
                   PageSize=15;
               }
               DPage.PageSize = PageSize;
               DPage.TableName = "[" + TablePrefix.GetTableName("Manager_Department") + "]";
               DPage.OrderBy = "order by [id]";
               DPage.Index = "[id]";
               DPage.Field = "[id],[title]";
               // An empty Title adds no filter. A null Title throws here, and the catch below logs
               // the error.
               if(Title.Length>0)
               {
                   DPage.CreateParameter("@Title", Title, DbType.String);
                   // The LIKE pattern is built from '%' literals and the @Title parameter, so the
                   // user's text stays a parameter.
                   DPage.Filter = " [title] Like "+ Difference.SplitJointString("","'%'", "@Title", "'%'");
               }
               Table = DPage.getrows();
               Strb.Append(Json.DataTable2Json(DPage.Page, DPage.TotalRow, Table, null));
           }
           catch (Exception ex)
           {
               // Errors are logged and not rethrown, and the method then returns whatever Strb
               // holds, which is "" if the append never ran.
               Base.Error.Error.WriteError(ex);
           }
           finally
           {
               // Table starts as an empty DataTable, so it can still be disposed when getrows
               // never ran.
               Table.Dispose();
               DPage.Dispose();
           }
           return Strb.ToString();

       }

       /// <summary>
       /// Uses the same integer-list rewriting as the other classes: " 4 , 7" becomes "4,7", and
       /// empty or non-numeric input throws.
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

       private Web.Model.Admin.Manager.Department DataRowToModel(DataRow dr)
       {
           Web.Model.Admin.Manager.Department DModel = new Web.Model.Admin.Manager.Department();
           DModel.ID = dr["id"].ToString();
           // "Title" and "id" find the columns selected as [title] and [id] through DataRow's
           // case-insensitive lookup.
           DModel.Title = dr["Title"].ToString();
           DModel.Roles = dr["Roles"].ToString();

           return DModel;
       }
    }
}
