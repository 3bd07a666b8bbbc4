/*
 * Reads and writes the rows of the prefixed Content_Model_Field table, which describe the fields
 * of a content model, and maps them to Web.Model.Admin.Content.Model_Field objects. The class
 * holds no fields, and each method creates its own Database or Cache object for the call. Values
 * reach SQL in one of three ways: as DbParameters, spliced into the text after SafeIdList keeps
 * only digits, commas and hyphens, or placed inside brackets after SafeName. Database reads pass
 * through DataRowToModel, which expects the twenty-column select list shared by GetInfo,
 * GetInfo_ModelID and GetInfoDataTable. When a model's schema file exists, GetInfoDataTable hands
 * the file pair to Cache.GetFile instead of querying.
 */
namespace Web.DAL.Admin.Content
{
    using Base.Cache;
    using Base.Conn;
    using Base.DataBase;
    using Base.Error;
    using Base.Fun;
    using Base.IO;
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Text;
    using Web.Model.Admin.Content;

    public class Model_Field
    {
        /// <summary>
        /// Builds SQL text from row DataRow_i of dt with DataBase.DataTable2SQLOne, with ht passed
        /// straight through, then runs it with Database.GetNewID and returns the new ID as a string
        /// after fun.IsZero. The DataBase helper is disposed before the Database object is created,
        /// so only one of them is alive at a time.
        /// </summary>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable ht)
        {
            DataBase base2 = new DataBase();
            string cmdText = base2.DataTable2SQLOne(dt, TablePrefix.GetTableName("Content_Model_Field"), DataRow_i, ht);
            base2.Dispose();
            Database database = new Database();
            string str2 = fun.IsZero(database.GetNewID(cmdText).ToString());
            database.Dispose();
            return str2;
        }

        public Web.Model.Admin.Content.Model_Field Install(Web.Model.Admin.Content.Model_Field FieldModel)
        {
            Database database = new Database();
            DbParameter[] parameters = new DbParameter[] { 
                 database.CreateParameter("@ModelID", FieldModel.ModelID, DbType.Int32), 
                database.CreateParameter("@Position", FieldModel.Position, DbType.Int32), 
                database.CreateParameter("@FieldName", FieldModel.FieldName, DbType.String), 
                database.CreateParameter("@description", FieldModel.Description, DbType.String), 
                database.CreateParameter("@Tips", FieldModel.Tips, DbType.String), 
                database.CreateParameter("@FieldType", FieldModel.FieldType, DbType.String), 
                database.CreateParameter("@Parameters", FieldModel.Parameters, DbType.String), 
                database.CreateParameter("@LongRange", FieldModel.LongRange, DbType.String), 
                database.CreateParameter("@RegularValue", FieldModel.Regular, DbType.String), 
                database.CreateParameter("@RegularTips", FieldModel.RegularTips, DbType.String), 
                database.CreateParameter("@IsBaseInfo", FieldModel.IsBaseInfo, DbType.Int32), 
                database.CreateParameter("@IsSearchCondition", FieldModel.IsSearchCondition, DbType.Int32), 
                database.CreateParameter("@OrderID", FieldModel.OrderID, DbType.Int32), 
                database.CreateParameter("@IsSys", FieldModel.IsSys, DbType.Int32), 
                database.CreateParameter("@IsAuto", FieldModel.IsAuto, DbType.Int32), 
                database.CreateParameter("@IsList", FieldModel.IsList, DbType.Int32), 
                database.CreateParameter("@ParentID", FieldModel.ParentID, DbType.Int32), 
                database.CreateParameter("@LikeSearch", FieldModel.LikeSearch, DbType.String)
             };
            FieldModel.FieldID = fun.IsZero(database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Field") + "] ([ModelID],[Position],[FieldName],[description],[Tips],[FieldType],[Parameters],[LongRange],[Regular],[RegularTips] ,[IsBaseInfo],[IsSearchCondition],[OrderID],[IsSys],[IsAuto],[IsList],[ParentID],[LikeSearch]) VALUES(@ModelID,@Position,@FieldName,@description,@Tips,@FieldType,@Parameters,@LongRange,@RegularValue,@RegularTips,@IsBaseInfo,@IsSearchCondition,@OrderID,@IsSys,@IsAuto,@IsList,@ParentID,@LikeSearch)", parameters).ToString());
            database.Dispose();
            return FieldModel;
        }

