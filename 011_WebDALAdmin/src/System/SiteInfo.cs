/*
 * Reads and writes the site-wide settings held in the prefixed WebSiteInfo table, which is used as
 * a single settings row. Read loads that row through Base.Cache.Cache using the FieldList query.
 * It maps each column into Web.Model.Admin.System.SiteInfo and fills defaults for PageSize and
 * EditorStyle. Update writes most settings in one statement, while IsAutoDel and the two version
 * columns have their own setters. Read_DataTable returns chosen columns as a raw DataTable. None
 * of the update statements has a WHERE clause, so each one applies to every row of the table.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using Web.Model;
using System.Data.Common;
using System.Data.SqlClient;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 站点信息类
    /// </summary>
    public class SiteInfo
    {
        /// <summary>
        /// 字段列表
        /// </summary>
        public string FieldList = Base.DataBase.Difference.SelectTop("","SELECT Top 1 [ID],[WebName],[CacheName],[WebUrl],[IsCreateHtml],[IsZipHtml],[HtmlExt],[WebTitle],[WebKeywords],[WebDescription],[CopyRight],[ICPRecordNumber],[IsOpenSecondDomain],[ModelDomainUrl],[PicDomainUrl],[JsDomainUrl],[WebKey],[AllowAdminIP],[AdminLoginErrorTimes],[BadWords],[CutPicPath],[UpFilePath],[UpFileExt],[UpFileSize],[WaterMark],[WaterMark_WH],[WaterMark_Word],[WaterMark_Pic],[EmailSmtp],[EmailFrom],[EmailName],[EmailCnName],[EmailPass],[Version],[Old_Version],[IsConsole],[IsAutoCreate],[DefaultPageType],[IsOpenWord],[PageSize],[IsAutoDel],[EditorStyle] FROM "+Web.DAL.TablePrefix.GetTableName("WebSiteInfo"));
        /// <summary>
        /// 修改操作
        /// </summary>
        public int Update(Web.Model.Admin.System.SiteInfo SIModel)
        {
            StringBuilder strsql = new StringBuilder();
            Base.Conn.Database dc = new Base.Conn.Database();
            // The values are listed in the same order as their placeholders in the SET clause
            // built below; when adding a setting, add it at the matching place in both.
            global::System.Data.Common.DbParameter[] parameters = {
                                           dc.CreateParameter("@WebName",SIModel.WebName,global::System.Data.DbType.String)       
                                          ,dc.CreateParameter("@CacheName",SIModel.CacheName,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@IsAutoCreate",SIModel.IsAutoCreate,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@isCreateHtml",SIModel.IsCreateHtml,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@IsZipHtml",SIModel.IsZipHtml,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@WebUrl",SIModel.WebUrl,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@HtmlExt",SIModel.HtmlExt,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@WebTitle",SIModel.WebTitle,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@WebKeywords",SIModel.WebKeywords,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@WebDescription",SIModel.WebDescription,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@CopyRight",SIModel.CopyRight,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@ICPRecordNumber",SIModel.ICPRecordNumber,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@WebKey",SIModel.WebKey,global::System.Data.DbType.String)        
                                          ,dc.CreateParameter("@AllowAdminIP",SIModel.AllowAdminIP,global::System.Data.DbType.String)        
                                          ,dc.CreateParameter("@AdminLoginErrorTimes",SIModel.AdminLoginErrorTimes,global::System.Data.DbType.Int32)        
                                          ,dc.CreateParameter("@BadWords",SIModel.BadWords,global::System.Data.DbType.String)        
                                          ,dc.CreateParameter("@CutPicPath",SIModel.CutPicPath,global::System.Data.DbType.String)        
                                          ,dc.CreateParameter("@UpFilePath",SIModel.UpFilePath,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@UpFileExt",SIModel.UpFileExt,global::System.Data.DbType.String)      
                                          ,dc.CreateParameter("@UpFileSize",SIModel.UpFileSize,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@IsOpenWord",SIModel.IsOpenWord,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@PageSize",SIModel.PageSize,global::System.Data.DbType.Int32)    
                                          ,dc.CreateParameter("@WaterMark",SIModel.WaterMark,global::System.Data.DbType.Int32)    
                                          ,dc.CreateParameter("@WaterMark_WH",SIModel.WaterMark_WH,global::System.Data.DbType.Int32)        
                                          ,dc.CreateParameter("@WaterMark_Word",SIModel.WaterMark_Word,global::System.Data.DbType.String)            
                                          ,dc.CreateParameter("@WaterMark_Pic",SIModel.WaterMark_Pic,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@EmailSmtp",SIModel.EmailSmtp,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@EmailFrom",SIModel.EmailFrom,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@EmailName",SIModel.EmailName,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@EmailCnName",SIModel.EmailCnName,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@EmailPass",SIModel.EmailPass,global::System.Data.DbType.String)    
                                          ,dc.CreateParameter("@IsOpenSecondDomain",SIModel.IsOpenSecondDomain,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@ModelDomainUrl",SIModel.ModelDomainUrl,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@PicDomainUrl",SIModel.PicDomainUrl,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@JsDomainUrl",SIModel.JsDomainUrl,global::System.Data.DbType.String)
                                          ,dc.CreateParameter("@IsConsole",SIModel.IsConsole,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@DefaultPageType",SIModel.DefaultPageType,global::System.Data.DbType.Int32)
                                          ,dc.CreateParameter("@EditorStyle",SIModel.EditorStyle,global::System.Data.DbType.String)
                                          };
            // There is no WHERE clause, so every row of the table receives these values. Version,
            // Old_Version and IsAutoDel are not written here.
            strsql.Append(
                "UPDATE ["+Web.DAL.TablePrefix.GetTableName("WebSiteInfo")+"] SET " +
                "WebName=@WebName,CacheName=@CacheName,IsAutoCreate=@IsAutoCreate,isCreateHtml=@isCreateHtml,IsZipHtml=@IsZipHtml,WebUrl=@WebUrl,HtmlExt=@HtmlExt,WebTitle=@WebTitle,WebKeywords=@WebKeywords");
            strsql.Append(",WebDescription=@WebDescription,CopyRight=@CopyRight,ICPRecordNumber=@ICPRecordNumber,WebKey=@WebKey,AllowAdminIP=@AllowAdminIP");
            strsql.Append(",AdminLoginErrorTimes=@AdminLoginErrorTimes,BadWords=@BadWords,CutPicPath=@CutPicPath,UpFilePath=@UpFilePath,UpFileExt=@UpFileExt,UpFileSize=@UpFileSize");
            strsql.Append(",IsOpenWord=@IsOpenWord,PageSize=@PageSize,WaterMark=@WaterMark,WaterMark_WH=@WaterMark_WH,WaterMark_Word=@WaterMark_Word,WaterMark_Pic=@WaterMark_Pic");
            strsql.Append(",EmailSmtp=@EmailSmtp,EmailFrom=@EmailFrom,EmailName=@EmailName,EmailCnName=@EmailCnName,EmailPass=@EmailPass");
            strsql.Append(",IsOpenSecondDomain=@IsOpenSecondDomain,ModelDomainUrl=@ModelDomainUrl,PicDomainUrl=@PicDomainUrl,JsDomainUrl=@JsDomainUrl,IsConsole=@IsConsole,DefaultPageType=@DefaultPageType,EditorStyle=@EditorStyle");
            // The number of rows the statement changed is returned.
            int result = dc.GetRowCount(strsql.ToString(), parameters);
            dc.Dispose();
            return result;
        }
        /// <summary>
        /// 读取对象
        /// </summary>
        public Web.Model.Admin.System.SiteInfo Read(int CacheTime)
        {
            DataTable dt = new DataTable();
            Web.Model.Admin.System.SiteInfo SIModel = null;
            try
            {
                // The model is created before anything is read, so an empty table yields a model
                // with default values rather than null.
                SIModel = new Web.Model.Admin.System.SiteInfo();
                Base.Cache.Cache cc = new Base.Cache.Cache();
                // The FieldList query and CacheTime are passed to Base.Cache.Cache.getrows under
                // the name "WebSitePage"; every column read below must appear in FieldList.
                dt = cc.getrows("WebSitePage",FieldList,CacheTime);
                if (dt.Rows.Count > 0)
                {
                    // DataRow lookup by name ignores case here, so "webName" finds the selected
                    // [WebName] column.
                    SIModel.WebName = dt.Rows[0]["webName"].ToString();
                    SIModel.CacheName = dt.Rows[0]["cacheName"].ToString();
                    SIModel.WebUrl = dt.Rows[0]["webUrl"].ToString();
                    // IsCreateHtml, WaterMark_WH and IsOpenSecondDomain pass through
                    // Base.Fun.fun.IsZero before int.Parse, while adminLoginErrorTimes and
                    // waterMark are parsed directly. If int.Parse rejects a value, the catch below
                    // logs the error, and the model is returned with only the fields set before
                    // that point.
                    SIModel.IsCreateHtml = int.Parse(Base.Fun.fun.IsZero(dt.Rows[0]["IsCreateHtml"].ToString()));
                    SIModel.IsZipHtml = Base.Fun.fun.IsZero(dt.Rows[0]["IsZipHtml"].ToString());
                    SIModel.HtmlExt = dt.Rows[0]["htmlExt"].ToString();
                    SIModel.WebTitle = dt.Rows[0]["webTitle"].ToString();
                    SIModel.WebKeywords = dt.Rows[0]["webKeywords"].ToString();
                    SIModel.WebDescription = dt.Rows[0]["webDescription"].ToString();
                    SIModel.CopyRight = dt.Rows[0]["copyRight"].ToString();
                    SIModel.ICPRecordNumber = dt.Rows[0]["icpRecordNumber"].ToString();
                    // WebKey is not taken from the row; it comes from
                    // Base.PassKey.Key.ViewVelbeVioKey().
                    SIModel.WebKey = Base.PassKey.Key.ViewVelbeVioKey();
                    SIModel.AllowAdminIP = dt.Rows[0]["allowAdminIP"].ToString();
                    SIModel.AdminLoginErrorTimes = int.Parse(dt.Rows[0]["adminLoginErrorTimes"].ToString());
                    SIModel.BadWords = dt.Rows[0]["badwords"].ToString();
                    SIModel.CutPicPath = dt.Rows[0]["cutPicPath"].ToString();
                    SIModel.UpFilePath = dt.Rows[0]["upFilePath"].ToString();
                    SIModel.UpFileExt = dt.Rows[0]["upFileExt"].ToString();
                    SIModel.UpFileSize = dt.Rows[0]["upFileSize"].ToString();
                    SIModel.WaterMark = int.Parse(dt.Rows[0]["waterMark"].ToString());
                    SIModel.WaterMark_WH = int.Parse(Base.Fun.fun.IsZero(dt.Rows[0]["waterMark_WH"].ToString()));
                    SIModel.WaterMark_Word = dt.Rows[0]["waterMark_Word"].ToString();
                    SIModel.WaterMark_Pic = dt.Rows[0]["waterMark_Pic"].ToString();
                    SIModel.EmailSmtp = dt.Rows[0]["emailSmtp"].ToString();
                    SIModel.EmailFrom = dt.Rows[0]["emailFrom"].ToString();
                    SIModel.EmailName = dt.Rows[0]["emailName"].ToString();
                    SIModel.EmailCnName = dt.Rows[0]["EmailCnName"].ToString();
                    SIModel.EmailPass = dt.Rows[0]["emailPass"].ToString();
                    SIModel.IsOpenSecondDomain = int.Parse(Base.Fun.fun.IsZero(dt.Rows[0]["isOpenSecondDomain"].ToString()));
                    SIModel.ModelDomainUrl = dt.Rows[0]["ModelDomainUrl"].ToString();
                    SIModel.PicDomainUrl = dt.Rows[0]["PicDomainUrl"].ToString();
                    SIModel.JsDomainUrl = dt.Rows[0]["JsDomainUrl"].ToString();
                    SIModel.VerSion = dt.Rows[0]["VerSion"].ToString();
                    SIModel.OldVerSion = dt.Rows[0]["Old_Version"].ToString();
                    SIModel.IsConsole = dt.Rows[0]["IsConsole"].ToString();
                    SIModel.IsAutoCreate = dt.Rows[0]["IsAutoCreate"].ToString();
                    SIModel.DefaultPageType = dt.Rows[0]["DefaultPageType"].ToString();
                    SIModel.IsOpenWord = dt.Rows[0]["IsOpenWord"].ToString();
                    SIModel.PageSize = dt.Rows[0]["PageSize"].ToString();
                    // A PageSize that fails Base.Fun.fun.pnumeric is replaced by "15".
                    if (!Base.Fun.fun.pnumeric(SIModel.PageSize))
                    {
                        SIModel.PageSize = "15";
                    }
                    SIModel.IsAutoDel =dt.Rows[0]["IsAutoDel"].ToString();
                    // EditorStyle is read in its own try, so if the column cannot be read the
                    // error is dropped here, and the default below applies without losing the
                    // fields already set.
                    try
                    {
                        SIModel.EditorStyle = dt.Rows[0]["EditorStyle"].ToString();
                    }
                    catch (Exception) { }
                    // An empty EditorStyle defaults to "v2".
                    if (string.IsNullOrEmpty(SIModel.EditorStyle))
                    {
                        SIModel.EditorStyle = "v2";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged, and the model is returned as it stands.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                // The table is disposed whether the read succeeded or not.
                dt.Dispose();
            }
            return SIModel;
        }
        /// <summary>
        /// 设置是否自动删除
        /// </summary>
        public void SetIsAutoDel(string IsAutoDel)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // Sets IsAutoDel on every row; the string argument is bound as an Int32 parameter.
            dc.ExeSql("Update ["+Web.DAL.TablePrefix.GetTableName("WebSiteInfo")+"] Set [IsAutoDel]=@IsAutoDel"
                , dc.CreateParameter("@IsAutoDel", IsAutoDel, DbType.Int32));
            dc.Dispose();
        }
        /// <summary>
        /// 读取指定值
        /// </summary>
        public DataTable Read_DataTable(string FieldName)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // FieldName goes into the select list as given, so it can name one or several columns,
            // such as "[WebName],[PageSize]". The caller receives the DataTable and is responsible
            // for disposing it.
            global::System.Data.DataTable dt = dc.GetData("Select " + FieldName + " From ["+Web.DAL.TablePrefix.GetTableName("WebSiteInfo")+"]");
            dc.Dispose();
            return dt;
        }
        /// <summary>
        /// 修改版本
        /// </summary>
        public void UpdateVersion(string newstring,string oldstring)
        {
            Base.Conn.Database dc = new Base.Conn.Database();
            // Writes the new and old version strings together in one statement, on every row of
            // the table.
            dc.ExeSql("update ["+Web.DAL.TablePrefix.GetTableName("WebSiteInfo")+"] set Version=@Version,Old_Version=@OldVersion"
                , dc.CreateParameter("@Version", newstring, DbType.String)
                , dc.CreateParameter("@OldVersion", oldstring, DbType.String));
            dc.Dispose();
        }
    }
}
