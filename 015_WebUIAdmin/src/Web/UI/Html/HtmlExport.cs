/*
 * Packages one template class for export. ReadSortName reads each template list's Index.html and
 * passes it to SortNameList, which walks the template labels recursively. That walk fills the
 * instance lists of short names, embedded template ids, spread styles, basic styles, page ids,
 * plus names and referenced files. ReadSortName then queries the matching database rows and writes
 * each result as an XML schema and data file pair into the class folder's templatemes directory.
 * It copies the referenced files beside them and zips the whole class folder into Template.zip.
 * Nothing clears the collected lists, so a second call on the same instance also carries the names
 * gathered by the first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Data;
using Base;
using Base.Conn;
using Base.Fun;
using Base.IO;
using Base.Page;
using Base.Xml;
using CmsHtml;
namespace Web.UI.Html
{
    using File = global::Base.IO.File;
    using Dir = global::Base.IO.Dir;

    public class HtmlExport
    {
        #region 
        /// <summary>
        /// Builds the column list for an export query from the field metadata that
        /// FieldMessage.ReadList returns for the table, bracketing each name and trimming the last
        /// comma. For example, columns ID and ShortName give "[ID],[ShortName]", so the written XML
        /// holds exactly those columns.
        /// </summary>
        private string GetReadWord(string TableName)
        {
            StringBuilder StrClo = new StringBuilder();
            Web.BLL.Admin.FieldMessage bllField = new Web.BLL.Admin.FieldMessage();
            List<Base.DataBase.Model.Word> ModelWord = bllField.ReadList(TableName);
            foreach (Base.DataBase.Model.Word word in ModelWord)
            {
                StrClo.Append("[" + word.ColName + "],");
            }
            return StrClo.ToString().TrimEnd(',');
        }

        #endregion

        #region
        /// <summary>
        /// Returns the full path of the class folder's Template.zip. It returns an empty string
        /// when the class is not found, when it has no template lists, when compression fails, or
        /// when an exception is raised before compression succeeds; such exceptions are logged, not
        /// thrown.
        /// </summary>
        public string ReadSortName(string ClassID)
        {
            string Picture = "";
            Web.UI.Admin.Tem.Class BllClass = new Web.UI.Admin.Tem.Class();
            Web.Model.Admin.Tem.Class ModelClass = BllClass.View(ClassID);
            if (ModelClass != null)
            {
                // Starts as an empty table so the Dispose after the if block always has an object,
                // whether or not the export ran; inside the try it is disposed and replaced by the
                // list table.
                DataTable dt = new DataTable();
                List<Web.Model.Admin.Tem.List> modelL = Web.UI.Admin.Tem.List.Html_TemList(ClassID);
                string Path = ModelClass.Path;
                // Begins with this class only and gains the classes of embedded templates further
                // down; it feeds the Tem_Tem_Class query.
                string ClassIDs = ClassID;
                string TemListIDs = "";
                // With no template lists nothing is scanned or exported and the result stays
                // empty.
                if (modelL.Count > 0)
                {
                    // Staging folder for every XML file and copied resource; the finally block
                    // deletes it whether or not the export succeeded.
                    Dir.CheckDir(MapPath + Path + "/templatemes");
                    string TemFile = "";
                    CmsHtml.Html html = new CmsHtml.Html();
                    foreach (Web.Model.Admin.Tem.List ListModel in modelL)
                    {
                        TemFile = File.ReadFile(MapPath + Path + "/" + ListModel.Path + "/Index.html");
                        // Fills the instance lists. The same parser is handed down to every
                        // recursive scan, so it is disposed only after all lists are read.
                        SortNameList(html, TemFile);
                    }
                    html.Dispose();
                    Database db = new Database();
                    try
                    {
                        #region
                        // Each name adds " or ShortName='x'" with quotes doubled, and the leading
                        // "( or " is then collapsed. For example, names a and b give " Where
                        // (ShortName='a' or ShortName='b')".
                        string StrWhere = "";
                        if (SortName.Count > 0)
                        {
                            StrWhere = " Where (";
                            string mdbRelationId = "";
                            for (int i = 0; i < SortName.Count; i++)
                            {
                                StrWhere += " or ShortName='" + SortName[i].ToString().Replace("'", "''") + "'";
                            }
                            StrWhere += ")";
                            StrWhere = StrWhere.Replace("( or ", "(");
                            DataTable Tem_Mdb_List = new DataTable();
                            Tem_Mdb_List = db.GetData("SELECT " + GetReadWord("Tem_Mdb_List") + " FROM [Tem_Mdb_List]" + StrWhere);
                            if (Tem_Mdb_List.Rows.Count > 0)
                            {
                                // DataTable.WriteXml and WriteXmlSchema need TableName set, and it
                                // becomes the row element name in the file, so every export sets a
                                // distinct name first.
                                Tem_Mdb_List.TableName = "TemMdb";
                                Tem_Mdb_List.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_Mdb_Schema.yq");
                                Tem_Mdb_List.WriteXml(MapPath + Path + "/templatemes/Tem_Mdb.yq");
                                for (int i = 0; i < Tem_Mdb_List.Rows.Count; i++)
                                {
                                    // Collects an " or TableName='...'" term per matched mdb so
                                    // the content models with those table names can be exported
                                    // after the loop.
                                    mdbRelationId = mdbRelationId + " or TableName='" + Tem_Mdb_List.Rows[i]["MdbName"].ToString().Replace("'", "''") + "'";
                                    DataTable Tem_Mdb_Relation = new DataTable();
                                    // Keeps only relations whose RelationId also lies in the
                                    // exported Tem_Mdb_List set. Files are named by the row ID,
                                    // e.g. ID 4 gives Tem_MdbRelation_4.yq and
                                    // Tem_MdbRelation_4_Schema.yq.
                                    Tem_Mdb_Relation = db.GetData("SELECT " + GetReadWord("Tem_Mdb_Relation") + " FROM [Tem_Mdb_Relation] Where MdbId=" + Tem_Mdb_List.Rows[i]["ID"].ToString() + " and RelationId in(SELECT [Id] FROM [Tem_Mdb_List]" + StrWhere + ")");
                                    Tem_Mdb_Relation.TableName = "Relation";
                                    Tem_Mdb_Relation.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_MdbRelation_" + Tem_Mdb_List.Rows[i]["ID"].ToString() + "_Schema.yq");
                                    Tem_Mdb_Relation.WriteXml(MapPath + Path + "/templatemes/Tem_MdbRelation_" + Tem_Mdb_List.Rows[i]["ID"].ToString() + ".yq");
                                    Tem_Mdb_Relation.Dispose();
                                    // The same variable is reused for the mdb's word rows, written
                                    // as Tem_MdbWord_{ID}.yq with its schema.
                                    Tem_Mdb_Relation = db.GetData("SELECT " + GetReadWord("Tem_Mdb_Word") + " FROM [Tem_Mdb_Word] Where MdbID=" + Tem_Mdb_List.Rows[i]["ID"].ToString());
                                    Tem_Mdb_Relation.TableName = "Word";
                                    Tem_Mdb_Relation.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_MdbWord_" + Tem_Mdb_List.Rows[i]["ID"].ToString() + "_Schema.yq");
                                    Tem_Mdb_Relation.WriteXml(MapPath + Path + "/templatemes/Tem_MdbWord_" + Tem_Mdb_List.Rows[i]["ID"].ToString() + ".yq");
                                    Tem_Mdb_Relation.Dispose();
                                }
                            }
                            Tem_Mdb_List.Dispose();
                            // mdbRelationId is non-empty only when at least one Tem_Mdb_List row
                            // matched, so the model, field and sort exports are skipped otherwise.
                            if (mdbRelationId.Length > 0)
                            {
                                mdbRelationId = " Where (" + mdbRelationId + ")";
                                mdbRelationId = mdbRelationId.Replace("( or ", "(");
                                // Models are matched by table name; fields and sorts then select
                                // by ModelID through a subquery that reuses the same where clause.
                                Tem_Mdb_List = db.GetData("SELECT " + GetReadWord("Content_Model") + " FROM [Content_Model] " + mdbRelationId);
                                Tem_Mdb_List.TableName = "Model";
                                Tem_Mdb_List.WriteXmlSchema(MapPath + Path + "/templatemes/Mdb_Schema.yq");
                                Tem_Mdb_List.WriteXml(MapPath + Path + "/templatemes/Mdb.yq");
                                Tem_Mdb_List.Dispose();
                                Tem_Mdb_List = db.GetData("SELECT " + GetReadWord("Content_Model_Field") + " FROM [Content_Model_Field] Where ModelID in(SELECT [ModelID] FROM [Content_Model]" + mdbRelationId + ")");
                                Tem_Mdb_List.TableName = "Field";
                                Tem_Mdb_List.WriteXmlSchema(MapPath + Path + "/templatemes/Mdb_Field_Schema.yq");
                                Tem_Mdb_List.WriteXml(MapPath + Path + "/templatemes/Mdb_Field.yq");
                                Tem_Mdb_List.Dispose();
                                Tem_Mdb_List = db.GetData("SELECT " + GetReadWord("Content_Model_Sort") + " FROM [Content_Model_Sort] Where ModelID in(SELECT [ModelID] FROM [Content_Model]" + mdbRelationId + ")");
                                Tem_Mdb_List.TableName = "Sort";
                                Tem_Mdb_List.WriteXmlSchema(MapPath + Path + "/templatemes/Mdb_Sort_Schema.yq");
                                Tem_Mdb_List.WriteXml(MapPath + Path + "/templatemes/Mdb_Sort.yq");
                                Tem_Mdb_List.Dispose();
                            }
                        }
                            // TemList holds only ids that passed fun.pnumeric in SortNameList. The
                            // leading 0 keeps the list well formed, e.g. ids 5 and 9 give " Where
                            // id in(0,5,9)".
                            if (TemList.Count > 0)
                            {
                                StrWhere = " Where id in(0";
                                for (int i = 0; i < TemList.Count; i++)
                                {
                                    StrWhere += "," + TemList[i].ToString();
                                }
                                StrWhere += ")";
                                DataTable Tem_Tem_Tem = new DataTable();
                                Tem_Tem_Tem = db.GetData("SELECT " + GetReadWord("Tem_Tem_Tem") + " FROM [Tem_Tem_Tem]" + StrWhere);
                                Tem_Tem_Tem.TableName = "Tem";
                                Tem_Tem_Tem.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_Tem_Schema.yq");
                                Tem_Tem_Tem.WriteXml(MapPath + Path + "/templatemes/Tem_Tem.yq");
                                Tem_Tem_Tem.Dispose();
                                // Collects the distinct list ids of the embedded templates as a
                                // comma list, e.g. "12,15", used for both the class lookup and the
                                // list export.
                                Tem_Tem_Tem = db.GetData("SELECT distinct [ListId] FROM [Tem_Tem_Tem]" + StrWhere);
                                for (int i = 0; i < Tem_Tem_Tem.Rows.Count; i++)
                                {
                                    TemListIDs += Tem_Tem_Tem.Rows[i][0].ToString() + ",";
                                }
                                TemListIDs = TemListIDs.TrimEnd(',');
                                Tem_Tem_Tem.Dispose();
                                // The joined ids are used in an in list only when they pass
                                // fun.pnumeric with the commas removed.
                                if (fun.pnumeric(TemListIDs.Replace(",", "")))
                                {
                                    Tem_Tem_Tem = db.GetData("SELECT distinct [ClassId] FROM [Tem_Tem_List] Where ID in(" + TemListIDs + ")");
                                    for (int i = 0; i < Tem_Tem_Tem.Rows.Count; i++)
                                    {
                                        // Skips the current class so it is not listed twice. For
                                        // example, ClassID 3 with other class 7 makes ClassIDs
                                        // "3,7".
                                        if (!Tem_Tem_Tem.Rows[i][0].ToString().Equals(ClassID))
                                        {
                                            ClassIDs += "," + Tem_Tem_Tem.Rows[i][0].ToString();
                                        }
                                    }
                                }
                            }
                            // Spread style ids come from numeric style attributes on list and
                            // navigate labels.
                            if (ListSpread.Count > 0)
                            {
                                StrWhere = "Where id in(0";
                                for (int i = 0; i < ListSpread.Count; i++)
                                {
                                    StrWhere += "," + ListSpread[i].ToString();
                                }
                                StrWhere += ")";
                                DataTable Tem_Tem_ListSpread = new DataTable();
                                Tem_Tem_ListSpread = db.GetData("SELECT " + GetReadWord("Tem_Tem_ListSpread") + " FROM [Tem_Tem_ListSpread]" + StrWhere);
                                Tem_Tem_ListSpread.TableName = "ListSpread";
                                Tem_Tem_ListSpread.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_ListSpread_Schema.yq");
                                Tem_Tem_ListSpread.WriteXml(MapPath + Path + "/templatemes/Tem_ListSpread.yq");
                                Tem_Tem_ListSpread.Dispose();
                            }
                            // Basic style ids come from basictem labels or from spread style
                            // files.
                            if (BasicStyle.Count > 0)
                            {
                                StrWhere = " Where id in(0";
                                for (int i = 0; i < BasicStyle.Count; i++)
                                {
                                    StrWhere += "," + BasicStyle[i].ToString();
                                }
                                StrWhere += ")";
                                DataTable Tem_Tem_StyleModule = new DataTable();
                                Tem_Tem_StyleModule = db.GetData("SELECT " + GetReadWord("Tem_Tem_StyleModule") + " FROM [Tem_Tem_StyleModule]" + StrWhere);
                                Tem_Tem_StyleModule.TableName = "StyleModule";
                                Tem_Tem_StyleModule.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_StyleModule_Schema.yq");
                                Tem_Tem_StyleModule.WriteXml(MapPath + Path + "/templatemes/Tem_StyleModule.yq");
                                Tem_Tem_StyleModule.Dispose();
                            }
                            // Page ids that fail fun.pnumeric are left out; with none left the
                            // clause is "in(0)", which still parses.
                            if (PageList.Count > 0)
                            {
                                StrWhere = " Where Id in(0";
                                for (int i = 0; i < PageList.Count; i++)
                                {
                                    if (fun.pnumeric(PageList[i].ToString()))
                                        StrWhere += "," + PageList[i].ToString();
                                }
                                StrWhere += ")";
                                DataTable Manager_Page = new DataTable();
                                Manager_Page = db.GetData("SELECT " + GetReadWord("Manager_Page") + " FROM [Manager_Page]" + StrWhere);
                                Manager_Page.TableName = "Manager_Page";
                                Manager_Page.WriteXmlSchema(MapPath + Path + "/templatemes/Manager_Page_Schema.yq");
                                Manager_Page.WriteXml(MapPath + Path + "/templatemes/Manager_Page.yq");
                                Manager_Page.Dispose();
                            }
                            // Entries prefixed "0：" are single files and entries prefixed "1：" are
                            // style module folders; Substring(2) strips either two-character
                            // prefix.
                            if (FileList.Count > 0)
                            {
                                string FilePath = "";
                                string SysFilePath = "";
                                for (int i = 0; i < FileList.Count; i++)
                                {
                                    FilePath = FileList[i];
                                    if (FilePath.StartsWith("0："))
                                    {
                                        FilePath = FilePath.Substring(2);
                                        SysFilePath = FilePath;
                                        // Maps the placeholders onto disk. For example, with Path
                                        // "blue", "[$Path$]/css/a.png" becomes MapPath +
                                        // "blue/css/a.png".
                                        FilePath = FilePath.Replace("[$TemPath$]/", MapPath).Replace("[$Path$]/", MapPath + Path + "/");
                                        // Full URLs and protocol-relative paths are not copied.
                                        if (!FilePath.Contains("://") && !FilePath.StartsWith("//"))
                                        {
                                            // The target mirrors the source under
                                            // VelbeVio_System/Template, e.g. "[$Path$]/css/a.png"
                                            // goes to
                                            // templatemes/VelbeVio_System/Template/blue/css/a.png.
                                            string TargetFile = MapPath + Path + "/templatemes/VelbeVio_System" + SysFilePath.Replace("[$TemPath$]/", "/Template/").Replace("[$Path$]/", "/Template/" + Path + "/");
                                            // The copy runs only when the source resolves inside
                                            // the template root and the target inside the staging
                                            // system folder; otherwise the entry is skipped.
                                            if (IsInsideFolder(FilePath, MapPath) && IsInsideFolder(TargetFile, MapPath + Path + "/templatemes/VelbeVio_System"))
                                            {
                                                File.CopyFile(FilePath, TargetFile);
                                            }
                                        }
                                        // File entries end here, so only "1：" folder entries reach
                                        // the folder copy below.
                                        continue;
                                    }
                                    // Copies the whole style module folder from Images/StyleModule
                                    // into the same relative place in the package, under the same
                                    // inside-folder checks.
                                    if (IsInsideFolder(MapPath + "Images/StyleModule/" + FilePath.Substring(2), MapPath + "Images/StyleModule/") && IsInsideFolder(MapPath + Path + "/templatemes/VelbeVio_System/Template/Images/StyleModule/" + FilePath.Substring(2), MapPath + Path + "/templatemes/VelbeVio_System"))
                                    {
                                        Dir.CopyDir(MapPath + "Images/StyleModule/" + FilePath.Substring(2), MapPath + Path + "/templatemes/VelbeVio_System/Template/Images/StyleModule/" + FilePath.Substring(2));
                                    }
                                }

                            }
                        // Exports this class and the classes of the embedded templates in one
                        // query.
                        DataTable Tem_Tem_Class = new DataTable();
                        Tem_Tem_Class = db.GetData("SELECT " + GetReadWord("Tem_Tem_Class") + " FROM [Tem_Tem_Class] Where Id in(" + ClassIDs + ")");
                        Tem_Tem_Class.TableName = "TemClass";
                        Tem_Tem_Class.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_Class_Schema.yq");
                        Tem_Tem_Class.WriteXml(MapPath + Path + "/templatemes/Tem_Class.yq");
                        Tem_Tem_Class.Dispose();
                        #endregion
                        dt.Dispose();
                        // When embedded template list ids exist, the argument carries them after
                        // the class id, e.g. "3) or ID in(12,15"; otherwise only the class id is
                        // passed.
                        if (fun.pnumeric(TemListIDs.Replace(",", "")))
                            dt = Web.UI.Admin.Tem.List.Html_TemList_DataTable(ClassID + ") or ID in(" + TemListIDs);
                        else
                            dt = Web.UI.Admin.Tem.List.Html_TemList_DataTable(ClassID);
                        dt.TableName = "TemList";
                        dt.WriteXmlSchema(MapPath + Path + "/templatemes/Tem_Templatemes_Schema.yq");
                        dt.WriteXml(MapPath + Path + "/templatemes/Tem_Templatemes.yq");
                        // Plus names are written comma separated to Plus.txt, e.g. "a,b".
                        if (PlusList.Count > 0)
                        {
                            string PlusName = "";
                            for (int i = 0; i < PlusList.Count; i++)
                            {
                                PlusName += PlusList[i].ToString() + ",";
                            }
                            PlusName = PlusName.TrimEnd(',');
                            File.createfile(PlusName, MapPath + Path + "/templatemes/Plus.txt");
                        }
                        // A temporary zip path is taken from the upload helper, and any file
                        // already there is deleted first.
                        string ExportPath = Base.UpFiles.UpFiles.FileUploadPath(MapPath + "/", "zip", 0);
                        File.DelFile(ExportPath);
                        Base.IO.ZipClass Packaging = new Base.IO.ZipClass();
                        // Compresses the whole class folder while templatemes still exists, so the
                        // staging data is in the archive. The result path is set only when
                        // compression reports success.
                        if (Packaging.Compress(MapPath + Path + "\\", ExportPath, true))
                        {
                            Picture = MapPath + Path + "/Template.zip";
                            File.CopyFile(ExportPath, MapPath + Path + "/Template.zip");
                            File.DelFile(ExportPath);
                        }
                    }
                    catch (Exception err)
                    {
                        // Any failure skips the remaining steps and is logged; the finally block
                        // still cleans up.
                        Base.Error.Error.WriteError(err);
                    }
                    finally
                    {
                        // Removes the staging folder on success and failure alike and releases the
                        // database connection.
                        Dir.DelDir(MapPath + Path + "/templatemes");
                        db.Dispose();
                    }
                }

                dt.Dispose();
            }
            return Picture;
        }
        #endregion
        #region 遍历样式
        /// <summary>
        /// Filled by SortNameList and read by ReadSortName. Contains checks keep most lists free of
        /// duplicates.
        /// </summary>
        private List<string> SortName = new List<string>();
        /// <summary>
        /// Holds "0："-prefixed file paths and "1："-prefixed style module folder names.
        /// </summary>
        private List<string> FileList = new List<string>();
        private List<string> TemList = new List<string>();
        private List<string> ListSpread = new List<string>();
        private List<string> BasicStyle = new List<string>();
        private List<string> PageList = new List<string>();
        private List<string> PlusList = new List<string>();
        /// <summary>
        /// SysPath is the root of the Velbevio_* and System/Page source files; MapPath is the
        /// Template folder under it, which holds each class folder.
        /// </summary>
        string SysPath = Management.RealDirectory();
        string MapPath = Dir.Combine(Management.RealDirectory(), "/Template/");
        /// <summary>
        /// Resolves both paths and requires the target to start with the base plus a separator,
        /// ignoring case. For example, base C:\site\Template becomes C:\site\Template\, so
        /// C:\site\Template\..\web.config resolves to C:\site\web.config and fails, and
        /// C:\site\TemplateX\a fails too. An invalid path returns false.
        /// </summary>
        private static bool IsInsideFolder(string FullPath, string BaseDir)
        {
            try
            {
                string BaseFull = System.IO.Path.GetFullPath(BaseDir).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                string TargetFull = System.IO.Path.GetFullPath(FullPath);
                return TargetFull.StartsWith(BaseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Adds to File2 the file references found in Content, each prefixed "0：" and added only if
        /// not already present.
        /// </summary>
        public static void SortFileList(string Content, ref List<string> File2)
        {
            string[] FilePath = Base.EditorCode.EditorCode.Positive2Array(Content, "(url\\([\"|'| ]?)(.+?)([\"|'| ]\\))");
            for (int i = 0; i < FilePath.Length; i++)
            {
                // Of the url(...) values, it keeps only those with no apostrophe that contain both
                // "#" and ".".
                if (!FilePath[i].Contains("'") && FilePath[i].Contains("#") && FilePath[i].Contains(".") && !File2.Contains("0："+FilePath[i]))
                {
                    File2.Add("0："+FilePath[i]);
                }
            }
            // img and embed sources are added without further filtering, apart from the duplicate
            // check.
            FilePath = Base.EditorCode.EditorCode.GetImgUrl(Content, "img|embed");
            for (int i = 0; i < FilePath.Length; i++)
            {
                if (!File2.Contains("0："+FilePath[i]))
                {
                    File2.Add("0："+FilePath[i]);
                }
            }
        }
        /// <summary>
        /// Reads each template label in Content and records what it references, recursing into
        /// embedded templates, inline content and style modules with the same parser.
        /// </summary>
        private void SortNameList(CmsHtml.Html html, string Content)
        {
            // These label kinds are matched; the type attribute below decides how each label is
            // handled.
            List<HtmlLabel> label = html.GetHtmlArrayNoReplace(Content, "template|list|basictem|navigate|word|mdbsql|get|sys|plus", 3);
            string BasicID = "";
            string ReadTem = "";
            string Type = "";
            string checkName = "";
            string _ListID = "";
            string Style = "";
            string Fontpic = "";
            string PicArr = "";
            string PageID = "";
            string TemBaseDir = "";
            int AutomNumber = 0;
            XmlHelper xml;
            foreach (HtmlLabel labelMess in label)
            {
                // Each label is converted to XML so its velbevio element attributes can be read;
                // AutomNumber is not used.
                xml = new XmlHelper("", CmsHtml.Html.ReplaceVelbeVio(out AutomNumber, labelMess.LabelString));
                Type = xml.GetAttributeValue("velbevio", "type").ToLower();
                if (Type.Equals("word") || Type.Equals("mycode") || Type.Equals("mdbsql") || Type.Equals("get") || Type.Equals("sys"))
                {
                    checkName = xml.GetAttributeValue("velbevio", "name");
                    Fontpic = xml.GetAttributeValue("velbevio", "fontpic");
                    // The short name is the part before the first dot, e.g. "news.list.title"
                    // gives "news". For mdbsql the name must have exactly three parts, otherwise
                    // nothing is recorded.
                    string[] checkNameMdb = checkName.Split('.');
                    if (Type.Equals("mdbsql"))
                    {
                        if (checkNameMdb.Length == 3)
                        {
                            checkName = checkNameMdb[0];
                        }
                        else
                        {
                            checkName = "";
                        }
                    }
                    else
                    {
                        checkName = checkNameMdb[0];
                    }
                    if (checkName.Length > 0 && !SortName.Contains(checkName))
                    {
                        SortName.Add(checkName);
                    }
                    if (Fontpic.Length > 0)
                    {
                        // The Pic value from fontpic is added as a file with no duplicate check,
                        // so the same file can be listed more than once.
                        PicArr = Regxp.RegExpValue(Fontpic, "Pic");
                        if (PicArr.Length > 0)
                        {
                            FileList.Add("0："+PicArr);
                        }
                    }
                }
                else if (Type.Equals("template"))
                {
                    _ListID = xml.GetAttributeValue("velbevio", "id");
                    if (fun.pnumeric(_ListID))
                    {
                        // Only unseen ids are read and scanned, so templates that embed each other
                        // are not walked forever.
                        if (!TemList.Contains(_ListID))
                        {
                            TemList.Add(_ListID);
                            // An embedded template's markup is read from Velbevio_Tem/Html_{id}.yq
                            // and scanned for files and labels.
                            ReadTem = File.ReadFile(SysPath + "Velbevio_Tem/Html_" + _ListID + ".yq");
                            if (ReadTem.Length > 0)
                            {
                                SortFileList(ReadTem, ref FileList);
                                SortNameList(html, ReadTem);
                            }
                        }
                    }
                }
                else if (Type.Equals("plus"))
                {
                    _ListID = xml.GetAttributeValue("velbevio", "plusname");
                    if (!string.IsNullOrEmpty(_ListID) && !PlusList.Contains(_ListID))
                        PlusList.Add(_ListID);
                }
                else if (Type.Equals("list") || Type.Equals("navigate") || Type.Equals("basictem"))
                {
                    if (Type.Equals("basictem"))
                    {
                        // For basictem labels the id is the basic style id, processed after the
                        // branch.
                        BasicID = xml.GetAttributeValue("velbevio", "id").ToLower();
                    }
                    else
                    {
                        Style = xml.GetAttributeValue("velbevio", "style");
                        checkName = xml.GetAttributeValue("velbevio", "name");
                        if (checkName.Length > 0 && !SortName.Contains(checkName))
                        {
                            SortName.Add(checkName);
                        }
                        if (fun.pnumeric(Style))
                        {
                            if (!ListSpread.Contains(Style))
                            {
                                ListSpread.Add(Style);
                                // The spread style file's content is taken as a basic style id and
                                // processed below. A style already seen leaves BasicID unchanged.
                                BasicID = File.ReadFile(SysPath + "Velbevio_Spread/StyleModule_" + Style + ".yq");
                            }
                        }
                        else
                        {
                            // A non-numeric style means the label carries its own URL-encoded
                            // markup, which is decoded and scanned.
                            ReadTem = HttpUtility.UrlDecode(xml.GetValue("velbevio"));
                            if (ReadTem.Length > 0)
                            {
                                SortFileList(ReadTem, ref FileList);
                                SortNameList(html, ReadTem);
                            }
                        }
                        if (Type.Equals("list"))
                        {
                            // The page attribute's Style value is a page id. A one-page render of
                            // System/Page/{id}.yq produces its CSS, which is scanned for files.
                            PageID = xml.GetAttributeValue("velbevio", "page");
                            if (PageID.Length > 0)
                            {
                                PageID = Regxp.RegExpValue(PageID, "Style");
                                if (PageID.Length > 0 && !PageList.Contains(PageID))
                                {
                                    PageList.Add(PageID);
                                    NPage NPages = new NPage();
                                    NPages.MaxPage = NPages.Count = 1;
                                    NPages.Page = 1;
                                    NPages.PageFileName = SysPath + "System/Page/" + PageID + ".yq";
                                    NPages.PageUrl = "1.html";
                                    NPages.PageList();
                                    SortFileList(NPages.PageCss, ref FileList);
                                }
                            }
                        }
                    }
                    // BasicID is declared outside the loop and can keep a value from an earlier
                    // label; the BasicStyle check stops it from being processed twice.
                    if (fun.pnumeric(BasicID) && !BasicStyle.Contains(BasicID))
                    {
                        BasicStyle.Add(BasicID);
                        // The six part files of the style module are concatenated, each passed
                        // through fun.FNoCon, and scanned together for files and labels.
                        ReadTem = fun.FNoCon(File.ReadFile(SysPath + "Velbevio_StyleModule/Item_" + BasicID + ".yq"));
                        ReadTem += fun.FNoCon(File.ReadFile(SysPath + "Velbevio_StyleModule/NoItem_" + BasicID + ".yq"));
                        ReadTem += fun.FNoCon(File.ReadFile(SysPath + "Velbevio_StyleModule/HeaderItem_" + BasicID + ".yq"));
                        ReadTem += fun.FNoCon(File.ReadFile(SysPath + "Velbevio_StyleModule/FooterItem_" + BasicID + ".yq"));
                        ReadTem += fun.FNoCon(File.ReadFile(SysPath + "Velbevio_StyleModule/SeparItem_" + BasicID + ".yq"));
                        ReadTem += fun.FNoCon(File.ReadFile(SysPath + "Velbevio_StyleModule/AlterItem_" + BasicID + ".yq"));
                        TemBaseDir = File.ReadFile(SysPath + "Velbevio_StyleModule/PathFile_" + BasicID + ".yq");
                        // A non-empty PathFile names the module's folder under Images/StyleModule,
                        // listed with the "1：" prefix for a folder copy.
                        if (TemBaseDir.Length > 0 && !FileList.Contains("1："+TemBaseDir))
                        {
                            FileList.Add("1："+TemBaseDir);
                        }
                        SortFileList(ReadTem, ref FileList);
                        SortNameList(html, ReadTem);
                    }
                }
                // Each label's XML helper is disposed before the next label.
                xml.Dispose();
            }

        }
        #endregion
    }
}