        /// <summary>
        /// Writes one default value into fieldName on every row of tableName, since the UPDATE has
        /// no WHERE clause. Both names go through SafeName before they are placed inside brackets.
        /// </summary>
        public void CreateMdbFieldSetDefaultValue(string tableName, string fieldName, Model_FieldTypeAndValue arr)
        {
            Database database = new Database();
            DbParameter[] parameters = new DbParameter[1];
            // A value that contains a single quote is treated as text: the quotes are trimmed from
            // both ends and the value is bound as String, so 'abc' becomes abc. Any other value,
            // such as 5, is bound as Int32.
            parameters[0] = arr.FieldDefaultValue.Contains("'") ? database.CreateParameter("@fieldName", arr.FieldDefaultValue.Trim(new char[] { '\'' }), DbType.String) : database.CreateParameter("@fieldName", arr.FieldDefaultValue, DbType.Int32);
            database.ExeSql("Update [" + SafeName(tableName) + "] set [" + SafeName(fieldName) + "]=@fieldName", parameters);
            database.Dispose();
        }

        /// <summary>
        /// fieldID may be a comma list such as "3,7,12", and SafeIdList strips every other
        /// character before it goes into IN(...). Rows come back with base-info fields first, then
        /// in OrderID and FieldID order, and each row is mapped by DataRowToModel.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field> GetInfo(string fieldID)
        {
            Database database = new Database();
            string cmdText = string.Format("Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID],[Position] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC", "[" + TablePrefix.GetTableName("Content_Model_Field") + "]", "[FieldID] in(" + SafeIdList(fieldID) + ")");
            DataTable dr = database.GetData(cmdText);
            database.Dispose();
            List<Web.Model.Admin.Content.Model_Field> list = new List<Web.Model.Admin.Content.Model_Field>();
            foreach (DataRow row in dr.Rows)
            {
                list.Add(DataRowToModel(row));
            }
            dr.Dispose();
            return list;
        }

        /// <summary>
        /// Matches a single field with = rather than IN and returns its ModelID as text, or an
        /// empty string when no row matches.
        /// </summary>
        public string GetInfo_ModelID(string fieldID)
        {
            Database database = new Database();
            string cmdText = string.Format("Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID],[Position] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC", "[" + TablePrefix.GetTableName("Content_Model_Field") + "]", "[FieldID]=" + SafeIdList(fieldID));
            DataTable dt = database.GetData(cmdText);
            database.Dispose();
            string str = "";
            if (dt.Rows.Count > 0)
            {
                str = dt.Rows[0]["ModelID"].ToString();
            }
            dt.Dispose();
            return str;
        }

        /// <summary>
        /// Deletes every field whose ParentID is in the list, then the listed fields themselves.
        /// The returned count comes only from the second statement. For example, "5" with two child
        /// fields returns 1.
        /// </summary>
        public int Del(string fieldIDs)
        {
            Database database = new Database();
            database.ExeSql(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Field") + "] WHERE [ParentID] in({0})", SafeIdList(fieldIDs)), new DbParameter[0]);
            int num = database.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Field") + "] WHERE [FieldID] in({0})", SafeIdList(fieldIDs)));
            return num;
        }

