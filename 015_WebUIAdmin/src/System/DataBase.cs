/*
 * Manages the site's databases from the admin back end: it renders HTML rows for the configured
 * connections and for the backup files, takes backups, and restores them. A backup is either a
 * native .bak made by the database server or a zip of per-table XML, schema and script files. Zip
 * backup and zip restore each work in a temporary folder under DbBack/, named after the connection
 * plus a random suffix, and delete that folder in a finally block. The file names BackUp writes
 * into the zip (.syxml, .xml, _Schema.xml, VelbeVioSysTem_Storage.Fun) are exactly the names
 * Restore looks for. RestoreVelbeVio then rebuilds template and script files on disk from the
 * tables of a given connection. Connection entries are added to or removed from web.config, the
 * bin config files and every bound domain's config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Base.DataBase;
using System.IO;
using System.Data;
using Web.Model.Admin.Content;
using Base.IO;
using Web.Language;
using Base.DataBase.Model;
using System.Text;
using Base.Time;
using Web.Model.Admin.WebIIS;
using Base.Fun;
using Base.Error;
using Base.Xml;

namespace Web.UI.Admin.System
{
    using IO = global::Base.IO;
    using Config = global::Base.Xml.Config;
    using TablePrefix = global::Web.BLL.TablePrefix;

    /// <summary>
    /// Holds only static methods, and its only shared value is the DataBaseDir constant. Methods
    /// depend on each other only through files in the backup folder and through the naming pattern
    /// that BackUp writes and DataBakList filters on.
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// Folder relative to the site's physical path that holds backup files and the temporary
        /// unzip and export folders. BackUp, Del, Down and DelDay build the same folder from the
        /// literal "DbBack//" or "/DbBack/" rather than from this constant.
        /// </summary>
        const string DataBaseDir = "DbBack/";

        #region 支持外部调用

        /// <summary>
        /// 还原站点数据
        /// </summary>
        /// <param name="path">站点物理路径</param>
        /// <param name="mdbname">外部库连接名称</param>
        public static bool RestoreVelbeVio(string path, string mdbname, ref string Message)
        {
            // Becomes true only at the end of the last region, so an exception anywhere inside the
            // try returns false and hands the exception text back through the ref Message
            // parameter.
            bool IsSuccess = false;
            // Page.Create runs on the admin folder before the try block, so an exception thrown
            // here reaches the caller directly instead of being reported through Message.
            Web.UI.Admin.Manager.Page bll_Page = new Web.UI.Admin.Manager.Page();
            bll_Page.Create(path + "/admin/");
            bll_Page = null;

            // Connection opened by its configured name; db, dt and dt_StoreFunction are all
            // disposed in the finally block whatever happens.
            Base.Conn.Database db = new Base.Conn.Database(mdbname, false);
            DataTable dt = new DataTable();
            DataTable dt_StoreFunction = new DataTable();
            // Reusable holder for the current column's text in the style module loop.
            string s = "";
            try
            {
                #region 站点模板
                // Each template row becomes four files named by prefix plus id. For id 7 that is
                // Html_7.yq, Label_7.yq, Css_7.yq and IsJs_7.yq under Template/Velbevio_Tem/. path
                // is concatenated directly, so it must already end with a separator. The query
                // selects Isjs but the loop reads "IsJs", which works because DataTable column
                // lookup falls back to a case-insensitive match.
                dt = db.GetData("select [id],[Title],[Html],[Listid],[Css],[Label],[Isjs] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] order by id");
                foreach (DataRow row in dt.Rows)
                {
                    IO.File.createfile(row["Html"].ToString(), path + "Template/Velbevio_Tem/Html_" + row["id"].ToString() + ".yq");
                    IO.File.createfile(row["Label"].ToString(), path + "Template/Velbevio_Tem/Label_" + row["id"].ToString() + ".yq");
                    IO.File.createfile(row["Css"].ToString(), path + "Template/Velbevio_Tem/Css_" + row["id"].ToString() + ".yq");
                    IO.File.createfile(row["IsJs"].ToString(), path + "Template/Velbevio_Tem/IsJs_" + row["id"].ToString() + ".yq");
                }
                // dt is disposed after each region and then reassigned to the next query's result,
                // so every region starts from a fresh table.
                dt.Dispose();
                #endregion

                #region 万能数据生成的样式列表模板

                // Templates for list styles: three files per row keyed by Id. The StyleModuleId
                // value is stored under the StyleModule_ prefix, not StyleModuleId_.
                dt = db.GetData("SELECT [Id],[CssName],[Css],[StyleModuleId],[Listid] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "]");
                foreach (DataRow row in dt.Rows)
                {
                    IO.File.createfile(row["CssName"].ToString(), path + "Template/Velbevio_Spread/CssName_" + row["Id"].ToString() + ".yq");
                    IO.File.createfile(row["Css"].ToString(), path + "Template/Velbevio_Spread/Css_" + row["Id"].ToString() + ".yq");
                    IO.File.createfile(row["StyleModuleId"].ToString(), path + "Template/Velbevio_Spread/StyleModule_" + row["Id"].ToString() + ".yq");
                }
                dt.Dispose();
                #endregion

                #region 站点列表模块
                // Each style module row has six optional template parts, and each part is handled
                // the same way below. Non-empty text is written to <Part>_<ID>.yq, and empty text
                // deletes that file so a part cleared in the database leaves no stale file. A
                // DBNull column turns into an empty string through ToString, so NULL also deletes.
                dt = db.GetData("select [ID],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]");
                foreach (DataRow row in dt.Rows)
                {
                    s = row["Item"].ToString();
                    if (s.Length > 0)
                    {
                        IO.File.createfile(s, path + "Template/Velbevio_StyleModule/Item_" + row["ID"].ToString() + ".yq");
                    }
                    else
                    {
                        IO.File.DelFile(path + "Template/Velbevio_StyleModule/Item_" + row["ID"].ToString() + ".yq");
                    }

                    s = row["NoItem"].ToString();
                    if (s.Length > 0)
                    {
                        IO.File.createfile(s, path + "Template/Velbevio_StyleModule/NoItem_" + row["ID"].ToString() + ".yq");
                    }
                    else
                    {
                        IO.File.DelFile(path + "Template/Velbevio_StyleModule/NoItem_" + row["ID"].ToString() + ".yq");
                    }

                    s = row["HeaderItem"].ToString();
                    if (s.Length > 0)
                    {
                        IO.File.createfile(s, path + "Template/Velbevio_StyleModule/HeaderItem_" + row["ID"].ToString() + ".yq");
                    }
                    else
                    {
                        IO.File.DelFile(path + "Template/Velbevio_StyleModule/HeaderItem_" + row["ID"].ToString() + ".yq");
                    }

                    s = row["FooterItem"].ToString();
                    if (s.Length > 0)
                    {
                        IO.File.createfile(s, path + "Template/Velbevio_StyleModule/FooterItem_" + row["ID"].ToString() + ".yq");
                    }
                    else
                    {
                        IO.File.DelFile(path + "Template/Velbevio_StyleModule/FooterItem_" + row["ID"].ToString() + ".yq");
                    }

                    s = row["SeparItem"].ToString();
                    if (s.Length > 0)
                    {
                        IO.File.createfile(s, path + "Template/Velbevio_StyleModule/SeparItem_" + row["ID"].ToString() + ".yq");
                    }
                    else
                    {
                        IO.File.DelFile(path + "Template/Velbevio_StyleModule/SeparItem_" + row["ID"].ToString() + ".yq");
                    }

                    s = row["AlterItem"].ToString();
                    if (s.Length > 0)
                    {
                        IO.File.createfile(s, path + "Template/Velbevio_StyleModule/AlterItem_" + row["ID"].ToString() + ".yq");
                    }
                    else
                    {
                        IO.File.DelFile(path + "Template/Velbevio_StyleModule/AlterItem_" + row["ID"].ToString() + ".yq");
                    }
                }
                dt.Dispose();
                #endregion

                #region  站点列表
                // For every list row, ReadParentPath builds the parent path from the ID in column
                // 0. That parent path is written to ParentPath_<ID>.yq, and parent + "/" + the
                // row's own Path goes to Path_<ID>.yq. For example, parent "news" and Path
                // "sports" give "news/sports".
                dt = db.GetData("select [ID],[Path],[IsNoClassCss] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "]");
                Web.UI.Admin.Tem.List bll_list = new Web.UI.Admin.Tem.List();
                string PPath = "";
                foreach (DataRow row in dt.Rows)
                {
                    // Columns are read by position here: 0 is ID and 1 is Path, following the
                    // SELECT order above.
                    PPath = bll_list.ReadParentPath(row[0].ToString());
                    IO.File.createfile(PPath, path + "Template/Velbevio_List/ParentPath_" + row[0].ToString() + ".yq");
                    IO.File.createfile(PPath + "/" + row[1].ToString(), path + "Template/Velbevio_List/Path_" + row[0].ToString() + ".yq");
                    // The NoClassCss_<ID>.yq marker is written only when the flag text is exactly
                    // "1". This loop never deletes such markers.
                    if (row["IsNoClassCss"].ToString().Equals("1"))
                    {
                        IO.File.createfile("1", path + "Template/Velbevio_List/NoClassCss_" + row[0].ToString() + ".yq");
                    }
                }
                dt.Dispose();
                #endregion

                #region 创建内置模型模板
                // Mdb.Create regenerates the files for each built-in model id. CreateJS then runs
                // once, after all of them, with the site path and the admin folder.
                dt = db.GetData("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "]");
                foreach (DataRow row in dt.Rows)
                {
                    Web.UI.Admin.Tem.Mdb.Create(row["Id"].ToString(), path);
                }
                dt.Dispose();
                Web.UI.Admin.Tem.Mdb bll_mdb = new Web.UI.Admin.Tem.Mdb();
                bll_mdb.CreateJS(path, path + "admin/");
                #endregion

                #region 创建信息录入模板自定义截取方式文件
                // Model_Field.Dispose is called once per content model id with the site path,
                // which covers every model listed in Content_Model.
                dt = db.GetData("SELECT [ModelID] FROM [" + TablePrefix.GetTableName("Content_Model") + "]");
                foreach (DataRow row in dt.Rows)
                {
                    Web.UI.Admin.Content.Model_Field.Dispose(row["ModelID"].ToString(), path);
                }
                dt.Dispose();
                #endregion

                #region 归属类、智能类，生成JS

                // Index of the last underscore in the current FieldType value; -1 means there is
                // none.
                int Pnum = -1;
                DataTable dt_Hid;
                // Each distinct FieldType is read as "<fieldName>_<modelId>", split at the last
                // underscore. "area_12" gives field "area" with model 12, and "my_area_12" gives
                // "my_area" with model 12. "area", which has no underscore, and "area_x", whose
                // suffix is not numeric, are both skipped.
                dt = db.GetData("SELECT distinct [FieldType] FROM [" + TablePrefix.GetTableName("Sys_Arti_Info") + "]");
                {
                    foreach (DataRow row_Hid in dt.Rows)
                    {
                        Pnum = row_Hid[0].ToString().LastIndexOf("_");
                        // The suffix must pass fun.pnumeric before the row is looked up. Because
                        // of this check, only a numeric suffix is placed after Modelid= in the
                        // query below.
                        if (Pnum != -1 && fun.pnumeric(row_Hid[0].ToString().Substring(Pnum + 1)))
                        {
                            // Finds the field definition by name and model id. Single quotes in
                            // the name are doubled, and Difference.SelectTop receives the query
                            // together with the connection name. Only the first row returned is
                            // used.
                            dt_Hid = db.GetData(Difference.SelectTop(mdbname, "Select Top 1 [fieldType],[Parameters] From [" + TablePrefix.GetTableName("Content_Model_Field") + "] Where [fieldName]='" + row_Hid[0].ToString().Substring(0, Pnum).Replace("'", "''") + "' and [Modelid]=" + row_Hid[0].ToString().Substring(Pnum + 1)));
                            if (dt_Hid.Rows.Count > 0)
                            {
                                // Parameters is split on '|', and the second item decides the Yes
                                // or No variant. "x|0" gives the No variant, while "x|1" or a lone
                                // "x" (no second item, default "1") gives the Yes variant.
                                string[] fp = dt_Hid.Rows[0][1].ToString().Split('|');
                                string fpi = "";
                                // The type is compared in lower case. classify and intelligent use
                                // the flag above, oneclassify always maps to Classify_No, and any
                                // other type maps to InfoViewSelect.No. In every case Link_Update
                                // receives the full FieldType string, suffix included.
                                if (dt_Hid.Rows[0][0].ToString().ToLower().Equals("classify"))
                                {
                                    fpi = fp.Length >= 2 ? fp[1] : "1";
                                    Web.UI.Admin.ArtiFun.Info_Setup.Link_Update(row_Hid[0].ToString(), fpi.Equals("0") ? Model.Admin.ArtiFun.InfoView.InfoViewSelect.Classify_No : Model.Admin.ArtiFun.InfoView.InfoViewSelect.Classify_Yes, path);
                                }
                                else if (dt_Hid.Rows[0][0].ToString().ToLower().Equals("intelligent"))
                                {
                                    fpi = fp.Length >= 2 ? fp[1] : "1";
                                    Web.UI.Admin.ArtiFun.Info_Setup.Link_Update(row_Hid[0].ToString(), fpi.Equals("0") ? Model.Admin.ArtiFun.InfoView.InfoViewSelect.Intelligent_No : Model.Admin.ArtiFun.InfoView.InfoViewSelect.Intelligent_Yes, path);
                                }
                                else if (dt_Hid.Rows[0][0].ToString().ToLower().Equals("oneclassify"))
                                {
                                    Web.UI.Admin.ArtiFun.Info_Setup.Link_Update(row_Hid[0].ToString(), Model.Admin.ArtiFun.InfoView.InfoViewSelect.Classify_No, path);
                                }
                                else
                                {
                                    Web.UI.Admin.ArtiFun.Info_Setup.Link_Update(row_Hid[0].ToString(), Model.Admin.ArtiFun.InfoView.InfoViewSelect.No, path);
                                }
                            }
                            // dt_Hid exists only for rows that passed the suffix check, so it is
                            // disposed inside that branch.
                            dt_Hid.Dispose();
                        }
                    }
                    dt.Dispose();
                    // This is the only place success is set. Every earlier region must have
                    // finished without throwing.
                    IsSuccess = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Files written by earlier regions before the failure are left on disk; only the
                // message is returned, and the method returns false.
                Message = ex.Message;
            }
            finally
            {
                // The finally block disposes the tables and the connection whether the restore
                // succeeded or not.
                dt_StoreFunction.Dispose();
                dt.Dispose();
                db.Dispose();
            }
            return IsSuccess;
        }

        /// <summary>
        /// 根据数据库链接名称及备份文件还原数据库（zip、rar）
        /// </summary>
        /// <param name="mdbname">数据库链接名称</param>
        /// <param name="SqlLinkString">数据库链接（切换不同的数据库时使用） 如果不需要此链接传空或者为NULL</param>
        /// <param name="sqlDataBaseType">连接类型</param>
        /// <param name="FileName">zip、rar的文件(保留格式obj)</param>
        /// <param name="WebPath">物理路径({app})</param>
        /// <param name="NoAddDataTableName">禁止还原的数据库（支持多个',' 格式如：A,B）</param>
        public static bool Restore(string mdbname, string SqlLinkString, DataBaseType.SqlDataBaseType sqlDataBaseType, string FileName, string WebPath, string NoAddDataTableName)
        {
            // Stays false unless the archive unzips and every step up to stored procedure creation
            // runs without an uncaught exception.
            bool IsSuccess = false;
            // With no explicit connection string, the string configured under mdbname is used.
            // sqlDataBaseType still comes from the caller in that case.
            if (string.IsNullOrEmpty(SqlLinkString))
            {
                SqlLinkString = fun.GetConnectionstrings(mdbname);
            }
            // An empty connection string skips everything: no temporary folder is made and false
            // is returned.
            if (SqlLinkString.Length > 0)
            {
                // The temporary folder is WebPath + "DbBack/" + mdbname + a 5-character value from
                // GetGuidRandom. For example, "D:/site/" with "Shop" gives
                // "D:/site/DbBack/Shop<random>/". The random part keeps concurrent restores of one
                // connection apart.
                string SubMdbName = Base.Fun.fun.GetGuidRandom(5, "1");
                string dir = WebPath + DataBaseDir + mdbname + SubMdbName + "/";
                IO.Dir.CheckDir(dir);
                // db runs raw SQL scripts and deletes, while bll answers existence checks and
                // bulk-copies DataTables. Both work on the same connection string and are disposed
                // in finally.
                Base.Conn.Database db =new Base.Conn.Database(SqlLinkString, sqlDataBaseType, false);
                Base.DataBase.DataBase bll = new Base.DataBase.DataBase(SqlLinkString, sqlDataBaseType);
                try
                {
                    ZipClass zip = new ZipClass();

                    // FileName is relative to WebPath. If unzipping fails, no table is touched and
                    // false is returned, but the finally block still deletes the temporary folder.
                    if (zip.UnZipFile(WebPath + FileName, dir, "", true))
                    {
                        string XmlFileName = "";
                        string schemaFileName = "";
                        string filePath = "";
                        List<string> li_database = new List<string>();
                        string FileTableName = "";
                        string CategoryTable = "";
                        string SpecialTable = "";
                        // For the main connection (named "VelbeVio" or empty), the extension
                        // fields of the Category and Special models are removed first. Their
                        // tables are then restored separately after all other tables.
                        if (mdbname.Equals("VelbeVio") || mdbname.Length == 0)
                        {
                            // GetTableName returns the model's identifier; it is used only when
                            // pnumeric accepts it as numeric.
                            CategoryTable = Web.UI.Admin.Content.Model.GetTableName("Category");
                            SpecialTable = Web.UI.Admin.Content.Model.GetTableName("Special");
                            if (fun.pnumeric(CategoryTable))
                            {
                                // All field ids of the model are collected and deleted in one call
                                // as a comma list. For example, ids 3 and 5 become "3,5"; an empty
                                // list makes no call.
                                List<Model_Field> li_field = Web.UI.Admin.Content.Model_Field.GetModel_Field(CategoryTable, WebPath);
                                List<string> li_fieldid = new List<string>();
                                foreach (Model_Field row in li_field)
	                            {
                                    li_fieldid.Add(row.FieldID);
	                            }
                                if (li_fieldid.Count > 0)
                                {
                                    Web.UI.Admin.Content.Model_Field.Del(CategoryTable, string.Join(",", li_fieldid.ToArray()));
                                }
                            }
                            if (fun.pnumeric(SpecialTable))
                            {
                                List<Model_Field> li_field = Web.UI.Admin.Content.Model_Field.GetModel_Field(SpecialTable, WebPath);
                                List<string> li_fieldid = new List<string>();
                                foreach (Model_Field row in li_field)
                                {
                                    li_fieldid.Add(row.FieldID);
                                }
                                if (li_fieldid.Count > 0)
                                {
                                    Web.UI.Admin.Content.Model_Field.Del(SpecialTable, string.Join(",", li_fieldid.ToArray()));
                                }
                            }
                        }

                        #region 读取文件
                        // The archive format is chosen by content. If any .sql file exists, the
                        // SQL-script path is used and .syxml files are ignored; otherwise the
                        // .syxml files supply the table structure.
                        List<string> li = IO.Dir.ReadDirFile(dir, "*.sql");
                        string[] s;
                        if (li.Count > 0)
                        {
                            for (int i = 0; i < li.Count; i++)
                            {
                                // Once fun.Replace has stripped the extension, filePath is the
                                // relative name without extension, and its last '/' segment is the
                                // table name. For example, "sub/News" gives "News".
                                filePath = fun.Replace(li[i].ToString(), ".SQL", "");
                                s = filePath.Split('/');
                                FileTableName = s[s.Length - 1];
                                // The exclusion list and the table name are both wrapped in commas
                                // and lower-cased, so only whole names match. "A,b" excludes "a"
                                // and "B" but not "ab". An entry written with a space after its
                                // comma, as in "A, B", would not match "b".
                                if (!("," + NoAddDataTableName.ToLower() + ",").Contains("," + FileTableName.ToLower() + ","))
                                {
                                    // The creation script runs only when the table does not exist
                                    // yet, except for names starting with "velbevio_" in any case,
                                    // whose script always runs.
                                    if (!bll.ExistsMdb(FileTableName) || FileTableName.ToLower().StartsWith("velbevio_"))
                                    {
                                        //数据库中不存在需要还原的库
                                        db.ExeSql(Base.IO.File.ReadFile(dir + li[i].ToString()));
                                    }
                                    // Index and Help scripts run whenever their files exist, even
                                    // for tables that already existed. Their failures are
                                    // swallowed, so an index that is already present does not stop
                                    // the restore.
                                    if (IO.File.isexist(dir + filePath + ".Index"))
                                    {
                                        try
                                        {
                                            //存在索引文件
                                            db.ExeSql(Base.IO.File.ReadFile(dir + filePath + ".Index"));
                                        }
                                        catch (Exception) { }
                                    }
                                    if (IO.File.isexist(dir + filePath + ".Help"))
                                    {
                                        try
                                        {
                                            db.ExeSql(Base.IO.File.ReadFile(dir + filePath + ".Help"));
                                        }
                                        catch (Exception) { }
                                    }
                                    // Every table not excluded is queued for the data phase,
                                    // whether or not its creation script ran.
                                    li_database.Add(filePath);
                                }
                            }                           
                        }
                        else
                        {
                            // Fallback format: the XML structure text is turned into the database
                            // through DataWordType.XmlToDataBase, using the value from
                            // db.ViewSQL() and the connection type. This format has no Index or
                            // Help step.
                            li = IO.Dir.ReadDirFile(dir, "*.syxml");
                            for (int i = 0; i < li.Count; i++)
                            {
                                filePath = fun.Replace(li[i].ToString(), ".syxml", "");
                                s = filePath.Split('/');
                                FileTableName = s[s.Length - 1];
                                if (!("," + NoAddDataTableName.ToLower() + ",").Contains("," + FileTableName.ToLower() + ","))
                                {
                                    if (!bll.ExistsMdb(FileTableName) || FileTableName.ToLower().StartsWith("velbevio_"))
                                    {
                                        //数据库中不存在需要还原的库
                                        DataWordType.XmlToDataBase(db.ViewSQL(), sqlDataBaseType, Base.IO.File.ReadFile(dir + li[i].ToString()));
                                    }
                                    li_database.Add(filePath);
                                }
                            }
                        }
                         
                        #endregion

                        #region 还原数据库 创建所有表 （不包含已备份的基础库）
                        // Data phase for every queued table except category and special of the
                        // main connection, which are deferred to the next region.
                        foreach (string l in li_database)
                        {
                            s = l.Split('/');
                            FileTableName = s[s.Length - 1];
                            XmlFileName = l + ".xml";
                            schemaFileName = l + "_Schema.xml";
                            if (!((mdbname.Equals("VelbeVio", StringComparison.CurrentCultureIgnoreCase) || mdbname.Length == 0) && (FileTableName.Equals("category", StringComparison.CurrentCultureIgnoreCase) || FileTableName.Equals("special", StringComparison.CurrentCultureIgnoreCase))))
                            {
                                // Both the data XML and its schema must exist. BackUp writes them
                                // only for tables that had rows, so a table empty at backup time
                                // keeps its current rows here.
                                if (IO.File.isexist(dir + XmlFileName) && IO.File.isexist(dir + schemaFileName))
                                {
                                    // The schema is loaded before the data so that column types
                                    // match the backup. Existing rows are then deleted and the
                                    // backed-up rows bulk-copied in, which makes the restore
                                    // replace rows rather than merge them.
                                    DataTable dts = new DataTable();
                                    dts.TableName = FileTableName;
                                    dts.ReadXmlSchema(dir + schemaFileName);
                                    dts.ReadXml(dir + XmlFileName);
                                    db.ExeSql("Delete From [" + FileTableName + "]");
                                    bll.CopyDataTable(FileTableName, dts);
                                    dts.Dispose();
                                    dts = null;
                                }
                            }
                        }

                        #endregion

                        #region 还原栏目表及产品管理表

                        // For the main connection, the category and special extension fields are
                        // recreated before their rows are loaded. Model_Field.Dispose runs first,
                        // then the field list is read again with an empty path and each field goes
                        // through CreateField as a ColumnModel field.
                        if (mdbname.Equals("VelbeVio", StringComparison.CurrentCultureIgnoreCase) || mdbname.Length == 0)
                        {
                            if (fun.pnumeric(CategoryTable))
                            {
                                //先清除栏目、专题的扩展字段
                                Web.UI.Admin.Content.Model_Field.Dispose(CategoryTable, WebPath);
                                //克隆扩展字段
                                List<Model_Field> li_field = Web.UI.Admin.Content.Model_Field.GetModel_Field(CategoryTable, "");
                                foreach (Model_Field row in li_field)
                                {
                                    Web.UI.Admin.Content.Model_Field.CreateField(CategoryTable, row.FieldName, row.FieldType, row.Parameters, row.LongRange, row.Description, Web.Model.Admin.Content.Model.TypeEnum.ColumnModel);
                                }
                            }
                            if (fun.pnumeric(SpecialTable))
                            {
                                Web.UI.Admin.Content.Model_Field.Dispose(SpecialTable, WebPath);
                                List<Model_Field> li_field = Web.UI.Admin.Content.Model_Field.GetModel_Field(SpecialTable, "");
                                foreach (Model_Field row in li_field)
                                {
                                    Web.UI.Admin.Content.Model_Field.CreateField(SpecialTable, row.FieldName, row.FieldType, row.Parameters, row.LongRange, row.Description, Web.Model.Admin.Content.Model.TypeEnum.ColumnModel);
                                }
                            }

                            // Second pass over the same queue that loads only the category and
                            // special tables, using the same delete-then-copy steps as the first
                            // pass.
                            foreach (string l in li_database)
                            {
                                s = l.Split('/');
                                FileTableName = s[s.Length - 1];
                                XmlFileName = l + ".xml";
                                schemaFileName = l + "_Schema.xml";

                                if (FileTableName.Equals("category", StringComparison.CurrentCultureIgnoreCase) || FileTableName.Equals("special", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    if (IO.File.isexist(dir + XmlFileName) && IO.File.isexist(dir + schemaFileName))
                                    {
                                        DataTable dts = new DataTable();
                                        dts.TableName = FileTableName;
                                        dts.ReadXmlSchema(dir + schemaFileName);
                                        dts.ReadXml(dir + XmlFileName);
                                        db.ExeSql("Delete From [" + FileTableName + "]");
                                        bll.CopyDataTable(FileTableName, dts);
                                        dts.Dispose();
                                        dts = null;
                                    }
                                }
                            }
                        }

                        #endregion

                        #region 创建存储过程
                        // The stored procedure script from the archive root runs last, after all
                        // tables exist. Its errors are swallowed like the Index and Help scripts.
                        if (IO.File.isexist(dir + "VelbeVioSysTem_Storage.Fun"))
                        {
                            try
                            {
                                db.ExeSql(Base.IO.File.ReadFile(dir + "VelbeVioSysTem_Storage.Fun"));
                            }
                            catch (Exception) { }
                        }
                        #endregion

                        // Reached even if Index, Help or stored procedure scripts failed, because
                        // those errors never leave their own try blocks.
                        IsSuccess = true;
                    }
                    zip = null;
                }
                catch (Exception err) { Error.WriteError(err, WebPath); }
                finally
                {
                    // Runs on success, failed unzip or exception alike. Any other exception is
                    // logged with Error.WriteError and false is returned, and tables already
                    // reloaded by then keep their new rows.
                    db.Dispose();
                    bll.Dispose();
                    // Removes the whole temporary folder with everything extracted into it.
                    IO.Dir.DelDir(dir);//删除临时文件夹中的临时备份文件
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// 读取自定义计划列表
        /// </summary>
        /// <param name="Dir">已经计划库</param>
        public static string AutoTaskList(string Dir)
        {
            // Returns one checkbox <li> per configured connection. Column 0 of the two-dimensional
            // list is the connection name, and the index i makes the id and label pair unique.
            StringBuilder sb = new StringBuilder();
            string[,] list = Base.Fun.fun.WebConfigSqlLinkString();
            for (int i = 0; i < list.GetLength(0); i++)
            {
                // The "velbevio" connection (any case) is always checked and disabled. Any other
                // connection is checked when its lower-cased name appears in the comma-wrapped
                // Dir. For example, Dir "shop,log" checks "Shop". Dir itself is not lower-cased,
                // so upper-case entries in Dir never match.
                sb.Append("<li><input type=\"checkbox\" name=\"MdbLink\" value=\"" + list[i, 0] + "\"" + (list[i, 0].ToLower().Equals("velbevio") ? " disabled=\"disabled\" checked=\"checked\"" : ("," + Dir + ",").Contains("," + list[i, 0].ToLower() + ",") ? " checked=\"checked\"" : "") + " id=\"MdbLink_" + i.ToString() + "\"/><label for=\"MdbLink_" + i.ToString() + "\">" + list[i, 0] + "</label></li>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns one table row per configured connection: number, name, file location, size, log
        /// size and operation links. IsAdd gates backup links, IsModi gates restore, compress and
        /// modify links, and IsDel gates delete links. The cells rendered depend on the connection
        /// type read from column 1.
        /// </summary>
        public static string DataList(bool IsAdd, bool IsModi, bool IsDel)
        {
            StringBuilder sb = new StringBuilder();
            string[,] list = Base.Fun.fun.WebConfigSqlLinkString();
            bool IsSuccess = false;
            double MdbSize = 0.0;
            List<string> LiOperate = new List<string>();
            List<string> LiPack = new List<string>();
            // Both link lists are cleared at the start of each row, so links never carry over from
            // one connection to the next.
            for (int i = 0; i < list.GetLength(0); i++)
            {
                LiOperate.Clear();
                LiPack.Clear();
                sb.Append("<tr><td>" + (i + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + list[i, 0] + "</td>");
                // The type is derived from the second column of the connection list. Access
                // variants, Mssql and all other types each build their cells differently.
                switch (DataBaseType.GetDataBaseType(list[i, 1]))
                {
                    #region Access数据库
                    case DataBaseType.SqlDataBaseType.OleDB_Access:
                    case DataBaseType.SqlDataBaseType.ODBC_Access:

                        #region Access数据库
                        // The file path is taken as the text after the last '=' in the connection
                        // string, with trailing ';' removed. For example, "...Data
                        // Source={app}App_Data/db.mdb;" gives "{app}App_Data/db.mdb".
                        string sss = fun.GetConnectionstrings(list[i, 0]);
                        sss = sss.Substring(sss.LastIndexOf("=") + 1).TrimEnd(';');
                        // {app} is replaced with the site's physical folder to measure the file.
                        // The result is divided by 1024 to get KB, which ByteSizeKB formats for
                        // display.
                        string size = (double.Parse(Base.IO.File.FileSize(sss.Replace("{app}", Base.Fun.Management.RealDirectory()))) / 1024.0).ToString();
                        sb.Append("<td style=\"text-align:left;padding-left:5px;\">" + sss.Replace("{app}", Web.Language.Language.getKeyValue("站点目录") + "：") + "</td><td style=\"text-align:left;padding-left:5px;\">" + fun.ByteSizeKB(size) + "</td><td style=\"text-align:left;padding-left:5px;\">&nbsp;</td><td style=\"text-align:left;padding-left:5px;\">");

                        #region 外部数据库连接
                        // Converts KB to MB. Zip backup is offered only up to 40 MB: 30720 KB is
                        // 30 MB and shown, while 51200 KB is 50 MB and hidden. The restore link
                        // does not depend on size.
                        MdbSize = double.Parse(size) / 1024.0;
                        if ((IsAdd && MdbSize <= 40) || IsModi)
                        {
                            if (IsAdd && MdbSize <= 40)
                            {
                                LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("备份zip说明") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-backup-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在备份Zip，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("备份") + "</a>");
                            }
                            if (IsModi)
                            {
                                LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("还原Zip文件") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-rar\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + list[i, 0] + "', '" + Web.Language.Language.getKeyValue("还原数据库") + "');return false;\">" + Web.Language.Language.getKeyValue("还原") + "</a>");
                            }
                        }

                        #endregion
                        // The Zip(...) group appears only when at least one zip link was allowed,
                        // joined with " | ".
                        if (LiPack.Count > 0)
                        {
                            LiOperate.Add("Zip(" + string.Join(" | ", LiPack.ToArray()) + ")");
                        }
                        LiOperate.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">" + Web.Language.Language.getKeyValue("日志") + "</a>");
                        // Modify and delete links are never offered for the "velbevio" connection
                        // (any case), in every branch of this method.
                        if (IsModi && !list[i, 0].ToLower().Equals("velbevio"))
                        {
                            LiOperate.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("修改数据库连接") + "','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">" + Web.Language.Language.getKeyValue("修改") + "</a>");
                        }
                        if (IsDel && !list[i, 0].ToLower().Equals("velbevio"))
                        {
                            LiOperate.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在删除数据库连接，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("删除") + "</a>");
                        }
                        sb.Append(string.Join(" | ", LiOperate.ToArray()));
                        sb.Append("</td>");
                        break;

                        #endregion
                    #endregion

                    #region Mssql 记录BAK和LDF
                    case DataBaseType.SqlDataBaseType.Mssql:
                        // Marks that the size query has not failed yet; the catch below clears it.
                        // It is set at the start of each Mssql row, so an earlier row's result
                        // does not leak into this one.
                        IsSuccess = true;
                        Base.DataBase.Model.MdbMessage MdbModel = null;
                        Base.DataBase.Model.MdbMessage LogModel = null;
                        Base.DataBase.DataBase bll_database = new Base.DataBase.DataBase(list[i, 0]);
                        try
                        {
                            // Data file and log file details are read from the server. Any
                            // exception leaves both models null and sets the flag to false.
                            MdbModel = bll_database.ReadMdbMessage();
                            LogModel = bll_database.ReadLogMessage();
                        }
                        catch (Exception)
                        {
                            IsSuccess = false;
                        }
                        finally
                        {
                            bll_database.Dispose();
                        }

                        #region Mssql数据库
                        // There are three outcomes. If both details were read, names and sizes are
                        // shown. If the read succeeded but returned nothing, placeholder texts are
                        // shown with the usual links. If the read threw, an error message spans
                        // three cells and only modify and delete remain.
                        if (MdbModel != null && LogModel != null)
                        {
                            sb.Append("<td style=\"text-align:left;padding-left:5px;\">" + MdbModel.FileName + "<br>" + LogModel.FileName + "</td><td style=\"text-align:left;padding-left:5px;\">" + fun.ByteSizeKB(MdbModel.Size) + "</td><td style=\"text-align:left;padding-left:5px;\">" + fun.ByteSizeKB(LogModel.Size) + "</td><td style=\"text-align:left;padding-left:5px;\">");
                            // A native .bak backup (type=0) is offered whenever IsAdd is set, with
                            // no size limit.
                            if (IsAdd)
                            {
                                LiOperate.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("备份bak说明") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=0&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在备份bak，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("备份") + "</a>");
                            }
                            // Size is parsed as KB and turned into MB for the same 40 MB zip
                            // limit. This parse is not inside a try block, so a non-numeric Size
                            // makes DataList throw.
                            MdbSize = double.Parse(MdbModel.Size) / 1024.0;
                            if ((IsAdd && MdbSize <= 40) || IsModi)
                            {
                                if (IsAdd && MdbSize <= 40)
                                {
                                    LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("备份zip说明") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-backup-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在备份Zip，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("备份") + "</a>");
                                }
                                if (IsModi)
                                {
                                    LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("还原Zip文件") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-rar\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + list[i, 0] + "', '" + Web.Language.Language.getKeyValue("还原数据库") + "');return false;\">" + Web.Language.Language.getKeyValue("还原") + "</a>");
                                }
                            }
                            if (LiPack.Count > 0)
                            {
                                LiOperate.Add("Zip(" + string.Join(" | ", LiPack.ToArray()) + ")");
                            }
                            LiOperate.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">" + Web.Language.Language.getKeyValue("日志") + "</a>");
                            // The compress link, which calls Modi.aspx, is offered only for Mssql
                            // connections.
                            if (IsModi)
                            {
                                LiOperate.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("压缩数据库") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-compression\" onclick=\"AjaxFun('System/DataBase/Modi.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', ' ');return false;\">" + Web.Language.Language.getKeyValue("压缩") + "</a>");
                            }

                            if (IsModi && !list[i, 0].ToLower().Equals("velbevio"))
                            {
                                LiOperate.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("修改数据库连接") + "','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">" + Web.Language.Language.getKeyValue("修改") + "</a>");
                            }
                            if (IsDel && !list[i, 0].ToLower().Equals("velbevio"))
                            {
                                LiOperate.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在删除数据库连接，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("删除") + "</a>");
                            }
                            sb.Append(string.Join(" | ", LiOperate.ToArray()));
                            sb.Append("</td>");
                        }
                        else
                        {
                            if (IsSuccess)
                            {
                                sb.Append("<td style=\"text-align:left;padding-left:5px;\">" + Web.Language.Language.getKeyValue("获取不到") + "</td><td style=\"text-align:left;padding-left:5px;\">" + Web.Language.Language.getKeyValue("获取不到") + "</td><td style=\"text-align:left;padding-left:5px;\">" + Web.Language.Language.getKeyValue("获取不到") + "</td><td style=\"text-align:left;padding-left:5px;\">");
                                // The size is unknown in this branch, so zip backup is offered
                                // without the 40 MB check.
                                if (IsAdd)
                                {
                                    LiOperate.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("备份bak说明") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=0&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在备份Zip，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("备份") + "</a>");
                                }
                                if (IsAdd || IsModi)
                                {
                                    if (IsAdd)
                                    {
                                        LiPack.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在备份Zip，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("备份") + "</a>");
                                    }
                                    if (IsModi)
                                    {
                                        LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("还原zip文件") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-zip\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + list[i, 0] + "', '" + Web.Language.Language.getKeyValue("还原数据库") + "');return false;\">" + Web.Language.Language.getKeyValue("还原") + "</a>");
                                    }
                                }
                                if (LiPack.Count > 0)
                                {
                                    LiOperate.Add("Zip(" + string.Join(" | ", LiPack.ToArray()) + ")");
                                }
                                LiOperate.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">" + Web.Language.Language.getKeyValue("日志") + "</a>");
                                if (IsModi)
                                {
                                    LiOperate.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("压缩数据库") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-compression\" onclick=\"AjaxFun('System/DataBase/Modi.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', ' ');return false;\">" + Web.Language.Language.getKeyValue("压缩") + "</a>");
                                }
                                if (IsModi && !list[i, 0].ToLower().Equals("velbevio"))
                                {
                                    LiOperate.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("修改数据库连接") + "','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">" + Web.Language.Language.getKeyValue("修改") + "</a>");
                                }
                                if (IsDel && !list[i, 0].ToLower().Equals("velbevio"))
                                {
                                    LiOperate.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在删除数据库连接，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("删除") + "</a>");
                                }
                                sb.Append(string.Join(" | ", LiOperate.ToArray()));
                                sb.Append("</td>");
                            }
                            else
                            {
                                // The connection could not be read, so backup, restore and log
                                // links are left out and only modify and delete are possible.
                                sb.Append("<td style=\"text-align:left;padding-left:5px;\" colspan=\"3\">" + Web.Language.Language.getKeyValue("连接数据库出错，请检查数据库连接字符串。") + "</td><td style=\"text-align:left;padding-left:5px;\">");
                                if (IsModi && !list[i, 0].ToLower().Equals("velbevio"))
                                {
                                    LiOperate.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("修改数据库连接") + "','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">" + Web.Language.Language.getKeyValue("修改") + "</a>");
                                }
                                if (IsDel && !list[i, 0].ToLower().Equals("velbevio"))
                                {
                                    LiOperate.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在删除数据库连接，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("删除") + "</a>");
                                }
                                sb.Append(string.Join(" | ", LiOperate.ToArray()));
                                sb.Append("</td>");
                            }
                        }
                        break;

                        #endregion

                    #endregion

                    #region 其它数据库类型
                    // Other database types get no file information: only zip backup and restore,
                    // plus modify and delete for connections other than "velbevio". This branch
                    // has no log link.
                    default:
                        sb.Append("<td style=\"text-align:left;padding-left:5px;\" colspan=\"3\">" + Web.Language.Language.getKeyValue("暂不支持此数据库类型显示信息。") + "</td><td style=\"text-align:left;padding-left:5px;\">");
                        if (IsAdd)
                        {
                            LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("备份zip说明") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-backup-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在备份Zip，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("备份") + "</a>");
                        }
                        if (IsModi)
                        {
                            LiPack.Add("<a href=\"#\" name=\"" + Web.Language.Language.getKeyValue("还原zip文件，如果数据库太大超G大小，请不要使用此备份。") + "\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-zip\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + list[i, 0] + "', '" + Web.Language.Language.getKeyValue("还原数据库") + "');return false;\">" + Web.Language.Language.getKeyValue("还原") + "</a>");
                        }

                        if (LiPack.Count > 0)
                        {
                            LiOperate.Add("Zip(" + string.Join(" | ", LiPack.ToArray()) + ")");
                        }

                        if (IsModi && !list[i, 0].ToLower().Equals("velbevio"))
                        {
                            LiOperate.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("修改数据库连接") + "','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">" + Web.Language.Language.getKeyValue("修改") + "</a>");
                        }
                        if (IsDel && !list[i, 0].ToLower().Equals("velbevio"))
                        {
                            LiOperate.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(list[i, 0]) + "', '" + Web.Language.Language.getKeyValue("正在删除数据库连接，请稍候...") + "');return false;\">" + Web.Language.Language.getKeyValue("删除") + "</a>");
                        }
                        sb.Append(string.Join(" | ", LiOperate.ToArray()));
                        sb.Append("</td>");
                        break;
                    #endregion
                }
            } 
            return sb.ToString();
        }

        /// <summary>
        /// 读取数据库备份列表
        /// </summary>
        public static string DataBakList(string MdbName, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate)
        {           
            // The database name of MdbName is used to filter backups. If reading it fails or
            // MdbName is empty, ext stays empty and every backup is listed.
            string ext = "";
            if (MdbName.Length > 0)
            {
                Base.DataBase.DataBase db = new Base.DataBase.DataBase(MdbName);
                try
                {
                    ext = db.ReadName();
                }
                catch (Exception) { }
                finally { db.Dispose(); }
            }
            sFileInfo[] listf;
            int fileNum = 0;
            StringBuilder sb = new StringBuilder();

            // Lists the backup folder under the site's physical directory.
            global::System.IO.DirectoryInfo dirinfo = new global::System.IO.DirectoryInfo(Base.Fun.Management.RealDirectory(DataBaseDir));

            try
            {
                global::System.IO.FileInfo[] myfile = dirinfo.GetFiles("*.bak");
                global::System.IO.FileInfo[] myfile1 = dirinfo.GetFiles("*.zip");
                // The array is sized for all .bak and .zip files, even those the filter rejects.
                // Rejected slots keep their struct defaults: a null name and DateTime.MinValue.
                fileNum = myfile.Length + myfile1.Length;
                listf = new sFileInfo[fileNum];
                int n = 0;
                foreach (global::System.IO.FileInfo fn in myfile)
                {
                    // Matches BackUp's naming pattern mdbname_Database_yyyy-MM-dd_random. For
                    // example, MdbName "Shop" with database "ShopDb" keeps files starting
                    // "Shop_ShopDb".
                    if (ext.Length == 0 || fn.Name.StartsWith(MdbName + "_" + ext))
                    {
                        listf[n].FileName = fn.Name;
                        listf[n].FileCreateTime = fn.CreationTime;
                        listf[n].FileSize = fun.ByteSize(fn.Length.ToString());
                        n++;
                    }
                }
                foreach (global::System.IO.FileInfo fn1 in myfile1)
                {
                    if (ext.Length == 0 || fn1.Name.StartsWith(MdbName + "_" + ext))
                    {
                        listf[n].FileName = fn1.Name;
                        listf[n].FileCreateTime = fn1.CreationTime;
                        listf[n].FileSize = fun.ByteSize(fn1.Length.ToString());
                        n++;
                    }
                }
                sFileInfo tmp;
                // Exchange sort on creation time, newest first. Unfilled slots carry
                // DateTime.MinValue and sink to the end.
                for (int i = 0; i < fileNum; i++)
                {
                    for (int j = i + 1; j < fileNum; j++)
                    {
                        if (global::System.DateTime.Compare(listf[i].FileCreateTime, listf[j].FileCreateTime) < 0)
                        {
                            tmp = listf[i];
                            listf[i] = listf[j];
                            listf[j] = tmp;
                        }
                    }
                }
                n = 0;
                for (int i = 0; i < fileNum; i++)
                {
                    // Unfilled slots are skipped. n numbers the visible rows 1, 2, 3…, while the
                    // tr id keeps the array index i so the delete callback can remove the right
                    // row.
                    if (listf[i].FileName != null && listf[i].FileName.Length > 0)
                    {
                        // The download link is shown when IsOperate is set, and the delete link
                        // when IsDel is set. A .zip file with IsModi posts only FileName to
                        // Modi_Restore.aspx, while every other case posts type=bak with a progress
                        // message.
                        sb.Append("<tr id=\"DataBaseLog_" + i.ToString() + "\"><td>" + (n + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + listf[i].FileName + "&nbsp;&nbsp;[" + listf[i].FileSize + "]</td><td>" + listf[i].FileCreateTime + "</td><td>"
                            + (IsOperate ? "<a href=\"#\" onclick=\"$('#DownFileWin').attr('src','System/DataBase/Operate.aspx?FileName=" + HttpContext.Current.Server.UrlEncode(listf[i].FileName) + "');return false;\">" + Web.Language.Language.getKeyValue("下载") + "</a> | " : "")
                            + ((IsModi && listf[i].FileName.ToLower().EndsWith(".zip")) ? "<a href=\"#\" onclick=\"Dialog.confirm('" + Web.Language.Language.getKeyValue("警告：您确认要还原此数据库文件吗？") + "', function() {AjaxFun('System/DataBase/Modi_Restore.aspx','action=save&FileName=" + HttpContext.Current.Server.UrlEncode(listf[i].FileName) + "',' ');});return false;return false;\">" + Web.Language.Language.getKeyValue("还原") : "<a href=\"#\" onclick=\"Dialog.confirm('" + Web.Language.Language.getKeyValue("警告：您确认要还原此数据库文件吗？") + "', function() {AjaxFun('System/DataBase/Modi_Restore.aspx','action=save&type=bak&FileName=" + HttpContext.Current.Server.UrlEncode(listf[i].FileName) + "','" + Web.Language.Language.getKeyValue("正在还原数据库，请稍候......") + "');});return false;return false;\">" + Web.Language.Language.getKeyValue("还原")) + "</a> | "
                            + (IsDel ? "<a href=\"\" onclick=\"Dialog.confirm('" + Web.Language.Language.getKeyValue("警告：您确认要删除所选吗？") + "', function() {AjaxFun('System/DataBase/Del.aspx','FileName=" + HttpContext.Current.Server.UrlEncode(listf[i].FileName) + "',' ',function(){$('#DataBaseLog_" + i.ToString() + "').remove();});});return false;\">" + Web.Language.Language.getKeyValue("删除") + "</a>" : "")
                            + @"</td></tr>"
                        );
                        n++;
                    }
                }
            }
            catch (Exception err) { Error.WriteError(err); }
            finally
            {
                dirinfo = null;
                // A collection is forced after the listing, whether it succeeded or failed.
                GC.Collect();
            }

            return sb.ToString();
        }

        #endregion

        #region 自定义数据库备份

        /// <summary>
        /// 自定义任务 数据备份
        /// </summary>
        public static void AutoTaskBak(string Content, string WebPath)
        {
            // Content is task XML whose mdblink and baktype values are URL-decoded. For example,
            // mdblink "VelbeVio,Shop" with baktype "bak,zip" makes four BackUp calls: bak then zip
            // for each connection.
            if (!string.IsNullOrEmpty(Content))
            {
                XmlHelper xml = new XmlHelper("", Content);
                string mdblink = HttpUtility.UrlDecode(xml.GetValue("mdblink"));
                string baktype = HttpUtility.UrlDecode(xml.GetValue("baktype"));
                xml.Dispose();
                if (!string.IsNullOrEmpty(mdblink))
                {
                    // Names come from a plain comma split. Empty pieces, such as those from a
                    // trailing comma, are skipped below, but spaces are kept as part of the name.
                    string[] mdblist = mdblink.Split(','); 
                    foreach (string mdbname in mdblist)
                    {
                        if (!string.IsNullOrEmpty(mdbname))
                        {
                            // Substring checks, so one baktype value can request both formats. The
                            // result strings of BackUp are discarded.
                            if (baktype.Contains("bak"))
                            {
                                BackUp("0", mdbname, WebPath);
                            }
                            if (baktype.Contains("zip"))
                            {
                                BackUp("1", mdbname, WebPath);
                            }
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// 数据备份 0为bak、1为zip
        /// </summary>
        public static string BackUp(string Type, string mdbname)
        {
            // Uses the site's physical folder as the output root.
            return BackUp(Type, mdbname, Base.Fun.Management.RealDirectory());
        }

        /// <summary>
        /// 数据备份 0为bak、1为zip
        /// </summary>
        public static string BackUp(string Type, string mdbname, string WebPath)
        {
            // The result is a JavaScript array literal as text: ['1',message] on success and
            // ['0',message,'',0] on failure. It stays empty for any Type other than "0" or "1".
            string str = "";
            if (Type.Equals("0"))
            {
                #region 备份bak文件
                string FilePath = "";
                bool IsNotStudy = false, IsTrue = false;
                try
                {
                    #region 强制先Mssql2005无法备份
                    // The server's data file path decides where the .bak goes. If that file is
                    // missing on this machine, the backup is written into the data file's folder
                    // on the server. If it is visible locally, or the path is empty, the site's
                    // DbBack folder is used.
                    Base.DataBase.DataBase bll_db = new Base.DataBase.DataBase(mdbname);
                    Base.DataBase.Model.MdbMessage model_db = bll_db.ReadMdbMessage();
                    bll_db.Dispose();
                    if (model_db != null)
                    {
                        // Example: "E:\Data\shop.mdf" not present locally gives IsNotStudy false,
                        // so FilePath becomes "E:/Data/".
                        IsNotStudy = model_db.FileName.Length == 0 || Base.IO.File.isexist(model_db.FileName);
                        if (!IsNotStudy)
                        {
                            FilePath = model_db.FileName.Replace("\\", "/");
                            // Backslashes are normalised first so that LastIndexOf finds the
                            // folder end. A path with no slash makes Substring throw, which the
                            // catch turns into the local fallback.
                            FilePath = FilePath.Substring(0, FilePath.LastIndexOf("/"));
                            if (!FilePath.EndsWith("/"))
                            {
                                FilePath = FilePath + "/";
                            }
                        }
                    }

                }
                catch (Exception) { IsTrue = true; }

                // The local fallback is used when the file is visible locally or when reading the
                // details failed. The folder is created if missing.
                if (IsNotStudy || IsTrue)
                {
                    FilePath = "DbBack//";
                    if (!Directory.Exists(WebPath + FilePath))
                        Directory.CreateDirectory(WebPath + FilePath);
                }
                #endregion

                #region 备份
                // FilePath is empty only when the server returned no details and nothing threw;
                // that case is reported as no permission.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    Base.DataBase.DataBase bll = new Base.DataBase.DataBase(mdbname);
                    try
                    {
                        string Database = bll.ReadName();
                        // The name pattern mdbname_database_yyyy-MM-dd_random.bak is what
                        // DataBakList filters on.
                        string outputPath = FilePath + mdbname + "_" + Database + "_" + DateTime.Now.ToString("yyyy-MM-dd") + "_" + fun.GetGuidRandom(5, "1") + ".bak";
                        // A ':' marks an absolute server path such as "E:/Data/…", which is used
                        // as is. The relative "DbBack//" is prefixed with WebPath. Any exception
                        // becomes a failure result with the message escaped through
                        // JScript.htmltojavascriptNoS.
                        if (bll.BackupDatabase(Database, outputPath.Contains(":") ? outputPath : WebPath + outputPath))
                        {
                            // Only backups written into the site folder are passed to
                            // CreateConSoleMainSite with the add flag. Server-side backups just
                            // report their folder.
                            if (IsNotStudy)
                            {
                                Web.UI.Admin.WebIIS.DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, true, outputPath);
                                str = "['1','" + Web.Language.Language.getKeyValue("备份网站数据库成功。") + "']";
                            }
                            else
                            {
                                str = "['1','" + string.Format(Web.Language.Language.getKeyValue("备份网站数据库成功【数据库服务器】。位置为：{0}"), FilePath) + "','','0']";
                            }
                        }
                        else
                        {
                            str = "['0','" + Web.Language.Language.getKeyValue("无权对数据库进行备份。") + "','',0]";
                        }
                    }
                    catch (Exception ex) { str = "['0','" + JScript.htmltojavascriptNoS(ex.Message) + "','',0]"; }
                    finally { bll.Dispose(); }
                }
                else
                {
                    str = "['0','" + Web.Language.Language.getKeyValue("无权对数据库进行备份。") + "','',0]";
                }
                #endregion
                #endregion
            }
            else if (Type.Equals("1"))
            {
                #region 备份zip文件
                // Zip format: for each table, its structure goes to .syxml, and if the table has
                // rows, its data goes to .xml plus _Schema.xml. Stored functions go into one file,
                // and the folder is then compressed.
                DataTable dt = new DataTable();
                string WhereS = "*";
                string SubMdbName = Base.Fun.fun.GetGuidRandom(5, "1");
                // The temporary export folder is unique per call because of the random suffix. It
                // is deleted in finally whatever the outcome.
                string dir = WebPath + "DbBack//" + mdbname + SubMdbName + "/";
                IO.Dir.CheckDir(dir);
                Base.DataBase.DataBase bll_mdb = new Base.DataBase.DataBase(mdbname);
                Base.Conn.Database sqlh = new Base.Conn.Database(mdbname, false);
                string dataname, s;
                dataname = bll_mdb.ReadName();
                s = "";
                try
                {
                    #region 读取数据库
                    List<Table> list_Table = bll_mdb.ReadDataBase();
                    foreach (Table row in list_Table)
                    {
                        // The structure file is skipped when DataBaseToXml returns empty text.
                        s = Base.DataBase.DataWordType.DataBaseToXml(mdbname, row.Name);
                        if (s.Length > 0)
                        {
                            Base.IO.File.createfile(s, dir + row.Name + ".syxml");
                        }
                        dt = sqlh.GetData("Select " + WhereS + " From [" + row.Name + "]");
                        // Empty tables produce no data files. Restore therefore leaves such
                        // tables' current rows in place.
                        if (dt.Rows.Count > 0)
                        {
                            dt.TableName = row.Name;
                            dt.WriteXmlSchema(dir + row.Name + "_Schema.xml");
                            dt.WriteXml(dir + row.Name + ".xml");
                        }
                        dt.Clear(); dt.Dispose();
                    }
                    #endregion

                    #region 备份数据库存储过程
                    // All stored functions go into one file under the fixed name Restore runs
                    // last.
                    s = bll_mdb.ReadAllStoreFunction();
                    if (s.Length > 0)
                    {
                        Base.IO.File.createfile(s, dir + "VelbeVioSysTem_Storage.Fun");
                    }
                    #endregion

                    #region 压缩数据库
                    ZipClass bll_zip = new ZipClass();
                    // The zip path is relative to WebPath and follows the same naming pattern as
                    // .bak files, so DataBakList's filter covers both.
                    string ZipFileName = "DbBack//" + mdbname + "_" + dataname + "_" + DateTime.Now.ToString("yyyy-MM-dd") + "_" + fun.GetGuidRandom(5, "1") + ".zip";
                    if (!bll_zip.Compress(dir, WebPath + ZipFileName, true))
                    {
                        str = "['0','" + Web.Language.Language.getKeyValue("数据库导出ZIP文件失败。") + "']";
                    }
                    else
                    {
                        // A zip backup is passed to CreateConSoleMainSite with the add flag only
                        // when compression reported success.
                        Web.UI.Admin.WebIIS.DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, true, ZipFileName);
                        str = "['1','" + Web.Language.Language.getKeyValue("数据库导出ZIP文件成功。") + "']";
                    }
                    #endregion
                }
                catch (Exception err) { Error.WriteError(err); str = "['0','" + JScript.htmltojavascriptNoS(err.Message) + "','',0]"; }
                finally
                {
                    // Runs on success, failure and exception alike, so no partial export stays on
                    // disk.
                    IO.Dir.DelDir(dir);//删除临时文件夹中的临时备份文件
                    bll_mdb.Dispose();
                    sqlh.Dispose();
                }
                dt.Dispose();

                #endregion
            }
            return str;
        }

        /// <summary>
        /// 删除备份文件
        /// </summary>
        public static void Del(string FileName)
        {
            string WebPath = Base.Fun.Management.RealDirectory();
            // Names that resolve outside the backup folder are ignored silently. "../web.config"
            // resolves to the site root, fails the prefix check, and nothing is deleted.
            if (!IsInDir(WebPath + "DbBack//", WebPath + "DbBack//" + FileName))
            {
                return;
            }
            IO.File.DelFileNoDir(WebPath + "DbBack//" + FileName);
            // After deleting, the same relative path goes to CreateConSoleMainSite with the add
            // flag false.
            Web.UI.Admin.WebIIS.DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, false, "/DbBack//" + FileName);
        }

        /// <summary>
        /// Sends a backup file to the client. The name must resolve inside the backup folder,
        /// otherwise nothing is sent.
        /// </summary>
        public static void Down(string FileName)
        {
            string baseDir = Base.Fun.Management.RealDirectory("DbBack//");
            string path = baseDir + FileName;
            if (!IsInDir(baseDir, path))
            {
                return;
            }
            Base.IO.File.DownFile(path, FileName, false);
        }

        /// <summary>
        /// Both paths go through GetFullPath, so ".." segments and doubled separators are resolved
        /// before comparing. The comparison ignores case.
        /// </summary>
        private static bool IsInDir(string baseDir, string filePath)
        {
            // A null or empty path counts as outside.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            try
            {
                string root = global::System.IO.Path.GetFullPath(baseDir);
                // A trailing separator is appended so that a sibling folder sharing the prefix
                // does not match. "D:\site\DbBack\" does not match "D:\site\DbBackup\x.zip".
                if (!root.EndsWith(global::System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    root += global::System.IO.Path.DirectorySeparatorChar;
                }
                return global::System.IO.Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths GetFullPath cannot handle, such as those with illegal characters, are
                // treated as outside.
                return false;
            }
        }

        /// <summary>
        /// 删除网站配置的数据库连接
        /// </summary>
        /// <param name="LinkName">连接名称</param>
        public static bool DelWebConfigDataBase(string LinkName)
        {
            // Removes the <add> entry named LinkName from connectionStrings in the root
            // web.config, the root bin/CmsHtmlCmd.exe.config, and both files of every bound
            // domain. The method always returns true, and any exception reaches the caller.
            string WebPath = Base.Fun.Management.RealDirectory();
            Config bll_web = new Config(WebPath + "/web.config");
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("name", LinkName);
            bll_web.removeElement("//connectionStrings", "add", list);
            bll_web.saveConfigDoc();
            bll_web = null;

            bll_web = new Config(WebPath + "/bin/CmsHtmlCmd.exe.config");
            bll_web.removeElement("//connectionStrings", "add", list);
            bll_web.saveConfigDoc();
            bll_web = null;

            // Each changed config path is passed to File.createfile, the root ones by path alone.
            File.createfile("/web.config");
            File.createfile("/bin/CmsHtmlCmd.exe.config");

            // Each domain's Path is appended directly to WebPath and to the file names, so it is
            // expected to end with a separator.
            List<DoMain> li = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
            foreach (DoMain row in li)
            {
                bll_web = new Config(WebPath + row.Path + "web.config");
                bll_web.removeElement("//connectionStrings", "add", list);
                bll_web.saveConfigDoc();
                bll_web = null;
                bll_web = new Config(WebPath + row.Path + "bin/CmsHtmlCmd.exe.config");
                bll_web.removeElement("//connectionStrings", "add", list);
                bll_web.saveConfigDoc();
                bll_web = null;

                // The domain versions also pass the domain ID, and int.Parse throws on a
                // non-numeric ID.
                File.createfile(int.Parse(row.ID), row.Path + "web.config");
                File.createfile(int.Parse(row.ID), row.Path + "bin/CmsHtmlCmd.exe.config");
            }
            list.Clear();
            return true;
        }

        /// <summary>
        /// 修改或创建网站配置的数据库连接
        /// </summary>
        /// <param name="LinkName">连接名称</param>
        /// <param name="LinkType"> [0] => Access
        /// [1] => Access_2007
        /// [2] => MySql</param>
        /// <param name="LikeContent">连接字符串</param>
        public static bool AddWebConfigDataBase(string LinkName, string LinkType, string LikeContent)
        {
            bool IsSuccess = false;
            // Going by the switch rather than the parameter notes: "1" maps to Access_2007, "2" to
            // MySql, and "0" or any other value to Mssql.
            DataBaseType.SqlDataBaseType sqlDataBaseType = DataBaseType.SqlDataBaseType.Mssql;
            switch (LinkType)
            {
                case "1":
                    sqlDataBaseType = DataBaseType.SqlDataBaseType.Access_2007;
                    break;
                case "2":
                    sqlDataBaseType = DataBaseType.SqlDataBaseType.MySql;
                    break;
                default:
                    sqlDataBaseType = DataBaseType.SqlDataBaseType.Mssql;
                    break;
            }

            // The connection string is opened as a test first. An exception counts as failure, and
            // nothing is written to any config file unless the open succeeded.
            Base.Conn.Database sqlhelper = new Base.Conn.Database(LikeContent, sqlDataBaseType, false);
            try
            {
                IsSuccess = sqlhelper.Open();
            }
            catch (Exception) { }
            sqlhelper.Close();
            if (IsSuccess)
            {
                string WebPath = Base.Fun.Management.RealDirectory();//站点物理路径
                Config bll_web = new Config(WebPath + "web.config");
                Dictionary<string, string> list = new Dictionary<string, string>();
                list.Add("name", LinkName);
                list.Add("connectionString", LikeContent);
                // The provider name is the enum member name of the chosen type, such as "MySql".
                list.Add("providerName", EnumHelper.GetEnumName<DataBaseType.SqlDataBaseType>(sqlDataBaseType));
                // The entry is located by its name attribute, using the same name, connection
                // string and provider values in every file below.
                bll_web.modifyElement("//connectionStrings", "add", "name", LinkName, list);
                bll_web.saveConfigDoc();
                bll_web = null;
                File.createfile("/web.config");
                // Every *.config file in bin is updated, not only CmsHtmlCmd.exe.config.
                List<string> li = Base.IO.Dir.ReadDirFile(WebPath + "/bin/", "", false, "*.config");
                foreach (string row in li)
                {
                    bll_web = new Config(WebPath + "/bin/" + row);
                    bll_web.modifyElement("//connectionStrings", "add", "name", LinkName, list);
                    bll_web.saveConfigDoc();
                    bll_web = null;
                    File.createfile("/bin/" + row);
                }
                li.Clear();
                li = null;

                List<DoMain> li_domain = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                foreach (DoMain row in li_domain)
                {
                    // A domain with its own web.config gets the entry updated in place.
                    if (Base.IO.File.isexist(WebPath + row.Path + "web.config"))
                    {
                        bll_web = new Config(WebPath + row.Path + "web.config");
                        bll_web.modifyElement("//connectionStrings", "add", "name", LinkName, list);
                        bll_web.saveConfigDoc();
                        bll_web = null;
                    }
                    else
                    {
                        // A domain without a config gets a copy of the root Web.Config. That copy
                        // already holds the new entry because the root file was saved above, so
                        // only the domain-specific settings are adjusted.
                        IO.File.CopyFile(WebPath + "/Web.Config", WebPath + row.Path);
                        // HtmlPathDepth is set to the folder depth DirNum computes from the domain
                        // path.
                        int dirnum = Web.UI.Admin.WebIIS.DoMain.DirNum(row.Path);
                        bll_web = new Config(WebPath + row.Path + "Web.Config");
                        bll_web.modifyElement("HtmlPathDepth", dirnum.ToString());
                        Web.UI.Admin.WebIIS.DoMain bll_domain = new Web.UI.Admin.WebIIS.DoMain();
                        Model.Admin.WebIIS.DoMain model_domain = bll_domain.view(row.ID);
                        if (model_domain != null)
                        {
                            // FtpFile is "1" when the domain has a non-empty FtpIP and "0"
                            // otherwise. The domain's FTP, OSS and delete-source settings are then
                            // passed to CreateConSole.
                            bll_web.modifyElement("FtpFile", !string.IsNullOrEmpty(model_domain.FtpIP) && !string.IsNullOrEmpty(model_domain.FtpIP) && !string.IsNullOrEmpty(model_domain.FtpIP) ? "1" : "0");
                            Web.UI.Admin.WebIIS.DoMain.CreateConSole(row.Type, WebPath, model_domain.FtpIP, model_domain.FtpUName, model_domain.FtpUPass, model_domain.FtpPort, model_domain.FtpPassive, model_domain.FtpPath, false, true, model_domain.DelSourceFile == "1", row.Path + "Web.Config", row.Path, row.OssName);
                        }
                        bll_web.saveConfigDoc();
                        bll_web = null;
                    }
                    // Each domain's web.config path goes to File.createfile, whichever branch
                    // produced it.
                    File.createfile(row.Path + "web.config");

                }
                list.Clear();
            }
            return IsSuccess;
        }

        /// <summary>
        /// 删除指定天数的备份站点数据库
        /// </summary>
        public static void DelDay(string Day, string WebPath)
        {
            // Deletes every file in the backup folder whose age in days is at least Day. For
            // example, with Day "7", a file created 8 days ago is deleted and one created 3 days
            // ago is kept.
            string dir = WebPath + DataBaseDir;
            List<string> li = Base.IO.Dir.ReadDirFile(dir, true);
            foreach (string FileName in li)
            {
                // The creation date comes back as text and is parsed with DateTime.Parse. Age is
                // measured by Time.TimeBad with the day unit, between the formatted creation time
                // and now.
                DateTime date = DateTime.Parse(IO.File.ReadFileCreateDate(dir + FileName));
                // Day is parsed for each file, so a non-numeric Day throws on the first file and
                // nothing is deleted.
                if (Time.TimeBad(date.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "天") >= int.Parse(Day))
                {
                    IO.File.DelFileNoDir(dir + FileName);
                    // Each deleted file is passed to CreateConSoleMainSite with the add flag
                    // false, the same way Del does.
                    Web.UI.Admin.WebIIS.DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, false, "/DbBack//" + FileName);
                }
            }
        }

        /// <summary>
        /// 文件信息
        /// </summary>
        public struct sFileInfo
        {
            /// <summary>
            /// 文件名
            /// </summary>
            public string FileName;
            /// <summary>
            /// 文件创建信息
            /// </summary>
            public DateTime FileCreateTime;
            /// <summary>
            /// 文件大小
            /// </summary>
            public string FileSize;
        }
    }
}
