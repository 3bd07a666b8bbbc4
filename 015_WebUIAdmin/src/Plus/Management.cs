/*
 * Installs, upgrades, uninstalls and lists admin plugins, and rebuilds the script that lists
 * plugin menu entries. Install unpacks an uploaded zip into a temporary TemPlate folder and checks
 * the plugin's Install/ReadName.xml against the current database type and site version. It then
 * copies the files into the site and management directories and records the plugin, its menu
 * entries, Web.Config edits, DLLs and auto tasks. Finally it runs first-install or upgrade
 * scripts. UnInstall reads the same ReadName.xml before deleting the plugin folders, then removes
 * the database record. Every site returned by DoMain.ViewDataTable gets the same Web.Config and
 * Bin changes as the main site, and CreateJs runs after each install or uninstall so Plus.js
 * matches the stored plugins.
 */
namespace Web.UI.Admin.Plus
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data.Common;
    using global::System.Text;
    using global::System.Text.RegularExpressions;
    using global::System.Web;
    using global::System.Xml;
    using Base.Conn;
    using Base.DataBase;
    using Base.Error;
    using Base.Fun;
    using Base.IO;
    using Base.Network;
    using Base.Xml;
    using Web.UI.Admin.Manager;
    using Web.UI.Admin.System;
    using Web.UI.Admin.Tem;
    using Web.UI.Admin.WebIIS;

    public class Management
    {
        /// <summary>
        /// Business-layer object used by the instance methods Install and UnInstall; the static
        /// methods create their own instance instead.
        /// </summary>
        private Web.BLL.Admin.Plus.Management PlusBLL = new Web.BLL.Admin.Plus.Management();

        /// <summary>
        /// Regenerates Js/Plus.js under the management directory from every stored plugin whose
        /// JsAuto is "1". For example, a plugin with Path "Vote" and Title "Poll" adds
        /// Menu_Plus.push(["Vote", "Poll"]); to the script. Install and UnInstall both call this
        /// after changing the plugin list.
        /// </summary>
        public static void CreateJs()
        {
            StringBuilder builder = new StringBuilder();
            Web.BLL.Admin.Plus.Management management = new Web.BLL.Admin.Plus.Management();
            List<Web.Model.Admin.Plus.Management> list = management.ReadList();
            // The array is always reset first, so the script still defines Menu_Plus when no
            // plugin qualifies.
            builder.Append("Menu_Plus=[];");
            foreach (Web.Model.Admin.Plus.Management management2 in list)
            {
                if (management2.JsAuto.Equals("1"))
                {
                    builder.Append("Menu_Plus.push([\"" + management2.Path + "\", \"" + management2.Title + "\"]);");
                }
            }
            string str = Base.Fun.Management.RealManagementDirectory();
            Base.IO.File.createfile(builder.ToString(), str + "Js/Plus.js");
            TaskMess.Add_Js("Js/Plus.js");
        }

        /// <summary>
        /// Runs SQL taken from Content and returns the values collected for insert statements. If
        /// Content holds an XML declaration, the SQL is chosen by the current database type: every
        /// access/sql node for access, or a single node named after the type (sqlite, mysql,
        /// oracle) or "sql" for any other type. Otherwise Content itself is treated as the SQL. If
        /// SplitString is given, the text is split into separate statements. Without SplitString,
        /// the whole text is passed to GetRowCount.
        /// </summary>
        private static List<string> UpdateSql(string Content, char[] SplitString)
        {
            List<string> list = new List<string>();
            using (Database database = new Database())
            {
                string sql = "";
                string item = "";
                if (((Content.IndexOf("<") > -1) && (Content.IndexOf(">") > -1)) && (Content.IndexOf("<?xml ") > -1))
                {
                    XmlHelper helper = new XmlHelper("", Content);
                    switch (database.GetSQL())
                    {
                        case Base.DataBase.DataBaseType.SqlDataBaseType.access:
                            {
                                // For access, each access/sql node is a separate statement, and
                                // the loop below runs them one at a time.
                                int nodeListLength = helper.GetNodeListLength("access/sql");
                                if (nodeListLength <= 0)
                                {
                                    break;
                                }
                                for (int i = 0; i < nodeListLength; i++)
                                {
                                    sql = helper.GetValue("access/sql", i);
                                    // A node runs here only if it is non-empty and SplitString is
                                    // null. When SplitString is set, every node is skipped, so sql
                                    // is left holding the last node's text, and the shared step
                                    // after the switch splits and runs that text.
                                    if (!(string.IsNullOrEmpty(sql) || (SplitString != null)))
                                    {
                                        // The statement is trimmed before the insert test, so
                                        // leading whitespace still counts as an insert and gets a
                                        // GetNewID result instead of a plain execution.
                                        if (sql.Trim().StartsWith("insert", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            item = database.GetNewID(sql).ToString();
                                            if (!string.IsNullOrEmpty(item))
                                            {
                                                list.Add(item);
                                            }
                                        }
                                        else
                                        {
                                            database.ExeSql(sql, new DbParameter[0]);
                                        }
                                        // Clearing sql after each node stops the shared step after
                                        // the switch from running the same statement a second
                                        // time.
                                        sql = "";
                                    }
                                }
                                break;
                            }
                        case Base.DataBase.DataBaseType.SqlDataBaseType.sqlite:
                            // For non-access databases only one node value is read. It is then
                            // handled by the split or row-count step below.
                            sql = helper.GetValue("sqlite");
                            break;

                        case Base.DataBase.DataBaseType.SqlDataBaseType.mysql:
                            sql = helper.GetValue("mysql");
                            break;

                        case Base.DataBase.DataBaseType.SqlDataBaseType.oracle:
                            sql = helper.GetValue("oracle");
                            break;

                        default:
                            sql = helper.GetValue("sql");
                            break;
                    }
                    // The XML helper is released before any statement runs, because only the
                    // extracted text is needed from here on.
                    helper.Dispose();
                }
                else
                {
                    sql = Content;
                }
                if (!string.IsNullOrEmpty(sql))
                {
                    if (SplitString != null)
                    {
                        // RemoveEmptyEntries drops blank pieces, so "a;;b" split on ';' gives two
                        // statements. Unlike the access branch, the piece is not trimmed, so a
                        // piece that starts with a newline before "insert" is run through ExeSql.
                        foreach (string str2 in sql.Split(SplitString, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (str2.StartsWith("insert", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // For inserts, the GetValue result is kept as text, and only
                                // non-empty results are added to the list.
                                item = database.GetValue(str2).ToString();
                                if (!string.IsNullOrEmpty(item))
                                {
                                    list.Add(item);
                                    continue;
                                }
                            }
                            else
                            {
                                database.ExeSql(str2, new DbParameter[0]);
                            }
                        }
                    }
                    else
                    {
                        // Without a separator, the whole text goes to GetRowCount, and its result
                        // becomes the single list entry.
                        item = database.GetRowCount(sql).ToString();
                        if (!string.IsNullOrEmpty(item))
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            // The list is empty when no SQL was found or no statement produced a value.
            return list;
        }

        /// <summary>
        /// Builds HTML option elements for every plugin with a non-empty FieldCall, using the
        /// plugin ID as the value and its Title as the text. The option whose ID equals PlusID gets
        /// Selected='selected', so PlusID must not be null. For example, PlusID "3" marks only the
        /// plugin with ID "3".
        /// </summary>
        public static string ReadFieldCallList(string PlusID)
        {
            StringBuilder builder = new StringBuilder();
            Web.BLL.Admin.Plus.Management management = new Web.BLL.Admin.Plus.Management();
            List<Web.Model.Admin.Plus.Management> list = management.ReadList();
            foreach (Web.Model.Admin.Plus.Management management2 in list)
            {
                if (management2.FieldCall.Length > 0)
                {
                    builder.Append("<option value='" + management2.ID + "'" + (PlusID.Equals(management2.ID) ? " Selected='selected'" : "") + ">" + management2.Title + "</option>");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reads the plugin's Install/ReadName.xml, and when its isautojs auto attribute is "1",
        /// builds a velbevio element that holds one item per name in NameList. Each item's text is
        /// the posted form value of that name. The whole XML is URL-encoded as UTF-8 with spaces
        /// written as %20. If the attribute is not "1", the result is an empty string.
        /// </summary>
        public static string ReadJavascript(string Path, string NameList, string NamePass)
        {
            string str = Base.Fun.Management.RealManagementDirectory();
            string str2 = str + "Plus/";
            XmlHelper helper = new XmlHelper(str2 + Path + "/Install/ReadName.xml", "");
            string str3 = helper.GetAttributeValue("isautojs", "auto");
            StringBuilder builder = new StringBuilder();
            string str4 = helper.GetValue("name");
            // Both the flag and the name are read before the helper is disposed, so nothing below
            // touches the XML file again.
            helper.Dispose();
            if (str3.Equals("1"))
            {
                builder.Append("<velbevio type=\"Plus\" name=\"" + str4 + "\" plusname=\"" + Path + "\">");
                string[] strArray = NameList.Split(new char[] { ',' });
                string str5 = "";
                for (int i = 0; i < strArray.Length; i++)
                {
                    // The posted value is decoded and then encoded again, so the item text is
                    // URL-encoded exactly once even if the client sent it already encoded. The '+'
                    // is swapped for %20 because UrlEncode writes spaces as '+'.
                    str5 = HttpUtility.UrlDecode(Fetch.getpost(strArray[i]));
                    str5 = HttpUtility.UrlEncode(str5).Replace("+", "%20");
                    // Wrapping both lists in commas makes the pass check match whole names only.
                    // With NamePass "a,bc", the name "b" looks for ",b," in ",a,bc," and gets no
                    // pass attribute.
                    builder.Append("\r\n <item value=\"" + strArray[i] + "\"" + ((("," + NamePass + ",").IndexOf("," + strArray[i] + ",") > -1) ? " pass=\"true\"" : "") + ">" + str5 + "</item>");
                }
                builder.Append("</velbevio>");
            }
            return HttpUtility.UrlEncode(builder.ToString(), Encoding.UTF8).Replace("+", "%20");
        }

        /// <summary>
        /// Deletes every block that AddAutoPlay wrapped for PlusName, including the Start and End
        /// marker comments. The lazy match makes two separate blocks for the same plugin each get
        /// removed, without swallowing the text between them. The match ignores case.
        /// </summary>
        public static string RemoveAutoPlay(string Content, string PlusName)
        {
            Regex regex = new Regex("<!--Start" + PlusName + "-->([\\s\\S]*?)<!--End" + PlusName + "-->", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Content = regex.Replace(Content, "");
            regex = null;
            return Content;
        }

        /// <summary>
        /// Reverses an install using the plugin's ReadName.xml, which has to be read before the
        /// plugin folder is deleted at the end. In order, it removes the menu entry, takes out the
        /// marked Web.Config entries on the main site and each domain, deletes the matching auto
        /// task, drops the plugin's tables, deletes its DLLs from every Bin folder, and finally
        /// removes the plugin directories.
        /// </summary>
        public static void UnInstallPlus(Web.Model.Admin.Plus.Management PlusModel)
        {
            int num;
            MenuClass class2 = new MenuClass();
            // The PathDel result is also used later to look up the plugin's auto task through
            // ReadOnDllContent.
            string str = class2.PathDel(PlusModel.PlusID);
            List<Web.Model.Admin.WebIIS.DoMain> list = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
            string str2 = Base.Fun.Management.RealManagementDirectory();
            string str3 = str2 + "Plus/";
            XmlHelper helper = new XmlHelper(str3 + PlusModel.Path + "/Install/ReadName.xml", "");
            string str4 = helper.GetValue("mdbname");
            string str5 = helper.GetValue("dll");
            int nodeLength = helper.GetNodeLength("webconfig");
            string str6 = Base.Fun.Management.RealDirectory();
            if (nodeLength > 0)
            {
                Base.Xml.Config config = new Base.Xml.Config(str6 + "Web.Config");
                for (num = 0; num < nodeLength; num++)
                {
                    Dictionary<string, string> elementList = new Dictionary<string, string>();
                    // Only list entries with isdel="1" are removed. The wz and name attributes
                    // come from list entry num, but the name/value pair always comes from the
                    // first con node (index 0).
                    if ((helper.GetNodeLength("webconfig/list") > 0) && helper.GetAttributeValue("webconfig/list", num, "isdel").Equals("1"))
                    {
                        elementList.Add(helper.GetAttributeValue("webconfig/list/con", 0, "name"), helper.GetValue("webconfig/list/con", 0));
                        config.removeElement(helper.GetAttributeValue("webconfig/list", num, "wz"), helper.GetAttributeValue("webconfig/list", num, "name"), elementList);
                    }
                }
                config.saveConfigDoc();
                Web.UI.File.createfile("/Web.Config");
                foreach (Web.Model.Admin.WebIIS.DoMain domain in list)
                {
                    // Each domain's Web.Config sits under the site root at domain.Path and gets
                    // the same removals as the main config.
                    config = new Base.Xml.Config(str6 + domain.Path + "Web.Config");
                    for (num = 0; num < nodeLength; num++)
                    {
                        Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
                        if ((helper.GetNodeLength("webconfig/list") > 0) && helper.GetAttributeValue("webconfig/list", num, "isdel").Equals("1"))
                        {
                            dictionary2.Add(helper.GetAttributeValue("webconfig/list/con", 0, "name"), helper.GetValue("webconfig/list/con", 0));
                            config.removeElement(helper.GetAttributeValue("webconfig/list", num, "wz"), helper.GetAttributeValue("webconfig/list", num, "name"), dictionary2);
                        }
                    }
                    config.saveConfigDoc();
                    // domain.ID must be numeric, or int.Parse throws and the rest of the uninstall
                    // is skipped.
                    Web.UI.File.createfile(int.Parse(domain.ID), domain.Path + "Web.Config");
                }
            }
            nodeLength = helper.GetNodeLength("autoplay");
            if (nodeLength > 0)
            {
                Web.BLL.Admin.System.AutoTask task = new Web.BLL.Admin.System.AutoTask();
                Web.Model.Admin.System.AutoTask task2 = task.ReadOnDllContent(str);
                // The task is deleted only when one is found and its ID is numeric.
                if ((task2 != null) && fun.pnumeric(task2.ID))
                {
                    task.Delete(task2.ID);
                }
            }
            helper.Dispose();
            // Splitting an empty mdbname still yields one empty element, so this test always
            // passes; the trim check below is what skips blank names.
            string[] strArray = str4.Split(new char[] { ',' });
            if (strArray.Length > 0)
            {
                Base.DataBase.DataBase database = new Base.DataBase.DataBase();
                for (num = 0; num < strArray.Length; num++)
                {
                    if (strArray[num].Trim().Length > 0)
                    {
                        // Each table name is both dropped through DeleteMdb and removed from the
                        // Mdb records through DelTableName.
                        database.DeleteMdb(strArray[num].Trim());
                        Mdb mdb = new Mdb();
                        mdb.DelTableName(strArray[num].Trim());
                    }
                }
                database.Dispose();
            }
            // Each listed DLL is deleted from the site's /Bin, from the management Bin when the
            // management directory is "/", and from every domain's Bin folder.
            if (str5.Length > 0)
            {
                string[] strArray2 = str5.Split(new char[] { ',' });
                if (strArray2.Length > 0)
                {
                    for (num = 0; num < strArray2.Length; num++)
                    {
                        File.DelFileNoDir("/Bin/" + strArray2[num]);
                        if (str2.Equals("/"))
                        {
                            Base.IO.File.DelFileNoDir(str2 + "Bin/" + strArray2[num]);
                        }
                        foreach (Web.Model.Admin.WebIIS.DoMain domain2 in list)
                        {
                            File.DelFileNoDir(domain2.Path + "Bin/" + strArray2[num]);
                        }
                    }
                }
            }
            // The plugin folder is removed from the management Plus directory first, then from the
            // site's /Plus directory.
            Base.IO.Dir.DelDir(str3 + PlusModel.Path);
            Dir.DelDir("/Plus/" + PlusModel.Path);
        }

        /// <summary>
        /// Installs or upgrades a plugin from the uploaded zip at PlusFile, which is given relative
        /// to the site root. It returns false on any failure and sets ErrorMessage only for the
        /// database-type and version checks. Work that finished before a failure is not rolled
        /// back.
        /// </summary>
        public bool Install(string PlusFile, ref string ErrorMessage)
        {
            string str = Base.Fun.Management.RealDirectory();
            string str2 = Base.Fun.Management.RealManagementDirectory();
            // A random "Plus_" folder name keeps each extraction separate from other installs.
            string str3 = "Plus_" + fun.GetGuidRandom(5, "1");
            bool flag = true;
            Web.Model.Admin.Plus.Management management = new Web.Model.Admin.Plus.Management();
            if (PlusFile.Length > 0)
            {
                ZipClass class2 = new ZipClass();
                Base.IO.Dir.CheckDir(str + "TemPlate/" + str3);
                // The uploaded zip is deleted right after extraction, whether or not extraction
                // succeeded.
                flag = class2.UnZipFile(str + PlusFile.TrimStart(new char[] { '/' }), str + "TemPlate/" + str3, "", true);
                Base.IO.File.DelFile(str + PlusFile.TrimStart(new char[] { '/' }));
                if (flag)
                {
                    List<string> list = new List<string>();
                    // The plugin's folder name is taken from the archive's Admin/Plus directory
                    // only when it holds exactly one entry. With zero or several entries, Path
                    // stays empty and nothing is installed.
                    if (management.Path.Length == 0)
                    {
                        list = Base.IO.Dir.ReadDir(str + "TemPlate/" + str3 + "/Admin/Plus/");
                        if (list.Count == 1)
                        {
                            management.Path = list[0].ToString();
                        }
                    }
                    if (management.Path.Length > 0)
                    {
                        XmlHelper helper = new XmlHelper(str + "TemPlate/" + str3 + "/Admin/Plus/" + management.Path + "/Install/ReadName.xml", "");
                        string str4 = helper.GetValue("sql");
                        // The sql value in the plugin's ReadName.xml must name the current
                        // database type, or be "all". After that, the site version must be at
                        // least minver; for example, site "3.2" against minver "3.1" passes.
                        if (Web.UI.Admin.Plus.Management.IsSqlVersion(str4, ""))
                        {
                            string s = fun.IsZero(helper.GetValue("minver"));
                            Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            if (double.Parse(info.VerSion) >= double.Parse(s))
                            {
                                list = Base.IO.Dir.ReadDir(str + "TemPlate/" + str3);
                                for (int i = 0; i < list.Count; i++)
                                {
                                    // Only a top-level folder named exactly "admin" is copied into
                                    // the management directory. Every other top-level folder is
                                    // copied to a folder of the same name under the site root.
                                    if (list[i].ToString().Equals("admin"))
                                    {
                                        Base.IO.Dir.CopyDir(str + "TemPlate/" + str3 + "/Admin/", str2);
                                    }
                                    else
                                    {
                                        Base.IO.Dir.CopyDir(str + "TemPlate/" + str3 + "/" + list[i].ToString(), str + list[i].ToString());
                                    }
                                }
                                list.Clear();
                            }
                            else
                            {
                                // The localized message is formatted with the site version and the
                                // version the plugin requires.
                                ErrorMessage = string.Format(Web.Language.Language.getKeyValue("错误：主程序版本{0}比插件要求版本{1}低。"), info.VerSion, s);
                                flag = false;
                            }
                        }
                        else
                        {
                            ErrorMessage = Web.Language.Language.getKeyValue("错误：插件支持的数据库版本与当前不符。");
                            flag = false;
                        }
                    }
                }
                // These steps run whether or not the checks passed: the extracted files are listed
                // and handed to CreateConSole, and the temporary folder is deleted.
                List<string> list2 = Base.IO.Dir.ReadDirFile(str + "TemPlate/" + str3, "/", true, "*.*");
                Web.UI.Admin.WebIIS.DoMain.CreateConSole(str, "", list2);
                Base.IO.Dir.DelDir(str + "TemPlate/" + str3);
            }
            // The second phase reads ReadName.xml from the copy now installed under the management
            // Plus directory, so it runs only when the files were copied or Path was already set.
            if (management.Path.Length > 0)
            {
                if (flag)
                {
                    string str5 = str2 + "Plus/";
                    XmlHelper helper2 = new XmlHelper(str5 + management.Path + "/Install/ReadName.xml", "");
                    management.Title = helper2.GetValue("name");
                    management.Content = helper2.GetValue("content");
                    management.Version = helper2.GetValue("version");
                    management.PlusID = helper2.GetValue("plusid");
                    management.FieldCall = helper2.GetValue("fieldcall");
                    management.JsAuto = fun.IsZero(helper2.GetAttributeValue("isautojs", "auto"));
                    string str6 = helper2.GetValue("dll");
                    // isexist decides between a first install and an upgrade. On an upgrade, the
                    // stored record is loaded and its old Version kept in version, which selects
                    // the upgrade scripts below; on a first install, version stays "0".
                    bool flag2 = this.PlusBLL.isexist(ref management);
                    string version = "0";
                    if (!flag2)
                    {
                        this.PlusBLL.Add(ref management);
                    }
                    else
                    {
                        management = this.PlusBLL.View(management.ID);
                        version = management.Version;
                        management.Title = helper2.GetValue("name");
                        management.Content = helper2.GetValue("content");
                        management.Version = helper2.GetValue("version");
                        management.PlusID = helper2.GetValue("plusid");
                        management.FieldCall = helper2.GetValue("fieldcall");
                        management.JsAuto = fun.IsZero(helper2.GetAttributeValue("isautojs", "auto"));
                        this.PlusBLL.UpdateVerSion(management);
                    }
                    int nodeLength = helper2.GetNodeLength("menu");
                    Web.Model.Admin.Manager.MenuClass model = new Web.Model.Admin.Manager.MenuClass();
                    // The plugin gets one menu entry under the plugin parent, with its folder as
                    // DirectoryName and its PlusID as Key.
                    model.Pid = MenuClass.GetPlusID();
                    model.Name = management.Title;
                    model.DirectoryName = management.Path;
                    model.Ishow = "1";
                    model.Issys = "1";
                    model.Key = management.PlusID;
                    MenuClass class3 = new MenuClass();
                    // On an upgrade whose menu directory already exists, Add is not called, so
                    // model.Id keeps the value of the new model. Only a numeric id lets the menu
                    // file, Web.Config, DLL and auto task steps run; the scripts in the try block
                    // run in either case.
                    if ((flag2 && class3.DirectoryNameIsExist(model.DirectoryName)) || class3.Add(ref model))
                    {
                        string id = model.Id;
                        if (fun.pnumeric(id))
                        {
                            if (nodeLength > 0)
                            {
                                Web.UI.Admin.Manager.MenuFiles files = new Web.UI.Admin.Manager.MenuFiles();
                                Web.Model.Admin.Manager.MenuFiles files2 = new Web.Model.Admin.Manager.MenuFiles();
                                files2.Mcid = id;
                                files2.Issys = "1";
                                // The loop count comes from the "menu" node, while each entry's
                                // name, url and show values are read from menu/list at index j.
                                for (int j = 0; j < nodeLength; j++)
                                {
                                    files2.FileName = helper2.GetAttributeValue("menu/list", j, "name");
                                    files2.Url = helper2.GetAttributeValue("menu/list", j, "url");
                                    files2.Ishow = fun.IsZero(helper2.GetAttributeValue("menu/list", j, "show"));
                                    // A menu file is added only if that menu entry has no file
                                    // with the same name yet, so reinstalling does not create
                                    // duplicates.
                                    if (files.GetFileNameCount(files2.Mcid, files2.FileName) <= 0)
                                    {
                                        files.Add(ref files2);
                                    }
                                }
                            }
                            nodeLength = helper2.GetNodeLength("webconfig");
                            if (nodeLength > 0)
                            {
                                Base.Xml.Config config = new Base.Xml.Config(str + "web.config");
                                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                                string selector = "";
                                string inner = "";
                                for (int k = 0; k < nodeLength; k++)
                                {
                                    // For each webconfig entry k, the webconfig/list node count is
                                    // used as the number of con children. The first con gives
                                    // selector and inner, and all con pairs go into the
                                    // dictionary. Duplicate con names make Dictionary.Add throw
                                    // outside the try block below.
                                    int num6 = helper2.GetNodeLength("webconfig/list");
                                    if (num6 > 0)
                                    {
                                        dictionary.Clear();
                                        for (int num7 = 0; num7 < num6; num7++)
                                        {
                                            if (num7 == 0)
                                            {
                                                selector = helper2.GetAttributeValue("webconfig/list", k, "con", num7, "name");
                                                inner = helper2.GetValue("webconfig/list", k, "con", num7);
                                            }
                                            dictionary.Add(helper2.GetAttributeValue("webconfig/list", k, "con", num7, "name"), helper2.GetValue("webconfig/list", k, "con", num7));
                                        }
                                        config.modifyElement(helper2.GetAttributeValue("webconfig/list", k, "wz"), helper2.GetAttributeValue("webconfig/list", k, "name"), selector, inner, dictionary);
                                    }
                                }
                                dictionary.Clear();
                                config.saveConfigDoc();
                                Web.UI.File.createfile("/web.config");
                                List<Web.Model.Admin.WebIIS.DoMain> list3 = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                                string[] strArray = new string[0];
                                // An empty dll value leaves the array empty, so no DLL is copied.
                                if (str6.Length > 0)
                                {
                                    strArray = str6.Split(new char[] { ',' });
                                }
                                // When the management directory is "/", the DLLs are also copied
                                // into the management Bin folder; UnInstallPlus deletes them from
                                // the same place.
                                if (Base.Fun.Management.GetDirectory().Equals("/"))
                                {
                                    for (int m = 0; m < strArray.Length; m++)
                                    {
                                        Base.IO.File.CopyFile(str + "Bin/" + strArray[m], str2 + "/Bin/" + strArray[m]);
                                    }
                                }
                                // Each domain gets copies of the DLLs and the same Web.Config
                                // changes as the main site. This happens only when the plugin has
                                // webconfig nodes, because the loop sits inside that branch.
                                foreach (Web.Model.Admin.WebIIS.DoMain domain in list3)
                                {
                                    for (int n = 0; n < strArray.Length; n++)
                                    {
                                        Base.IO.File.CopyFile(str + "Bin/" + strArray[n], str + domain.Path + "/Bin/" + strArray[n]);
                                        Web.UI.File.createfile(int.Parse(domain.ID), domain.Path + "/Bin/" + strArray[n]);
                                    }
                                    config = new Base.Xml.Config(str + domain.Path + "web.config");
                                    for (int num10 = 0; num10 < nodeLength; num10++)
                                    {
                                        int num11 = helper2.GetNodeLength("webconfig/list");
                                        if (num11 > 0)
                                        {
                                            dictionary.Clear();
                                            for (int num12 = 0; num12 < num11; num12++)
                                            {
                                                if (num12 == 0)
                                                {
                                                    selector = helper2.GetAttributeValue("webconfig/list", num10, "con", num12, "name");
                                                    inner = helper2.GetValue("webconfig/list", num10, "con", num12);
                                                }
                                                dictionary.Add(helper2.GetAttributeValue("webconfig/list", num10, "con", num12, "name"), helper2.GetValue("webconfig/list", num10, "con", num12));
                                            }
                                            config.modifyElement(helper2.GetAttributeValue("webconfig/list", num10, "wz"), helper2.GetAttributeValue("webconfig/list", num10, "name"), selector, inner, dictionary);
                                        }
                                    }
                                    dictionary.Clear();
                                    config.saveConfigDoc();
                                    Web.UI.File.createfile(int.Parse(domain.ID), domain.Path + "web.config");
                                }
                            }
                            nodeLength = helper2.GetNodeLength("autoplay");
                            // Each autoplay/list url becomes a task with ClassID set to the menu
                            // id, Type "100" and Run "0".
                            if (nodeLength > 0)
                            {
                                Web.BLL.Admin.System.AutoTask task = new Web.BLL.Admin.System.AutoTask();
                                for (int num13 = 0; num13 < nodeLength; num13++)
                                {
                                    Web.Model.Admin.System.AutoTask model3 = new Web.Model.Admin.System.AutoTask();
                                    model3.AutoTime = "";
                                    model3.ClassID = id;
                                    model3.Content = helper2.GetAttributeValue("autoplay/list", num13, "url");
                                    model3.Run = "0";
                                    model3.RunTime = "";
                                    model3.Type = "100";
                                    task.Insert(model3);
                                }
                            }
                        }
                        // Exceptions from the script phase are logged and make the install return
                        // false. Files, records and config changes made earlier stay in place.
                        try
                        {
                            string content = "";
                            if (flag2)
                            {
                                double num14;
                                // Upgrade files are named by version number and run only if their
                                // number is greater than the old version and no greater than the
                                // new one. Going from 1.0 to 1.2, "1.1.syxml" and "1.2.syxml" run,
                                // while "1.0.syxml" and "1.3.syxml" do not. A name that does not
                                // parse gives 0, which never exceeds the old version.
                                List<string> list4 = Base.IO.Dir.ReadDirFile(str5 + management.Path + "/Install/Upgrade/", "*.syxml");
                                if (list4.Count > 0)
                                {
                                    for (int num15 = 0; num15 < list4.Count; num15++)
                                    {
                                        num14 = 0.0;
                                        double.TryParse(fun.Replace(list4[num15].ToString(), ".syxml", ""), out num14);
                                        if ((double.Parse(version) < num14) && (double.Parse(management.Version) >= num14))
                                        {
                                            content = Base.IO.File.ReadFile(str5 + management.Path + "/Install/Upgrade/" + list4[num15]);
                                            // Each selected upgrade file is applied to the table
                                            // structure first and then to the table values.
                                            Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", content);
                                            Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", content);
                                        }
                                    }
                                }
                                list4 = Base.IO.Dir.ReadDirFile(str5 + management.Path + "/Install/Upgrade/", "*.aspx");
                                if (list4.Count > 0)
                                {
                                    string str9 = Base.Fun.Management.GetManagementDirectory();
                                    for (int num16 = 0; num16 < list4.Count; num16++)
                                    {
                                        num14 = 0.0;
                                        double.TryParse(fun.Replace(list4[num16].ToString(), ".aspx", ""), out num14);
                                        if ((double.Parse(version) < num14) && (double.Parse(management.Version) >= num14))
                                        {
                                            // Upgrade pages are executed in the current request
                                            // through the virtual management directory, so this
                                            // needs HttpContext.Current.
                                            HttpContext.Current.Server.Execute(str9 + "Plus/" + management.Path + "/Install/Upgrade/" + list4[num16]);
                                        }
                                    }
                                }
                                // The Upgrade folder is deleted afterwards, so the same scripts do
                                // not run again on a later upgrade.
                                Base.IO.Dir.DelDir(str5 + management.Path + "/Install/Upgrade/");
                            }
                            else
                            {
                                // On a first install, AutoSql.syxml creates the tables and is then
                                // deleted. Each aspx page in Install is executed and deleted in
                                // turn.
                                if (Base.IO.File.isexist(str5 + management.Path + "/Install/AutoSql.syxml"))
                                {
                                    content = Base.IO.File.ReadFile(str5 + management.Path + "/Install/AutoSql.syxml");
                                    Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", content);
                                }
                                Base.IO.File.DelFile(str5 + management.Path + "/Install/AutoSql.syxml");
                                List<string> list5 = Base.IO.Dir.ReadDirFile(str5 + management.Path + "/Install/", "", false, "*.aspx");
                                for (int num17 = 0; num17 < list5.Count; num17++)
                                {
                                    HttpContext.Current.Server.Execute("Plus/" + management.Path + "/Install/" + list5[num17]);
                                    Base.IO.File.DelFile(str5 + management.Path + "/Install/" + list5[num17]);
                                }
                                // The table values are inserted from AutoTableValue.xml, and the
                                // returned map, keyed by table name, lists the new entries. Style
                                // modules and database list entries are then created from that
                                // map.
                                Dictionary<string, List<string>> dictionary3 = Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", Base.IO.File.ReadFile(str5 + management.Path + "/Install/AutoTableValue.xml"));
                                if (dictionary3.ContainsKey("tem_tem_stylemodule"))
                                {
                                    Web.UI.Admin.Tem.StyleModule module = new Web.UI.Admin.Tem.StyleModule();
                                    foreach (string str10 in dictionary3["tem_tem_stylemodule"])
                                    {
                                        module.ViewCreate(str10);
                                    }
                                }
                                if (dictionary3.ContainsKey("tem_mdb_list"))
                                {
                                    foreach (string str11 in dictionary3["tem_mdb_list"])
                                    {
                                        Mdb.Create(str11);
                                    }
                                }
                                Mdb mdb = new Mdb();
                                mdb.CreateJS();
                                Base.IO.File.DelFile(str5 + management.Path + "/Install/AutoTableValue.xml");
                            }
                            // Plus.js is rebuilt after both first installs and upgrades, so a
                            // changed JsAuto flag takes effect.
                            CreateJs();
                        }
                        catch (Exception exception)
                        {
                            Base.Error.Error.WriteError(exception);
                            flag = false;
                        }
                    }
                    else
                    {
                        // If the menu entry could not be found or added, the install is reported
                        // as failed.
                        flag = false;
                    }
                    helper2.Dispose();
                }
            }
            return flag;
        }

        /// <summary>
        /// Matches the plugin's sql text against the database type of SqlLink using substring
        /// tests. For example, "access,mysql" passes on access or mysql; "all" always passes; an
        /// empty value passes only on sqlserver. Sql must not be null, because Equals is called on
        /// it first.
        /// </summary>
        public static bool IsSqlVersion(string Sql, string SqlLink)
        {
            Base.DataBase.DataBaseType.SqlDataBaseType dataBaseType = Base.DataBase.DataBaseType.GetDataBaseType(SqlLink);
            bool flag = false;
            if (Sql.Equals("all"))
            {
                return true;
            }
            if ((string.IsNullOrEmpty(Sql) || (Sql.IndexOf("sqlserver") > -1)) && dataBaseType.Equals(Base.DataBase.DataBaseType.SqlDataBaseType.sqlserver))
            {
                return true;
            }
            if ((Sql.IndexOf("access") > -1) && dataBaseType.Equals(Base.DataBase.DataBaseType.SqlDataBaseType.access))
            {
                return true;
            }
            if ((Sql.IndexOf("mysql") > -1) && dataBaseType.Equals(Base.DataBase.DataBaseType.SqlDataBaseType.mysql))
            {
                return true;
            }
            if ((Sql.IndexOf("oracle") > -1) && dataBaseType.Equals(Base.DataBase.DataBaseType.SqlDataBaseType.oracle))
            {
                return true;
            }
            if ((Sql.IndexOf("sqlite") > -1) && dataBaseType.Equals(Base.DataBase.DataBaseType.SqlDataBaseType.sqlite))
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Matches the name against the two built-in plugin names, ignoring case.
        /// </summary>
        public static bool IsSysPlus(string PlusName)
        {
            return ((PlusName.ToLower() == "downfile") || (PlusName.ToLower() == "user"));
        }

        /// <summary>
        /// Appends a block that runs Url through Server.Execute, wrapped in marker comments that
        /// RemoveAutoPlay looks for. For example, PlusName "Vote" produces the markers
        /// &lt;!--StartVote--&gt; and &lt;!--EndVote--&gt; around the call.
        /// </summary>
        public static string AddAutoPlay(string Content, string PlusName, string Url)
        {
            Content = Content + "\r\n<!--Start" + PlusName + "-->\r\n";
            Content = Content + "<%Server.Execute(\"" + Url + "\");%>\r\n";
            return (Content + "<!--End" + PlusName + "-->");
        }

        /// <summary>
        /// Acts only when a stored record with a non-empty Path exists. The files and config are
        /// removed first, because UnInstallPlus reads them; the record is removed next, and
        /// CreateJs runs last so Plus.js no longer lists the plugin.
        /// </summary>
        public bool UnInstall(string ID)
        {
            bool flag = false;
            Web.Model.Admin.Plus.Management management = this.PlusBLL.View(ID);
            if ((management != null) && (management.Path.Length > 0))
            {
                UnInstallPlus(management);
                this.PlusBLL.Del(ID);
                flag = true;
                CreateJs();
            }
            return flag;
        }

        /// <summary>
        /// With IsType "www", downloads the remote plugin catalog XML and returns one page of it as
        /// JSON with page, total and rows fields. Otherwise the business layer builds the local
        /// list, filtered by title. An empty download gives an empty string.
        /// </summary>
        public string View(string title, string IsType)
        {
            int pageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
            StringBuilder builder = new StringBuilder();
            if (IsType.Equals("www"))
            {
                string content = Down.DownloadContent("http://plugins.catalog.example/list/");
                if (content.Length > 0)
                {
                    XmlDocument document = new XmlDocument();
                    // With no XmlResolver, LoadXml does not fetch external resources named in the
                    // document.
                    document.XmlResolver = null;
                    document.LoadXml(content);
                    // The catalog must have a root element; the children of that element are the
                    // catalog entries.
                    XmlNodeList childNodes = document.SelectSingleNode("root").ChildNodes;
                    string str2 = "";
                    string str3 = "";
                    string str4 = "";
                    string str5 = "";
                    string str6 = "";
                    string s = "";
                    int num = int.Parse(fun.IsZero(Fetch.getpost("page")));
                    int count = childNodes.Count;
                    int num4 = 0;
                    // The page count rounds up; for example, 25 entries with a page size of 10
                    // give 3 pages.
                    num4 = (count % pageSize) == 0 ? (count / pageSize) : ((count / pageSize) + 1);
                    // The requested page is clamped to the valid range. Page 5 of 3 becomes page
                    // 3, covering entries 20 to 24. With no entries the page count is 0, so the
                    // first clamp gives 0 and the second raises it to 1.
                    if (num > num4)
                    {
                        num = num4;
                    }
                    if (num < 1)
                    {
                        num = 1;
                    }
                    // The start index and end index bound the loop; the end index is cut back to
                    // the entry count on the last page.
                    int num5 = (num - 1) * pageSize;
                    int num6 = num * pageSize;
                    if (num6 > count)
                    {
                        num6 = count;
                    }
                    builder.Append("{");
                    builder.Append("\"page\":" + num.ToString() + ",");
                    builder.Append("\"total\":" + count.ToString());
                    Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    if (count > 0)
                    {
                        builder.Append(",\"rows\": [");
                        for (int i = num5; i < num6; i++)
                        {
                            // Row ids and the first cell count from 1 across the whole catalog,
                            // not from the start of the page.
                            builder.Append("{\"id\":\"" + (i + 1).ToString() + "\", \"cell\":[");
                            str2 = ReadNodeValue(childNodes[i], "name");
                            str3 = ReadNodeValue(childNodes[i], "summary");
                            str5 = ReadNodeValue(childNodes[i], "version");
                            str6 = ReadNodeValue(childNodes[i], "sql");
                            string str7 = fun.IsZero(ReadNodeValue(childNodes[i], "minver"));
                            str4 = ReadNodeValue(childNodes[i], "path");
                            s = ReadNodeValue(childNodes[i], "id");
                            builder.Append("\"" + (i + 1).ToString() + "\",");
                            builder.Append("\"" + JScript.htmltojavascriptNoD(str2) + "\",");
                            builder.Append("\"" + JScript.htmltojavascriptNoD(str3) + "\",");
                            builder.Append("\"" + JScript.htmltojavascriptNoD(str5) + "\",");
                            // A minver of "0", which is also what a missing value becomes, is
                            // shown as an empty cell.
                            builder.Append("\"" + JScript.htmltojavascriptNoD(str7.Equals("0") ? "" : str7) + "\",");
                            builder.Append("\"" + JScript.htmltojavascriptNoD(str6) + "\",");
                            // The last cell carries "id,path,version,encoded sql" only when the
                            // plugin fits the current database type and the site meets its minver;
                            // otherwise the cell is empty.
                            if (IsSqlVersion(str6, "") && (double.Parse(info.VerSion) >= double.Parse(str7)))
                            {
                                builder.Append("\"" + JScript.htmltojavascriptNoD(s + "," + str4 + "," + str5 + "," + HttpUtility.UrlEncode(str6)) + "\"");
                            }
                            else
                            {
                                builder.Append("\"\"");
                            }
                            // A comma is written between rows only, never after the last one on
                            // the page.
                            builder.Append("]}" + (((i + 1) < num6) ? "," : ""));
                        }
                        builder.Append("]");
                    }
                    builder.Append("}");
                    childNodes = null;
                    document = null;
                }
            }
            else
            {
                Web.BLL.Admin.Plus.Management management = new Web.BLL.Admin.Plus.Management();
                builder.Append(management.View(pageSize, title));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the inner text of the named child, or an empty string when the child is missing,
        /// so absent catalog fields become empty cells.
        /// </summary>
        private string ReadNodeValue(XmlNode node, string NodeName)
        {
            XmlNode node2 = node.SelectSingleNode(NodeName);
            if (node2 != null)
            {
                return node2.InnerText;
            }
            return "";
        }
    }
}
