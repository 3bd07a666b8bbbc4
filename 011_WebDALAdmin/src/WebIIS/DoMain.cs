/*
 * Stores and queries domain records in the table that TablePrefix.GetTableName resolves for
 * "WebIIS_DoMain", mapping rows to and from Web.Model.Admin.WebIIS.DoMain. Every method except
 * View opens its own Database, runs one statement, disposes it and returns, so calls share no
 * state. Exist and ExistID count rows that clash on web name, path or domain name, and ExistID
 * leaves out the row with the given id. Insert, Update, Delete and SetStatus change rows, Read and
 * the ReadList methods load models, and View returns one JSON page for a grid. Ids and status text
 * spliced into SQL go through SafeIds and SafeStatus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Page;
using Base.Error;
namespace Web.DAL.Admin.WebIIS
{
    /// <summary>
    /// 域名信息
    /// </summary>
    public class DoMain
    {
        /// <summary>
        /// 检测目录名称
        /// </summary>
        public int ExistID(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            // Counts rows that share any one of the three values, so a match on path alone counts.
            // The row whose id equals the model's own, after fun.IsZero, is excluded, so a record
            // can keep its own values. Example: if only row 7 has web name "a", checking id 7 with
            // "a" gives 0, while checking id 8 with "a" gives 1.
            Database db = new Database();
            
            global::System.Data.Common.DbParameter[] parms ={
					                    db.CreateParameter("@webname", DModel.WebName, DbType.String),
										db.CreateParameter("@path", DModel.Path, DbType.String),
                                        db.CreateParameter("@domainname", DModel.DoMainName, DbType.String),
                                        db.CreateParameter("@id", fun.IsZero(DModel.ID), DbType.Int32)
					                                    };
            // The scalar from COUNT is turned to text and parsed back into an int.
            int recount = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] where ([webname]=@webname or [path]=@path or [domainname]=@domainname) and [id]<>@id", parms).ToString());
            db.Dispose();
            return recount;
        }
        /// <summary>
        /// 检测目录名称
        /// </summary>
        public int Exist(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            // Same test as ExistID but over every row with no exclusion, so any nonzero count
            // means the web name, path or domain name is already in use.
            Database db = new Database();
            
            global::System.Data.Common.DbParameter[] parms ={
					                        db.CreateParameter("@webname", DModel.WebName, DbType.String),
										    db.CreateParameter("@path", DModel.Path, DbType.String),
                                            db.CreateParameter("@domainname", DModel.DoMainName, DbType.String)
					                                    };
            int recount = int.Parse(db.GetValue("select Count(Id) From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] where ([webname]=@webname or [path]=@path or [domainname]=@domainname)", parms).ToString());
            db.Dispose();
            return recount;
        }
        /// <summary>
        /// 更新域名信息
        /// </summary>
        /// <returns>更新的行数</returns>
        public int Update(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            // Rewrites every editable column of the row with DModel.ID. Path and Status are not in
            // the SET list, so they keep their stored values. In this class only Insert and
            // SetStatus write them. Returns the affected row count, which is 0 when no row has
            // that id.
            Database db = new Database();

            global::System.Data.Common.DbParameter[] parms = {
					                    db.CreateParameter("@WebName", DModel.WebName, DbType.String),
                                        db.CreateParameter("@DomainName", DModel.DoMainName, DbType.String),
                                        db.CreateParameter("@IsHttps", DModel.IsHttps, DbType.Int32),
                                        db.CreateParameter("@FtpIP", DModel.FtpIP, DbType.String),
                                        db.CreateParameter("@FtpUName", DModel.FtpUName, DbType.String),
                                        db.CreateParameter("@FtpUPass", DModel.FtpUPass, DbType.String),
                                        db.CreateParameter("@FtpPost", DModel.FtpPort, DbType.Int32),
                                        db.CreateParameter("@FtpPassive", DModel.FtpPassive, DbType.Int32),
                                        db.CreateParameter("@FtpPath", DModel.FtpPath, DbType.String),
                                        db.CreateParameter("@DelSourceFile", DModel.DelSourceFile, DbType.Int32),
                                        db.CreateParameter("@IsDoMain", DModel.IsDoMain, DbType.Int32),
                                        db.CreateParameter("@Type", DModel.Type, DbType.Int32),
                                        db.CreateParameter("@OssName", DModel.OssName, DbType.String),
										db.CreateParameter("@id",DModel.ID,DbType.Int32)
					                                    };
            // FtpPort is bound as @FtpPost because the column is named FtpPost, and DataRowToModel
            // reads it back from that same column.
            int rc = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] SET [WebName] = @WebName,[DomainName] = @DomainName,[IsHttps]=@IsHttps,[FtpIP] = @FtpIP,[FtpUName] = @FtpUName,[FtpUPass] = @FtpUPass,[FtpPost] = @FtpPost,[FtpPassive] = @FtpPassive,[FtpPath] = @FtpPath,[DelSourceFile] = @DelSourceFile,[IsDoMain]=@IsDoMain,[Type]=@Type,[OssName]=@OssName WHERE [id]=@id", parms);
            db.Dispose();
            return rc;

        }
        /// <summary>
        /// 增加域名信息
        /// </summary>
        /// <returns>返回增加数据的ID</returns>
        public Web.Model.Admin.WebIIS.DoMain Insert(Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            // Writes the key reported by GetNewID into the given model's ID and returns that same
            // object.
            Database db = new Database();            

            global::System.Data.Common.DbParameter[] parms = {
					                    db.CreateParameter("@WebName", DoMainModel.WebName, DbType.String),
                                        db.CreateParameter("@DomainName",DoMainModel.DoMainName, DbType.String),
                                        db.CreateParameter("@IsHttps",DoMainModel.IsHttps, DbType.Int32),
                                        db.CreateParameter("@Path", DoMainModel.Path, DbType.String),
                                        db.CreateParameter("@Status", DoMainModel.Status, DbType.Int32),
                                        db.CreateParameter("@FtpIP", DoMainModel.FtpIP, DbType.String),
                                        db.CreateParameter("@FtpUName", DoMainModel.FtpUName, DbType.String),
                                        db.CreateParameter("@FtpUPass", DoMainModel.FtpUPass, DbType.String),
                                        db.CreateParameter("@FtpPost", DoMainModel.FtpPort, DbType.Int32),
                                        db.CreateParameter("@FtpPassive", DoMainModel.FtpPassive, DbType.Int32),
                                        db.CreateParameter("@FtpPath", DoMainModel.FtpPath, DbType.String),
                                        db.CreateParameter("@DelSourceFile", DoMainModel.DelSourceFile, DbType.Int32),
                                        db.CreateParameter("@IsDoMain", DoMainModel.IsDoMain, DbType.Int32),
                                        db.CreateParameter("@Type", DoMainModel.Type, DbType.Int32),
                                        db.CreateParameter("@OssName", DoMainModel.OssName, DbType.String)
					                                    };
            string chsql = "INSERT INTO [" + TablePrefix.GetTableName("WebIIS_DoMain") + "]([WebName],[DomainName],[IsHttps],[Path],[Status],[FtpIP],[FtpUName],[FtpUPass],[FtpPost],[FtpPassive],[FtpPath],[DelSourceFile],[IsDoMain],[Type],[OssName])VALUES (@WebName,@DomainName,@IsHttps,@Path,@Status,@FtpIP,@FtpUName,@FtpUPass,@FtpPost,@FtpPassive,@FtpPath,@DelSourceFile,@IsDoMain,@Type,@OssName)";
            // The new key is stored as text because the model's ID is a string.
            DoMainModel.ID = db.GetNewID(chsql, parms).ToString();
            db.Dispose();
            return DoMainModel;
        }
        /// <summary>
        /// 删除域名信息
        /// </summary>
        /// <param name="id">要删除的ID，,分隔</param>
        /// <returns>删除的行数</returns>
        public int Delete(string id)
        {
            Database db = new Database();
            // The comma list is screened by SafeIds before it goes into the IN clause. "3, 5,9"
            // deletes ids 3, 5 and 9, while "3,x" or an empty string becomes in(0). Returns the
            // number of deleted rows.
            int rc = db.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] WHERE [ID] in({0})", SafeIds(id)));
            db.Dispose();
            return rc;
        }

        /// <summary>
        /// 设备域名状态
        /// </summary>
        /// <param name="status">false/true</param>
        /// <param name="id">ID</param>
        public void SetStatus(string status,string id)
        {
            Database db = new Database();
            // Both values are spliced into the SQL text after screening. A status that is neither
            // an integer nor false/true becomes 0, and an id with any non-integer part becomes 0,
            // so the statement then targets [id]=0. Nothing is returned, so callers cannot tell
            // whether a row changed.
            db.ExeSql("Update [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] set [status]="+SafeStatus(status)+" Where [id]="+SafeIds(id));
            db.Dispose();
        }
        /// <summary>
        /// 域名信息
        /// </summary>
        /// <returns>返回域名信息</returns>
        public Web.Model.Admin.WebIIS.DoMain Read(string id)
        {
            // Stays null unless a row is found, so callers must check for null. An id that fails
            // SafeIds looks up id 0.
            Web.Model.Admin.WebIIS.DoMain model = null;
            Database db = new Database();
            DataTable dt = new DataTable();
            // This column list is exactly what DataRowToModel reads, so the two must change
            // together.
            dt = db.GetData("SELECT [Id],[WebName],[DomainName],[IsHttps],[Path],[Status],[FtpIP],[FtpUName],[FtpUPass],[FtpPost],[FtpPassive],[FtpPath],[DelSourceFile],[IsDoMain],[Type],[OssName] FROM [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] Where id="+SafeIds(id));
            // The connection is released right after the fetch. The DataTable is a disconnected
            // copy and is read afterwards.
            db.Dispose();
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row is mapped.
                model = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return model;
        }
        /// <summary>
        /// 获域顾专题中可以设备的域名
        /// </summary>
        /// <param name="ClassId">频道Id</param>
        /// <param name="id">编辑:ID串</param>
        public List<Web.Model.Admin.WebIIS.DoMain> ReadList_Special(string ClassId, string id)
        {
            Database db = new Database();
            // Lists plain domains (IsDoMain=0 and Type=0) that a special may use: the one already
            // chosen by id, plus any that no category uses and no other special uses. Example:
            // with ClassId 4, a domain bound to special 4 stays in, and one bound to special 6 or
            // to any category drops out. Rows whose DoMainId is 0 are ignored in both subqueries.
            DataTable dt = db.GetData("Select [id],[WebName],[DomainName],[IsHttps],[Status] From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] Where [IsDoMain]=0 and [Type]=0 and ([id]=" + SafeIds(id) + " or ( [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Category") + "] Where [DoMainid]<>0) and [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Special") + "] Where [DoMainid]<>0 and [Specialid]<>" + SafeIds(ClassId) + "))) order by [id] desc");
            db.Dispose();
            // No matching rows gives an empty list, not null.
            List<Web.Model.Admin.WebIIS.DoMain> list = new List<Model.Admin.WebIIS.DoMain>();
            foreach (DataRow dr in dt.Rows)
            {
                // Built by hand instead of through DataRowToModel because only five columns are
                // selected. The DataRow indexer throws for a column the table lacks, so
                // DataRowToModel would fail here. The other fields keep their defaults.
                Web.Model.Admin.WebIIS.DoMain model = new Web.Model.Admin.WebIIS.DoMain();
                model.ID = dr["id"].ToString();
                model.WebName = dr["WebName"].ToString();
                model.DoMainName = dr["DomainName"].ToString();
                model.IsHttps = int.Parse(fun.IsZero(dr["IsHttps"].ToString()));
                model.Status = dr["Status"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 获域顾频道中可以设备的域名
        /// </summary>
        /// <param name="ClassId">频道Id</param>
        /// <param name="id">编辑:ID串</param>
        public List<Web.Model.Admin.WebIIS.DoMain> ReadList_Category(string ClassId, string id)
        {
            Database db = new Database();

            // Mirror of ReadList_Special. The current domain (id) is always kept. Any other domain
            // must be unused by every special and by every category except ClassId itself.
            // Example: with ClassId 2, a domain held by category 2 stays listed, and one held by
            // category 3 or by any special is left out.
            DataTable dt = db.GetData("Select [id],[WebName],[DomainName],[IsHttps],[Status] From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] Where [IsDoMain]=0 and [Type]=0 and ([id]=" + SafeIds(id) + " or( [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Category") + "] Where [DoMainid]<>0 and [Classid]<>" + SafeIds(ClassId) + ") and  [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Special") + "] Where [DoMainid]<>0))) order by [id] desc");
            db.Dispose();
            List<Web.Model.Admin.WebIIS.DoMain> list = new List<Model.Admin.WebIIS.DoMain>();
            foreach (DataRow dr in dt.Rows)
            {
                // Same partial five-field mapping as ReadList_Special.
                Web.Model.Admin.WebIIS.DoMain model = new Web.Model.Admin.WebIIS.DoMain();
                model.ID = dr["id"].ToString();
                model.WebName = dr["WebName"].ToString();
                model.DoMainName = dr["DomainName"].ToString();
                model.IsHttps = int.Parse(fun.IsZero(dr["IsHttps"].ToString()));
                model.Status = dr["Status"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 域名信息
        /// </summary>
        /// <returns>返回域名信息</returns>
        public List<Web.Model.Admin.WebIIS.DoMain> ReadList()
        {
            Database db = new Database();
            // Loads every domain with all columns, newest id first, and maps each row through
            // DataRowToModel.
            DataTable dt = db.GetData("Select [Id],[WebName],[DomainName],[IsHttps],[Path],[Status],[FtpIP],[FtpUName],[FtpUPass],[FtpPost],[FtpPassive],[FtpPath],[DelSourceFile],[IsDoMain],[Type],[OssName] From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] order by [id] desc");
            db.Dispose();
            List<Web.Model.Admin.WebIIS.DoMain> list = new List<Model.Admin.WebIIS.DoMain>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 获取域名信息列表
        /// </summary>
        /// <returns>返回域名信息列表</returns>
        public string View(int PageSize,string webname,string domainname,string path)
        {
            // Returns one page as the JSON that Json.DataTable2Json builds from Dividepage's page
            // number, total row count and rows, oldest id first.
            StringBuilder strTemp = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                dp.PageSize = PageSize;//每页大小
                dp.TableName = "[" + TablePrefix.GetTableName("WebIIS_DoMain") + "]";
                dp.OrderBy = "order by [id]";
                dp.Index = "[id]";
                // The '' literal yields an empty sixth column between Path and Status.
                dp.Field = "[Id],[WebName],[DomainName],[IsDoMain],[Path],'',[Status]";

                // Each non-empty filter adds its own parameter and a LIKE clause to FilterList, so
                // several filters apply together. A null argument throws here, which ends in the
                // catch below.
                if (webname.Length > 0)
                {
                    dp.CreateParameter("@WebName", webname, DbType.String);
                    dp.FilterList.Add(" [WebName] like " + Difference.SplitJointString("", "'%'", "@WebName", "'%'"));
                }
                if (domainname.Length > 0)
                {
                    dp.CreateParameter("@DoMainName", domainname, DbType.String);
                    dp.FilterList.Add(" [DoMainName] like " + Difference.SplitJointString("", "'%'", "@DoMainName", "'%'"));
                }
                if (path.Length > 0)
                {
                    dp.CreateParameter("@Path", path, DbType.String);
                    dp.FilterList.Add(" [Path] like " + Difference.SplitJointString("", "'%'", "@Path", "'%'"));
                }
                // Runs the paged query. Page and TotalRow are read from dp only after this call.
                dt = dp.getrows();
                strTemp.Append(Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null));
            }
            catch (Exception exp)
            {
                // Any failure is logged and swallowed, so the caller gets an empty string instead
                // of JSON.
                Error.WriteError(exp);
            }
            finally
            {
                // dt starts as an empty table, so this Dispose still has an object when getrows
                // threw.
                dt.Dispose();
                dp.Dispose();
            }
            return strTemp.ToString();
        }
        /// <summary>
        /// 数据行转为域名信息类
        /// </summary>
        /// <param name="dr">数据行</param>
        private Web.Model.Admin.WebIIS.DoMain DataRowToModel(DataRow dr)
        {
            // Expects the full column set selected by Read and ReadList. DataRow finds columns
            // case-insensitively, so "domainname" matches DomainName. IsHttps and Type go through
            // fun.IsZero and int.Parse, and every other field stays text, including FtpPort, which
            // is read from FtpPost.
            Web.Model.Admin.WebIIS.DoMain model = new Web.Model.Admin.WebIIS.DoMain();
            model.ID = dr["ID"].ToString();
            model.WebName = dr["WebName"].ToString();
            model.DoMainName = dr["domainname"].ToString();
            model.IsHttps = int.Parse(fun.IsZero(dr["IsHttps"].ToString()));
            model.Path = dr["path"].ToString();
            model.Status = dr["status"].ToString();
            model.FtpIP = dr["ftpip"].ToString();
            model.FtpUName = dr["ftpuname"].ToString();
            model.FtpUPass = dr["ftpupass"].ToString();
            model.FtpPort = dr["FtpPost"].ToString();
            model.FtpPassive = dr["ftppassive"].ToString();
            model.FtpPath = dr["ftppath"].ToString();
            model.DelSourceFile = dr["delsourcefile"].ToString();
            model.IsDoMain = dr["IsDoMain"].ToString();
            model.OssName = dr["OssName"].ToString();
            model.Type = int.Parse(fun.IsZero(dr["Type"].ToString()));
            return model;
        }
        /// <summary>
        /// 校验ID串，只允许逗号分隔的整数
        /// </summary>
        /// <param name="ids">ID串</param>
        private static string SafeIds(string ids)
        {
            // Returns the input unchanged and untrimmed when every comma-separated piece trims to
            // an int, signs allowed, so " 7, -2" passes. Null, an empty string, an empty piece as
            // in "1,,2", or any non-number turns the whole result into "0", never a partial list.
            if (ids == null)
            {
                return "0";
            }
            foreach (string part in ids.Split(','))
            {
                int n;
                if (!int.TryParse(part.Trim(), out n))
                {
                    return "0";
                }
            }
            return ids;
        }
        /// <summary>
        /// 校验状态值，只允许整数或false/true
        /// </summary>
        /// <param name="status">状态值</param>
        private static string SafeStatus(string status)
        {
            int n;
            bool b;
            // The text passes unchanged when it trims to an int or parses as false/true. Null or
            // anything else becomes "0".
            if (status != null && (int.TryParse(status.Trim(), out n) || bool.TryParse(status, out b)))
            {
                return status;
            }
            return "0";
        }
    }
}
