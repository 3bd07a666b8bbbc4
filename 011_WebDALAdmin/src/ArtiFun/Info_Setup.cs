/*
 * Reads and writes the Sys_Arti_Info_Setup table, whose rows are keyed by field type, type and
 * class ID and carry the IsAlone and IsExpand flags, and lists Sys_Arti_Info items according to
 * one such row. Each public method opens its own Database, runs one statement and disposes the
 * connection, so no state is shared between calls. The lookups GetReadCategoryClassID and
 * GetReadSpecialClassID choose the setup row for a class or special. ReadWriteSetupDataTable and
 * ReadWriteSetup then turn that row into a filter over Sys_Arti_Info. Both depend on the private
 * DataRowToModel and DataRowToModelCate converters, and the two lookups also depend on SafeIdList.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;
using Base.Page;
using Web.Model.Admin.ArtiFun;

namespace Web.DAL.Admin.ArtiFun
{
	 	//Info_Setup
		public class Info_Setup
		{
            #region 读取数据




            /// <summary>
            /// 依据字段类型索引
            /// </summary>
            /// <param name="FieldType">字段类型</param>
            /// <returns></returns>
            public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType)
            {
                // Starts as an empty list, so a field type with no setup rows returns an empty
                // list and never null.
                List<Web.Model.Admin.ArtiFun.Info_Setup> Mylist = new List<Web.Model.Admin.ArtiFun.Info_Setup> ();
                Database Conn = new Database();
                DataTable MyTable = Conn.GetData("Select [FieldType],[Type],[ClassID],[IsAlone],[IsExpand] From [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] WHERE [FieldType]=@FieldType", new DbParameter[] { Conn.CreateParameter("@FieldType", FieldType, DbType.String) });
                // The connection is disposed before MyTable is read, so the rows are used as an
                // already filled in-memory table.
                Conn.Dispose();
                if (MyTable.Rows.Count > 0)
                {
                    foreach (DataRow dr in MyTable.Rows)
                    {
                        Mylist.Add(DataRowToModel(dr));
                    }
                }
                return Mylist;
            }


            /// <summary>
            /// 依据字段类型,允许类型  栏目ID进行索引
            /// </summary>
            /// <param name="FieldType">字段类型</param>
            /// <param name="Type">允许类型</param>
            /// <param name="ClassID">栏目ID</param>
            /// <returns></returns>
            public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType,string Type,string ClassID)
            {
                // Unlike the single-argument overload, this stays null when no row matches, so
                // callers must check for null and not only for an empty list.
                List<Web.Model.Admin.ArtiFun.Info_Setup> Mylist = null;
                Database Conn = new Database();
                // Type and ClassID arrive as strings but are bound as Int32 parameters, so they
                // must hold integer text.
                DbParameter[] parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", FieldType, DbType.String), Conn.CreateParameter("@Type", Type, DbType.Int32), Conn.CreateParameter("@ClassID", ClassID, DbType.Int32) };
                // All three key columns must match, so at most the rows of one exact setup key
                // come back.
                DataTable MyTable = Conn.GetData("Select [FieldType],[Type],[ClassID],[IsAlone],[IsExpand] From [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] WHERE [FieldType]=@FieldType and [Type]=@Type and [ClassID]=@ClassID", parameter);
                Conn.Dispose();
                if (MyTable.Rows.Count > 0)
                {
                    Mylist = new List<Web.Model.Admin.ArtiFun.Info_Setup>();
                    foreach (DataRow dr in MyTable.Rows)
                    {
                        Mylist.Add(DataRowToModel(dr));
                    }
                }      
                return Mylist;
            }


            /// <summary>
            /// 读取索引栏目的配置表中的ClassID(如果有配置则返回,没有则空)
            /// </summary>
            /// <param name="FieldType"></param>
            /// <param name="Type"></param>
            /// <param name="ParentPath"></param>
            /// <returns></returns>
            public Web.Model.Admin.ArtiFun.Info_Setup GetReadCategoryClassID(string FieldType, string Type, string ParentPath)
            {
                // ParentPath is reduced to a comma list of integers before being written into the
                // SQL text, because an IN list cannot be bound as one parameter.
                string IdList = SafeIdList(ParentPath);
                // If no integer survives, for example when ParentPath is null or "abc", the method
                // returns null without querying, since an empty IN () list is not valid SQL.
                if (IdList.Length == 0)
                {
                    return null;
                }
                Database Conn = new Database();
                DbParameter[] parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", FieldType, DbType.String), Conn.CreateParameter("@Type", Type, DbType.Int32) };
                // Among the ancestor IDs in ParentPath, it keeps only shared rows (IsAlone=0) and
                // sorts by Category Depth descending, so the deepest configured ancestor wins. For
                // ParentPath "1,4,9", where 9 is the deepest class with a row, the row for 9 is
                // returned.
                DataTable DT = Conn.GetData(Difference.SelectTop("", "SELECT top 1 a.[FieldType],a.[Type],a.[ClassID],a.[IsAlone],a.[IsExpand] FROM [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] as a Left join [" + TablePrefix.GetTableName("Category") + "] as b on (a.[ClassID]=b.[ClassID]) Where a.[FieldType]=@FieldType and a.[Type]=@Type and a.[ClassID] in(" + IdList + ") and a.[IsAlone]=0 order by b.[Depth] desc"), parameter);
                Web.Model.Admin.ArtiFun.Info_Setup Mymodel = null;
                if (DT.Rows.Count > 0)
                {
                    Mymodel = DataRowToModel(DT.Rows[0]);
                }
                // Both the table and the connection are disposed after the first row has been
                // copied into Mymodel, so the returned model does not depend on either.
                DT.Dispose();
                Conn.Dispose();
                return Mymodel;
            }
 
            
            /// <summary>
            /// 读取索引专题下的配置表中的ClassID(如果有配置则返回,没有则空)
            /// </summary>
            /// <param name="FieldType"></param>
            /// <param name="Type"></param>
            /// <param name="ParentPath"></param>
            public Web.Model.Admin.ArtiFun.Info_Setup GetReadSpecialClassID(string FieldType, string Type, string ParentPath)
            {
                string IdList = SafeIdList(ParentPath);
                if (IdList.Length == 0)
                {
                    return null;
                }
                Database Conn = new Database();
                DbParameter[] parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", FieldType, DbType.String), Conn.CreateParameter("@Type", Type, DbType.Int32) };
                // Same lookup as the category version, except that ClassID is joined to
                // Special.SpecialID and depth comes from the Special table.
                DataTable DT = Conn.GetData(Difference.SelectTop("", "SELECT top 1 a.[FieldType],a.[Type],a.[ClassID],a.[IsAlone],a.[IsExpand] FROM [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] as a Left join [" + TablePrefix.GetTableName("Special") + "] as b on (a.[ClassID]=b.[SpecialID]) Where a.[FieldType]=@FieldType and a.[Type]=@Type and a.[ClassID] in(" + IdList + ") and a.[IsAlone]=0 order by b.[Depth] desc"), parameter);
                Web.Model.Admin.ArtiFun.Info_Setup Mymodel = null;
                if (DT.Rows.Count > 0)
                {
                    Mymodel = DataRowToModel(DT.Rows[0]);
                }
                DT.Dispose();
                Conn.Dispose();
                return Mymodel;             
            }           



            /// <summary>
            /// 数据回传(json格式)
            /// </summary>
            /// <param name="ReturnType">换回方式</param>
            /// <param name="Title">标题</param>
            /// <param name="InfoSetupModel">配置参数</param>
            /// <param name="PageSize">每页显示数量</param>
            /// <returns></returns>
            public string ReadWriteSetupDataTable(string ReturnType,string Title,Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel, int PageSize)
            {
                // Stays empty when InfoSetupModel is null, so a caller with no setup row gets ""
                // rather than JSON.
                string strJson = "";
                Dividepage mydpage = new Dividepage();
                mydpage.PageSize = PageSize;
                // TableName starts empty and is always replaced below when a model is given.
                mydpage.TableName = "";
                if (InfoSetupModel != null)
                {
                    switch (ReturnType)
                    {
                        // ReturnType "0" joins a name table so each item carries a ClassName.
                        // Model Type "0" picks Category, and any other Type picks Special.
                        case "0":
                            switch (InfoSetupModel.Type)
                            {
                                case "0":
                                    mydpage.Field = "a.[Id],a.[Orders],a.[Title],a.[Url],a.[Num],a.[ClassID],b.[ClassName]";
                                    mydpage.TableName = "[" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as a Left join [" + TablePrefix.GetTableName("Category") + "] as b on (a.[ClassID]=b.[ClassID])";
                                    break;
                                default:
                                    mydpage.Field = "a.[Id],a.[Orders],a.[Title],a.[Url],a.[Num],a.[ClassID],b.[SpecialName] as ClassName";
                                    mydpage.TableName = "[" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as a Left join [" + TablePrefix.GetTableName("Special") + "] as b on (a.[ClassID]=b.[SpecialID])";
                                    break;
                            }                          
                            break;
                        default:
                            // Any other ReturnType skips the join and returns a literal empty
                            // ClassName, so the JSON columns stay the same shape in both cases.
                            mydpage.Field = "a.[Id],a.[Orders],a.[Title],a.[Url],a.[Num],a.[ClassID],'' as ClassName";
                            mydpage.TableName = "[" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as a";                           
                            break;
                    }
                    mydpage.Index = "a.[Id]";
                    // Items are sorted by Orders ascending, with ties broken by newest Id first.
                    mydpage.OrderBy = " Order by a.[Orders],a.[id] desc";
                    // IsExpand "0" lists only items of the exact key. "1" also adds global items,
                    // those with Type 0 and ClassID 0 or those matched by the
                    // Difference.Ntext_IsNull conditions. Any other value lists only those global
                    // items.
                    switch (InfoSetupModel.IsExpand)
                    {
                        case "0":
                            mydpage.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String);
                            mydpage.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32);
                            mydpage.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32);                                
                            mydpage.Filter = "a.[FieldType]=@FieldType and a.[Type]=@Type and a.[ClassID]=@ClassID";
                            break;
                        case "1":
                            mydpage.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String);
                            mydpage.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32);
                            mydpage.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32);                              
                            mydpage.Filter = "a.[FieldType]=@FieldType and ((a.[Type]=@Type and a.[ClassID]=@ClassID) or (a.[Type]=0 and a.[ClassID]=0) or (" + Difference.Ntext_IsNull("","a.[Type]",true) + " or " + Difference.Ntext_IsNull("","a.[ClassID]",true) + "))";                                                                                          
                            break;
                        // Only @FieldType is created here, because the filter never refers to
                        // @Type or @ClassID.
                        default:                         
                            mydpage.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String);
                            mydpage.Filter = "a.[FieldType]=@FieldType and ((a.[Type]=0 and a.[ClassID]=0) or (" + Difference.Ntext_IsNull("","a.[Type]",true) + " or " + Difference.Ntext_IsNull("","a.[ClassID]",true) + "))";
                            break;
                    }

                    // Title must not be null. An empty Title skips the filter, while "news"
                    // becomes the pattern "%news%" and matches any title containing it.
                    if (Title.Length > 0)
                    {
                        mydpage.CreateParameter("@Title", "%" + Title + "%", DbType.String);
                        mydpage.Filter += " and a.[Title] like @Title";
                    }


                    // getrows is called only after Field, TableName, Index, OrderBy, Filter and
                    // the parameters are all set. The JSON is then built from the page number and
                    // total row count that mydpage holds alongside the returned rows.
                    DataTable MyTable = mydpage.getrows();
                    strJson = Json.DataTable2Json(mydpage.Page, mydpage.TotalRow, MyTable);
                }
                return strJson;
            }


            /// <summary>
            /// 读取配置参数
            /// </summary>
            /// <param name="ReturnType">返回方式</param>
            /// <param name="InfoSetupModel">配置参数</param>
            /// <returns></returns>
            public List<Web.Model.Admin.ArtiFun.InfoCategory> ReadWriteSetup(string ReturnType, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
            {
                List<Web.Model.Admin.ArtiFun.InfoCategory> Mylist = new List<Web.Model.Admin.ArtiFun.InfoCategory>();
                string strSQLField = "";
                // The SELECT and FROM part is chosen first. The WHERE clause is added below from
                // the same model, and SQLOrderBy always goes last.
                switch (ReturnType)
                {
                    case "0":
                        if (InfoSetupModel != null)
                        {
                            switch (InfoSetupModel.Type)
                            {
                                case "0":
                                    strSQLField = "Select a.[Id],a.[Orders],a.[Title],a.[Url],a.[Num],a.[ClassID],b.[ClassName] From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as a Left join [" + TablePrefix.GetTableName("Category") + "] as b on (a.[ClassID]=b.[ClassID]) ";
                                    break;
                                default:
                                    strSQLField = "Select a.[Id],a.[Orders],a.[Title],a.[Url],a.[Num],a.[ClassID],b.[SpecialName] as ClassName From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as a Left join [" + TablePrefix.GetTableName("Special") + "] as b on (a.[ClassID]=b.[SpecialID]) ";
                                    break;
                            }
                        } 
                        break;
                    default:
                        // This branch does not need the model, so with ReturnType other than "0"
                        // it works even when InfoSetupModel is null.
                        strSQLField = "Select a.[Id],a.[Orders],a.[Title],a.[Url],a.[Num],a.[ClassID],'' as ClassName From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as a ";
                        break;
                }
                string SQLOrderBy=" Order by a.[Orders],a.[id] desc";
                string strSQL = "";

                Database Conn = new Database();
                DbParameter[] parameter = null;               
              
                // With a model, the WHERE clause follows IsExpand in the same three ways as the
                // paged version. Without one, parameter stays null and no filter is added.
                if (InfoSetupModel != null)
                {
                    switch (InfoSetupModel.IsExpand)
                    {
                        case "0":
                            parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String), Conn.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32), Conn.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32) };
                            strSQL = strSQLField + "Where a.[FieldType]=@FieldType and a.[Type]=@Type and a.[ClassID]=@ClassID" + SQLOrderBy;
                            break;
                        case "1":
                            parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String), Conn.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32), Conn.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32) };
                            strSQL = strSQLField + "Where a.[FieldType]=@FieldType and ((a.[Type]=@Type and a.[ClassID]=@ClassID) or (a.[Type]=0 and a.[ClassID]=0) or (" + Difference.Ntext_IsNull("","a.[Type]",true) + " or " + Difference.Ntext_IsNull("","a.[ClassID]",true) + "))" + SQLOrderBy;                           
                            break;
                        default:
                            parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String) };
                            strSQL = strSQLField + "Where a.[FieldType]=@FieldType and ((a.[Type]=0 and a.[ClassID]=0) or (" + Difference.Ntext_IsNull("","a.[Type]",true) + " or " + Difference.Ntext_IsNull("","a.[ClassID]",true) + "))" + SQLOrderBy;                                                                                          
                            break;
                    }                  
                }
                else
                {
                    // A null model with a ReturnType other than "0" lists every Sys_Arti_Info row
                    // in the standard order.
                    strSQL = strSQLField + SQLOrderBy; 
                }
                DataTable MyTable = Conn.GetData(strSQL, parameter);
                if (MyTable.Rows.Count > 0)
                {
                    foreach (DataRow dr in MyTable.Rows)
                    {
                        Mylist.Add(DataRowToModelCate(dr));
                    }
                }  
                // The connection is disposed only after the rows are converted, which is the
                // reverse of the order in ReadList.
                Conn.Dispose();
                return Mylist;
            }
            #endregion



            #region 读数据转换 

 
        /// <summary>
        /// Copies each setup column as a string. A DBNull value becomes "" through ToString, so the
        /// model fields are never null.
        /// </summary>
        private Web.Model.Admin.ArtiFun.Info_Setup DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel = new Web.Model.Admin.ArtiFun.Info_Setup();
            InfoSetupModel.FieldType = dr["FieldType"].ToString();
            InfoSetupModel.Type = dr["Type"].ToString();
            InfoSetupModel.ClassID = dr["ClassID"].ToString();
            InfoSetupModel.IsAlone = dr["IsAlone"].ToString();
            InfoSetupModel.IsExpand = dr["IsExpand"].ToString();
            return InfoSetupModel;
        }

        private Web.Model.Admin.ArtiFun.InfoCategory DataRowToModelCate(DataRow dr)
        {
            Web.Model.Admin.ArtiFun.InfoCategory InfoCategoryModel = new Web.Model.Admin.ArtiFun.InfoCategory();
            // The lookup uses "id" while the query selects [Id]. DataRow finds it because
            // column-name lookup falls back to a case-insensitive match.
            InfoCategoryModel.Id = dr["id"].ToString();
            InfoCategoryModel.Orders = dr["Orders"].ToString();
            InfoCategoryModel.Title = dr["Title"].ToString();
            InfoCategoryModel.Url = dr["Url"].ToString();
            InfoCategoryModel.Num =dr["Num"].ToString();
            InfoCategoryModel.ClassID = dr["ClassID"].ToString();
            InfoCategoryModel.ClassName = dr["ClassName"].ToString();
            return InfoCategoryModel;
        }

        /// <summary>
        /// Splits on commas, trims each piece and keeps only pieces that parse as int. Each is
        /// rewritten from the parsed value, so "1, 5,abc,,007" becomes "1,5,7".
        /// </summary>
        private string SafeIdList(string ParentPath)
        {
            List<string> ids = new List<string>();
            // A null ParentPath is treated as "" and yields an empty result.
            foreach (string item in (ParentPath ?? "").Split(','))
            {
                int id;
                if (int.TryParse(item.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            // Returns "" when nothing parses, which is the case the callers test to skip the
            // query.
            return string.Join(",", ids.ToArray());
        }
       #endregion
            #region 增删改

            /// <summary>
            /// 删除数据
            /// </summary>
            /// <param name="FieldType">字段类型</param>
            /// <returns></returns>
            public int Delete(string FieldType)
            {
                int ReturnInt ;
                Database Conn = new Database();
                ReturnInt = Conn.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] WHERE [FieldType]=@FieldType", new DbParameter[] { Conn.CreateParameter("@FieldType", FieldType, DbType.String) });
                Conn.Dispose();
                return ReturnInt;
            }



            /// <summary>
            /// 修改字段类型
            /// </summary>
            /// <param name="OldFieldType">老字段类型</param>
            /// <param name="NewFieldType">新字段类型</param>
            /// <returns></returns>
            public int ModiFieldType(string OldFieldType,string NewFieldType)
            {
                int ReturnInt;
                Database Conn = new Database();
                // Renames the field type in every matching setup row at once, so the rows keep
                // their other key columns and flags.
                ReturnInt = Conn.GetRowCount("Update [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] set [FieldType]=@NewFieldType WHERE [FieldType]=@OldFieldType", new DbParameter[] { Conn.CreateParameter("@NewFieldType", NewFieldType, DbType.String), Conn.CreateParameter("@OldFieldType", OldFieldType, DbType.String) });
                Conn.Dispose();
                return ReturnInt;
            }



            /// <summary>
            /// 清除指定栏目的ID
            /// </summary>
            /// <param name="InfoSetupModel">参数类型</param>
            /// <returns></returns>
            public int DeleteClassID(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
            {

                Database Conn = new Database();
                DbParameter[] parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String), Conn.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32), Conn.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32) };
                int ReturnInt = Conn.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] WHERE [FieldType]=@FieldType and [Type]=@Type and [ClassID]=@ClassID", parameter);
                Conn.Dispose();                       
                return ReturnInt;
            }
            

                     
            /// <summary>
            /// 修改数据
            /// </summary>
            /// <param name="InfoSetupModel">参数类型</param>
            /// <returns></returns>
            public int Update(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
            {

                Database Conn = new Database();
                // IsAlone and IsExpand are bound as Int32. The read methods compare them with the
                // strings "0" and "1", so these values should stay integer text.
                DbParameter[] parameter = new DbParameter[] { Conn.CreateParameter("@IsAlone", InfoSetupModel.IsAlone, DbType.Int32), Conn.CreateParameter("@IsExpand", InfoSetupModel.IsExpand, DbType.Int32), Conn.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String), Conn.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32), Conn.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32) };
                int ReturnInt = Conn.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] SET [IsAlone] = @IsAlone,[IsExpand] = @IsExpand WHERE [FieldType]=@FieldType and [Type]=@Type and [ClassID]=@ClassID", parameter);
                Conn.Dispose();
                return ReturnInt;

            }

            /// <summary>
            /// 增加数据
            /// </summary>
            /// <param name="InfoSetupModel">参数类型</param>
            /// <returns></returns>
            public int Insert(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
            {
       
                Database Conn = new Database();
                DbParameter[] parameter = new DbParameter[] { Conn.CreateParameter("@FieldType", InfoSetupModel.FieldType, DbType.String), Conn.CreateParameter("@Type", InfoSetupModel.Type, DbType.Int32), Conn.CreateParameter("@ClassID", InfoSetupModel.ClassID, DbType.Int32), Conn.CreateParameter("@IsAlone", InfoSetupModel.IsAlone, DbType.Int32), Conn.CreateParameter("@IsExpand", InfoSetupModel.IsExpand, DbType.Int32) };
                // The column list and VALUES list follow the same order as the parameter array.
                int ReturnInt=Conn.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] ([FieldType],[Type],[ClassID],[IsAlone],[IsExpand]) VALUES (@FieldType,@Type,@ClassID,@IsAlone,@IsExpand)", parameter);
                Conn.Dispose();
                return ReturnInt;
            }
            #endregion
        }
}
