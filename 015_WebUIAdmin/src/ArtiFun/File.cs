/*
 * Manages the attachment records that belong to article fields in the admin UI. FileAdd measures a
 * local file (byte size, and pixel size for images), inserts or updates its record through the BLL
 * layer and registers its URL with Arti_Pic; Del removes records by a comma-separated id list.
 * View and ViewH5 turn a comma-separated id list into an editable HTML list or a JSON-style array.
 * The UpdateFile overloads run after an article is saved: they rebind file records to the
 * article's type, class and id, write the resulting id list back into the content table, and
 * re-register local URLs with Arti_Pic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace Web.UI.Admin.ArtiFun
{
    public class File
    {
        /// <summary>
        /// Shorter overload that reorders the arguments to suit the full overload and passes an
        /// empty WebPath, so the site root from RealDirectory is used.
        /// </summary>
        public static string FileAdd(string ID, string Type, string ClassID, string ArtiID, string FieldID, string FileType, string Name, string FileUrl)
        {
            return FileAdd(ID, FileType, Name, FileUrl, Type, ClassID, ArtiID, FieldID,"");
        }
        /// <summary>
        /// Returns the id of the saved record as a string, or an empty string if anything throws;
        /// the exception is logged, not rethrown. An ID that passes pnumeric updates that record in
        /// place and is returned as given. Any other ID, such as an empty one, inserts a new record
        /// and returns the id the insert produced.
        /// </summary>
        public static string FileAdd(string ID, string FileType, string Name, string FileUrl, string Type, string ClassID, string ArtiID, string FieldID,string WebPath)
        {
            string Text = "";
            Base.Conn.Database db = new Base.Conn.Database();
            try
            {
                string FileSize = "";
                string ExtName = "";
                string PicSize = "";
                // The extension is lowercased so the image check below matches regardless of case.
                // It is stored on the record even for remote URLs.
                ExtName = Base.IO.File.FileExt(FileUrl).ToLower();
                // Only local paths are measured. Anything containing a scheme separator or
                // starting with // is a remote or protocol-relative URL, so FileSize and PicSize
                // stay empty for it.
                if (!FileUrl.Contains("://") && !FileUrl.StartsWith("//"))
                {
                    if(!FileUrl.StartsWith("/"))
                    {
                        // Adds a leading slash before joining onto WebPath, e.g. 'upload/a.jpg'
                        // becomes '/upload/a.jpg'.
                        FileUrl = "/" + FileUrl;
                    }
                    if(WebPath.Length == 0)
                    {
                        WebPath = Base.Fun.Management.RealDirectory();
                    }
                    string path = WebPath + FileUrl;
                    // A missing file is not an error: the record is still saved, just without size
                    // data.
                    if (Base.IO.File.isexist(path))
                    {
                        FileSize = Base.Fun.fun.ByteSize(Base.IO.File.FileSize(path));
                        // Wrapping both sides in commas makes this a whole-token match, e.g. 'jpg'
                        // matches ',jpg,' but 'pg' does not. An empty extension gives ',,', which
                        // matches nothing.
                        if (",jpg,jpeg,bmp,png,gif,".Contains("," + ExtName + ","))
                        {
                            // A load failure, such as a corrupt or mislabeled image, is swallowed
                            // so that the record still saves with an empty PicSize.
                            try
                            {
                                Image img = Image.FromFile(path);
                                // Stored as width×height, e.g. an 800 by 600 image gives
                                // '800×600'.
                                PicSize = img.Width.ToString() + "×" + img.Height.ToString();
                                img.Dispose();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
                if (Base.Fun.fun.pnumeric(ID))
                {
                    // Type, ClassID, ArtiID, FieldID and FileType all pass through IsZero before
                    // the model is built, the same way on the insert branch.
                    FileBLL.Update(new Model.Admin.ArtiFun.File(ID, PicSize, ExtName, FileSize, Name, FileUrl, Base.Fun.fun.IsZero(Type), Base.Fun.fun.IsZero(ClassID), Base.Fun.fun.IsZero(ArtiID), Base.Fun.fun.IsZero(FieldID), Base.Fun.fun.IsZero(FileType),"0"));
                    Text = ID;
                }
                else
                {
                    Text = FileBLL.Insert(new Model.Admin.ArtiFun.File("0", PicSize, ExtName, FileSize, Name, FileUrl, Base.Fun.fun.IsZero(Type), Base.Fun.fun.IsZero(ClassID), Base.Fun.fun.IsZero(ArtiID), Base.Fun.fun.IsZero(FieldID), Base.Fun.fun.IsZero(FileType), "0")).ID.ToString();
                }
                // Runs after both insert and update, in mode 1, using the id now held in Text. Del
                // uses mode 2 on the same table name.
                Arti_Pic.UpdatePic(Web.BLL.TablePrefix.GetTableName("Arti_File"), "0", Text, FileUrl, 1);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                db.Dispose();
            }
            return Text;
        }
        /// <summary>
        /// Accepts one id or a comma-separated list. The commas are stripped so that pnumeric can
        /// vet the whole list at once, e.g. '12,15' is checked as '1215'. A list that fails the
        /// check is silently ignored.
        /// </summary>
        public static void Del(string Id)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            try
            {

                if (Base.Fun.fun.pnumeric(Id.Replace(",", "")))
                {
                    // The Arti_Pic entries are cleared first, while the records still exist.
                    // Errors from either step are logged and swallowed.
                    Arti_Pic.UpdatePic(Web.BLL.TablePrefix.GetTableName("Arti_File"), "0", Id, "", 2);
                    BLL.Admin.ArtiFun.File Del = new BLL.Admin.ArtiFun.File();
                    Del.Del(Id);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                db.Dispose();
            }
        }
        /// <summary>
        /// Builds the small icon shown beside a file. Most names get a generic file icon. Image
        /// extensions get a picture icon whose alt holds the image URL plus a 200×200 size query
        /// for the jTip hover preview. When both UploadUrl and UploadWebUrl are non-empty, the name
        /// is first rewritten by fun.Replace using them. The name is lowercased before matching,
        /// and that lowercased form is what goes into the URL.
        /// </summary>
        private static string ViewPic(string FileName,string UploadUrl,string UploadWebUrl)
        {
            string Pic = "<img src=\"Images/File/Grid/file.png\" height=\"16\" width=\"16\" style=\"vertical-align:middle;\">";
            FileName = FileName.ToLower();
            if (FileName.EndsWith(".jpg") || FileName.EndsWith(".jpeg") || FileName.EndsWith(".gif") || FileName.EndsWith(".bmp") || FileName.EndsWith(".png"))
            {
                Pic = "<img src=\"Images/File/Grid/picture.png\" height=\"16\" width=\"16\" style=\"vertical-align:middle;\" alt=\"" + HttpUtility.HtmlAttributeEncode((UploadWebUrl.Length > 0 && UploadUrl.Length > 0)?Base.Fun.fun.Replace(FileName, UploadUrl, UploadWebUrl):FileName) + "?width=200&height=200\" class=\"jTip\" name=\"" + Web.Language.Language.getKeyValue("显示配图") + "\">";
            }
            return Pic;
        }
        /// <summary>
        /// Renders each file in the comma-separated Id list as an &lt;li&gt; containing a fieldset.
        /// Returns an empty string when the list fails pnumeric or yields no records. The element
        /// ids ArtiFile_{id}_Con, _Modiy and _View are what the client script targets. The hidden
        /// input named {FildeName}_{ModelID} carries each file id back when the form is posted.
        /// </summary>
        public static string View(string FildeName, string Id, bool isModi, string ModelID,string UpFilePath,string PicDomainUrl)
        {
            StringBuilder htmlcode = new StringBuilder();
            if (Base.Fun.fun.pnumeric(Id.Replace(",", "")))
            {
                BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
                List<Model.Admin.ArtiFun.File> list = FileBLL.ReadList(Id);
                Info Arti_Info = new Info();
                if (list.Count > 0)
                {
                    string TypeName;
                    Model.Admin.ArtiFun.Info TypeModel;
                    foreach (Model.Admin.ArtiFun.File item in list)
                    {

                        TypeName = "";
                        // FileType holds the id of an Info record, and that record's Title becomes
                        // the shown type name. It is left blank when the id is non-numeric or no
                        // record is found.
                        if (Base.Fun.fun.pnumeric(item.FileType))
                        {
                            TypeModel = Arti_Info.View(item.FileType.ToString());
                            if(TypeModel != null)
                            {
                                TypeName = TypeModel.Title;
                            }
                        }


                        htmlcode.Append("<li style=\"margin:3px;clear:both;\" id=\"ArtiFile_" + item.ID + "_Con\">");
                        htmlcode.Append("    <div id=\"ArtiFile_" + item.ID + "_Modiy\"></div>");
                        htmlcode.Append("    <div id=\"ArtiFile_" + item.ID + "_View\">");
                        htmlcode.Append("        <fieldset>");
                        // Edit controls appear only when isModi is true: a drag handle, an edit
                        // button that hands the record's fields to FileUploadModi, and a delete
                        // button. The delete button removes the <li> on the client and then posts
                        // action=del to ArtiFile.aspx.
                        if (isModi)
                        {
                            htmlcode.Append("            <legend>");
                            htmlcode.Append("                <div class=\"FileMove\" style=\"cursor: move;float:left;padding:5px;\"><img src=\"images/icon/arrow_nsew.png\"/></div>");
                            htmlcode.Append("                <div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Web.Language.Language.getKeyValue("修改") + "\" onclick=\"FileUploadModi('" + item.ID + "','" + item.FileType + "', '" + Base.Fun.JScript.htmltojavascript(Base.Fun.fun.FNoSql(item.FileName)) + "', '" + Base.Fun.JScript.htmltojavascript(item.FileUrl) + "','" + FildeName + "','" + ModelID + "','" + UpFilePath + "','" + PicDomainUrl + "');\" icon=\"icon-table_edit\" /></div>");
                            htmlcode.Append("                <div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Web.Language.Language.getKeyValue("删除") + "\" onclick=\"$('#ArtiFile_" + item.ID + "_Con').remove();AjaxFun('AdminFun/ArtiFile.aspx','action=del&id=" + item.ID + "');\" icon=\"icon-delete\" /></div>");
                            htmlcode.Append("            </legend>");
                        }
                        htmlcode.Append("            <input type=\"hidden\" name=\"" + FildeName + "_" + ModelID + "\" value=\"" + item.ID + "\" />");
                        htmlcode.Append("            <div style=\"float:left;padding-top:3px;vertical-align:middle;\">" + Web.Language.Language.getKeyValue("类型") + "：" + HttpUtility.HtmlEncode(TypeName) + "&nbsp;&nbsp;" + Web.Language.Language.getKeyValue("名称") + "：" + HttpUtility.HtmlEncode(item.FileName) + "&nbsp;&nbsp;" + Web.Language.Language.getKeyValue("文件") + "：" + ViewPic(item.FileUrl, UpFilePath, PicDomainUrl) + "：" + HttpUtility.HtmlEncode(item.FileUrl) + "&nbsp;&nbsp;" + Web.Language.Language.getKeyValue("人气") + "：" + item.Hits + "</div>");

                        htmlcode.Append("        </fieldset>");
                        htmlcode.Append("    </div>");
                        htmlcode.Append("</li>");
                    }
                }
            }
            return htmlcode.ToString();
        }
        /// <summary>
        /// Uses the same lookup as View but emits a JSON-like array. Every element is prefixed with
        /// a comma, and the final Replace drops the one after '[', e.g. '[,{a},{b}]' becomes
        /// '[{a},{b}]'. With no records the result is '[]'. isLocal is written as 0 for every item.
        /// </summary>
        public static string ViewH5(string FildeName, string Id, string ModelID, string UpFilePath, string PicDomainUrl)
        {
            StringBuilder htmlcode = new StringBuilder();
            htmlcode.Append("[");
            if (Base.Fun.fun.pnumeric(Id.Replace(",", "")))
            {
                BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
                List<Model.Admin.ArtiFun.File> list = FileBLL.ReadList(Id);
                Info Arti_Info = new Info();
                if (list.Count > 0)
                {
                    foreach (Model.Admin.ArtiFun.File item in list)
                    {
                        htmlcode.Append(",{ \"fileData\": \"" + HttpUtility.JavaScriptStringEncode(item.FileUrl) + "\", \"fileName\": \"" + HttpUtility.JavaScriptStringEncode(item.FileUrl) + "\", isLocal: 0,\"type\":\"" + item.FileType + "\",\"title\":\"" + HttpUtility.JavaScriptStringEncode(item.FileName) + "\" }");
                    }
                }
            }
            htmlcode.Append("]");
            return htmlcode.ToString().Replace("[,{", "[{");
        }
        /// <summary>
        /// Returns the first record that ReadList yields for the id, or null when there is none.
        /// </summary>
        public static Model.Admin.ArtiFun.File View(string id)
        {
            BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
            List<Model.Admin.ArtiFun.File> list = FileBLL.ReadList(id);
            if (list != null && list.Count>0)
            {
                return list[0];
            }
            return null;
        }
        /// <summary>
        /// Increments the hit count before re-reading, so the returned list carries the new count.
        /// </summary>
        public static List<Model.Admin.ArtiFun.File> SetHits(string ID)
        {
            BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
            FileBLL.SetHits(ID);
            return FileBLL.ReadList(ID);
        }
        /// <summary>
        /// Rebinds the files in FieldId (one id or a comma-separated list) to the given type, class
        /// and article id in a single UpdateCategory call, then re-registers their URLs. An empty
        /// or non-numeric list does nothing.
        /// </summary>
        public static void UpdateFile(string FieldId, string classid, string id, string Type)
        {
            if (FieldId.Length > 0 && Base.Fun.fun.pnumeric(FieldId.Replace(",", "")))
            {
                BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
                FileBLL.UpdateCategory(new Model.Admin.ArtiFun.File(Type, classid, id), FieldId);
                UpdateFile(FieldId);
            }
        }
        /// <summary>
        /// Re-registers each local file's URL with Arti_Pic in mode 1. Remote and protocol-relative
        /// URLs are skipped, using the same test as FileAdd.
        /// </summary>
        public static void UpdateFile(string ToFileList)
        {
            BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
            List<Model.Admin.ArtiFun.File> FileModel = FileBLL.ReadList(ToFileList);
            foreach (var file in FileModel)
            {
                if (!file.FileUrl.Contains("://") && !file.FileUrl.StartsWith("//"))
                {
                    Arti_Pic.UpdatePic(Web.BLL.TablePrefix.GetTableName("Arti_File"), "0", file.ID.ToString(), file.FileUrl, 1);
                }
            }
        }
        /// <summary>
        /// Runs for each file-type field of an article saved under newid. For every file listed in
        /// the field value it builds ToFieldList, the ids that should now belong to the field. It
        /// then stores that list in the content table and re-registers the URLs.
        /// </summary>
        public static void UpdateFile(List<Model.Admin.Arti_FieldValue> FileList, string Type, string classID, string FieldIDName, string newid,string tableName)
        {
            if (FileList.Count > 0)
            {
                try
                {
                    BLL.Admin.ArtiFun.File FileBLL = new BLL.Admin.ArtiFun.File();
                    // One model is reused for every copy; only its FieldID changes per field.
                    Model.Admin.ArtiFun.File FileModel = new Model.Admin.ArtiFun.File(Type, classID, newid);
                    string ToFieldList;
                    string FileValue;
                    string id;
                    List<Model.Admin.ArtiFun.File> list;
                    foreach (Model.Admin.Arti_FieldValue field in FileList)
                    {
                        list = FileBLL.ReadList(field.FieldValue);
                        ToFieldList = "";
                        FileValue = "";
                        foreach (var file in list)
                        {
                            // A file with numeric ClassID and ArtiID is already bound to an
                            // article. If that is a different type, class or article,
                            // UpdateCategorySelect creates a copy bound here and returns its new
                            // id, and the Arti_Pic entry is copied to that id. A file already
                            // bound to this exact type, class and article adds nothing to
                            // ToFieldList.
                            if (Base.Fun.fun.pnumeric(file.ClassID) && Base.Fun.fun.pnumeric(file.ArtiID))
                            {
                                if (!file.Type.ToString().Equals(Type) || !file.ClassID.ToString().Equals(classID) || !file.ArtiID.ToString().Equals(newid))
                                {
                                    FileModel.FieldID = field.FieldId; //set var model,fieldID
                                    id = FileBLL.UpdateCategorySelect(FileModel, file.ID.ToString()).ToString();
                                    ToFieldList = ToFieldList + id + ",";
                                    Arti_Pic.UpdatePic_Copy(Web.BLL.TablePrefix.GetTableName("Arti_File"), classID, file.ID.ToString(), id);
                                }
                            }
                            else
                            {
                                // Files that are not yet bound (non-numeric ClassID or ArtiID) are
                                // claimed in place and keep their own id.
                                ToFieldList = ToFieldList + file.ID.ToString() + ",";
                                FileBLL.UpdateCategory(new Model.Admin.ArtiFun.File(Type, classID, newid), file.ID.ToString());
                            }
                        }
                        if (ToFieldList.Length > 0)
                        {
                            // Drops the trailing comma, e.g. '31,32,' becomes '31,32'.
                            ToFieldList = ToFieldList.TrimEnd(new char[]
                            {
								','
						    });
                            BLL.ModelTable Field = new BLL.ModelTable();
                            // Writes the id list into column field.FieldName of tableName, on the
                            // row where FieldIDName equals newid.
                            Field.Update(tableName, field.FieldName, ToFieldList, FieldIDName, newid);
                            UpdateFile(ToFieldList);
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The caller's list is emptied whether or not the loop succeeded. Exceptions
                    // raised above are swallowed without being logged.
                    FileList.Clear();
                }
            }
        }
    }
}