        /// <summary>
        /// Sets IsDisable on all listed fields and returns the number of rows updated. The flag
        /// value also passes through SafeIdList, so it reaches the SQL reduced to digits, commas
        /// and hyphens.
        /// </summary>
        public int SetDisable(string isDisable, string fieldID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsDisable]=" + SafeIdList(isDisable) + " where [FieldID] in(" + SafeIdList(fieldID) + ")");
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Unlike SetDisable, this matches a single field with = instead of taking a list.
        /// </summary>
        public int SetList(string isList, string fieldID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsList]=" + SafeIdList(isList) + " where [FieldID]=" + SafeIdList(fieldID));
            database.Dispose();
            return rowCount;
        }

        public int SetBaseInfo(string isBaseInfo, string fieldID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsBaseInfo]=" + SafeIdList(isBaseInfo) + " where [FieldID]=" + SafeIdList(fieldID));
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Normalises IsBaseInfo: every nonzero value, such as 2 or -1, becomes 1, and 0 stays 0.
        /// The count also includes rows that were already 1.
        /// </summary>
        public int SetBaseInfo()
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("Update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsBaseInfo]=1 Where [IsBaseInfo]<>0");
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Sets IsBaseInfo and clears IsDisable in one statement, so the listed fields end up
        /// enabled whatever their earlier state.
        /// </summary>
        public int SetBaseInfoOnNoDisable(string isBaseInfo, string fieldID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [IsBaseInfo] = " + SafeIdList(isBaseInfo) + ",[IsDisable]=0 WHERE [FieldID] in(" + SafeIdList(fieldID) + ")");
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Writes one field's OrderID. Both values pass through SafeIdList, so "-3" stays negative
        /// while "3a" becomes 3.
        /// </summary>
        public int SetOrder(string OrderID, string FieldID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [OrderID]=" + SafeIdList(OrderID) + " WHERE [FieldID] = " + SafeIdList(FieldID));
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Gives the same OrderID to every field of ModelID in the given IsBaseInfo group, except
        /// the IDs in idStr. For example, ModelID 4, idStr "10,11", OrderID 0 and IsBaseInfo 1 set
        /// OrderID 0 on all of model 4's base-info fields other than 10 and 11.
        /// </summary>
        public int SetOrderAndBaseInfo(string ModelID, string idStr, string OrderID, string IsBaseInfo)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [OrderID]=" + SafeIdList(OrderID) + " WHERE [ModelID]=" + SafeIdList(ModelID) + " and [IsBaseInfo]=" + SafeIdList(IsBaseInfo) + " and [FieldID] not in(" + SafeIdList(idStr) + ")");
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Turns off search for every field of one model: IsSearchCondition becomes 0 and
        /// LikeSearch becomes an empty string.
        /// </summary>
        public int SetLikeSearchKong(string ModelID)
        {
            Database database = new Database();
            DbParameter[] parameters = new DbParameter[] { 
                database.CreateParameter("@LikeSearch", string.Empty, DbType.String), 
                database.CreateParameter("@ModelID", ModelID, DbType.Int32)
             };
            int num = database.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsSearchCondition]=0,[LikeSearch]=@LikeSearch Where [ModelID]=@ModelID", parameters);
            database.Dispose();
            return num;
        }

        /// <summary>
        /// Sets the search flag and LikeSearch on one field of one model, with all values bound as
        /// parameters. A FieldID that belongs to a different model matches nothing and returns 0.
        /// </summary>
        public int SetSearch(string Modelid, string Fieldid, string LikeSearch, string IsSearchCondition)
        {
            Database database = new Database();
            DbParameter[] parameters = new DbParameter[] { 
                database.CreateParameter("@IsSearchCondition", IsSearchCondition, DbType.Int32), 
                database.CreateParameter("@LikeSearch", LikeSearch, DbType.String), 
                database.CreateParameter("@ModelID", Modelid, DbType.Int32), 
                database.CreateParameter("@fieldID", Fieldid, DbType.Int32)
             };
            int num = database.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsSearchCondition]=@IsSearchCondition,[LikeSearch]=@LikeSearch Where [ModelID]=@ModelID and [fieldID]=@fieldID", parameters);
            return num;
        }

        /// <summary>
        /// Updates a field's definition by FieldID. ModelID, ParentID, OrderID, LikeSearch and the
        /// Is* flags are left untouched here. A null or empty Regular is stored as an empty string.
        /// </summary>
        public int Update(Web.Model.Admin.Content.Model_Field ModelFieldModel)
        {
            Database database = new Database();
            DbParameter[] parameters = new DbParameter[] { 
                database.CreateParameter("@Position", ModelFieldModel.Position, DbType.Int32), 
                database.CreateParameter("@FieldName", ModelFieldModel.FieldName, DbType.String), 
                database.CreateParameter("@description", ModelFieldModel.Description, DbType.String), 
                database.CreateParameter("@Tips", ModelFieldModel.Tips, DbType.String), 
                database.CreateParameter("@FieldType", ModelFieldModel.FieldType, DbType.String), 
                database.CreateParameter("@Parameters", ModelFieldModel.Parameters, DbType.String), 
                database.CreateParameter("@LongRange", ModelFieldModel.LongRange, DbType.String), 
                database.CreateParameter("@RegularValue", string.IsNullOrEmpty(ModelFieldModel.Regular) ? "" : ModelFieldModel.Regular, DbType.String), 
                database.CreateParameter("@RegularTips", ModelFieldModel.RegularTips, DbType.String), 
                database.CreateParameter("@FieldID", ModelFieldModel.FieldID, DbType.Int32)
             };
            int num = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [Position]=@Position, [FieldName] = @FieldName,[description] = @description,[Tips] = @Tips,[FieldType] = @FieldType,[Parameters] =@Parameters,[LongRange] = @LongRange,[Regular] = @RegularValue,[RegularTips] = @RegularTips WHERE [FieldID]=@FieldID", parameters);
            database.Dispose();
            return num;
        }

        /// <summary>
        /// Passes the cache key, filenameJG and filename to Cache.GetFile and returns the table it
        /// produces. GetInfoDataTable passes the schema file as filenameJG and the data file as
        /// filename.
        /// </summary>
        private DataTable GetAllModel_FieldDataTable(string CacheName, string filenameJG, string filename)
        {
            Cache cache = new Cache();
            DataTable file = cache.GetFile(CacheName, filenameJG, filename);
            cache.Dispose();
            return file;
        }

        /// <summary>
        /// Schema files on disk take precedence over the database. Only when
        /// Field_{ModelID}_Schema.yq exists is the cached file pair read. Otherwise the query
        /// result is cached under "VelbeVio_Model_{ModelID}" for CacheTime.
        /// </summary>
        public DataTable GetInfoDataTable(string ModelID, int CacheTime, string Path)
        {
            string str = "VelbeVio_Model_" + ModelID;
            string str2 = "";
            string str3 = "";
            // str2 is the schema file and str3 the data file, both under
            // Path/Template/System/Model. For example, ModelID 4 gives Field_4_Schema.yq and
            // Field_4.yq.
            str2 = Path + "/Template/System/Model/Field_" + ModelID + "_Schema.yq";
            str3 = Path + "/Template/System/Model/Field_" + ModelID + ".yq";
            DataTable table = new DataTable();
            // Only the schema file's existence is checked here, not the data file's.
            if (File.isexist(str2))
            {
                table = this.GetAllModel_FieldDataTable("VelbeVio_Model_" + ModelID, str2, str3);
                return table;
            }
            Cache cache = new Cache();
            // cache.getrows receives the key str, the query and CacheTime. ModelID is reduced by
            // SafeIdList before it goes into the WHERE clause.
            table = cache.getrows(str, string.Format("Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID],[Position] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC", "[" + TablePrefix.GetTableName("Content_Model_Field") + "]", "[ModelID]=" + SafeIdList(ModelID)), CacheTime);
            cache.Dispose();
            return table;
        }

        /// <summary>
        /// Loads a model's fields through GetInfoDataTable, so the same file-first rule applies,
        /// and maps each row with DataRowToModel. A table from file that lacks any column
        /// DataRowToModel reads makes it throw. Every exception is logged through Error.WriteError,
        /// and the list built so far is returned, which may be empty or partial.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field> GetAllModel_Field(string ModelID, string Path, int CacheTime)
        {
            List<Web.Model.Admin.Content.Model_Field> list = new List<Web.Model.Admin.Content.Model_Field>();
            try
            {
                DataTable dr = this.GetInfoDataTable(ModelID, CacheTime, Path);
                foreach (DataRow row in dr.Rows)
                {
                    list.Add(DataRowToModel(row));
                }
                dr.Dispose();
            }
            catch (Exception exception)
            {
                Error.WriteError(exception);
            }
            return list;
        }

        /// <summary>
        /// Reads a field table directly from an XML schema file and an XML data file and maps only
        /// the columns that are present; absent columns leave the model's defaults. Unlike
        /// DataRowToModel, it never sets OrderID or IsDisable and does not lowercase FieldType.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Content.Model_Field> list = new List<Web.Model.Admin.Content.Model_Field>();
            DataTable table = new DataTable();
            table.ReadXmlSchema(FileNameSchema);
            table.ReadXml(FileName);
            if ((table != null) && (table.Rows.Count > 0))
            {
                // Maps lowercased column names to their real names, so presence is checked
                // regardless of case. The row lookups below use differing casings such as
                // "FieldID" and "modelid", which DataRow resolves case-insensitively.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (DataColumn column in table.Columns)
                {
                    dictionary.Add(column.ColumnName.ToLower(), column.ColumnName);
                }
                foreach (DataRow row in table.Rows)
                {
                    Web.Model.Admin.Content.Model_Field item = new Web.Model.Admin.Content.Model_Field();
                    if (dictionary.ContainsKey("fieldid"))
                    {
                        item.FieldID = row["FieldID"].ToString();
                    }
                    if (dictionary.ContainsKey("modelid"))
                    {
                        item.ModelID = row["modelid"].ToString();
                    }
                    if (dictionary.ContainsKey("position"))
                    {
                        item.Position = row["position"].ToString();
                    }
                    if (dictionary.ContainsKey("fieldname"))
                    {
                        item.FieldName = row["fieldname"].ToString();
                    }
                    if (dictionary.ContainsKey("description"))
                    {
                        item.Description = row["description"].ToString();
                    }
                    if (dictionary.ContainsKey("tips"))
                    {
                        item.Tips = row["tips"].ToString();
                    }
                    if (dictionary.ContainsKey("fieldtype"))
                    {
                        item.FieldType = row["fieldtype"].ToString();
                    }
                    if (dictionary.ContainsKey("parameters"))
                    {
                        item.Parameters = row["Parameters"].ToString();
                    }
                    if (dictionary.ContainsKey("longrange"))
                    {
                        item.LongRange = row["LongRange"].ToString();
                    }
                    if (dictionary.ContainsKey("regular"))
                    {
                        item.Regular = row["Regular"].ToString();
                    }
                    if (dictionary.ContainsKey("regulartips"))
                    {
                        item.RegularTips = row["RegularTips"].ToString();
                    }
                    // IsBaseInfo, IsSearchCondition, IsSys and IsAuto are parsed directly, so an
                    // empty or non-numeric cell throws FormatException; only ParentID and IsList
                    // pass through fun.IsZero first.
                    if (dictionary.ContainsKey("isbaseinfo"))
                    {
                        item.IsBaseInfo = int.Parse(row["IsBaseInfo"].ToString());
                    }
                    if (dictionary.ContainsKey("issearchcondition"))
                    {
                        item.IsSearchCondition = int.Parse(row["IsSearchCondition"].ToString());
                    }
                    if (dictionary.ContainsKey("likesearch"))
                    {
                        item.LikeSearch = row["LikeSearch"].ToString();
                    }
                    if (dictionary.ContainsKey("issys"))
                    {
                        item.IsSys = int.Parse(row["IsSys"].ToString());
                    }
                    if (dictionary.ContainsKey("isauto"))
                    {
                        item.IsAuto = int.Parse(row["IsAuto"].ToString());
                    }
                    if (dictionary.ContainsKey("parentid"))
                    {
                        item.ParentID = int.Parse(fun.IsZero(row["ParentID"].ToString()));
                    }
                    if (dictionary.ContainsKey("islist"))
                    {
                        item.IsList = int.Parse(fun.IsZero(row["IsList"].ToString()));
                    }
                    list.Add(item);
                }
            }
            table.Dispose();
            return list;
        }

        /// <summary>
        /// Maps one row of the twenty-column select list to a model; "fieldname" matches
        /// [FieldName] because DataRow column lookup ignores case. Position stays a string, and
        /// FieldType is lowercased, so "TextBox" becomes "textbox". OrderID, IsList, IsDisable and
        /// ParentID go through fun.IsZero before int.Parse. IsSys, IsSearchCondition, IsBaseInfo
        /// and IsAuto are parsed directly, so a DBNull cell, whose ToString() is empty, throws
        /// FormatException.
        /// </summary>
        private Web.Model.Admin.Content.Model_Field DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Field field = new Web.Model.Admin.Content.Model_Field();
            field.FieldID = dr["FieldID"].ToString();
            field.OrderID = int.Parse(fun.IsZero(dr["OrderID"].ToString()));
            field.Position = fun.IsZero(dr["Position"].ToString());
            field.FieldName = dr["fieldname"].ToString();
            field.Description = dr["description"].ToString();
            field.FieldType = dr["fieldtype"].ToString().ToLower();
            field.LongRange = dr["LongRange"].ToString();
            field.IsSys = int.Parse(dr["IsSys"].ToString());
            field.IsSearchCondition = int.Parse(dr["IsSearchCondition"].ToString());
            field.IsBaseInfo = int.Parse(dr["IsBaseInfo"].ToString());
            field.IsAuto = int.Parse(dr["IsAuto"].ToString());
            field.IsList = int.Parse(fun.IsZero(dr["IsList"].ToString()));
            field.IsDisable = int.Parse(fun.IsZero(dr["IsDisable"].ToString()));
            field.ModelID = dr["modelid"].ToString();
            field.Tips = dr["tips"].ToString();
            field.Parameters = dr["Parameters"].ToString();
            field.Regular = dr["Regular"].ToString();
            field.RegularTips = dr["RegularTips"].ToString();
            field.LikeSearch = dr["LikeSearch"].ToString();
            field.ParentID = int.Parse(fun.IsZero(dr["ParentID"].ToString()));
            return field;
        }

        /// <summary>
        /// Reduces a string to digits, commas and hyphens before it is spliced into SQL text. Null
        /// or empty input is returned unchanged. For example, "12,a3,--4" gives "12,3,-4", and
        /// "abc" gives an empty string. It is internal and is also called from Model_Field_Class.
        /// </summary>
        internal static string SafeIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            StringBuilder builder = new StringBuilder();
            foreach (char c in ids)
            {
                // The hyphen test looks at the last kept character, not the last input character.
                // So "-x-" becomes "-": the x is dropped first, and the second hyphen then follows
                // a kept hyphen.
                if (((c >= '0') && (c <= '9')) || (c == ',') || ((c == '-') && ((builder.Length == 0) || (builder[builder.Length - 1] != '-'))))
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Prepares a name for use inside [ ] by doubling each closing bracket, so "a]b" becomes
        /// "a]]b". Null or empty input is returned as is.
        /// </summary>
        private static string SafeName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            return name.Replace("]", "]]");
        }
    }
}
