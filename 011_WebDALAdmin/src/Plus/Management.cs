/*
 * Reads and writes rows of the Plus_Management table. Every method opens its own Database,
 * resolves the table name through TablePrefix, and disposes the connection before returning. Add,
 * UpdateVerSion, both View overloads, isexist and Del catch exceptions and pass them to
 * Error.WriteError, so their callers get a default result (null, false, an empty string or an
 * unchanged model) instead of an exception. ExistPlusID, GetFileCall and ReadList have no catch,
 * so their errors reach the caller. Add and isexist write the row ID back into the model passed by
 * ref.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.Log;
using Base.Error;
using Base.Page;
using Web.Model.Admin.Plus;
using Base.Fun;
using System.Data.SqlClient;
using Base.DataBase;
namespace Web.DAL.Admin.Plus
{

    public class Management
    {
        /// <summary>
        /// Inserts one row and writes the new ID back into the caller's model through the ref
        /// parameter. A log entry is added only when the returned ID passes fun.pnumeric. If the
        /// insert throws, the error is written and the model's ID is left as it was.
        /// </summary>
        public void Add(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            Database data = new Database();
            // AddTime is not taken from the model: it is the current clock time formatted as text
            // and sent as a DateTime parameter. JsAuto goes through fun.IsZero before being sent
            // as Int32.
            DbParameter[] parm = new DbParameter[8]{
                  data.CreateParameter("@Title",PlusModel.Title,DbType.String),
                  data.CreateParameter("@Content",PlusModel.Content,DbType.String),
                  data.CreateParameter("@PlusID",PlusModel.PlusID,DbType.String),
                  data.CreateParameter("@Path",PlusModel.Path,DbType.String),
                  data.CreateParameter("@Version",PlusModel.Version,DbType.String),
                  data.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
                  data.CreateParameter("@jsAuto",fun.IsZero(PlusModel.JsAuto),DbType.Int32),
                  data.CreateParameter("@FieldCall",PlusModel.FieldCall,DbType.String)                 
                  };
            // Only the table name is spliced into the statement, inside brackets; every value
            // reaches the database through the named parameters above.
            string _Sql = "INSERT INTO [" + TablePrefix.GetTableName("Plus_Management") + "]([Title],[Content],[PlusID],[Path],[Version],[AddTime],[jsAuto],[FieldCall]) VALUES(@Title,@Content,@PlusID,@Path,@Version,@AddTime,@jsAuto,@FieldCall)";
            try
            {
                // GetNewID runs the insert and returns the new row's ID, which is stored on the
                // model as a string.
                PlusModel.ID = data.GetNewID(_Sql, parm).ToString();
                if (fun.pnumeric(PlusModel.ID))
                    Log.Add(LogType.Add, TablePrefix.GetTableName("Plus_Management"));
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                // Runs whether or not the insert failed, so the connection is released on both
                // paths.
                data.Dispose();
            }
        }
        /// <summary>
        /// Overwrites Title, Content, JsAuto, Version and FieldCall of the row whose ID matches;
        /// Path, PlusID and AddTime keep their stored values. Errors are written and swallowed, and
        /// nothing is returned, so the caller cannot tell whether a row matched.
        /// </summary>
        public void UpdateVerSion(Web.Model.Admin.Plus.Management PlusModel)
        {
            Database data = new Database();
            DbParameter[] parm = new DbParameter[6]{
                  data.CreateParameter("@Title",PlusModel.Title,DbType.String),
                  data.CreateParameter("@Content",PlusModel.Content,DbType.String),
                   data.CreateParameter("@JsAuto",fun.IsZero(PlusModel.JsAuto),DbType.Int32),
                  data.CreateParameter("@Version",PlusModel.Version,DbType.String),
                  data.CreateParameter("@FieldCall",PlusModel.FieldCall,DbType.String),
                  data.CreateParameter("@ID",PlusModel.ID,DbType.Int32)};
            string _Sql = "UPDATE [" + TablePrefix.GetTableName("Plus_Management") + "] SET [Title] = @Title,[Content] = @Content,[JsAuto] = @JsAuto,[Version] = @Version,[FieldCall]=@FieldCall WHERE id=@ID";
            try
            {
                data.ExeSql(_Sql, parm);
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
        }
        /// <summary>
        /// Builds one page of the listing as JSON through Dividepage, newest id first; returns an
        /// empty string if anything throws.
        /// </summary>
        public string View(int PageSize, string Title)
        {
            StringBuilder strWhere = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage info = new Dividepage();
            try
            {
                info.PageSize = PageSize;
                info.TableName = "[" + TablePrefix.GetTableName("Plus_Management") + "]";
                info.OrderBy = "order by [id] desc";
                info.Index = "[id]";
                info.Field = "[Id],[Title],[Content],[Version],[AddTime]";
                // An empty search text adds no filter, so the page covers every row.
                if (Title.Length > 0)
                {
                    // The text is spliced into the filter as a literal, so single quotes are
                    // doubled to keep it one string, e.g. it's becomes it''s.
                    string SafeTitle = Title.Replace("'", "''");
                    // Matches rows whose Content or Title contains the search text anywhere.
                    info.Filter += "[Content] Like " + Difference.BigN("") + "'%" + SafeTitle + "%' or [" + "Title] Like " + Difference.BigN("") + "'%" + SafeTitle + "%'";
                }
                dt = info.getrows();
                // The JSON carries the current page number and the total row count along with the
                // rows of this page.
                strWhere.Append(Json.DataTable2Json(info.Page, info.TotalRow, dt));

            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                // If getrows threw, dt is still the empty table created above, so disposing it
                // here cannot fail on null.
                dt.Dispose();
                info.Dispose();
            }
            return strWhere.ToString();
        }
        /// <summary>
        /// Looks up the row with the model's PlusID and copies its ID into the model. Returns true
        /// only when that ID passes fun.pnumeric; an empty PlusID returns false without a query,
        /// and the finally block still disposes the connection.
        /// </summary>
        public bool isexist(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            bool ret = false;
            Database data = new Database();
            try
            {

                if (PlusModel.PlusID.Length > 0)
                {
                    PlusModel.ID = data.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Plus_Management") + "] Where [PlusID]=@PlusID", data.CreateParameter("@PlusID", PlusModel.PlusID, DbType.String)).ToString();
                    if (fun.pnumeric(PlusModel.ID))
                    {
                        ret = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
            return ret;
        }
        /// <summary>
        /// Loads one row into a new model, or returns null when no row has that ID or the query
        /// throws.
        /// </summary>
        public Web.Model.Admin.Plus.Management View(string ID)
        {
            Web.Model.Admin.Plus.Management Mode = null;
            Database data = new Database();
            DataTable dt = new DataTable();
            try
            {
                dt = data.GetData("SELECT [Title],[Content],[Path],[Version],[AddTime],[PlusID],[FieldCall] FROM [" + TablePrefix.GetTableName("Plus_Management") + "] Where [ID]=" + fun.IsZero(ID));
                // Fields are read by position, so the indexes 0 to 6 below must follow the column
                // order of the SELECT list.
                if (dt.Rows.Count > 0)
                {
                    Mode = new Web.Model.Admin.Plus.Management();
                    // The ID is copied from the argument rather than read back; JsAuto is not
                    // loaded and stays at its default.
                    Mode.ID = ID;
                    Mode.Title = dt.Rows[0][0].ToString();
                    Mode.Content = dt.Rows[0][1].ToString();
                    Mode.Path = dt.Rows[0][2].ToString();
                    Mode.Version = dt.Rows[0][3].ToString();
                    Mode.Addtime = dt.Rows[0][4].ToString();
                    Mode.PlusID = dt.Rows[0][5].ToString();
                    Mode.FieldCall = dt.Rows[0][6].ToString();
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                data.Dispose();
            }
            return Mode;
        }
        /// <summary>
        /// Returns how many rows carry this PlusID, e.g. 0 when it is unused. int.Parse turns the
        /// scalar's text into the count.
        /// </summary>
        public int ExistPlusID(string PlusID)
        {
            Database data = new Database();
            int returns = int.Parse(data.GetValue("SELECT count([Id]) FROM [" + TablePrefix.GetTableName("Plus_Management") + "] Where [PlusID]=@PlusID", data.CreateParameter("@PlusID", PlusID, DbType.String)).ToString());
            data.Dispose();
            return returns;
        }
        /// <summary>
        /// Returns the FieldCall text of the row with this ID.
        /// </summary>
        public string GetFileCall(string id)
        {
            Database data = new Database();
            string returns = data.GetValue("Select [FieldCall] From [" + TablePrefix.GetTableName("Plus_Management") + "] Where [ID]=@ID", data.CreateParameter("@ID", id, DbType.Int32)).ToString();
            data.Dispose();
            return returns;
        }
        /// <summary>
        /// Maps every row, highest id first, into a list. Unlike View(string), fields are read by
        /// column name, and JsAuto is included.
        /// </summary>
        public List<Web.Model.Admin.Plus.Management> ReadList()
        {
            Database data = new Database();
            DataTable dt = data.GetData("SELECT [ID],[Title],[Content],[Path],[Version],[AddTime],[PlusID],[FieldCall],[JsAuto] FROM [" + TablePrefix.GetTableName("Plus_Management") + "] order by [id] desc");
            // The DataTable keeps the fetched rows, so the connection is released before the
            // mapping loop.
            data.Dispose();
            List<Web.Model.Admin.Plus.Management> Modes = new List<Web.Model.Admin.Plus.Management>();
            Web.Model.Admin.Plus.Management Mode = null;
            foreach (DataRow dr in dt.Rows)
            {
                Mode = new Web.Model.Admin.Plus.Management();
                Mode.ID = dr["ID"].ToString();
                Mode.Title = dr["Title"].ToString();
                Mode.Content = dr["Content"].ToString();
                Mode.Path = dr["Path"].ToString();
                Mode.Version = dr["Version"].ToString();
                Mode.Addtime = dr["AddTime"].ToString();
                Mode.PlusID = dr["PlusID"].ToString();
                Mode.FieldCall = dr["FieldCall"].ToString();
                Mode.JsAuto = dr["JsAuto"].ToString();
                Modes.Add(Mode);
            }
            dt.Dispose();
            return Modes;
        }
        /// <summary>
        /// Deletes the row with this ID. A log entry is written only when at least one row was
        /// removed, so deleting an ID that does not exist logs nothing.
        /// </summary>
        public void Del(string ID)
        {
            Database data = new Database();
            try
            {
                int count = data.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Plus_Management") + "] WHERE [ID]=@ID", data.CreateParameter("@ID", ID, DbType.Int32));
                if (count > 0)
                    Log.Add(LogType.Del, TablePrefix.GetTableName("Plus_Management"));
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }

        }
    }
}
