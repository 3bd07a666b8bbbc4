/*
 * Maintains the option entries (Info records) that article fields draw on for select, radio,
 * checkbox and autocomplete inputs. Each add, edit, delete or reorder writes through the BLL
 * layer, logs the action and then regenerates an HTML/JS fragment file under
 * Template/System/Arti_Info via CreateViewOption. Placeholders such as $||Name||$ and
 * $||Select_id||$ are left in that file. ViewOption later loads the fragment from disk or the
 * cache and fills those placeholders for one form field. The static Link_ methods keep the
 * fragment files in step when field types are renamed or deleted, or when a class is relinked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Web;

namespace Web.UI.Admin.ArtiFun
{
    public class Info
    {
        /// <summary>
        /// Shared by the instance methods; each static method creates its own BLL instance.
        /// </summary>
        private BLL.Admin.ArtiFun.Info InfoBLL = new BLL.Admin.ArtiFun.Info();
        /// <summary>
        /// Returns false when ReadList returns a non-null list (treated as an existing match), when
        /// the insert yields no numeric Id, or on any exception. On success the fragment is
        /// rebuilt. Entries with no numeric ClassID also run Info_Setup.Link_Update.
        /// </summary>
        public bool Add(Model.Admin.ArtiFun.InfoView.InfoViewSelect View, Model.Admin.ArtiFun.Info InfoModel)
        {
            bool Text = true;
            try
            {
                List<Model.Admin.ArtiFun.Info> getView = InfoBLL.ReadList(InfoModel);
                if (getView != null)
                {
                    Text = false;
                }
                else
                {
                    InfoModel = InfoBLL.Insert(InfoModel);
                    if (!Base.Fun.fun.pnumeric(InfoModel.Id))
                    {
                        Text = false;
                    }
                    else
                    {
                        Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Sys_Arti_Info"));
                        CreateViewOption(InfoModel, View);
                        if (!Base.Fun.fun.pnumeric(InfoModel.ClassID))
                        {
                            Info_Setup.Link_Update(InfoModel.FieldType, View);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                Text = false;
            }
            finally
            {
            }
            return Text;
        }
        /// <summary>
        /// Follows the same flow as Add. A non-null ReadListID result blocks the update, and an
        /// Update that affects zero rows also returns false. Fragments are regenerated only after a
        /// successful update.
        /// </summary>
        public bool Modiy(Model.Admin.ArtiFun.Info InfoModel, Model.Admin.ArtiFun.InfoView.InfoViewSelect View)
        {
            bool Text = true;
            try
            {
                List<Model.Admin.ArtiFun.Info> getView = InfoBLL.ReadListID(InfoModel);
                if (getView != null)
                {
                    Text = false;
                }
                else if (InfoBLL.Update(InfoModel) == 0)
                {
                    Text = false;
                }
                else
                {
                    Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Sys_Arti_Info"));
                    CreateViewOption(InfoModel, View);
                    if (!Base.Fun.fun.pnumeric(InfoModel.ClassID))
                    {
                        Info_Setup.Link_Update(InfoModel.FieldType, View);
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                Text = false;
            }
            finally
            {
            }
            return Text;
        }
        /// <summary>
        /// Deletes the per-class fragment {value}_{Type}_{ClassID}.yq for every returned row,
        /// taking the value from the row's second column. Type '0' uses the category lookup; any
        /// other Type uses Link_ClassOnSpecial. Always returns true, because errors are only
        /// logged.
        /// </summary>
        public static bool Link_Class(string Type, string ClassID)
        {
            DataTable dt = new DataTable();
            try
            {
                string ToPath = Base.Fun.Management.RealDirectory();
                BLL.Admin.ArtiFun.Info ArtiBLL = new BLL.Admin.ArtiFun.Info();
                if (Type.Equals("0"))
                {
                    dt = ArtiBLL.Link_ClassOnCategory(ClassID);
                }
                else
                {
                    dt = ArtiBLL.Link_ClassOnSpecial(ClassID);
                }

                // For example, a row whose column 1 is 'Color', with Type '0' and ClassID '5',
                // deletes Template/System/Arti_Info/Color_0_5.yq.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Base.IO.File.DelFile(ToPath + "Template/System/Arti_Info/" + dt.Rows[i][1].ToString() + "_" + Type + "_" + ClassID + ".yq");
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Removes every entry of the field type along with its shared {FieldType}.yq fragment.
        /// Always returns true.
        /// </summary>
        public static bool Link_Del(string FieldType)
        {
            try
            {
                BLL.Admin.ArtiFun.Info ArtiBLL = new BLL.Admin.ArtiFun.Info();
                ArtiBLL.DeleteOnFieldType(FieldType);
                Base.IO.File.DelFile(Base.Fun.Management.RealDirectory("Template/System/Arti_Info/" + FieldType + ".yq"));
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return true;
        }
        /// <summary>
        /// Renames the field type in the database and renames the shared {FieldType}.yq fragment to
        /// match; per-class fragment files are not touched here. Always returns true.
        /// </summary>
        public static bool Link_Modi(string OldFieldType, string NewFieldType)
        {
            try
            {
                BLL.Admin.ArtiFun.Info ArtiBLL = new BLL.Admin.ArtiFun.Info();
                ArtiBLL.ModiOnFieldType(OldFieldType, NewFieldType);
                string ToPath = Base.Fun.Management.RealDirectory();
                Base.IO.File.MdFileName(ToPath + "Template/System/Arti_Info/" + OldFieldType + ".yq", ToPath + "Template/System/Arti_Info/" + NewFieldType + ".yq");
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return true;
        }
        /// <summary>
        /// The record is read before it is deleted, because its FieldType, Type and ClassID are
        /// needed afterwards to rebuild the fragment. If that read returns null, the delete still
        /// counts as success but no fragment is rebuilt.
        /// </summary>
        public bool Del(string id, Model.Admin.ArtiFun.InfoView.InfoViewSelect View)
        {
            bool Text = true;
            try
            {
                Model.Admin.ArtiFun.Info DelModel = InfoBLL.Read(id);
                if (InfoBLL.Delete(id) == 0)
                {
                    Text = false;
                }
                else
                {
                    Base.Log.Log.Add(Base.Log.LogType.Del, Web.BLL.TablePrefix.GetTableName("Sys_Arti_Info"));
                    if (DelModel != null)
                    {
                        CreateViewOption(DelModel, View);
                        if (!Base.Fun.fun.pnumeric(DelModel.ClassID))
                        {
                            Info_Setup.Link_Update(DelModel.FieldType, View);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                Text = false;
            }
            finally
            {
            }
            return Text;
        }
        /// <summary>
        /// Returns the admin list data for a field type. ClassID is normalised by IsZero and the
        /// setup for this field, type and class is looked up. The posted Title value, passed
        /// through NoCon, is the search term, paged by the site's page size.
        /// </summary>
        public static string View(string FieldType, string Type, string ClassID)
        {
            ClassID = Base.Fun.fun.IsZero(ClassID);
            Model.Admin.ArtiFun.Info_Setup Setup = Info_Setup.ReadWhereSetup(FieldType, Type, ClassID);
            BLL.Admin.ArtiFun.Info_Setup SetupBLL = new BLL.Admin.ArtiFun.Info_Setup();
            string search = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("Title"));
            return SetupBLL.ReadWriteSetupDataTable("0", search, Setup, System.SiteInfo.GetPageSize());
        }
        /// <summary>
        /// Returns null when the record is missing or the read throws; the error is logged.
        /// </summary>
        public Model.Admin.ArtiFun.Info View(string id)
        {
            Model.Admin.ArtiFun.Info View = null;
            try
            {
                View = InfoBLL.Read(id);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
            }
            return View;
        }
        /// <summary>
        /// InfoModel.Orders is a flat comma list of pairs, and each pair is passed to SetOrder,
        /// e.g. '3,10,4,11' calls SetOrder('3','10') and SetOrder('4','11'). The second value of
        /// each pair is collected into an id list, here '0,10,11'. Those records are then re-read
        /// so that their fragments can be rebuilt.
        /// </summary>
        public bool SetOrders(Model.Admin.ArtiFun.Info InfoModel, Model.Admin.ArtiFun.InfoView.InfoViewSelect View)
        {
            bool Text = true;
            try
            {
                string[] OrderSplit = InfoModel.Orders.Split(new char[] { ',' });
                string ToId = "0";
                for (int i = 0; i < OrderSplit.Length; i += 2)
                {
                    InfoBLL.SetOrder(OrderSplit[i], OrderSplit[i + 1]);
                    ToId = ToId + "," + OrderSplit[i + 1];
                }
                List<Model.Admin.ArtiFun.Info> List = InfoBLL.ReadList(ToId);
                // Keyed on |Type|ClassID| so that each combination is rebuilt only once, even when
                // several reordered entries share it.
                Dictionary<string, string> keyValues = new Dictionary<string, string>();
                foreach (Model.Admin.ArtiFun.Info item in List)
                {
                    if (!keyValues.ContainsKey("|" + item.Type + "|" + item.ClassID + "|"))
                    {
                        keyValues.Add("|" + item.Type + "|" + item.ClassID + "|", "|" + item.Type + "|" + item.ClassID + "|");
                        CreateViewOption(item, View);
                    }
                }
                Info_Setup.Link_Update(InfoModel.FieldType, View);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                Text = false;
            }
            finally
            {
            }
            return Text;
        }
        /// <summary>
        /// Value1 is passed to SetAddNum and Value2 to SetReductionNum, each only when it is
        /// non-empty; errors are logged.
        /// </summary>
        public static void SetNum(string FieldType, string Value1, string Value2)
        {
            try
            {
                BLL.Admin.ArtiFun.Info ArtiBLL = new BLL.Admin.ArtiFun.Info();
                if (Value1.Length > 0)
                {
                    ArtiBLL.SetAddNum(FieldType, Value1);
                }
                if (Value2.Length > 0)
                {
                    ArtiBLL.SetReductionNum(FieldType, Value2);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        /// <summary>
        /// Like SetNum, but each list must be numeric once its commas are removed, and reductions
        /// go through SetReductionNumOnID.
        /// </summary>
        public static void SetNumValue(string FieldType, string Value1, string Value2)
        {
            try
            {
                BLL.Admin.ArtiFun.Info ArtiBLL = new BLL.Admin.ArtiFun.Info();
                if (Value1.Length > 0 && Base.Fun.fun.pnumeric(Value1.Replace(",", "")))
                {
                    ArtiBLL.SetAddNum(FieldType, Value1);
                }
                if (Value2.Length > 0 && Base.Fun.fun.pnumeric(Value2.Replace(",", "")))
                {
                    ArtiBLL.SetReductionNumOnID(FieldType, Value2);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        /// <summary>
        /// Writes the fragment under the site root from RealDirectory.
        /// </summary>
        public static void CreateViewOption(Model.Admin.ArtiFun.Info InfoModel, Model.Admin.ArtiFun.InfoView.InfoViewSelect View)
        {
            CreateViewOption(InfoModel, View, "");
        }
        /// <summary>
        /// Builds one field type's option markup and writes it to a .yq file under Path. The
        /// default branch produces &lt;option&gt; tags, and Optgroup adds a leading empty 'please
        /// choose' option. Checkbox and Radio produce a &lt;ul&gt; of inputs. AutoComplete and
        /// ToAutoComplete produce a JS object list wrapped in an autoSuggest script. Form-specific
        /// values are left as $||…||$ placeholders for ViewOption.
        /// </summary>
        public static void CreateViewOption(Model.Admin.ArtiFun.Info InfoModel, Model.Admin.ArtiFun.InfoView.InfoViewSelect View,string Path)
        {
            if (string.IsNullOrEmpty(Path))
            {
                Path = Base.Fun.Management.RealDirectory();
            }
            StringBuilder htmlcode = new StringBuilder();
            if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Optgroup))
            {
                htmlcode.Append("<option value=\"\">" + Web.Language.Language.getKeyValue("请选择") + "</option>");
            }
            try
            {
                // An empty category list still writes a file: empty for most views, only the
                // please-choose option for Optgroup, or an autoSuggest call with an empty array
                // for the autocomplete views.
                List<Model.Admin.ArtiFun.InfoCategory> Text = Info_Setup.WhereSetup(InfoModel.FieldType, InfoModel.Type, InfoModel.ClassID, "1");
                if (Text.Count > 0)
                {
                    if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Checkbox) || View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Radio))
                    {
                        htmlcode.Append("<ul>");
                    }
                    int Count = 0;
                    foreach (Model.Admin.ArtiFun.InfoCategory category in Text)
                    {
                        if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Checkbox) || View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Radio))
                        {
                            // The input id joins IdName, FieldType and a running counter, e.g.
                            // '$||IdName||$_Size_0', so each label's for attribute matches its own
                            // input.
                            htmlcode.Append("<li style=\"float:left;$||Style||$\"><input type=\"$$||InputType||$$\" name=\"$||Name||$\" id=\"$||IdName||$_" + InfoModel.FieldType + "_" + Count.ToString() + "\" value=\"" + category.Id + "\" $||Select_" + category.Id + "||$><label for=\"$||IdName||$_" + InfoModel.FieldType + "_" + Count.ToString() + "\">" + HttpUtility.HtmlEncode(category.Title) + "</label></li>");
                        }
                        else if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.AutoComplete) || View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.ToAutoComplete))
                        {
                            // Every object except the last is followed by a comma, e.g. three
                            // categories give '{..},{..},{..}'.
                            htmlcode.Append("{value: \"" + category.Id + "\", name: \"" + HttpUtility.JavaScriptStringEncode(category.Title) + "\"}" + (Count + 1 != Text.Count ? "," : ""));
                        }
                        else
                        {
                            htmlcode.Append("<option value=\"" + category.Id + "\" $||Select_" + category.Id + "||$>" + HttpUtility.HtmlEncode(category.Title) + "</option>");
                        }
                        Count++;
                    }
                    if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Checkbox) || View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Radio))
                    {
                        htmlcode.Append("</ul>");
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            // If the loop throws, whatever was appended before the error is still written out; the
            // error itself is only logged.
            string code = htmlcode.ToString();
            htmlcode.Remove(0, htmlcode.Length);
            if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.AutoComplete) || View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.ToAutoComplete))
            {
                code = "<input type=\"text\" id=\"$||IdName||$\" Change=\"OFF\" name=\"$||Name||$\">" + "<script type=\"text/javascript\">$(\"#$||IdName||$\").autoSuggest([" + code + "],{asHtmlID:'$||IdName||$',asHtmlName:'$||Name||$',selectedItemProp: \"name\",maxLength:\"$||MaxLength||$\", searchObjProps: \"name\",prePopulate:[$||Select_Value||$]});</script>";
            }
            // When Expand returns a non-empty value, the fragment is written per type and class,
            // e.g. 'Color_0_5.yq'. Otherwise the shared {FieldType}.yq is overwritten.
            string Expand = Info_Setup.Expand(InfoModel.FieldType, InfoModel.Type, InfoModel.ClassID);
            if (Expand != "")
            {
                Base.IO.File.createfile(code, Path + "Template/System/Arti_Info/" + InfoModel.FieldType + "_" + InfoModel.Type + "_" + InfoModel.ClassID + ".yq");
            }
            else
            {
                Base.IO.File.createfile(code, Path + "Template/System/Arti_Info/" + InfoModel.FieldType + ".yq");
            }
        }
        /// <summary>
        /// 下拉选项：无默认选中项，按单选方式填充模板
        /// </summary>
        public static string ViewOption(string FiledName, string FieldType, string Type, string ClassID)
        {
            return ViewOption(FiledName, FieldType, Type, ClassID, "", Model.Admin.ArtiFun.InfoView.InfoViewSelect.Radio, "");
        }
        /// <summary>
        /// Fills the stored fragment for one form field. DefaultId is a comma-separated list of
        /// preselected ids. View chooses the input type and whether selected items are marked
        /// 'checked' or 'selected'. IdName overrides the element id and falls back to FiledName
        /// when empty.
        /// </summary>
        public static string ViewOption(string FiledName, string FieldType, string Type, string ClassID, string DefaultId, Model.Admin.ArtiFun.InfoView.InfoViewSelect View, string IdName)
        {
            Base.Cache.Cache cache = new Base.Cache.Cache();
            string FileUrl = Info_Setup.FileUrl(FieldType, Type, ClassID);
            string text = "";
            string style = "";
            // A FieldType of the form {FieldName}_{ModelName} is split at its last underscore,
            // e.g. 'Color_Goods' gives model 'Goods' and field 'Color'. The sixth '|'-separated
            // parameter of that field, when present and non-empty, becomes a width, e.g. '120'
            // gives 'width:120px;height:20px;'.
            int Str_i = FieldType.LastIndexOf("_");
            if (Str_i!=-1)
            {
                string _ModelName = FieldType.Substring(Str_i + 1);
                string FieldPermissions = "";
                string GetFieldRule = Content.Model_Field.GetFieldParameters(_ModelName, FieldPermissions, (Model.Admin.Content.Model_Field f) => f.FieldName == FieldType.Substring(0, Str_i));
                string[] Rule = GetFieldRule.Split(new char[] { '|' });
                if (Rule.Length >= 6)
                {
                    style = Rule[5];
                    if (style.Length > 0)
                    {
                        style = "width:" + style + "px;height:20px;";
                    }
                }
            }
            // A per-class path, one containing _{Type}_, is read straight from disk. The shared
            // file is read through the cache under the key VelbeVio_Info_{FieldType}.
            if (FileUrl.Contains("_" + Type + "_"))
            {
                text = Base.IO.File.ReadFile(FileUrl);
            }
            else
            {
                text = cache.GetTextFile("VelbeVio_Info_" + FieldType, FileUrl);
            }
            cache.Dispose();
            // The Style placeholder sits inside a style attribute, so the replacement closes that
            // attribute and appends a class attribute. The class is custom-checkbox for Checkbox
            // and custom-radio for every other view.
            text = text.Replace("$||Style||$", style + ((View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Checkbox)) ? "\" class=\"custom-checkbox" : "\" class=\"custom-radio"));
            text = text.Replace("$||Name||$", FiledName);
            if (IdName.Length > 0)
            {
                text = text.Replace("$||IdName||$", IdName);
            }
            else
            {
                text = text.Replace("$||IdName||$", FiledName);
            }
            if (DefaultId.Length > 0)
            {
                string[] defaultName = DefaultId.Split(new char[] { ',' });
                foreach (string def in defaultName)
                {
                    // Each default id turns its $||Select_id||$ marker into 'checked' for Checkbox
                    // or Radio and 'selected' for every other view. For example, DefaultId '3, 7'
                    // marks ids 3 and 7 after trimming.
                    text = text.Replace("$||Select_" + def.Trim() + "||$", (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Checkbox) ? "checked" : (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Radio) ? "checked" : "selected")));
                }
            }
            if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.Checkbox))
            {
                text = text.Replace("$$||InputType||$$", "checkbox");
            }
            else
            {
                text = text.Replace("$$||InputType||$$", "radio");
                // ToAutoComplete fills MaxLength with 1 and AutoComplete with 0; the other views
                // leave it untouched.
                if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.ToAutoComplete))
                {
                    text = text.Replace("$||MaxLength||$", "1");
                }
                else if (View.Equals(Model.Admin.ArtiFun.InfoView.InfoViewSelect.AutoComplete))
                {
                    text = text.Replace("$||MaxLength||$", "0");
                }
            }
            // For the autocomplete views, DefaultId goes into prePopulate exactly as given.
            text = text.Replace("$||Select_Value||$", DefaultId);
            // Strips every $||Select_n||$ marker that no default matched, so unselected options
            // carry no leftover token.
            text = Regex.Replace(text, @"\$\|\|Select_\d*\|\|\$", "");
            return text;
        }
    }
}
