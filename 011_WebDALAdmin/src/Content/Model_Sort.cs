/*
 * Reads and writes entries of the prefixed Content_Model_Sort table, where each entry has an ID, a
 * Name, Column1, Column2 and the ModelID it belongs to. Each method opens its own Database and
 * disposes it before returning. Insert and Update bind values as parameters. The delete and read
 * methods splice ID text into the SQL only after SafeIdList has checked it. Read methods build
 * models through DataRowToModel, so their SELECTs must return all five columns.
 * ReadTableFileNameToModel builds the same models from an XML schema file and an XML data file
 * instead of the database.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Generic;
using Base.Conn;
using Base.Error;
using Web.Model.Admin.Content;

namespace Web.DAL.Admin.Content
{
	/// <summary>
	/// Model_Sort
	/// </summary>
	public class Model_Sort
	{
        /// <summary>
		///  增加一条数据
		/// </summary>
        public Web.Model.Admin.Content.Model_Sort Insert(Web.Model.Admin.Content.Model_Sort SortModel)
		{
			Database db = new Database();
			DbParameter[] parameters =
                {                     
                     db.CreateParameter("@ModelID", SortModel.ModelID,DbType.Int32),
                     db.CreateParameter("@Name", SortModel.Name,DbType.String),
                     db.CreateParameter("@Column1", SortModel.Column1,DbType.String),
                     db.CreateParameter("@Column2", SortModel.Column2,DbType.String)
                };
			// GetNewID runs the insert and its result is stored as the string ID. The caller gets
			// back the same object it passed in, now holding that new ID.
			SortModel.ID=db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Sort")+"]([ModelID],[Name],[Column1],[Column2]) VALUES(@ModelID,@Name,@Column1,@Column2)", parameters).ToString();
			db.Dispose(); 
			return SortModel;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(Web.Model.Admin.Content.Model_Sort SortModel)
		{
			Database db = new Database();
            DbParameter[] parameters =
                {                    
                    db.CreateParameter("@Name", SortModel.Name,DbType.String),
                    db.CreateParameter("@Column1", SortModel.Column1,DbType.String),
                    db.CreateParameter("@Column2", SortModel.Column2,DbType.String),
                    db.CreateParameter("@id", SortModel.ID,DbType.Int32)
                };
            // ModelID is not in the SET list, so Update never moves an entry to another model. The
            // row is matched by ID alone, and the method returns whatever GetRowCount reports.
            int result = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Sort") + "] SET [Name] = @Name,[Column1] = @Column1,[Column2] = @Column2 WHERE [id]=@id", parameters);
			db.Dispose();
			return result;
		}

        /// <summary>
        /// ID may be a comma-separated list such as "3, 7,12", so one call can delete several rows.
        /// </summary>
        public int Delete(string ID)
		{
			Database db = new Database();
			// Text that fails the SafeIdList check becomes NULL, giving "in (NULL)", which
			// standard SQL comparison never makes true.
			int result = db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Sort")+ "] WHERE [id] in (" + SafeIdList(ID) + ")");
			db.Dispose();
			return result;
		}

        /// <summary>
        /// Removes every sort entry attached to the given ModelID.
        /// </summary>
        public int DeleteModel(string ModelID)
        {
            Database db = new Database();
            int result = db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Sort") + "] WHERE [ModelID]=" + SafeIdList(ModelID));
            db.Dispose();
            return result;
        }
		/// <summary>
		/// 读取一条数据
		/// </summary>
        public Web.Model.Admin.Content.Model_Sort ReadOne(string ID)
		{
            Web.Model.Admin.Content.Model_Sort aboutus = null;
			List <Web.Model.Admin.Content.Model_Sort>aboutusList = ReadList(ID);
			// ReadList returns an empty list on no match or on a logged error, so ReadOne returns
			// null in both cases.
			if (aboutusList != null && aboutusList.Count > 0)
			{
				aboutus = aboutusList[0];
			}
			return aboutus;
		}

		/// <summary>
		/// 读取多条数据
		/// </summary>

        public List<Web.Model.Admin.Content.Model_Sort> ReadList(string ID)
		{
            // The list is created before the try so that the caller gets an empty list, never
            // null, when the query throws.
            List<Web.Model.Admin.Content.Model_Sort> SortModelList = new List<Web.Model.Admin.Content.Model_Sort>();
			Database db = new Database();
			try
			{
				DataTable dt = db.GetData("SELECT [ID],[Name],[Column1],[Column2],[ModelID] FROM [" + TablePrefix.GetTableName("Content_Model_Sort")+ "] Where [ID] in(" + SafeIdList(ID) + ")");
				if (dt.Rows.Count > 0)
				{
                    foreach (DataRow dr in dt.Rows)
                    {
                        SortModelList.Add(DataRowToModel(dr));
                    }
				}
				dt.Dispose();
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, and rows added before the failure stay in
				// the returned list.
				Error.WriteError(ex);
			}
			finally
			{
				db.Dispose();
			}
            return SortModelList;
		}

		/// <summary>
		/// 读取数据表
		/// </summary>
        public DataTable ReadDataTable(string ModelID)
		{
			// If GetData throws, this empty table is returned instead, so ReadData and View still
			// get a table with no rows.
			DataTable dt = new DataTable();
			Database db = new Database();
			try
			{
				dt = db.GetData("SELECT [ID],[Name],[Column1],[Column2],[ModelID] FROM [" + TablePrefix.GetTableName("Content_Model_Sort") + "] Where [ModelID]=" + SafeIdList(ModelID));
			}
			catch (Exception ex)
			{
				Error.WriteError(ex);
			}
			finally
			{
				db.Dispose();
			}
			return dt;
		}

        public List<Web.Model.Admin.Content.Model_Sort> ReadData(string ModelID)
		{
            List<Web.Model.Admin.Content.Model_Sort> sortModel = new List<Web.Model.Admin.Content.Model_Sort>();
			DataTable dt = ReadDataTable(ModelID);
			foreach (DataRow dr in dt.Rows)
			{
                sortModel.Add(DataRowToModel(dr));
			}
			dt.Dispose();
            return sortModel;
		}

        public string View(string ModelID)
		{
			StringBuilder sb=new  StringBuilder();
            DataTable dt = ReadDataTable(ModelID);
			try
            {
                // The row count is passed as the second argument. Append runs only after
                // DataTable2Json returns, so a logged exception leaves the result "".
                sb.Append(Json.DataTable2Json(1, dt.Rows.Count, dt, null));
			}
			catch(Exception ex)
            {
				Error.WriteError(ex);
			}
			finally
            {
				dt.Dispose();
			}
			return sb.ToString();
		}

		/// <summary>
		/// 读取数据表到模型
		/// </summary>
        public List<Web.Model.Admin.Content.Model_Sort> ReadTableFileNameToModel(String FileNameSchema, string FileName)
		{
            List<Web.Model.Admin.Content.Model_Sort> sortModel = new List<Web.Model.Admin.Content.Model_Sort>(); 
			DataTable dt=new DataTable();
			// DTDs are skipped and no resolver is set, so neither file can pull in external
			// resources while it is read.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
			{
				// The schema must be loaded before the data so that ReadXml fills columns that are
				// already defined and typed.
				dt.ReadXmlSchema(schemaReader);
			}
			using (XmlReader dataReader = XmlReader.Create(FileName, settings))
			{
				dt.ReadXml(dataReader);
			}
			if(dt!=null &&  dt.Rows.Count>0 )
			{
                 Dictionary<string, string> ColumnList = new Dictionary<string, string>();
                 foreach (DataColumn column in dt.Columns)
                 {
                     // The keys are lower-cased so the checks below find a column whatever its
                     // case. Two columns whose names differ only by case would make Add throw.
                     ColumnList.Add(column.ColumnName.ToLower(), column.ColumnName);
                 }
                foreach (DataRow dr in dt.Rows)
				{
                    Web.Model.Admin.Content.Model_Sort SortModel = new Web.Model.Admin.Content.Model_Sort();

                    //如果存在列ID则赋值
                    if (ColumnList.ContainsKey("id")) { SortModel.ID = dr["ID"].ToString(); };

                    //如果存在列Name则赋值
                    if (ColumnList.ContainsKey("name")) { SortModel.Name = dr["Name"].ToString(); };

                    //如果存在列Column1则赋值
                    if (ColumnList.ContainsKey("column1")) { SortModel.Column1 = dr["Column1"].ToString(); };

                    //如果存在列Column2则赋值
                    if (ColumnList.ContainsKey("column2")) { SortModel.Column2 = dr["Column2"].ToString(); };

                    //如果存在列ModelID则赋值
                    if (ColumnList.ContainsKey("modelid")) { SortModel.ModelID = dr["ModelID"].ToString(); };

                    sortModel.Add(SortModel);
				}
			}
			dt.Dispose();
			return sortModel;
		}
             
        private Web.Model.Admin.Content.Model_Sort DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Sort SortModel = new Web.Model.Admin.Content.Model_Sort();
            // Every column is read with ToString, so a database NULL becomes an empty string.
            SortModel.ID = dr["ID"].ToString();
            SortModel.Name = dr["Name"].ToString();
            SortModel.Column1 = dr["Column1"].ToString();
            SortModel.Column2 = dr["Column2"].ToString();
            SortModel.ModelID = dr["ModelID"].ToString();
            return SortModel;
        }

        private static string SafeIdList(string ids)
        {
            // The pattern accepts one or more integers, each optionally negative, separated by
            // commas with optional spaces. For example, " 3, -4 ,5" passes unchanged, while null,
            // "" or "3;x" becomes the literal NULL.
            if (ids != null && Regex.IsMatch(ids, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$"))
            {
                return ids;
            }
            return "NULL";
        }
	}
}
