/*
 * Reads and writes content model records in the Content_Model table and manages the physical
 * tables those records name. Each method that touches the database creates a fresh helper object
 * and disposes it before returning, so no connection or state is shared between calls. Table names
 * always pass through TablePrefix.GetTableName, while row values are bound as DbParameter values.
 * Reads flow from a cached query in Content_ModelListDataTable, through DataRowToModel, into
 * Content_ModelList, and GetModelValue then filters that list with a caller-supplied predicate.
 * ReadTableFileNameToModel builds the same entities from an XML schema file and an XML data file
 * instead of the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Web.Model.Admin.Content;
using System.Data;
using System.Data.Common;
using System.Xml;
using Base.Fun;

namespace Web.DAL.Admin.Content
{
	/// <summary>
	/// Product 模型参数操作类。
	/// </summary>
	public class Model
	{
        /// <summary>
        /// 由专用表中获取数据行插入到指定表
        /// </summary>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable TableValue)
        {
            string tmpstr = "";
            Base.DataBase.DataBase DB = new Base.DataBase.DataBase();//创建DataBase对象实例
            // The SQL text is built by the DataBase helper from row DataRow_i of dt plus the
            // TableValue entries. This step sits outside the try, so any failure here reaches the
            // caller instead of being logged.
            string strSqlTemp = DB.DataTable2SQLOne(dt, TablePrefix.GetTableName("Content_Model"), DataRow_i, TableValue);
            DB.Dispose();
            Base.Conn.Database database = new Base.Conn.Database();
            try
            {
                // GetNewID's result becomes the returned id. If it throws, the error is logged and
                // the method returns the empty string set above.
                tmpstr = database.GetNewID(strSqlTemp).ToString();
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                database.Dispose();
            }
            return tmpstr;
        }

		/// <summary>
		/// 向表（Content_Model）插入一行数据
		/// </summary>
		/// <param name="ModelModel">类Model_Model的一个实体</param>
		/// <returns>返回类Model_Model的一个实体</returns>
		public Web.Model.Admin.Content.Model Insert(Web.Model.Admin.Content.Model ModelModel)
		{
            Base.Conn.Database database = new Base.Conn.Database();
            try
            {
                DbParameter[] parameters =
			    {
				    database.CreateParameter("@ModelName", ModelModel.ModelName, DbType.String),
				    database.CreateParameter("@Description", ModelModel.Description, DbType.String),
				    database.CreateParameter("@TableName", ModelModel.TableName, DbType.String),
				    database.CreateParameter("@Type", fun.IsZero(((int)ModelModel.Type).ToString()), DbType.Int32),
				    database.CreateParameter("@FileName", ModelModel.FileName, DbType.String),
				    database.CreateParameter("@IsOpen", ModelModel.IsOpen, DbType.Int32)
			    };
                // ModelID is assigned only when the insert succeeds. After a logged exception, the
                // same entity comes back with whatever ModelID it had on entry.
                ModelModel.ModelID = database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Content_Model") + "]([ModelName],[Description],[TableName],[Type],[FileName],[IsOpen]) VALUES(@ModelName,@Description,@TableName,@Type,@FileName,@IsOpen)", parameters).ToString();
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                database.Dispose();
            }
			return ModelModel;
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		/// <param name="modelIDs">编号集合</param>
		public void Del(string modelIDs)
		{
            // Only integer tokens survive: "1, 2,x,3" becomes "1,2,3". Input such as "x" or ""
            // yields an empty string and returns early, which keeps an empty in() list out of the
            // SQL.
            string safeIDs = SafeIDList(modelIDs);
            if (safeIDs.Length == 0)
            {
                return;
            }
            Base.Conn.Database database = new Base.Conn.Database();
            // Field rows go before the model rows, and they are removed only for listed ids
            // whose model is not of Type 1, since the next statement keeps those models.
            database.ExeSql(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Field") + "] WHERE [ModelID] in(SELECT [ModelID] FROM [" + TablePrefix.GetTableName("Content_Model") + "] WHERE [Type]<>1 and [ModelID] in({0}))", safeIDs));
            // The {0} placeholder receives the same comma-joined integer list used for the field
            // rows above.
            database.ExeSql(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model") + "] WHERE [Type]<>1 and [ModelID] in({0})", safeIDs));
            database.Dispose();
		}

        /// <summary>
        /// 过滤编号集合，只保留整数编号
        /// </summary>
        private static string SafeIDList(string ids)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string id in ids.Split(','))
                {
                    int value;
                    // Each token is trimmed before parsing. Blank, non-numeric and out-of-range
                    // tokens are dropped, and duplicates are kept. Re-formatting the parsed value
                    // normalises text, so " 007" becomes "7".
                    if (int.TryParse(id.Trim(), out value))
                    {
                        list.Add(value.ToString());
                    }
                }
            }
            // An empty list joins to "", which Del treats as nothing to delete.
            return string.Join(",", list.ToArray());
        }

		/// <summary>
		/// 修改数据库。
		/// <param name="ModelModel">模型实体类</param>
		/// </summary>
        public int Update(Web.Model.Admin.Content.Model ModelModel)
		{
            Base.Conn.Database database = new Base.Conn.Database();
            DbParameter[] parameters =
			{
				database.CreateParameter("@ModelName", ModelModel.ModelName, DbType.String),
				database.CreateParameter("@Description", ModelModel.Description, DbType.String),
				database.CreateParameter("@TableName", ModelModel.TableName, DbType.String),
				database.CreateParameter("@FileName", ModelModel.FileName, DbType.String),
				database.CreateParameter("@ModelID", ModelModel.ModelID, DbType.Int32)
			};
            // This statement leaves Type and IsOpen unchanged; SetIsOpen writes IsOpen separately.
            // Unlike Insert, no exception is caught here, so database errors reach the caller. The
            // returned count is 0 when no row has the given ModelID.
            int rows = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model") + "] SET [ModelName] = @ModelName,[Description] = @Description,[TableName] = @TableName,[FileName]=@FileName WHERE [ModelID]=@ModelID", parameters);
            database.Dispose();
            return rows;
		}
        /// <summary>
        /// Both arguments arrive as strings but are bound as Int32 parameters, so they are expected
        /// to hold integer text.
        /// </summary>
        public int SetIsOpen(string ModelID, string IsOpen)
        {
            Base.Conn.Database database = new Base.Conn.Database();
            DbParameter[] parameters =
			{
				database.CreateParameter("@IsOpen", IsOpen, DbType.Int32),
				database.CreateParameter("@ModelID", ModelID, DbType.Int32)
			};
            int rows = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model") + "] SET [IsOpen] = @IsOpen WHERE [ModelID]=@ModelID", parameters);
            database.Dispose();
            return rows;
        }
        public int ModiFileName(string ModelID, string FileName)
        {
            int tmpint = 0;
            Base.Conn.Database database = new Base.Conn.Database();
            try
            {
                DbParameter[] parameters =
			    {
				    database.CreateParameter("@FileName", FileName, DbType.String),
				    database.CreateParameter("@ModelID", ModelID, DbType.Int32)
			    };
                // tmpint keeps 0 when the update throws, so a logged failure and a missing ModelID
                // look the same to the caller.
                tmpint = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model") + "] SET [FileName]=@FileName WHERE [ModelID]=@ModelID", parameters);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                database.Dispose();
            }
            return tmpint;
        }
        /// <summary>
        /// 创建模型表
        /// </summary>
        /// <param name="tableName"></param>
        public void CreateTable(string tableName)
        {
            Base.DataBase.DataBase DB = new Base.DataBase.DataBase();
            // The DataBase helper does all the work of creating the table; this method only passes
            // the name through.
            DB.CreateMdbID(tableName);
            DB.Dispose();
        }
        /// <summary>
        /// 修改模型表名
        /// </summary>
        /// <param name="OldTableName"></param>
        /// <param name="NewTableName"></param>
        public void ModiTableName(string OldTableName, string NewTableName)
        {
            Base.DataBase.DataBase DB = new Base.DataBase.DataBase();
            // Only the physical table is renamed here. The TableName column in Content_Model is
            // written separately through Update.
            DB.ModiMdbName(OldTableName, NewTableName);
            DB.Dispose();
        }
        /// <summary>
        /// 删除模型表
        /// </summary>
        /// <param name="tableName"></param>
        public void DelTable(string tableName)
        {
            Base.DataBase.DataBase DB = new Base.DataBase.DataBase();
            // Only the physical table is dropped here. Content_Model rows are removed through Del.
            DB.DeleteMdb(tableName);
            DB.Dispose();
        }
        /// <summary>
        /// 获取模型列表，返加DataTable
        /// </summary>
        /// <param name="CacheTime">缓冲时间，单位是分钟</param>
        /// <returns>返回模型列表，内容为ModelID，ModelName，Description</returns>
        public DataTable Content_ModelListDataTable(int CacheTime)
        {
            Base.Cache.Cache Cache = new Base.Cache.Cache();
            DataTable dt = new DataTable();
            // The cache key is fixed, so every caller shares one cached result. None of the write
            // methods in this class touch that key.
            dt = Cache.getrows("Content_ModelList", "SELECT [ModelID],[ModelName],[Description],[TableName],[IsOpen],[Type],[FileName] FROM [" + TablePrefix.GetTableName("Content_Model") + "] order by [modelid] asc", CacheTime);
            Cache.Dispose();
            return dt;
        }

        /// <summary>
        /// 获取模型列表
        /// </summary>
        /// <param name="CacheTime">缓冲时间，单位是分钟</param>
        /// <returns>返回模型列表，内容为ModelID，ModelName，Description</returns>
        public List<Web.Model.Admin.Content.Model> Content_ModelList(int CacheTime)
        {
            //实例化泛型类  
            List<Web.Model.Admin.Content.Model> list = new List<Web.Model.Admin.Content.Model>();
            DataTable ds = new DataTable();
            try
            {
                // If the query or any row conversion throws, the error is logged and the rows
                // converted before the failure stay in the returned list.
                ds = Content_ModelListDataTable(CacheTime);
                foreach (DataRow dr in ds.Rows)
                {
                    list.Add(DataRowToModel(dr));
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                ds.Dispose();
            }
            return list;
        }
        /// <summary>
        /// 从模型文件中读取模型内容
        /// </summary>
        /// <param name="FileNameSchema">模式文件</param>
        /// <param name="FileName">模型文件</param>
        /// <returns>返回 List...</returns>
        public List<Web.Model.Admin.Content.Model> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Content.Model> list = new List<Web.Model.Admin.Content.Model>();//实例化泛型类的模型声明list  
            DataTable dt = new DataTable();
            XmlReaderSettings settings = new XmlReaderSettings();
            // Prohibiting DTDs and clearing the resolver stops either file from pulling in
            // external entities or documents. A file that contains a DTD makes XmlReader throw,
            // and nothing in this method catches that.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
            {
                // The schema has to be loaded first, because DataTable.ReadXml will not infer
                // columns and needs them defined before it can load rows.
                dt.ReadXmlSchema(schemaReader);
            }
            using (XmlReader dataReader = XmlReader.Create(FileName, settings))
            {
                dt.ReadXml(dataReader);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Dictionary<string, string> ColumnNameList = new Dictionary<string, string>();//创建字符字段列表，用于后续的字段判断是否存在
                foreach (DataColumn cs in dt.Columns)
                {
                    // Keys are lower-cased so the presence checks below ignore case. Two columns
                    // whose names differ only by case would make Add throw.
                    ColumnNameList.Add(cs.ColumnName.ToLower(), cs.ColumnName);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    Web.Model.Admin.Content.Model tmpModel = new Web.Model.Admin.Content.Model();
                    // A column missing from the file leaves that property at the entity's default
                    // value rather than failing.
                    if (ColumnNameList.ContainsKey("modelid"))
                    {
                        tmpModel.ModelID = dr["ModelID"].ToString();
                    }
                    if (ColumnNameList.ContainsKey("modelname"))
                    {
                        tmpModel.ModelName = dr["ModelName"].ToString();
                    }
                    if (ColumnNameList.ContainsKey("description"))
                    {
                        tmpModel.Description = dr["Description"].ToString();
                    }
                    if (ColumnNameList.ContainsKey("tablename"))
                    {
                        tmpModel.TableName = dr["TableName"].ToString();
                    }
                    if (ColumnNameList.ContainsKey("type"))
                    {
                        // The column text goes through fun.IsZero before int.Parse. The resulting
                        // number is cast to TypeEnum without a range check, so a number with no
                        // matching member still produces a value.
                        tmpModel.Type = (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(fun.IsZero(dr["Type"].ToString()));
                    }
                    if (ColumnNameList.ContainsKey("filename"))
                    {
                        tmpModel.FileName = dr["FileName"].ToString();
                    }
                    if (ColumnNameList.ContainsKey("isopen"))
                    {
                        tmpModel.IsOpen = dr["IsOpen"].ToString();
                    }
                    list.Add(tmpModel);
                }
            }
            dt.Dispose();
            return list;
        }


        /// <summary>
        /// 返回Product对象实例  
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Web.Model.Admin.Content.Model DataRowToModel(DataRow dr)
        {
            // All seven columns must exist on the row, and the query in Content_ModelListDataTable
            // selects exactly these. A missing column makes the indexer throw.
            Web.Model.Admin.Content.Model Model_Model = new Web.Model.Admin.Content.Model();
            Model_Model.ModelID = dr["ModelID"].ToString();
            Model_Model.ModelName = dr["ModelName"].ToString();
            Model_Model.Description = dr["Description"].ToString();
            Model_Model.TableName = dr["TableName"].ToString();
            // The same IsZero and int.Parse step as in ReadTableFileNameToModel, again cast to
            // TypeEnum with no range check.
            Model_Model.Type = (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(fun.IsZero(dr["Type"].ToString()));
            Model_Model.FileName = dr["FileName"].ToString();
            Model_Model.IsOpen = dr["IsOpen"].ToString();
            return Model_Model;
        }

        /// <summary>
        /// 获取类Model 的列表数据  
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model> GetModelValue(Predicate<Web.Model.Admin.Content.Model> t, int CacheTime)
        {
            //Model_Model实例化泛型类  
            List<Web.Model.Admin.Content.Model> list = new List<Web.Model.Admin.Content.Model>();
            try
            {
                list = Content_ModelList(CacheTime);//获取列表  
                // With a null predicate, the full cached list is returned unfiltered. FindAll
                // builds a new list and leaves the cached table as it was.
                if (t != null)//如果当前表达式没有为空，则进行过滤
                {
                    list = list.FindAll(t);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return list;
        }
	}
}
