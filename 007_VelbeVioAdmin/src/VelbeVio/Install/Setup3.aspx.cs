/*
 * Runs the installer step that writes the database settings into the site's config files and then
 * creates or checks the database. It answers the form post with an HTML fragment. On a first GET
 * it fills the form from the current "VelbeVio" connection string. A post carrying "set" goes
 * through StartInstall_Click: setWebConfig runs first, then CreateData or ExistData when the
 * SetupVelbeVio app setting is "1", otherwise CreateDataBase, which builds tables from XML and
 * seeds rows, optionally followed by TestData. Every helper builds its connection through
 * CreateMdbSqlStr and reports failure as a message string, where "0" or empty means success; all
 * file paths hang off sitedir, which Page_Load sets first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.Conn;
using Base.DataBase;
using Web.Model;
using Web.BLL;
using Web.UI;
using System.IO;
using System.Xml;
using System.Security.Principal;
using Web.UI.Admin;
using SqlDataBaseType = Base.DataBase.DataBaseType.SqlDataBaseType;

namespace VelbeVio.Install
{
    public partial class Setup3 : System.Web.UI.Page
    {
        /// <summary>
        /// 站点根目录
        /// </summary>
        string sitedir;
        /// <summary>
        /// Holds the SetupVelbeVio app setting. When it is "1", the post handler only creates or
        /// checks the database and then links to Setup_Restore.aspx (Login.aspx for Access). It
        /// skips table creation and seeding, and Page_Load also relabels the button.
        /// </summary>
        protected string SetupVelbeVio = "";
        protected string SetupVelbeVioName = "创建数据库";

        /// <summary>
        /// Database type exposed to the page markup. getConnstrInfo replaces it with "Access",
        /// "SQLite", "MySql" or "SqlServer" according to the configured connection.
        /// </summary>
        protected string ConnStringVersion = "SqlServer";

        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();

            Response.CacheControl = "no-cache";
            SetupVelbeVio = fun.getapp("SetupVelbeVio");
            if (SetupVelbeVio.Equals("1"))
            {
                SetupVelbeVioName = "进入下一步";
            }

            // Must be set before StartInstall_Click runs, because every helper appends relative
            // paths such as "Install\SQL\Table\" or "web.config" directly to this mapped root.
            sitedir = Server.MapPath("~/");
            // Raised to 10000 seconds so table creation and the test-data restore can finish
            // inside this single request.
            this.Page.Server.ScriptTimeout = 10000;
            string post = Request.Form["set"];//取得参数值
            // Any non-empty "set" field triggers the install. Response.End then stops normal page
            // rendering, so the client receives only the fragment written by the handler.
            if (post != null && post != string.Empty)
            {
                StartInstall_Click();
                Response.End();
            }
            // The form is pre-filled only on a first load, so values a user typed survive a
            // postback.
            if (!this.Page.IsPostBack)
            {
                getConnstrInfo();
            }
        }

        //提交数据库参数设置
        protected void StartInstall_Click()
        {
            string s_DbType = Fetch.post("DbType");
            string server = Fetch.post("datasource");
            string dbname = Fetch.post("initialcatalog");
            string user = Fetch.post("userid");
            // Only the password is passed through fun.UrlDecode, so the client is expected to send
            // it URL-encoded; the other fields are used as posted.
            string pwd = fun.UrlDecode(Fetch.post("password"));
            string VelbeVio_RunKeystr = Fetch.post("VelbeVio_RunKey");
            string s_autocreate = Fetch.post("autocreate");
            string s_TablePrefix = Fetch.post("TablePrefix");
            string c_testdata = Fetch.post("testdata");
            string s_AccessPath = Fetch.post("AccessPath");
            // The config files are rewritten before any database work. If a later database step
            // fails, the new settings are already on disk. Any result other than "0" stops here
            // with a retry link.
            string str = setWebConfig(s_DbType, server, user, pwd, dbname, s_AccessPath, VelbeVio_RunKeystr, s_TablePrefix);
            if (str != "0")
            {
                Response.Write(str + "&nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"> <span style=\"color:Blue\">重新操作</span>");
                Response.End();
            }
            if (SetupVelbeVio.Equals("1"))
            {
                string data = "";
                // In this mode, autocreate "1" only creates an empty database or file. Otherwise
                // the code only checks that the target exists or can be opened. No tables are
                // built on either path.
                if (s_autocreate.Equals("1"))
                {
                    data = CreateData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                else
                {
                    data = ExistData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                if (!string.IsNullOrEmpty(data))
                {
                    Response.Write(data + "&nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"><span style=\"color:Blue\">重新操作</span>");
                    Response.End();
                }
                else
                {
                    // An Access install goes straight to login; other types continue to the
                    // restore page to load their data.
                    if (s_DbType.Equals("Access"))
                    {
                        str = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Login.aspx\"><span style=\"color:blue\">单击登录</span>";
                    }
                    else
                    {
                        str = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup_Restore.aspx\"><span style=\"color:blue\">进行下一步操作</span>";
                    }
                }
            }
            else
            {
                // CreateDataBase returns "0" on success and an error text on failure.
                str = CreateDataBase(s_autocreate, s_DbType, server, user, pwd, dbname, s_AccessPath, c_testdata);
                if (str != "0")
                {
                    Response.Write(str + " &nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"><span style=\"color:Blue\">重新操作</span>");
                    Response.End();
                }
                else
                {
                    // Test data is restored only for non-Access types, so an Access install with
                    // testdata "1" gets only the XML seed rows from CreateDataBase. Example:
                    // testdata "1" with DbType "MySql" runs TestData, and on success links to
                    // Setup4.aspx?testdata=true.
                    if (c_testdata.Equals("1") && !s_DbType.Equals("Access"))
                    {
                        str = TestData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                        if (string.IsNullOrEmpty(str))
                        {
                            str = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup4.aspx?testdata=true\"><span style=\"color:blue\">进行下一步操作</span>";
                        }
                        else
                        {
                            Response.Write(str + " &nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"><span style=\"color:Blue\">重新操作</span>");
                            Response.End();
                        }
                    }
                    else
                    {
                        str = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup4.aspx\"><span style=\"color:blue\">进行下一步操作</span>";
                    }
                }
            }
            // Only success messages reach this point; every failure path has already ended the
            // response.
            Response.Write(str);
            Response.End();
        }

        /// <summary>
        /// 还原测试数据
        /// </summary>
        /// <param name="s_DbType">数据库类型</param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="dbname"></param>
        /// <param name="s_AccessPath"></param>
        /// <returns></returns>
        protected string TestData(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath)
        {
            // Returns an empty string on success and an error text otherwise.
            string data = "";
            Base.IO.ZipClass z = new Base.IO.ZipClass();
            // The bundled test package is extracted into the site root; any extraction error text
            // from ZipClass is appended to the message.
            if (z.UnZipFile(sitedir + "Install/TestData/VelbeVio_Test.zip", sitedir, "", true))
            {
                // Lists the .zip files in DbBack after extraction. Only the first entry returned
                // is restored, and an empty folder counts as failure.
                List<string> list = Base.IO.Dir.ReadDirFile(sitedir + "DbBack/", "", false, "*.zip");
                if (list.Count > 0)
                {
                    SqlDataBaseType SqlLinkStr = 0;
                    string ConnectionString = "";

                    // The connection is built from the posted values, so the restore targets the
                    // database just configured rather than one read back from web.config.
                    ConnectionString = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, out SqlLinkStr);

                    bool rtn = Web.UI.Admin.System.DataBase.Restore("VelbeVio", ConnectionString, SqlLinkStr, "/DbBack/" + list[0].ToString(), sitedir, "Manager_MenuClass,Manager_MenuFiles,WebSiteInfo");
                    if (!rtn)
                    {
                        data = "错误：还原测试数据及模板失败。";
                    }
                    
                }
                else
                {
                    data = "错误：还原测试数据及模板失败。";
                }
            }
            else
            {
                data = "错误：还原测试数据及模板失败。" + z.ErrMessage;
            }
            return data;
        }

        protected string ExistData(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath)
        {
            // An empty result means the target is usable.
            string data = "";

            // File-based types are checked only for existence, using s_AccessPath as posted,
            // without the Server.MapPath step CreateData applies.
            if (s_DbType.Equals("Access") || s_DbType.Equals("SQLite"))
            {
                //路径
                if (!Base.IO.File.isexist(s_AccessPath))
                {
                    data = "数据库文件不存在，请检查数据库地址或选择自动建立数据库。";
                }
            }
            else
            {
                SqlDataBaseType SqlLinkStr = 0;
                string ConnectionString = "";

                ConnectionString = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, out SqlLinkStr);

                // Server types must accept a connection to dbname itself. A false Open and a
                // thrown exception both become the returned message.
                Database db = new Database(ConnectionString, SqlLinkStr, false);
                try
                {
                    if (!db.Open())
                    {
                        data = "连接失败，请检查输入项。";
                    }
                }
                catch (Exception e)
                {
                    // The exception text goes through fun.NoSql before it is returned for display.
                    data = Base.Fun.fun.NoSql(e.Message);
                }
                finally
                {
                    // Disposing in finally releases the connection even when Open throws.
                    db.Dispose();
                }
            }

            return data;
        }

        protected string CreateData(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath)
        {
            // An empty result means success. That includes the case where an Access or SQLite file
            // already exists, because nothing is created then.
            string data = "";
            SqlDataBaseType SqlLinkStr = 0;
            string ConnectionString = "";

            // The connection names "master" because the target database does not exist yet. The
            // same name goes into the Database= key for MySql as well.
            ConnectionString = CreateMdbSqlStr(s_DbType, server, "master", user, pwd, s_AccessPath, out SqlLinkStr);

            Base.DataBase.DataBase db = new Base.DataBase.DataBase(ConnectionString, SqlLinkStr);
            if (s_DbType.Equals("Access"))
            {
                // The posted path is site-relative here, for example "/DataBase/VelbeVio.mdb" maps
                // under the site root. Its folder is created first so CreateDataBase can write the
                // file.
                s_AccessPath = Server.MapPath("~/" + s_AccessPath);
                if (!Base.IO.File.isexist(s_AccessPath))
                {
                    string path = Path.GetDirectoryName(s_AccessPath);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    data = db.CreateDataBase(s_AccessPath);
                }
            }
            else if (s_DbType.Equals("SQLite"))
            {
                // SQLite follows the same rule as Access: map the path, create the folder if
                // needed, and create the file only when it is missing.
                s_AccessPath = Server.MapPath("~/" + s_AccessPath);
                if (!System.IO.File.Exists(s_AccessPath))
                {
                    string path = Path.GetDirectoryName(s_AccessPath);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    data = db.CreateDataBase(s_AccessPath);
                }
            }
            else
            {
                // Server types create the database named dbname over the "master" connection
                // opened above.
                data = db.CreateDataBase(dbname);
            }
            return data;
        }

        private string CreateMdbSqlStr(string s_DbType, string server, string dbname, string user, string pwd, string s_AccessPath, out SqlDataBaseType SqlLinkStr)
        {
            // Maps the posted type to a connection string and a SqlDataBaseType. Any type other
            // than "Access", "SQLite" or "MySql" falls through to SqlServer.
            string ConnectionString = "";
            if (s_DbType.Equals("Access"))
            {
                // The file path is stored behind an "{app}" marker, which getConnstrInfo strips
                // when reading it back. Example: "/DataBase/VelbeVio.mdb" becomes
                // "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={app}/DataBase/VelbeVio.mdb;".
                ConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", "{app}" + s_AccessPath);
                SqlLinkStr = SqlDataBaseType.Access;
            }
            else if (s_DbType.Equals("SQLite"))
            {
                ConnectionString = string.Format("New=False;Compress=True;Synchronous=Off;UTF8Encoding=True;Version=3;Data Source={0};Pooling=True;Min Pool Size=3;Max Pool Size=10;Connect Timeout=30;", "{app}" + s_AccessPath);
                SqlLinkStr = SqlDataBaseType.SQLite;
            }
            else if (s_DbType.Equals("MySql"))
            {
                // MySql uses the Uid and Pwd keys while SqlServer uses User and Password.
                // getConnstrInfo tries both spellings when it parses the string back.
                ConnectionString = string.Format("Server={0};Database={1};Uid={2};Pwd={3};Charset=utf8;", server, dbname, user, pwd);
                SqlLinkStr = SqlDataBaseType.MySql;
            }
            else
            {
                ConnectionString = string.Format("Server={0};Database={1};User={2};Password={3};", server, dbname, user, pwd);
                SqlLinkStr = SqlDataBaseType.SqlServer;
            }
            return ConnectionString;
        }

        /// <summary>
        /// 建库
        /// </summary>
        /// <param name="s_DbType">数据库类型</param>
        /// <param name="server">服务器</param>
        /// <param name="user">账号</param>
        /// <param name="pwd">密码</param>
        /// <param name="dbname">数据库名称</param>
        /// <param name="s_AccessPath">数据库路径</param>
        /// <param name="c_testdata">导入测试数据</param>
        /// <returns></returns>
        protected string CreateDataBase(string s_autocreate, string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath, string c_testdata)
        {
            // "0" is the success value that StartInstall_Click checks for.
            string data = "0";
            try
            {
                string createdata = "";
                // The database or file must exist, or be created, before any tables are built. A
                // non-empty message from that step is returned unchanged.
                if (s_autocreate.Equals("1"))
                {
                    createdata = CreateData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                else
                {
                    createdata = ExistData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                if (string.IsNullOrEmpty(createdata))
                {
                    SqlDataBaseType SqlLinkStr = 0;
                    string ConnectionString = "";

                    // Unlike CreateData, this connection names dbname itself, because the tables
                    // go into the target database.
                    ConnectionString = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, out SqlLinkStr);

                    string sqlDataValue = "";
                    // Each file in Install\SQL\Table is an XML table definition applied in list
                    // order. The loop stops at the first failure, and an empty folder leaves
                    // create true.
                    List<string> filelist = Base.IO.Dir.ReadDirFile(sitedir + "Install\\SQL\\Table\\", true);
                    bool create = true;
                    foreach (string path in filelist)
                    {
                        create = Base.DataBase.DataWordType.XmlToDataBase(ConnectionString, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Table\\" + path));
                        if (!create)
                        {
                            break;
                        }
                    }

                    if (create)
                    {
                        Database db = new Database(ConnectionString, SqlLinkStr, false);
                        //MySql 表名区分大小写：会员 DAL 也写作 All_users，同 db/schema.sql 建视图
                        if (SqlLinkStr == SqlDataBaseType.MySql) db.ExeSql("CREATE OR REPLACE VIEW [All_users] AS SELECT * FROM [All_Users]");
                        // The super-admin role insert decides whether seeding runs. If it fails,
                        // the database error from db.ErrMessage is reported.
                        bool isAdmin = db.ExeSql("INSERT INTO [Manager_Roles]([RoleName],[RoleDescription])VALUES (@RoleName,@RoleDescription)"
                                                , db.CreateParameter("@RoleName", "超级管理员",DbType.String)
                                                , db.CreateParameter("@RoleDescription", "超级管理员具有所有权限",DbType.String));//创建超级管理员
                        if(isAdmin)
                        {
                            // Other.xml is applied only when it has content. The four seed files
                            // are applied only when testdata is "1", and the results of
                            // XmlToDataBaseValue are not checked.
                            if (c_testdata.Equals("1"))
                            {
                                sqlDataValue = Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\Other.xml");
                                if (sqlDataValue.Length > 0)
                                {
                                    Base.DataBase.DataWordType.XmlToDataBaseValue(ConnectionString, SqlLinkStr, sqlDataValue);
                                }
                            }

                            if (c_testdata.Equals("1"))
                            {
                                Base.DataBase.DataWordType.XmlToDataBaseValue(ConnectionString, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\Menu.xml"));
                                Base.DataBase.DataWordType.XmlToDataBaseValue(ConnectionString, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\All_Users.xml"));
                                Base.DataBase.DataWordType.XmlToDataBaseValue(ConnectionString, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\WebSiteInfo.xml"));
                            }
                        }
                        else
                        {
                            data = "数据库创建失败，<br/>请选择其它数据库类型再次安装。<br/>" + Base.Fun.fun.NoSql(db.ErrMessage) + "]。";
                        }
                        db.Dispose();
                    }
                    else
                    {
                        data = "数据库创建失败。";
                    }
                }
                else
                {
                    data = createdata;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the returned message, with its stack trace, passed through
                // fun.NoSql.
                data = fun.NoSql(ex.Message + ex.StackTrace);
            }
            return data;
        }

        /// <summary>
        /// 写配置文件
        /// </summary>
        /// <param name="VelbeVio_RunKeystr"></param>
        protected string setWebConfig(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath, string VelbeVio_RunKeystr,string s_TablePrefix)
        {
            // Returns "0" on success, or an error text when the expected nodes are missing or an
            // exception occurs.
            string data = "0";
            try
            {
                FileInfo fi = new FileInfo(sitedir + "web.config");
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the config file.
                doc.XmlResolver = null;
                doc.Load(fi.FullName);

                bool process = false;
                bool create = false;

                //替换密匙
                foreach (XmlNode item in doc["configuration"]["appSettings"]) //修改
                {
                    // process becomes true for any add entry in appSettings, not only the run key.
                    // It therefore records that the section has entries at all.
                    if (item.Name == "add")
                    {
                        if (item.Attributes.GetNamedItem("key").Value.ToLower().Equals("velbevio_runkey"))
                        {
                            item.Attributes.GetNamedItem("value").Value = VelbeVio_RunKeystr;
                        }
                        process = true;
                    }
                }
                // web.config is saved here and may be loaded and rewritten again by the loop
                // below, since it also matches *.config.
                doc.Save(fi.FullName);

                //替换数据库连接字符
                List<string> list = Base.IO.Dir.ReadDirFile(sitedir, "*.config");
                SqlDataBaseType SqlLinkStr = 0;
                string ConnectionStr = "";
                // Every *.config in the site root is rewritten if it starts with an XML
                // declaration, is not a *_Log.config file, and has a connectionStrings section.
                // The same XmlDocument is reloaded for each file.
                for (int i = 0; i < list.Count; i++)
                {
                    fi = new FileInfo(sitedir + list[i]);
                    if (!fi.FullName.Contains("_Log.config") && Base.IO.File.ReadFile(fi.FullName).Contains("<?xml version=\"1.0\""))
                    {
                        doc.Load(fi.FullName);
                        if (doc.SelectNodes("//configuration//connectionStrings").Count > 0)
                        {
                            foreach (XmlNode item in doc["configuration"]["connectionStrings"]) //修改
                            {
                                if (item.Name == "add")
                                {
                                    // Only the entry named "velbevio" (in any letter case) is
                                    // rewritten, but create is set for any add entry in the
                                    // section.
                                    if (item.Attributes.GetNamedItem("name").Value.ToLower().Equals("velbevio"))
                                    {
                                        ConnectionStr = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, out SqlLinkStr);
                                        item.Attributes.GetNamedItem("connectionString").Value = ConnectionStr;
                                        // GetNamedItem returns null when providerName is absent.
                                        // The resulting exception is caught, and the attribute is
                                        // created with the enum name instead.
                                        try
                                        {
                                            item.Attributes.GetNamedItem("providerName").Value = (EnumHelper.GetEnumName(SqlLinkStr));
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute attr = doc.CreateAttribute("providerName");
                                            attr.Value = (EnumHelper.GetEnumName(SqlLinkStr));
                                            item.Attributes.SetNamedItem(attr);
                                        }
                                    }
                                    create = true;
                                }
                            }


                            //替换表头
                            if (!string.IsNullOrEmpty(s_TablePrefix))
                            {
                                // A non-empty prefix is written into the tableprefix setting of
                                // each config file that has a connectionStrings section. An empty
                                // prefix leaves the existing value.
                                foreach (XmlNode item in doc["configuration"]["appSettings"]) //修改
                                {
                                    if (item.Name == "add")
                                    {
                                        if (item.Attributes.GetNamedItem("key").Value.ToLower().Equals("tableprefix"))
                                        {
                                            item.Attributes.GetNamedItem("value").Value = s_TablePrefix;
                                        }
                                        process = true;
                                    }
                                }
                            }
                            doc.Save(fi.FullName);
                        }
                    }
                }

                // Fails when no appSettings add entry was seen in web.config or no
                // connectionStrings add entry in any config file. Example: if no config has
                // connectionStrings, create stays false and this message is returned.
                if (process == false || create == false)
                {
                    data = "配置Web.Config文件出错!请检查此文件的节点是否与原安装包内此文件节点是否一致";
                }
                doc = null;
            }
            catch (Exception ex)
            {
                data = fun.NoSql(ex.Message + ex.StackTrace);
            }
            return data;
        }

        protected void showError(string errinfo)
        {
            Response.Write(errinfo);
            Response.End();
        }

        protected void getConnstrInfo()
        {
            string datasource = "";
            string userid = "";
            string userpass = "";
            string initialcatalog = "";
            string AccessPath = "";

            string str = "Server=(local);User=sa;Password=sa;Database=VelbeVio;";

            str = fun.GetConnectionstrings("VelbeVio");

            fun.GetProviderName("VelbeVio");
            // Which fields get filled depends on the configured database type. Unknown types take
            // the SqlServer parsing branch.
            SqlDataBaseType ConnStringType = DataBaseType.GetDataBaseType("VelbeVio");
            switch (ConnStringType)
            {
                case SqlDataBaseType.Access:
                    // Reads the Data Source value and drops the "{app}" marker that
                    // CreateMdbSqlStr adds, leaving a site-relative path for the form.
                    AccessPath = Regxp.RegExpValue(str, "Data Source", "=", ";").Replace("{app}", "");
                    ConnStringVersion = "Access";
                    break;

                case SqlDataBaseType.SQLite:
                    AccessPath = Regxp.RegExpValue(str, "Data Source", "=", ";").Replace("{app}", "");
                    ConnStringVersion = "SQLite";
                    break;

                case SqlDataBaseType.MySql:
                    datasource = Regxp.RegExpValue(str, "server", "=", ";");
                    // Tries the MySql key first, then the SqlServer spelling, so strings written
                    // in either format are parsed.
                    userid = Regxp.RegExpValue(str, "uid", "=", ";");//MySql
                    if (userid.Length == 0)
                    {
                        userid = Regxp.RegExpValue(str, "User", "=", ";");//SqlServer 
                    }
                    userpass = Regxp.RegExpValue(str, "pwd", "=", ";");//MySql
                    if (userpass.Length == 0)
                    {
                        userpass = Regxp.RegExpValue(str, "password", "=", ";");//SqlServer 
                    }
                    initialcatalog = Regxp.RegExpValue(str, "database", "=", ";");
                    ConnStringVersion = "MySql";
                    break;
                case SqlDataBaseType.SqlServer:
                default:
                    datasource = Regxp.RegExpValue(str, "server", "=", ";");
                    userid = Regxp.RegExpValue(str, "uid", "=", ";");//MySql
                    if (userid.Length == 0)
                    {
                        userid = Regxp.RegExpValue(str, "User", "=", ";");//SqlServer 
                    }
                    userpass = Regxp.RegExpValue(str, "pwd", "=", ";");//MySql
                    if (userpass.Length == 0)
                    {
                        userpass = Regxp.RegExpValue(str, "password", "=", ";");//SqlServer 
                    }
                    initialcatalog = Regxp.RegExpValue(str, "database", "=", ";");
                    ConnStringVersion = "SqlServer";
                    break;

            }

            // Server configurations leave AccessPath empty, so the file field still shows a
            // default path if the user switches type.
            if (AccessPath.Length == 0)
            {
                AccessPath = "/DataBase/VelbeVio.mdb";
            }

            // FindControl is cast with as and then used directly. These inputs must exist in the
            // markup as server controls with exactly these ids.
            HtmlInputControl AccessPath1 = this.Page.FindControl("AccessPath") as HtmlInputControl;
            AccessPath1.Value = AccessPath;

            HtmlInputControl datasource1 = this.Page.FindControl("datasource") as HtmlInputControl;
            datasource1.Value = datasource;

            HtmlInputControl initialcatalog1 = this.Page.FindControl("initialcatalog") as HtmlInputControl;
            initialcatalog1.Value = initialcatalog;

            HtmlInputControl userid1 = this.Page.FindControl("userid") as HtmlInputControl;
            userid1.Value = userid;

            HtmlInputControl userpass1 = this.Page.FindControl("password") as HtmlInputControl;
            userpass1.Value = userpass;

            HtmlInputControl VelbeVio_RunKeystr = this.Page.FindControl("VelbeVio_RunKey") as HtmlInputControl;
            // Uses the stored run key when one is set; otherwise the field shows "Free Version".
            string getapp = fun.getapp("VelbeVio_RunKey");
            if (getapp.Length > 0)
            {
                VelbeVio_RunKeystr.Value = getapp;
            }
            else
            {
                VelbeVio_RunKeystr.Value = "Free Version";
            }
        }
    }
}
