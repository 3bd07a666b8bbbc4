/*
 * Provides admin operations on registered data tables. Writes go through the data layer and, on
 * success, regenerate two kinds of derived output: per-table relation and field files under
 * /Template/System/DataBase/ via Create, and the editor scripts via CreateJS. Create walks from
 * one table to the tables linked to it. Del calls Create before deleting a table's own files, so
 * the linked tables are rewritten while the relation rows still exist. The static helpers each
 * create a fresh data-layer object, so they need no instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL;
using Base.Fun;
using System.Data;
using System.Web;
using Base.Cache;
using Base.IO;
using Base.Conn;
using Base.Log;
using Web.Language;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// Admin-side wrapper for registered data tables. Changes clear the "VelbeVioMdb_List" cache and
    /// rebuild the editor's Word.js and Setup_Config.js.
    /// </summary>
    public class Mdb
    {
        #region // 属性
        /// <summary>
        /// The instance methods share this data-layer object.
        /// </summary>
        Web.BLL.Admin.Tem.Mdb MBLL = new Web.BLL.Admin.Tem.Mdb();
        #endregion

        #region // 方法
        /// <summary>
        /// 创建数据表文件
        /// </summary>
        /// <param name="MdbId"></param>
        public static void Create(string MdbId)
        {
            // Uses the site's physical root as the base path.
            Create(MdbId, Management.RealDirectory());
        }
        /// <summary>
        /// 创建数据表文件
        /// </summary>
        /// <param name="MdbId"></param>
        /// <param name="path"></param>
        public static void Create(string MdbId,string path)
        {
            try
            {
                // Non-numeric ids are ignored without any message.
                if (fun.pnumeric(MdbId))
                {
                    Cache c = new Cache();
                    // Clears the cached field data for this table so the next read picks up the
                    // regenerated file.
                    c.clear("Word_" + MdbId);
                    c.Dispose();
                    // dit records every table id whose files have been written, so a table linked
                    // to the source more than once is written only once.
                    Dictionary<string, string> dit = new Dictionary<string, string>();
                    Base.IO.Dir.CheckDir(Base.IO.Dir.Combine(path, "/Template/System/DataBase/"));
                    Relation Re = new Relation();
                    Re.CreateRelationFile( path, MdbId );
                    Word.CreateWordFile( path, MdbId );
                    dit.Add(MdbId, MdbId);
                    // This overload only reads the relation rows for MdbId and writes nothing.
                    List<Web.Model.Admin.Tem.Relation> Relist = Re.CreateRelationFile(MdbId);
                    foreach (Web.Model.Admin.Tem.Relation ReM in Relist)
                    {
                        // Links are followed in both directions: a related table is written when
                        // the source is the main table, and a main table is written when the
                        // source is the related one. For example, with rows 5→7 and 9→5 and MdbId
                        // 5, files are written for 5, 7 and 9 in that order. Only one level is
                        // followed, so tables linked to 7 are not rewritten.
                        if (ReM.Mdbid.Equals(MdbId) && !dit.ContainsKey(ReM.Relationid)) { Re.CreateRelationFile(path, ReM.Relationid); Word.CreateWordFile(path, ReM.Relationid); dit.Add(ReM.Relationid, ReM.Relationid); }
                        if (ReM.Relationid.ToString().Equals(MdbId) && !dit.ContainsKey(ReM.Mdbid)) { Re.CreateRelationFile(path, ReM.Mdbid); Word.CreateWordFile(path, ReM.Mdbid); dit.Add(ReM.Mdbid, ReM.Mdbid); }
                    }
                    dit = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers cannot tell that generation
                // stopped part-way.
                Base.Error.Error.WriteError(ex);
            }
        }
        /// <summary>
        /// 读取数据库表
        /// </summary>
        /// <param name="SqlLink"></param>
        /// <returns></returns>
        public static string ReadDataBaseOption(string SqlLink, string s)
        {
            StringBuilder sb = new StringBuilder();
            // Reads every table of the given connection.
            Base.DataBase.DataBase velbevio = new Base.DataBase.DataBase(SqlLink);
            List<Base.DataBase.Model.Table> list = velbevio.ReadDataBase();
            bool b = false;
            // An empty link or "velbevio" means the system database, so table names are shown in
            // their display form there; other databases show raw names.
            if (SqlLink.Length == 0 || SqlLink.ToLower()=="velbevio")
            {
                b = true;
            }
            // One connection serves all display-name lookups in the loop and is disposed
            // afterwards.
            Database db = new Database();
            foreach (Base.DataBase.Model.Table m in list)
            {
                // The option value is always the raw name, and the entry matching s is selected by
                // a case-insensitive comparison.
                sb.Append("<option value=\"" + m.Name + "\"" + (s.Equals(m.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + (b ? ReadDateBaseName(m.Name, db) : m.Name) + "</option>");
            }
            db.Dispose();
            return sb.ToString();
        }
        /// <summary>
        /// 读取数据表名称
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string ReadDateBaseName(string Name,Database db)
        {
            // Looks up the display form of a table name through the log helper, reusing the
            // caller's open connection.
            return Base.Log.Log.ChineseTableName(0,"tablename",Name,db);
        }
        /// <summary>
        /// 添加验证
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public bool AddTrue( Web.Model.Admin.Tem.Mdb MdbModel )
        {
            bool result = true;
            // An Id that passes fun.pnumeric is checked with ExistID as an existing table,
            // otherwise Exist is used. The result is true when the count is positive.
            if( fun.pnumeric( MdbModel.Id ) )
            {
                result = MBLL.ExistID( MdbModel ) > 0;
            }
            else
            {
                result = MBLL.Exist( MdbModel ) > 0;
            }
            return result;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public bool Add( ref Web.Model.Admin.Tem.Mdb MdbModel )
        {
            bool result = true;
            // Insert's result replaces the caller's model through ref, giving it the new Id.
            MdbModel = MBLL.Insert( MdbModel );
            if( fun.pnumeric( MdbModel.Id ) )
            {
                Cache c = new Cache();
                c.clear( "VelbeVioMdb_List" );
                c.Dispose();
                Log.Add( LogType.Add, TablePrefix.GetTableName( "Tem_Mdb_List" ) );
                // The scripts are rebuilt after the list cache is cleared, so the editor sees the
                // new table.
                CreateJS();
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public bool Modiy( Web.Model.Admin.Tem.Mdb MdbModel )
        {
            bool result = true;
            // When no row is updated, the cache clear, log entry and script rebuild are all
            // skipped.
            if( MBLL.Udate( MdbModel ) == 0 )
            {
                result = false;
            }
            else
            {
                Cache c = new Cache();
                c.clear( "VelbeVioMdb_List" );
                c.Dispose();
                Log.Add( LogType.Modify, TablePrefix.GetTableName( "Tem_Mdb_List" ) );
                CreateJS();
            }
            return result;
        }
        /// <summary>
        /// 修改和库相关的表名称
        /// </summary>
        /// <param name="OldName"></param>
        /// <param name="NewName"></param>
        /// <returns></returns>
        public bool ModiTableName( string OldName, string NewName,string modelName)
        {
            // Always returns true; whether the rename succeeded is not reported.
            bool result = true;
            if( MBLL.UpdateTableName( OldName, modelName, NewName ) > 0 )
            {
                // The id is looked up by NewName, so this lookup has to follow the rename above.
                Create( Mdb.GetMdbID( NewName ) );
                //修改JS
                CreateJS();
            }
            return result;
        }
        /// <summary>
        /// 修改和库相关的表名称
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="modelName"></param>
        /// <returns></returns>
        public bool ModiTableName(string Name, string modelName)
        {
            bool result = true;
            string mdbId = GetMdbID(Name);
            if (fun.pnumeric(mdbId))
            {
                Web.Model.Admin.Tem.Mdb mdb = MBLL.Read(mdbId);
                // Regeneration happens only when a record exists and its stored title differs from
                // modelName, so saving an unchanged title writes nothing.
                if (mdb!=null && !modelName.Equals(mdb.Title))
                {
                    if (MBLL.UpdateTitle(mdbId, modelName) > 0)
                    {
                        Create(mdbId);
                        //修改JS
                        CreateJS();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 删除和库相关的表名称
        /// </summary>
        /// <param name="mdbname"></param>
        /// <returns></returns>
        public bool DelTableName(string mdbname)
        {
            bool result = true;
            string mdbId = GetMdbID(mdbname);
            // A name with no registered table leaves everything untouched, and the method still
            // returns true.
            if (fun.pnumeric(mdbId))
            {
                Del(mdbId);
            }
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Del( string id )
        {
            bool result = true;
            // id may hold several ids separated by commas. Delete gets the whole string, and the
            // follow-up work below runs only if it reports rows.
            if( MBLL.Delete( id ) == 0 )
            {
                result = false;
            }
            else
            {
                // Each piece is handled separately, and pieces that fail fun.pnumeric are skipped,
                // so "3,,x,5" processes 3 and 5.
                string[] s = id.Split( ',' );
                Class SWC = new Class();
                for( int a = 0; a < s.Length; a++ )
                {
                    if( fun.pnumeric( s[ a ] ) )
                    {
                        // Create runs while the relation rows still exist, so the tables linked to
                        // this one get their files rewritten. The table's own four files are
                        // deleted afterwards.
                        Create( s[ a ] );
                        File.DelFile( "/Template/System/DataBase/Relation_" + s[ a ] + "_Schema.yq" );
                        File.DelFile( "/Template/System/DataBase/Relation_" + s[ a ] + ".yq" );
                        File.DelFile( "/Template/System/DataBase/Word_" + s[ a ] + "_Schema.yq" );
                        File.DelFile( "/Template/System/DataBase/Word_" + s[ a ] + ".yq" );
                        // Each id is also passed to Class.MdbDel and StyleModule.MdbDel.
                        SWC.MdbDel( s[ a ] );
                        StyleModule SM = new StyleModule();
                        SM.MdbDel( s[ a ] );
                    }
                }
                Web.BLL.Admin.Tem.Relation ReBLL = new Web.BLL.Admin.Tem.Relation();
                // Relation rows and field rows are removed using the original id string only after
                // the per-id loop has finished.
                ReBLL.DeleteMdbID( id );
                Web.BLL.Admin.Tem.Word WBLL = new Web.BLL.Admin.Tem.Word();
                WBLL.DeleteMdb( id );
                Cache c = new Cache();
                c.clear( "VelbeVioMdb_List" );
                c.Dispose();
                Log.Add( LogType.Delete, TablePrefix.GetTableName( "Tem_Mdb_List" ) );
                CreateJS();
            }
            return result;
        }
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Mdb View( string id )
        {
            return MBLL.Read( id );
        }
        /// <summary>
        /// 查看列表
        /// </summary>
        /// <returns></returns>
        public string ViewList( string issetup )
        {
            return MBLL.View( Web.UI.Admin.System.SiteInfo.GetPageSize(), issetup );
        }
        /// <summary>
        /// 查询相同库和表存在数据表下拉
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string ViewOptionOnSqlLink( string id )
        {
            StringBuilder sb = new StringBuilder();
            Web.Model.Admin.Tem.Mdb mdbmodel = MBLL.Read( id );
            // An unknown id yields an empty string.
            if( mdbmodel != null )
            {
                // The candidates come from ReadList_NotRelation for the same SqlLink as the given
                // table.
                List<Web.Model.Admin.Tem.Mdb> MList = MBLL.ReadList_NotRelation( id, mdbmodel.SqlLink );
                foreach( Web.Model.Admin.Tem.Mdb m in MList )
                {
                    sb.Append( "<option value=\"" + m.Id + "\">" + m.Title + "</option>" );
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 查询存在数据表数据
        /// </summary>
        /// <returns></returns>
        public static string ViewOption( string id )
        {
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Tem.Mdb mdbbll = new Web.BLL.Admin.Tem.Mdb();
            // Only tables returned by ReadList_IsView are offered; the one whose Id equals id is
            // selected.
            List<Web.Model.Admin.Tem.Mdb> list = mdbbll.ReadList_IsView();
            foreach( Web.Model.Admin.Tem.Mdb m in list )
            {
                sb.Append( "<option value=\"" + m.Id + "\" " + ( id.Equals( m.Id ) ? "selected" : "" ) + ">" + m.Title + "</option>" );
            }
            return sb.ToString();
        }
        /// <summary>
        /// 读取第一个数据表
        /// </summary>
        /// <returns></returns>
        public static string ViewListOne()
        {
            new StringBuilder();
            // "0" is returned when there is no visible table.
            string Id = "0";
            Web.BLL.Admin.Tem.Mdb mdbbll = new Web.BLL.Admin.Tem.Mdb();
            List<Web.Model.Admin.Tem.Mdb> mdblist = mdbbll.ReadList_IsView();
            if( mdblist.Count > 0 )
            {
                Web.BLL.Admin.Tem.Class ClassReadBLL = new Web.BLL.Admin.Tem.Class();
                foreach( Web.Model.Admin.Tem.Mdb m in mdblist )
                {
                    // Prefers the first visible table that ExistMdbID reports as used by at least
                    // one class.
                    if( ClassReadBLL.ExistMdbID( m.Id ) > 0 )
                    {
                        Id = m.Id;
                        break;
                    }
                }
                // Falls back to the first visible table when the loop leaves an Id that does not
                // pass fun.pnumeric.
                if( !fun.pnumeric( Id ) )
                {
                    Id = mdblist[ 0 ].Id;
                }
            }
            return Id;
        }
        /// <summary>
        /// 查询存在数据表数据列表
        /// </summary>
        /// <returns></returns>
        public static string ViewList( string Id,string Url )
        {
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Tem.Mdb bll = new Web.BLL.Admin.Tem.Mdb();
            List<Web.Model.Admin.Tem.Mdb> list = bll.ReadList_IsView();
            foreach( Web.Model.Admin.Tem.Mdb m in list )
            {
                // Each link reloads the content area through AjaxFun with the table's id appended
                // to Url as mdbid; the current table gets class "dq".
                sb.Append( "<a href=\"#\" onclick=\"AjaxFun('" + Url + "&mdbid=" + m.Id + "', '', ' ', '.Rnr', '.Rnr');return false;\"" + ( m.Id.Equals( Id ) ? " class=\"dq\"" : "" ) + ">" + m.Title + "</a>" );
            }
            return sb.ToString();
        }
        /// <summary>
        /// 生成SYCms_Word.js文件
        /// </summary>
        /// <returns></returns>
        public bool CreateJS()
        {
            // Uses the site root for Setup_Config.js and the management root for Word.js.
            return CreateJS( Management.RealDirectory(), Management.RealManagementDirectory() );
        }
        /// <summary>
        /// 生成SYCms_Word.js文件
        /// </summary>
        /// <param name="WebPath"></param>
        /// <param name="AdminPath"></param>
        /// <returns></returns>
        public bool CreateJS( string WebPath, string AdminPath )
        {
            bool result = true;
            // Four script arrays go into Word.js and one object literal into Setup_Config.js. js4
            // is not written out; it collects the site-info field names used to query their
            // values.
            StringBuilder js1 = new StringBuilder(); //VelbeVioMdbList
            StringBuilder js2 = new StringBuilder(); //VelbeVioMdbLinkRelationWordList
            StringBuilder js3 = new StringBuilder(); //VelbeVioWordList
            StringBuilder js5 = new StringBuilder(); //SysList
            StringBuilder js6 = new StringBuilder(); //Setup_Config
            StringBuilder js4 = new StringBuilder( "" ); //网站信息字段
            try
            {
                // MdbList, MdbConn and WordList each get exactly one entry per table in this list,
                // in the same order, so index i in all three refers to the same table.
                List<Web.Model.Admin.Tem.Mdb> list = MBLL.Readlist_IsSetup();
                Web.BLL.Admin.Tem.Relation reBLL = new Web.BLL.Admin.Tem.Relation();
                Web.BLL.Admin.Tem.Word WordBll = new Web.BLL.Admin.Tem.Word();
                js1.Append( "var MdbList=[" );
                js2.Append( "var MdbConn=[" );
                js3.Append( "var WordList=[" );
                js5.Append("var SysList=[");
                // SysList starts with fixed built-in tokens. Entries with more than three elements
                // carry extra parameter names and codes, which are passed through as they stand.
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得当前内容ID") + "\",\"VELBEVIO_ID\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得几级栏目ID") + "\",\"VELBEVIO_Category\",1,\"Depth,Type\",\"T0_0,T0_1\",\"" + Web.Language.Language.getKeyValue("几") + ":Depth\"],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得当前栏目ID") + "\",\"VELBEVIO_ClassID\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得上级栏目ID") + "\",\"VELBEVIO_ParentID\",1,\"Type\",\"T0_1\"],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得栏目是否标识，返回[1,0]") + "\",\"VELBEVIO_ClassSelect\",1,\"Type,Word\",\"T0_1,T0_2\"],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得当前时间") + "\",\"VELBEVIO_Time\",1,\"Format,Add,Type\",\"T0_3,T0_4,T0_5\"],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得用户真实IP") + "\",\"VELBEVIO_ip\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得用户电脑、手机访问") + "\",\"VELBEVIO_useragent\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得用户操作系统") + "\",\"VELBEVIO_softname\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得用户浏览器") + "\",\"VELBEVIO_browser\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得当前地址") + "\",\"VELBEVIO_url\",1],");
                js5.Append("[\"" + Web.Language.Language.getKeyValue("获得上级页面地址") + "\",\"VELBEVIO_higherurl\",1],");
                js6.Append("var Setup_Config={");
                if (list.Count > 0)
                {
                    Word wBll = new Word();
                    foreach (Web.Model.Admin.Tem.Mdb m in list)
                    {
                        // An empty SqlLink is written as the default connection name and any other
                        // link in lower case, so the script always has a non-empty connection
                        // value.
                        js1.Append( "[\"" + JScript.htmltojavascript(fun.FNoSql(m.Title)) + "\",\"" + m.Shortname + "\",\"" + m.Mdbname + "\",\"" + m.Id + "\",\"" + m.IsView + "\",\"" + ( string.IsNullOrEmpty( m.SqlLink ) ? "velbevio" : m.SqlLink.ToLower() ) + "\"]," );
                        List<Web.Model.Admin.Tem.RelationMdb> Relist = reBLL.ReadRelationListNameWord( m.Id );//关联表
                        js2.Append("[");
                        if (Relist.Count > 0) {
                            foreach (Web.Model.Admin.Tem.RelationMdb ReM in Relist)
                            {
                                js2.Append( "[\"" + ReM.MdbName + "\",\"" + wBll.ViewName(ReM.MdbWordID) + "\",\"" + wBll.ViewName(ReM.RelationWordId) + "\",\"" + ( string.IsNullOrEmpty( ReM.SqlLink ) ? "velbevio" : ReM.SqlLink.ToLower() ) + "\"]," );
                            }
                            // The last inner element's trailing comma is removed before the inner
                            // array is closed; the same idiom closes every array below.
                            if (js2.ToString().EndsWith(","))
                            {
                                js2 = js2.Remove(js2.Length - 1, 1);
                            }
                        }
                        js2.Append( "]," );
                        List<Web.Model.Admin.Tem.Word> Wlist = WordBll.ReadList( m.Id );//字段
                        js3.Append( "[" );
                        if (Wlist.Count > 0)
                        {
                            foreach (Web.Model.Admin.Tem.Word W in Wlist)
                            {
                                // Fields whose IsDefault passes fun.pnumeric are left out of
                                // WordList.
                                if (!fun.pnumeric(W.IsDefault))
                                {
                                    js3.Append("[\"" + JScript.htmltojavascript(fun.FNoSql(W.Title)) + "\",\"" + W.Wordname + "\"," + W.Type + "," + W.Show + "," + W.Search + "," + W.Sort + "," + W.Get + "," + W.IsProperty + "," + W.Iscolstat + "],");
                                }
                            }
                            if (js3.ToString().EndsWith(","))
                            {
                                js3 = js3.Remove(js3.Length - 1, 1);
                            }
                        }
                        js3.Append("],");
                    }
                }
                // list is reused from here on for the tables whose fields are offered in SysList
                // and whose data is added to Setup_Config.
                list = MBLL.Readlist_IsSetupOne();
                WebSiteInfo WebSiteInfoBLL = new WebSiteInfo();
                List<Web.Model.Admin.Tem.WebSiteInfo> Silist = WebSiteInfoBLL.ViewData();
                if (Silist.Count > 0)
                {
                    foreach (Web.Model.Admin.Tem.WebSiteInfo M in Silist)
                    {
                        js5.Append("[\"" + JScript.htmltojavascript(fun.FNoSql(M.Title)) + "\",\"" + M.WordName + "\"],");
                        // js4 grows into a column list such as "A,B,", which is trimmed below to
                        // "A,B" before the query.
                        js4.Append(fun.FNoSql(M.WordName) + ",");
                    }
                }
                if (js4.Length > 0)
                {
                    js4 = js4.Remove(js4.Length - 1, 1);
                    Web.BLL.Admin.System.SiteInfo siBLL = new Web.BLL.Admin.System.SiteInfo();
                    // Only the first row of the result is used, and each of its columns becomes
                    // one 'name':'value' pair.
                    DataTable dt = siBLL.Read_DataTable(js4.ToString());
                    if (dt.Rows.Count > 0)
                    {
                        for (int a = 0; a < dt.Columns.Count; a++)
                        {
                            js6.Append(  "'" + JScript.htmltojavascript(fun.FNoSql(dt.Columns[a].ToString()))  + "':'" + JScript.htmltojavascript(fun.FNoSql(dt.Rows[0][a].ToString())) + "',");
                        }
                    }
                    dt.Dispose();
                }
                if( list.Count > 0 )
                {
                    foreach( Web.Model.Admin.Tem.Mdb mModel in list )
                    {
                        List<Web.Model.Admin.Tem.Word> WList = WordBll.ReadList( mModel.Id );
                        if( WList.Count > 0 )
                        {
                            foreach( Web.Model.Admin.Tem.Word m in WList )
                            {
                                // Labels take the form "{table}field" and values "short.field";
                                // for example, table title T with Shortname t and field title F
                                // named f give "{T}F" and "t.f".
                                js5.Append("[\"{" + JScript.htmltojavascript(fun.FNoSql(mModel.Title)) + "}" + JScript.htmltojavascript(fun.FNoSql(m.Title)) + "\",\"" + mModel.Shortname + "." + m.Wordname + "\"],");
                            }
                        }
                        // Whatever ReadMdbMessage returns is appended to the object text
                        // unchanged.
                        js6.Append( MBLL.ReadMdbMessage( mModel.Mdbname, mModel.Shortname ) );
                    }
                }
                // Each outer array is trimmed of its trailing comma and terminated with "];" and a
                // line break.
                if( js1.ToString().EndsWith( "," ) )
                {
                    js1 = js1.Remove( js1.Length - 1, 1 );
                }
                js1.Append( "];\r\n" );
                if( js2.ToString().EndsWith( "," ) )
                {
                    js2 = js2.Remove( js2.Length - 1, 1 );
                }
                js2.Append( "];\r\n" );
                if( js3.ToString().EndsWith( "," ) )
                {
                    js3 = js3.Remove( js3.Length - 1, 1 );
                }
                js3.Append( "];\r\n" );
                if( js5.ToString().EndsWith( "," ) )
                {
                    js5 = js5.Remove( js5.Length - 1, 1 );
                }
                js5.Append("];\r\n");
                // The object is closed with an empty-key entry instead of being trimmed, so the
                // comma after the last pair stays valid.
                js6.Append( "\"\":\"\"}" );
                // The doubled-comma replacement applies only to the SysList text.
                string js = js1.ToString() + js2.ToString() + js3.ToString() + js5.ToString().Replace(",,",",");
                // Both files are written only after every part is built, so an exception above
                // leaves the existing files in place.
                Base.IO.File.createfile( js, AdminPath + "Js/Word.js" );
                Web.UI.Admin.System.TaskMess.Add_Js( "Js/Word.js" );
                Base.IO.File.createfile( js6.ToString(), WebPath + "js/Setup_Config.js" );
                File.createfile("/js/Setup_Config.js");
            }
            catch (Exception ex)
            {
                // Any failure returns false after the error is logged.
                result = false;
                Base.Error.Error.WriteError(ex);
            }
            return result;
        }
        /// <summary>
        /// 获得数据库表对应的编号
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static string GetMdbID( string TableName )
        {
            // Each static helper creates a new data-layer object per call.
            Web.BLL.Admin.Tem.Mdb MBLL = new Web.BLL.Admin.Tem.Mdb();
            return MBLL.GetMdbID( TableName );
        }
        /// <summary>
        /// 获得数据库表简称
        /// </summary>
        /// <param name="MdbID"></param>
        /// <returns></returns>
        public static string GetShortName( string MdbID )
        {
            Web.BLL.Admin.Tem.Mdb MBLL = new Web.BLL.Admin.Tem.Mdb();
            return MBLL.GetShortName( MdbID );
        }
        /// <summary>
        /// 获得数据库表名称
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static string GetTableName( string ModelID )
        {
            Web.BLL.Admin.Tem.Mdb MBLL = new Web.BLL.Admin.Tem.Mdb();
            return MBLL.GetTableName( ModelID );
        }
        /// <summary>
        /// 获得数据库表对应的编号
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="SqlLink"></param>
        /// <returns></returns>
        public static string GetMdbID( string TableName, string SqlLink )
        {
            Web.BLL.Admin.Tem.Mdb MBLL = new Web.BLL.Admin.Tem.Mdb();
            return MBLL.GetMdbID( TableName, SqlLink );
        }
        /// <summary>
        /// 执行表的状态操作
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string Operate( string id )
        {
            string result = "";
            Database db = new Database();
            try
            {
                Web.Model.Admin.Tem.Mdb MdbModel = MBLL.Read( id );
                if( MdbModel != null )
                {
                    // Toggles visibility: "0" becomes "1" and any other value becomes "0". The new
                    // value is returned, or an empty string when the table is not found or an
                    // error is logged.
                    if( MdbModel.IsView.Equals( "0" ) )
                    {
                        MBLL.SetIsView( id, "1" );
                        result = "1";
                    }
                    else
                    {
                        MBLL.SetIsView( id, "0" );
                        result = "0";
                    }
                }
                // The log entry is written even when no table was found.
                Log.Add( LogType.Operate, TablePrefix.GetTableName( "Tem_Mdb_List" ) );
            }
            catch( Exception ex )
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                db.Dispose();
            }
            return result;
        }
        #endregion
    }
}
