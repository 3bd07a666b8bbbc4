/*
 * Reads and writes list template page records in the table named by
 * TablePrefix.GetTableName("Tem_Tem_List"). It covers duplicate checks, insert, update, delete,
 * unlinking, CSS timestamps, reads into model objects, a paged JSON view, and importing records
 * from an XML file with its schema. Each public method opens its own Database, runs one statement,
 * and disposes it, so calls share no state. Id strings that are spliced into SQL go through
 * SafeIds first. Most reads funnel through ReadListWhere_DataTable and DataRowToModel, so the
 * column list and the model mapping live in one place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using Base.Conn;
using Base.DataBase;
using System.Data.Common;
using Base.Fun;
using Base.Error;
using Base.Page;
using System.IO;
using Web.Model.Admin;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// 列表模板页
    /// </summary>
    public class List
    {
        /// <summary>
        /// 只保留整数编号，用逗号连接
        /// </summary>
        private static string SafeIds(string ids)
        {
            // Keeps only the comma-separated parts that parse as Int32 and writes them back in
            // canonical form. For example " 5, x,07 ,-3" becomes "5,7,-3".
            List<string> safe = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string s in ids.Split(','))
                {
                    int n;
                    // Trim lets spaces around commas through. TryParse rejects decimals and
                    // numbers outside the Int32 range, and those parts are dropped without error.
                    if (int.TryParse(s.Trim(), out n))
                    {
                        safe.Add(n.ToString());
                    }
                }
            }
            // When nothing survives, including null or empty input, the result is "0". This keeps
            // "in()" and "=" clauses syntactically complete, and they then match only rows whose
            // value is 0.
            return safe.Count > 0 ? string.Join(",", safe.ToArray()) : "0";
        }

        /// <summary>
        /// 检查模板页是否存在
        /// </summary>
        public int ExistID(Web.Model.Admin.Tem.List LModel)
        {
            // Used when editing a record, because its own row is excluded through the @id
            // parameter.
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Title", LModel.Title,DbType.String),
                dsql.CreateParameter("@path", LModel.Path,DbType.String),
                dsql.CreateParameter("@classid", fun.IsZero(LModel.Classid), DbType.Int32),
                dsql.CreateParameter("@id", fun.IsZero(LModel.Id), DbType.Int32)
            };
            // Counts rows in the same class that share either the title or the path. Any result
            // above 0 means the edit would collide. The scalar goes through ToString and
            // int.Parse, so a non-numeric result would throw.
            int R = int.Parse(dsql.GetValue(@"select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] where ([title]=@title or [path]=@path) and [classid]=@classid and [id]<>@id", parameters).ToString());
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 检查模板页是否存在
        /// </summary>
        public int Exist(Web.Model.Admin.Tem.List LModel)
        {
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Title", LModel.Title,DbType.String),
                dsql.CreateParameter("@path", LModel.Path,DbType.String),
                dsql.CreateParameter("@classid", fun.IsZero(LModel.Classid), DbType.Int32)
            };
            // Same test as ExistID but without excluding an id, which suits a record that has no
            // id yet.
            int R = int.Parse(dsql.GetValue(@"select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] where ([title]=@title or [path]=@path) and [classid]=@classid", parameters).ToString());
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 新建模板页
        /// </summary>
        public Web.Model.Admin.Tem.List Insert(Web.Model.Admin.Tem.List LModel)
        {
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Title", LModel.Title,DbType.String),
                dsql.CreateParameter("@IsSys", LModel.Issys, DbType.Int32),
                dsql.CreateParameter("@Path", LModel.Path,DbType.String),
                dsql.CreateParameter("@Classid", fun.IsZero(LModel.Classid),DbType.Int32),
                dsql.CreateParameter("@ListID", fun.IsZero(LModel.ListID),DbType.Int32),
                dsql.CreateParameter("@FileName", LModel.FileName,DbType.String)
            };
            // IsNoClassCss and the CSS time columns are not written here, so they keep whatever
            // the table gives new rows.
            string strSql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_List") + "]([Title],[IsSys],[Path],[Classid],[ListID],[FileName])"
            + "VALUES(@Title,@IsSys,@Path,@Classid,@ListID,@FileName)";
            // The new id from GetNewID is written into the passed-in model, and that same instance
            // is returned to the caller.
            LModel.Id = dsql.GetNewID(strSql, parameters).ToString();
            dsql.Dispose();
            return LModel;
        }

        /// <summary>
        /// 修改文件路径
        /// </summary>
        public void UpdatePath(string id, string path)
        {
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Path", path,DbType.String),
                dsql.CreateParameter("@ID", id,DbType.Int32)
			};
            // Changes only the path, leaving title, class and links untouched. The id string is
            // bound as an Int32 parameter.
            dsql.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [Path]=@Path Where [Id]=@ID", parameters);
            dsql.Dispose();
        }

        /// <summary>
        /// 修改模板页
        /// </summary>
        public int UpdateClassID(Web.Model.Admin.Tem.List LModel)
        {
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Title", LModel.Title,DbType.String),
                dsql.CreateParameter("@ListID", fun.IsZero(LModel.ListID),DbType.Int32),
                dsql.CreateParameter("@FileName", LModel.FileName,DbType.String),
                dsql.CreateParameter("@ClassID", fun.IsZero(LModel.Classid), DbType.Int32),
                dsql.CreateParameter("@ID", LModel.Id,DbType.Int32)
            };
            string strSql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_List") + "] SET [Title] = @Title,[ListID]=@ListID,[FileName]=@FileName,[ClassID]=@ClassID WHERE [ID]=@ID";
            // Returns the affected row count, so 0 means no row had that id.
            int R = dsql.GetRowCount(strSql, parameters);
            dsql.Dispose();
            return R;
        }


        /// <summary>
        /// 修改模板页
        /// </summary>
        public int UpdateNoClassID(Web.Model.Admin.Tem.List LModel)
        {
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Title", LModel.Title,DbType.String),
                dsql.CreateParameter("@ListID", fun.IsZero(LModel.ListID),DbType.Int32),
                dsql.CreateParameter("@FileName", LModel.FileName,DbType.String),
                dsql.CreateParameter("@ID", LModel.Id,DbType.Int32)
            };
            // Same update as UpdateClassID except that ClassID is left out, so the record stays in
            // its current class.
            string strSql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_List") + "] SET [Title] = @Title,[ListID]=@ListID,[FileName]=@FileName WHERE [ID]=@ID";
            int R = dsql.GetRowCount(strSql, parameters);
            dsql.Dispose();
            return R;
        }


        /// <summary>
        /// 删除模板页
        /// </summary>
        public int Delete(string ids)
        {
            Database dsql = new Database();
            // Returns the number of rows removed. Rows that other records point to through ListID
            // are not touched here; UpdateListLink clears those links.
            int R = dsql.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_List") + "] WHERE [ID] in({0})", SafeIds(ids)));
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 删除模板页
        /// </summary>
        public int DeleteOnClass(string ClassID)
        {
            Database dsql = new Database();
            // Deletes every template page in the given classes; several class ids may be passed
            // comma-separated.
            int R = dsql.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_List") + "] WHERE [ClassID] in({0})", SafeIds(ClassID)));
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 批量更新列表页对应的关联列表页为无
        /// </summary>
        public void UpdateListLink(string listid)
        {
            Database dsql = new Database();
            // Detaches child pages from the given list pages by resetting ListID to 0 and clearing
            // FileName.
            dsql.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Set [Listid]=0,[FileName]='' Where [Listid] in(" + SafeIds(listid) + ")");
            dsql.Dispose();
        }

        /// <summary>
        /// 批量更新列表页对应的关联列表页为无
        /// </summary>
        public void UpdateListLinkOnClass(string ClassID)
        {
            Database dsql = new Database();
            // The subquery finds the list pages of the given classes in this same table. It must
            // therefore run before DeleteOnClass removes those rows, or it finds nothing to
            // unlink.
            dsql.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [Listid]=0,[FileName]='' Where [Listid] in(Select [Id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassID] in(" + SafeIds(ClassID) + "))");
            dsql.Dispose();
        }

        /// <summary>
        /// 批量修改自定义属性
        /// </summary>
        public int SetIsSys(string ID, string IsSys)
        {
            Database dsql = new Database();
            // The IsSys value also goes through SafeIds, so "1" stays "1" and a non-numeric value
            // becomes "0". The value is concatenated into the string before Format fills {0} with
            // the ids.
            int R = dsql.GetRowCount(string.Format("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [Issys]=" + SafeIds(IsSys) + " WHERE [ID] in({0})", SafeIds(ID)));
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 批量修改自定义属性
        /// </summary>
        public int SetNoClassCss(string ID, string IsNoClassCss)
        {
            Database dsql = new Database();
            // Same pattern as SetIsSys, applied to the IsNoClassCss flag.
            int R = dsql.GetRowCount(string.Format("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [IsNoClassCss]=" + SafeIds(IsNoClassCss) + " WHERE [ID] in({0})", SafeIds(ID)));
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 修改生成时间
        /// </summary>
        public void SetCssTime(string ID)
        {
            Database dsql = new Database();
            // The id follows "=", so a single id is expected. The current local time is formatted
            // to seconds and bound as a DateTime parameter.
            dsql.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [CssCreateTime]=@CssCreateTime Where [ID]=" + SafeIds(ID),
                dsql.CreateParameter("@CssCreateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime));            
            dsql.Dispose();
        }

        /// <summary>
        /// 修改最后修改时间
        /// </summary>
        public void SetCssModiTime(string ID)
        {
            Database dsql = new Database();
            // Same as SetCssTime but stamps CssModiTime, the last-modified time, instead of the
            // creation time.
            dsql.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [CssModiTime]=@CssModiTime Where [ID]=" + SafeIds(ID),
                dsql.CreateParameter("@CssModiTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime));            
            dsql.Dispose();
        }

        /// <summary>
        /// 获取生成时间
        /// </summary>
        public string GetCssTime(string ID)
        {
            Database dsql = new Database();
            // Returns the stored value as text, in whatever form ToString gives for the column's
            // type.
            string R = dsql.GetValue("Select [CssCreateTime] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ID]=" + SafeIds(ID)).ToString();
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 取出符合条件的模板页
        /// </summary>
        private List<Web.Model.Admin.Tem.List> ReadListWhere(int top, string Where, string OrderBy)
        {
            // Converts each row with DataRowToModel and disposes the DataTable once the models are
            // built.
            DataTable dt = ReadListWhere_DataTable(top, Where, OrderBy);
            List<Web.Model.Admin.Tem.List> rdlist = new List<Web.Model.Admin.Tem.List>();
            foreach (DataRow dr in dt.Rows)
            {
                rdlist.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return rdlist;
        }

        /// <summary>
        /// 取出列表页所有关联的子页面
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadRelationList(string ListId)
        {
            // Returns at most 100 child pages linked to the given list page, newest id first.
            DataTable dt = ReadListWhere_DataTable(100, "Where [ListId]=" + SafeIds(ListId), "order by [Id] desc");
            List<Web.Model.Admin.Tem.List> rdlist = new List<Web.Model.Admin.Tem.List>();
            foreach (DataRow dr in dt.Rows)
            {
                rdlist.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return rdlist;
        }

        /// <summary>
        /// 取出符合条件的模板页
        /// </summary>
        private DataTable ReadListWhere_DataTable(int top, string Where, string OrderBy)
        {
            Database dsql = new Database();
            // {2} is the optional top clause, {0} the where text and {1} the order text. For
            // example, top=1, "WHERE [ClassID] in(3)" and "order by [id]" give "select top 1
            // [ID],... from [table] WHERE [ClassID] in(3) order by [id]". Callers supply Where and
            // OrderBy with their own keywords.
            string strSql = string.Format("select {2} [ID],[Title],[IsSys],[Path],[Classid],[ListID],[FileName],[IsNoClassCss],[CssModiTime],[CssCreateTime] from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] {0} {1}", Where, OrderBy, (top > 0 ? ("top " + top.ToString()) : ""));
            // A top of 0 or less means no row limit, and the Difference.SelectTop rewrite is
            // skipped.
            if (top > 0)
            {
                strSql = Difference.SelectTop("", strSql);
            }
            DataTable dt = dsql.GetData(strSql);
            dsql.Dispose();
            return dt;
        }

        /// <summary>
        /// 取得某个Id的模板
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadList(string id)
        {
            // Accepts a comma list, so it can return several rows in no set order.
            return ReadListWhere(0, string.Format("WHERE [ID] in({0})", SafeIds(id)), "");
        }

        /// <summary>
        /// 取得某个Id的模板
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadOnIsNoClssList(string Classid)
        {
            Database dsql = new Database();
            // Only the ID column is selected, so each returned model has just Id filled and every
            // other field left at its default. Pages flagged IsNoClassCss=1 are left out.
            DataTable dt = dsql.GetData("select [ID] from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] where [Classid]="+SafeIds(Classid)+" and [IsNoClassCss]<>1");
            dsql.Dispose();
            List<Web.Model.Admin.Tem.List> rdlist = new List<Web.Model.Admin.Tem.List>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Tem.List LModel = new Web.Model.Admin.Tem.List();
                LModel.Id = dr["ID"].ToString();
                rdlist.Add(LModel);
            }
            dt.Dispose();
            return rdlist;
        }

        /// <summary>
        /// 取出所有列表页
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadClassList(string ClassID)
        {
            // Returns every page of the given classes with no ordering.
            return ReadListWhere(0, string.Format("WHERE [ClassID] in({0})", SafeIds(ClassID)), "");
        }

        /// <summary>
        /// 取出所有列表页
        /// </summary>
        public DataTable ReadClassList_DataTable(string ClassID)
        {
            // Same query as ReadClassList, returned as the raw DataTable, which the caller must
            // dispose.
            return ReadListWhere_DataTable(0, string.Format("WHERE [ClassID] in({0})", SafeIds(ClassID)), "");
        }

        /// <summary>
        /// 读取任意一个列表
        /// </summary>
        public Web.Model.Admin.Tem.List ReadListTopOne(string ClassID)
        {
            // Takes the row with the lowest id, or returns null when the classes have no pages.
            List<Web.Model.Admin.Tem.List> LModel = ReadListWhere(1, string.Format("WHERE [ClassID] in({0})", SafeIds(ClassID)), "order by [id]");
            Web.Model.Admin.Tem.List B = null;
            if (LModel.Count > 0)
            {
                B = LModel[0];
            }
            return B;
        }

        /// <summary>
        /// 取得某个Id的模板
        /// </summary>
        public Web.Model.Admin.Tem.List Read(string id)
        {
            // Returns null when no row matches. If several ids are passed, which row comes first
            // is not fixed, because the query has no ORDER BY.
            List<Web.Model.Admin.Tem.List> LModel = ReadList(id);
            if (LModel.Count > 0)
            {
                return LModel[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 取得符合所有条件的
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadList(string ClassID, string ListID, string ID)
        {
            // The ListID filter is added only when ListID is exactly "0"; any other value drops
            // it. ListID must not be null, since Equals is called on it. A row is kept if issys is
            // nonzero or it is the given record. For ClassID "3", ListID "0" and ID "7", the
            // clause reads: where [Classid]=3 and [ListID]=0 and ([issys]<>0 or [id]=7), using
            // whatever values fun.IsZero returns.
            return ReadListWhere(0, String.Format(" where [Classid]={0} " + (ListID.Equals("0") ? "and [ListID]=0 " : "") + " and ([issys]<>0 or [id]={1})", fun.IsZero(ClassID), fun.IsZero(ID)), " order by [id] desc");
        }

        /// <summary>
        /// 取得不包含当前ID的列表
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadListNoID(string ClassID, string ID)
        {
            // Returns top-level pages (ListID=0) of the class other than the given record, which
            // gives the candidates a page can link to.
            return ReadListWhere(0, String.Format("where [Classid]={0} and [ListID]=0 and [id]<>{1}", fun.IsZero(ClassID), fun.IsZero(ID)), " order by [id] desc");
        }

        /// <summary>
        /// 取得相关的列表
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadOnListID(string ListID)
        {
            // Has no row limit or ordering, unlike ReadRelationList.
            return ReadListWhere(0, "Where [Listid]=" + SafeIds(ListID), "");
        }

        /// <summary>
        /// 分页显示
        /// </summary>
        public string View(int PageSize, string ClassID)
        {
            StringBuilder strB = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                dp.PageSize = PageSize;
                // A self-join: b is the list page that a links to. Because it is a left join,
                // pages without a link still appear, with a null b title.
                dp.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_List") + "] a left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as b on (a.[ListId]=b.[id])";
                dp.OrderBy = "order by a.[id]";
                dp.IsMaxPage = true;
                dp.Index = "a.[id]";
                dp.Field = "a.[Id],a.[Classid],a.[Path],a.[Title],a.[isnoclasscss],a.[IsSys],b.[title]";
                dp.Filter = " a.[Classid]=" + fun.IsZero(ClassID);
                dt = dp.getrows();
                // Serializes the current page number, the total row count and the rows to JSON.
                strB.Append(Base.Conn.Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null));
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and an empty string is returned, because
                // nothing was appended yet.
                Error.WriteError(ex);
            }
            finally
            {
                // Runs on success and failure alike, so the table and pager are always released.
                dt.Dispose();
                dp.Dispose();
            }
            return strB.ToString();
        }

        /// <summary>
        /// 读取XML到Model
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadTableFileNameToModel(string FileNameSchema,string FileName)
        {
            List<Web.Model.Admin.Tem.List> Datalist = new List<Web.Model.Admin.Tem.List>();
           DataTable dt = new DataTable();
           XmlReaderSettings settings = new XmlReaderSettings();
           // With DTD processing prohibited, a file that contains a DTD makes XmlReader.Create's
           // reader throw XmlException.
           settings.DtdProcessing = DtdProcessing.Prohibit;
           using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
           {
               // The schema is loaded first so the table has typed columns before ReadXml fills
               // it.
               dt.ReadXmlSchema(schemaReader);
           }
           using (XmlReader dataReader = XmlReader.Create(FileName, settings))
           {
               dt.ReadXml(dataReader);
           }
           if (dt != null && dt.Rows.Count > 0)
            {
                // Maps lower-cased column names so each field can be checked regardless of case.
                // Two columns differing only in case would make Add throw.
                Dictionary<string, string> columnsName = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    columnsName.Add(dc.ColumnName.ToLower(),dc.ColumnName);
                }
                foreach (DataRow drow in dt.Rows)
                {
                    Web.Model.Admin.Tem.List LModel = new Web.Model.Admin.Tem.List();
                    // DataRow's string indexer falls back to a case-insensitive match, so "ID"
                    // also finds a column named "id".
                    if (columnsName.ContainsKey("id")) { LModel.Id = drow["ID"].ToString() ; }
                    if (columnsName.ContainsKey("title")) { LModel.Title = drow["Title"].ToString(); }
                    // Normalized the same way as in DataRowToModel: "true" in any case, "1" or
                    // "-1" becomes "1", and anything else "0".
                    if (columnsName.ContainsKey("issys")) { LModel.Issys = drow["IsSYS"].ToString().ToLower().Equals("true") || drow["IsSYS"].ToString().Equals("1") || drow["IsSYS"].ToString().Equals("-1") ? "1" : "0"; }
                    if (columnsName.ContainsKey("path")) { LModel.Path =drow["Path"].ToString(); }
                    if (columnsName.ContainsKey("classid")) { LModel.Classid = drow["ClassID"].ToString(); }
                    if (columnsName.ContainsKey("listid")) { LModel.ListID =drow["ListID"].ToString() ; }
                    if (columnsName.ContainsKey("filename")) { LModel.FileName = drow["FileName"].ToString(); }
                    // Fields whose column is missing from the file keep the model's defaults, and
                    // the CSS time fields are never read from XML.
                    if (columnsName.ContainsKey("isnoclasscss")) { LModel.IsNoClassCss = drow["IsNoClassCss"].ToString(); }                    
                    Datalist.Add(LModel);
                }
            }
            dt.Dispose();               
            return Datalist;
        }
        /// <summary>
        /// 根据模板的路径和栏目ID获取模板页ID
        /// </summary>
        /// <returns></returns>
        public string ReadID(string Path,string ClassID)
        {
            Database dsql = new Database();
            DbParameter[] parameters = 
			{
				dsql.CreateParameter("@Path", Path,DbType.String)
            };
            // The path is a bound parameter, while the class id goes through SafeIds. The result
            // is whatever text the scalar gives through ToString.
            string R = dsql.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [Path]=@Path and [ClassID]=" + SafeIds(ClassID), parameters).ToString();
            dsql.Dispose();
            return R;
        }

        /// <summary>
        /// 将DataRow转换为Model
        /// </summary>
        private Web.Model.Admin.Tem.List DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Tem.List rModel = new Web.Model.Admin.Tem.List();
            rModel.Id = dr["ID"].ToString();
            rModel.Title = dr["Title"].ToString();
            // For example, a boolean column read as "True" gives "1", while "0", "False" or an
            // empty value gives "0".
            rModel.Issys = dr["IsSYS"].ToString().ToLower().Equals("true") || dr["IsSYS"].ToString().Equals("1") || dr["IsSYS"].ToString().Equals("-1") ? "1" : "0";
            rModel.Path = dr["Path"].ToString();
            rModel.Classid = dr["ClassID"].ToString();
            rModel.ListID = dr["ListID"].ToString();
            rModel.FileName = dr["FileName"].ToString();
            rModel.IsNoClassCss = dr["IsNoClassCss"].ToString();
            // The timestamps are copied as text in the format the database value's ToString
            // produces.
            rModel._CssModiTime = dr["CssModiTime"].ToString();
            rModel._CssCreateTime = dr["CssCreateTime"].ToString();
            return rModel;
        }
    }
}
