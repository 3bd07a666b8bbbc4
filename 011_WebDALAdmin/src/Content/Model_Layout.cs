/*
 * Reads and writes rows of the page-layout table. Each row ties a layout Content string and window
 * width, height and move values to a model, a partition Type, a category kind (CateType), a bound
 * class and a role. Writes and single-value lookups pass values as typed parameters. List reads
 * put IDs into the SQL text only after IntText or IntListText has re-printed them as parsed
 * integers. Reads that return entities turn each row into a model through DataRow2Model, and View
 * pages joined rows, swaps each class ID for a display label and serialises the result to JSON.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using Base.Conn;
using Base.Fun;
using Web.Model.Admin.Content;
using Base.DataBase;
using Base.Cache;
using Base.Error;
using Base.Page;

namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 页面布局的数据访问层
    /// </summary>
    public class Model_Layout
    {
        /// <summary>
        /// Bracketed table name, resolved through TablePrefix once per instance and concatenated
        /// into every statement, because a table name cannot be passed as a parameter.
        /// </summary>
        string TableName = "["+TablePrefix.GetTableName("Content_Model_Layout")+"]";

        /// <summary>
        /// 将整数ID转换为SQL中使用的文本
        /// </summary>
        private static string IntText(string value)
        {
            // Parses with NumberStyles.Integer, which allows surrounding whitespace and a leading
            // sign, then re-prints with the invariant culture, so only the digits of a real Int32
            // reach the SQL text: " 007" becomes "7", while "1.5", "", null or a value outside
            // Int32 range throws before any query runs.
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 将逗号分隔的整数ID列表转换为SQL中使用的文本
        /// </summary>
        private static string IntListText(string value)
        {
            // Each comma-separated piece goes through IntText, so "2, 5" becomes "2,5"; an empty
            // piece, such as the one after the trailing comma in "2,5,", throws FormatException.
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = IntText(parts[i]);
            }
            return string.Join(",", parts);
        }

        #region 修改操作=====================================================================
        /// <summary>
        /// 修改页面布局信息
        /// </summary>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Content.Model_Layout ModelLayoutModel)
        {
            Database data = new Database();
            // Parameters are listed in the same order as they appear in the SQL text, ID last for
            // the WHERE clause; keep that order when adding columns, because providers that bind
            // by position, such as OleDb, ignore the names.
            DbParameter[] para ={ 
                                   data.CreateParameter("@RoleID", fun.IsZero(ModelLayoutModel.RoleID), DbType.Int32),
                                   data.CreateParameter("@Content", ModelLayoutModel.Content, DbType.String),
                                   data.CreateParameter("@ModelID", ModelLayoutModel.ModelID, DbType.Int32),
                                   data.CreateParameter("@Type", (int)ModelLayoutModel.Type, DbType.Int32),
                                   data.CreateParameter("@CateType", ModelLayoutModel.CateType, DbType.Int32),
                                   data.CreateParameter("@ClassID", ModelLayoutModel.ClassID, DbType.Int32),
                                   data.CreateParameter("@WinHeight", ModelLayoutModel.WinHeight, DbType.Int32),
                                   data.CreateParameter("@WinWidth", ModelLayoutModel.WinWidth, DbType.Int32),
                                   data.CreateParameter("@WinMove", ModelLayoutModel.WinMove, DbType.Int32),
                                   data.CreateParameter("@ID", ModelLayoutModel.ID, DbType.Int32)
                               };
            // Every column except ID is overwritten from the model, so a field left unset on the
            // model is written as whatever value it holds; the count from GetRowCount is returned
            // unchanged.
            int Bool = data.GetRowCount("UPDATE " + TableName + " SET [RoleID]=@RoleID,[Content] = @Content,[ModelID] = @ModelID, [Type] = @Type, [CateType] = @CateType, [ClassID] = @ClassID,[WinHeight]=@WinHeight,[WinWidth]=@WinWidth,[WinMove]=@WinMove Where [ID]=@ID", para);
            data.Dispose();
            return Bool;
        }
        /// <summary>
        /// 根据布局模型ID检查对应的分区是否有布局
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="Type">类型分区、列表分区、正文分区</param>
        /// <returns></returns>
        public bool Select(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            Database data = new Database();
            DbParameter[] para ={ 
                                  data.CreateParameter("@ModelID", ModelID, DbType.Int32), 
                                  data.CreateParameter("@Type", (int)Type, DbType.Int32)
                              };
            // The count is returned as a string, so it is parsed and the return is true only when
            // at least one layout row exists.
            string bl = data.GetValue("Select count([ID]) From "+TableName+" WHERE [ModelID] = @ModelID and [Type] = @Type", para).ToString();
            data.Dispose();
            // && stops before long.Parse when fun.pnumeric rejects the text, so a non-numeric
            // result yields false instead of an exception; a count of "3" yields true and "0"
            // yields false.
            return fun.pnumeric(bl) && long.Parse(bl, NumberStyles.Integer, CultureInfo.InvariantCulture) > 0;
        }
        /// <summary>
        /// 根据布局类型(CateType)、绑定的栏目ID(ClassID)、布局模型ID(ModelID)、用户组ID(RoleID)、布局类型(Type)获取布局ID
        /// </summary>
        /// <param name="CateType">布局类型</param>
        /// <param name="ClassID">绑定的栏目ID</param>
        /// <param name="ModelID">布局模型ID</param>
        /// <param name="RoleID">用户组ID</param>
        /// <param name="Type">布局类型</param>
        /// <returns></returns>
        public string SelectID(string CateType, string ClassID, string ModelID, string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            Database data = new Database();
            DbParameter[] para ={ 
                                  data.CreateParameter("@CateType", CateType, DbType.Int32), 
                                  data.CreateParameter("@ClassID", ClassID, DbType.Int32), 
                                  data.CreateParameter("@ModelID", ModelID, DbType.Int32), 
                                  data.CreateParameter("@RoleID", RoleID, DbType.Int32), 
                                  data.CreateParameter("@Type", (int)Type, DbType.Int32)
                              };
            // All five columns must match; the ID comes back from GetValue as text and is passed
            // to the caller unchanged.
            string bl = data.GetValue("Select [ID] From "+TableName+" WHERE [CateType] = @CateType and [ClassID] = @ClassID and [ModelID] = @ModelID and [RoleID]=@RoleID and [Type] = @Type", para).ToString();
            data.Dispose();
            return bl;
        }
        #endregion

        #region 插入操作====================================================================
        /// <summary>
        /// 插入页面布局信息
        /// </summary>
        /// <returns></returns>
        public string Insert(Web.Model.Admin.Content.Model_Layout ModelLayoutModel)
        {
            Database data = new Database();
            // Same positional order as the INSERT column list, with Content last; RoleID goes
            // through fun.IsZero here just as in Update.
            DbParameter[] para ={ 
                                   data.CreateParameter("@RoleID", fun.IsZero(ModelLayoutModel.RoleID), DbType.Int32),
                                   data.CreateParameter("@ModelID", ModelLayoutModel.ModelID, DbType.Int32), 
                                   data.CreateParameter("@Type", (int)ModelLayoutModel.Type, DbType.Int32), 
                                   data.CreateParameter("@CateType", ModelLayoutModel.CateType, DbType.Int32), 
                                   data.CreateParameter("@ClassID", ModelLayoutModel.ClassID, DbType.Int32),
                                   data.CreateParameter("@WinHeight", ModelLayoutModel.WinHeight, DbType.Int32),
                                   data.CreateParameter("@WinWidth", ModelLayoutModel.WinWidth, DbType.Int32),
                                   data.CreateParameter("@WinMove", ModelLayoutModel.WinMove, DbType.Int32),
                                   data.CreateParameter("@Content", ModelLayoutModel.Content, DbType.String)
                               };
            // The new identity from GetNewID is written to ModelLayoutModel.ID and then returned
            // as text.
            ModelLayoutModel.ID = data.GetNewID("INSERT INTO " + TableName + "([RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content])VALUES(@RoleID,@ModelID,@Type,@CateType,@ClassID,@WinHeight,@WinWidth,@WinMove,@Content)", para).ToString();
            data.Dispose();
            return ModelLayoutModel.ID;
        }
        #endregion

        #region 删除操作=====================================================================
        /// <summary>
        /// 根据布局类型和布局模型ID删除相应的布局
        /// </summary>
        /// <param name="CateType">0:栏目；1：专题</param>
        /// <param name="ModelID">布局模型ID</param>
        /// <returns></returns>
        public int Delete_Class(string CateType, string ModelID)
        {
            Database data = new Database();
            // Removes every layout of the model under one CateType, whatever its Type, ClassID or
            // RoleID.
            int Bool = data.GetRowCount("DELETE FROM " + TableName + " WHERE [CateType]=@CateType and [ModelID]=@ModelID", new DbParameter[]{ 
                                                                                                                                             data.CreateParameter("@CateType", CateType, DbType.Int32),
                                                                                                                                             data.CreateParameter("@ModelID", ModelID, DbType.Int32)
                                                                                                                                         });
            data.Dispose();
            return Bool;
        }

        /// <summary>
        /// 根据记录ID删除相应的布局信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Delete(string ID)
        {
            Database data = new Database();
            int Bool = data.GetRowCount("DELETE FROM " + TableName + " WHERE [ID]=@ID", new DbParameter[] {
                                                                                                             data.CreateParameter("@ID",ID,DbType.Int32)
                                                                                                         });
            data.Dispose();
            return Bool;
        }
        /// <summary>
        /// 根据模型布局的ModelID删除相应的模型布局
        /// </summary>
        /// <param name="ModelID">布局模型ID</param>
        /// <returns></returns>
        public int Delete_ModelID(string ModelID)
        {
            Database data = new Database();
            // Removes the model's layouts across every Type, CateType, class and role; the
            // overload below limits this to one partition Type.
            int Bool = data.GetRowCount("DELETE FROM " + TableName + " WHERE [ModelID]=@ModelID", new DbParameter[] {
                                                                                                             data.CreateParameter("@ModelID",ModelID,DbType.Int32)
                                                                                                         });
            data.Dispose();
            return Bool;
        }

        /// <summary>
        /// 根据模型布局的ModelID加Type删除相应的模型布局
        /// </summary>
        /// <param name="ModelID">布局模型ID</param>
        /// <param name="lType">布局类型：类型分区、列表分区、正文分区</param>
        /// <returns></returns>
        public int Delete_ModelID(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            Database data = new Database();
            // The enum is sent as its integer value, the same form Insert and Update store in
            // [Type].
            int Bool = data.GetRowCount("DELETE FROM " + TableName + " WHERE [ModelID]=@ModelID and [Type]=@Type", new DbParameter[] {
                                                                                                             data.CreateParameter("@ModelID",ModelID,DbType.Int32),
                                                                                                             data.CreateParameter("@Type",(int)lType,DbType.Int32)
                                                                                                         });
            data.Dispose();
            return Bool;
        }
        #endregion

        #region 读取操作=====================================================================
        /// <summary>
        /// 根据模型读取自定义布局
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        public DataTable Read(string ModelID)
        {
            Database data = new Database();
            // IntText throws while the statement is being built when ModelID is not an integer, so
            // no query runs for such input.
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ModelID]="+IntText(ModelID)+"");
            data.Dispose();
            return dt;
        }
        /// <summary>
        /// Returns a new model with default fields instead of null when no row has this ID, so a
        /// missing row shows up as an empty model.
        /// </summary>
        public Web.Model.Admin.Content.Model_Layout ReadID(string id)
        {
            Database data = new Database();
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [id]=" + IntText(id) + "");
            data.Dispose();
            Web.Model.Admin.Content.Model_Layout mc = new Web.Model.Admin.Content.Model_Layout();
            if (dt.Rows.Count > 0)
            {
                mc = DataRow2Model(dt.Rows[0]);
            }
            dt.Dispose();
            return mc;
        }
        /// <summary>
        /// 根据布局ID获取布局信息
        /// </summary>
        /// <param name="ID">布局ID</param>
        public DataTable Read_ID(string ID)
        {
            Database data = new Database();
            // Same columns as ReadID, but the raw DataTable is returned and disposing it is left
            // to the caller.
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ID]=" + IntText(ID) + "");
            data.Dispose();
            return dt;
        }

        /// <summary>
        /// 根据模型布局的ModelID、布局类型、栏目ID和用户组ID读取模型布局实例集合
        /// </summary>
        /// <param name="ModelID">布局模型ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, string Type, string ClassID, string RoleID)
        {
            Database data = new Database();
            // The Type argument filters [CateType], not [Type]. For example, ModelID "4", RoleID
            // "2,5" and ClassID "9" give [ModelID]=4 and ([RoleID] in (2,5) or [RoleID]=0) and
            // ([ClassID]=9 or [ClassID]=0). A RoleID without a comma uses [RoleID]=2 instead of in
            // (...). When ClassID fails fun.pnumeric, only [ClassID]=0 rows are kept. A null
            // RoleID throws at Contains.
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " +
                                          TableName+
                                          " Where [ModelID]=" + IntText(ModelID) +
                                          " and ("+(RoleID.Contains(",")?"[RoleID] in ("+IntListText(RoleID)+")":"[RoleID]="+IntText(RoleID))+" or [RoleID]=0)"+
                                          " and [CateType]=" + IntText(fun.IsZero(Type)) + 
                                          " and " + (fun.pnumeric(ClassID) ? "([ClassID]=" + IntText(ClassID) + " or [ClassID]=0)" : "[ClassID]=0") + 
                                          " order by [ClassID] desc,[RoleID] desc,[Type] desc,[id] desc");
            data.Dispose();
            // The list keeps the query order, ClassID then RoleID descending, so with positive IDs
            // a layout bound to class 9 comes before a class-0 one and a role-specific one before
            // role 0; the first item is the most specific match.
            List<Web.Model.Admin.Content.Model_Layout> j = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in dt.Rows)
            {
                j.Add(DataRow2Model(dr));
            }
            dt.Dispose();
            return j;
        }

        /// <summary>
        /// 根据布局类型、绑定的栏目ID获取布局集合
        /// </summary>
        /// <param name="CateType">0:栏目；1：专题</param>
        /// <param name="ClassID">绑定的栏目ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string CateType, string ClassID)
        {
            Database data = new Database();
            // Exact match on both columns, with no fallback to [ClassID]=0 as in the four-argument
            // overload.
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " +
                                          TableName +
                                          " Where [CateType]=" + IntText(CateType) +
                                          " and [ClassID]=" + IntText(ClassID) + "");
            data.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> j = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in dt.Rows)
            {
                j.Add(DataRow2Model(dr));
            }
            dt.Dispose();
            return j;
        }

        /// <summary>
        /// 根据模型布局的ModelID读取模型布局实例集合
        /// </summary>
        /// <param name="ModelID">布局模型ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID)
        {
            Database data = new Database();
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " +
                                          TableName +
                                          " Where [ModelID]=" + IntText(ModelID) + "");
            data.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> j = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in dt.Rows)
            {
                j.Add(DataRow2Model(dr));
            }
            dt.Dispose();
            return j;
        }

        /// <summary>
        /// 根据模型布局的ModelID加Type读取模型布局实例集合
        /// </summary>
        /// <param name="ModelID">布局模型ID</param>
        /// <param name="lType">布局类型：类型分区、列表分区、正文分区</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            Database data = new Database();
            // ((int)lType).ToString() puts the enum's number into the text; a value that is not a
            // defined TypeLayout member is sent unchecked.
            DataTable dt = data.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " +
                                          TableName +
                                          " Where [ModelID]=" + IntText(ModelID) +
                                          " and [Type]=" + ((int)lType).ToString());
            data.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> j = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in dt.Rows)
            {
                j.Add(DataRow2Model(dr));
            }
            dt.Dispose();
            return j;
        }

        /// <summary>
        /// 将DataRow转换为实体
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns></returns>
        private Web.Model.Admin.Content.Model_Layout DataRow2Model(DataRow dr)
        {
            // Every field is copied as text, and a DBNull column becomes "" because
            // DBNull.ToString returns an empty string; dr["id"] finds the [ID] column because
            // DataTable column lookup falls back to a case-insensitive match.
            Web.Model.Admin.Content.Model_Layout ModelLayoutModel = new Web.Model.Admin.Content.Model_Layout();
            ModelLayoutModel.ID = dr["id"].ToString();
            ModelLayoutModel.RoleID = dr["RoleID"].ToString();
            ModelLayoutModel.ModelID = dr["ModelID"].ToString();
            // int.Parse throws on an empty or NULL [Type], and the cast to TypeLayout does not
            // check that the number is a defined member.
            ModelLayoutModel.Type = (Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(dr["Type"].ToString());
            ModelLayoutModel.CateType = dr["CateType"].ToString();
            ModelLayoutModel.ClassID = dr["ClassID"].ToString();
            ModelLayoutModel.WinHeight = dr["WinHeight"].ToString();
            ModelLayoutModel.WinWidth = dr["WinWidth"].ToString();
            ModelLayoutModel.WinMove = dr["WinMove"].ToString();
            ModelLayoutModel.Content = dr["Content"].ToString();
            return ModelLayoutModel;
        }

        /// <summary>
        /// 读取布局列表
        /// </summary>
        /// <param name="PageSize">每页条数</param>
        /// <param name="modelID">布局模型ID</param>
        /// <param name="CateType">布局类型</param>
        /// <param name="ClassID">绑定栏目ID</param>
        /// <returns></returns>
        public string View(int PageSize, string modelID,string CateType,string ClassID)
        {
            // str is appended to only as the last step of the try, so if any step throws, the
            // error is logged and an empty string is returned.
            StringBuilder str = new StringBuilder();
            DataTable dt=new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                #region "读取布局列表"
                dp.PageSize = PageSize;
                // The LEFT JOIN keeps layouts whose RoleID has no row in the roles table; their
                // RoleName comes back as DBNull.
                dp.TableName = TableName + " as a left join [" + TablePrefix.GetTableName("Manager_Roles") + "] as b on a.[RoleID]=b.[ID]";
                dp.OrderBy = "order by a.[id] desc";
                dp.Index = "a.[id]";
                // The class value is the second field, which is why the loops below address it as
                // dr[1]; its SQL comes from Difference.ToString applied to a.[ClassID].
                dp.Field = "a.[Id]," + Difference.ToString("", "a.[ClassID]") + ",b.[RoleName],a.[Type],a.[WinHeight],a.[WinWidth],a.[WinMove],a.[CateType]";
                // CateType and ClassID narrow the page only when ClassID passes fun.pnumeric;
                // otherwise every layout of the model is listed and CateType is ignored.
                dp.Filter = "a.[modelID]=" + IntText(modelID) + (fun.pnumeric(ClassID)?" and a.[CateType]=" + IntText(CateType) + " and a.[ClassID]=" + IntText(ClassID):"");
                dt = dp.getrows();

                // Numeric class IDs are split by CateType so each kind is resolved with one
                // batched lookup rather than one query per row: CateType "0" goes to hclass and
                // any other value to hspeci.
                List<string> hclass = new List<string>();
                List<string> hspeci = new List<string>();
                foreach (DataRow dr in dt.Rows)
                {
                    //判断栏目ID是否为整形
                    if (fun.pnumeric(dr[1].ToString()))
                    {
                        if (dr["CateType"].ToString().Equals("0"))
                        {
                            hclass.Add(dr[1].ToString());
                        }
                        else
                        {
                            hspeci.Add(dr[1].ToString());
                        }
                    }
                }
                // Keys join CateType and ID, so class 12 is "0_12" and topic 12 is "1_12", and the
                // same number in both kinds gets separate labels.
                Dictionary<string, string> di = new Dictionary<string, string>();
                if (hclass.Count > 0)
                {
                    Category cg = new Category();
                    List<Web.Model.Admin.CategorySpecialClassID> lll = cg.ReadClassIDList(string.Join(",", hclass.ToArray()));
                    foreach (Web.Model.Admin.CategorySpecialClassID h in lll)
                    {
                        // For example, class 12 named News is labelled "[栏目](12)News".
                        di.Add("0_" + h.ClassID, "[栏目](" + h.ClassID + ")" + h.ClassName);
                    }

                }
                if (hspeci.Count > 0)
                {
                    Special sp = new Special();
                    List<Web.Model.Admin.CategorySpecialClassID> sss = sp.ReadSpecialIDList(string.Join(",", hspeci.ToArray()));
                    foreach (Web.Model.Admin.CategorySpecialClassID h in sss)
                    {
                        di.Add("1_" + h.ClassID, "[专题](" + h.ClassID + ")" + h.ClassName);
                    }
                }
                // The second pass overwrites column 1 in place. A found key gives its label. A
                // non-numeric ID, an ID the lookup did not return, or a CateType other than "0" or
                // "1" (whose key is never built) gives "全局".
                foreach (DataRow dr in dt.Rows)
                {
                    //判断栏目ID是否为整形
                    if (fun.pnumeric(dr[1].ToString()))
                    {
                        if (di.ContainsKey(dr["CateType"].ToString() + "_" + dr[1].ToString()))
                        {
                            dr[1] = di[dr["CateType"].ToString() + "_" + dr[1].ToString()];
                        }
                        else
                        {
                            dr[1] = "全局";
                        }
                    }
                    else
                    {
                        dr[1] = "全局";
                    }
                }
                // The relabelled table is serialised together with the page number and total row
                // count that dp holds after getrows.
                str.Append(Json.DataTable2Json(dp.Page, dp.TotalRow, dt));
                #endregion
            }
            catch (Exception exc)
            {
                Error.WriteError(exc);
            }
            finally
            {
                // Runs on success and on failure alike, releasing the table and the pager.
                dt.Dispose();
                dp.Dispose();
            }
            return str.ToString();
        }

        #endregion

        #region 导导操作=====================================================================
        /// <summary>
        /// 从表架构和数据文件中读取数据到模型实体集合
        /// </summary>
        /// <param name="FileNameSchema">架构文件</param>
        /// <param name="FileName">数据文件</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Content.Model_Layout> model = new List<Web.Model.Admin.Content.Model_Layout>();//模型集合
            DataTable dt = new DataTable();//数据集
            // These settings make the reader reject any DTD with an XmlException and leave it no
            // resolver for external resources; the same settings serve both files.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(FileNameSchema, settings))
            {
                // The schema must be loaded first, because it gives dt the columns that ReadXml
                // then fills.
                dt.ReadXmlSchema(reader);
            }
            using (XmlReader reader = XmlReader.Create(FileName, settings))
            {
                dt.ReadXml(reader);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                #region "将列名转换为字典,提高效率"
                // Lower-cased names let the checks below ignore case, so a file with a "ModelID"
                // column is read the same as one with "modelid"; two columns differing only in
                // case make Add throw.
                Dictionary<string, string> column = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    column.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                Web.Model.Admin.Content.Model_Layout ModelLayoutModel;
                foreach (DataRow dr in dt.Rows)
                {
                    ModelLayoutModel = new Web.Model.Admin.Content.Model_Layout();
                    // Only ModelID, RoleID, Type and Content are imported; ID, CateType, ClassID
                    // and the window values stay at the model's defaults, as does any field whose
                    // column is absent.
                    if (column.ContainsKey("modelid")) ModelLayoutModel.ModelID = dr["modelid"].ToString();
                    if (column.ContainsKey("roleid")) ModelLayoutModel.RoleID = fun.IsZero(dr["roleid"].ToString());
                    // An empty or non-integer type cell makes int.Parse throw, which stops the
                    // whole import.
                    if (column.ContainsKey("type")) ModelLayoutModel.Type = (Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(dr["type"].ToString());
                    if (column.ContainsKey("content")) ModelLayoutModel.Content = dr["content"].ToString();
                    model.Add(ModelLayoutModel);
                }
                #endregion
            }
            dt.Dispose();
            return model;//返回
        }
        #endregion
    }

}
