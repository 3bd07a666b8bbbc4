/*
 * Builds and reads the field definitions of admin content models. GetFiledStr turns a field type,
 * its pipe-separated parameter string and its "min|max" length range into a form control type, a
 * column type and an SQL default literal. CreateSysField puts together the built-in fields for a
 * model type and hands them to CreateFieldFromModel. CreateFieldFromModel stores the id field
 * first, then the top-level fields, then the child fields with their parent ids remapped, and
 * after that builds the Mdb, the JS, and the default index. The remaining helpers list the
 * top-level fields as JSON, read and encode record values, and edit class attributes in markup.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Web.Model.Admin.Content;
using static Web.Model.Admin.ReadFormTypeValue;
using Web.BLL.Admin.Content;
using Web.Language;
using Base;
using Base.Conn;
using Base.Fun;
using Base.DataBase;
using Base.Error;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.UI.Html;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// Model_Field 的摘要说明
    /// </summary>
    public partial class Model_Field
    {
        /// <summary>
        /// 根据模型ID获取字段列表
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="t">过滤条件</param>
        /// <returns>返回搜索到的信息集合</returns>
        public static List<Web.Model.Admin.Content.Model_Field> Content_Model_FieldView(string ModelID, Predicate<Web.Model.Admin.Content.Model_Field> t)
        {
            //根据模型ID获取字段列表
            return GetModel_Field(ModelID, "").FindAll(t);
        }
        /// <summary>
        /// 显示模型列表
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns>字符串</returns>
        public string ShowPageLists(string modelID)
        {
            // The builder is filled only inside the try block, so a failure anywhere below returns
            // an empty string rather than partial JSON.
            StringBuilder strc = new StringBuilder();
            DataTable dt1 = new DataTable();
            try
            {
                // The table comes from ModelFieldBLL, which is given the site cache time and the
                // real directory path; it holds every field row of the model.
                dt1 = ModelFieldBLL.GetInfoDataTable(modelID, SiteInfo.CacheTime, Base.Fun.Management.RealDirectory());
                //定义内存锁
                lock (dt1)
                {
                    // The view keeps only top-level fields, those whose parentid is 0 (or null, as
                    // the filter expression writes it), so child fields are not in the listing.
                    DataView dv1 = new DataView(dt1, "parentid=NULL or parentid=0", "", DataViewRowState.CurrentRows);
                    // The view's row count goes in as the second argument and its rows are copied
                    // into a new table for serialisation, with 1 as the first argument.
                    strc.Append(Json.DataTable2Json(1, dv1.Count, dv1.ToTable(), null));
                    dv1.Dispose();
                }
            }
            catch (Exception err)
            {
                // The exception is logged and not rethrown, so callers see only an empty result.
                Error.WriteError(err);
            }
            finally
            {
                // Runs on success and on failure alike, so the table is disposed on both paths.
                dt1.Dispose();
            }
            return strc.ToString();
        }
        #region 公共的 内容字段
        /// <summary>
        /// 获取默认字段含有几个字符
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <returns>返回0到3</returns>
        public static int GetFieldNum(string fieldType)
        {
            // Lower-casing first makes the lookup case-insensitive: "Hits" returns 1, "AddTime"
            // returns 2, "PosID" returns 3. A null fieldType throws here.
            int num = 0;
            fieldType = fieldType.ToLower();
            // Wrapping the value in pipes means only whole entries match; "time" becomes "|time|",
            // which is not found in "|datetime|addtime|updatetime|", so it returns 0.
            if ("|number|hits|".Contains("|" + fieldType + "|"))
            {
                num = 1;
            }
            else if ("|datetime|addtime|updatetime|".Contains("|" + fieldType + "|"))
            {
                num = 2;
            }
            else if ("|posid|".Contains("|" + fieldType + "|"))
            {
                num = 3;
            }
            else
            {
                num = 0;
            }
            return num;
        }
        /// <summary>
        /// 获取字段对应的类型
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <param name="parameters">字段参数</param>
        /// <param name="longRange">长度与取值范围</param>
        /// <returns>Model_FieldTypeAndValue</returns>
        public static Model_FieldTypeAndValue GetFiledStr(Base.DataBase.DataBaseType.SqlDataBaseType DataBaseType,string fieldType, string parameters, string longRange)
        {
            // Each case asks this object for a column type through an abstract WordType, so the
            // database dialect is set only here.
            DataWordType dt1 = new DataWordType(DataBaseType);
            Model_FieldTypeAndValue RetagStr = new Model_FieldTypeAndValue();
            // LongDef ends up as the maximum length from longRange. For example, "1|250" gives 250
            // and string columns get 250*2 = 500.
            int LongDef = 0;
            string[] arrNum = longRange.Split('|');
            if (arrNum.Length > 1)
            {
                // int.Parse throws if IsZero hands back something that is not an integer, and
                // nothing in this method catches it.
                LongDef = int.Parse(Base.Fun.fun.IsZero(arrNum[1]));
            }
            // Split always returns at least one element, so arr[0] can be read even when
            // parameters is empty. What each later index means depends on the field type.
            string[] arr = parameters.Split('|');
            // A missing, zero or negative maximum, as in "0|0" or a range with no pipe, falls back
            // to 250, so the string length becomes 500.
            if (LongDef <= 0)
            {
                LongDef = 250;
            }
            // The switch is case-sensitive, unlike GetFieldNum. An unknown type goes to the
            // default case and gets back an object with none of these properties set by this
            // method.
            switch (fieldType)
            {
                case "id":
                    // The id field is always a hidden form field. Its default comes from the first
                    // parameter, run through IsZero.
                    RetagStr.Type = FormGetType.HiddenField;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.ID);
                    RetagStr.FieldDefaultValue = fun.IsZero(arr[0]);
                    break;

                case "order":
                    RetagStr.Type = FormGetType.HiddenField;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Int);
                    if (arr.Length > 1)
                    {
                        // A parameter holding both "velbevio " and " type=" is a setup tag, not a
                        // literal default: it is stored filtered in FieldSetupValue and the column
                        // default falls back to 0.
                        if (arr[1].Contains("velbevio ") && arr[1].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[1]);
                            RetagStr.FieldDefaultValue = "0";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = Base.Fun.fun.IsZero(arr[1]);
                        }
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "0";
                    }
                    break;
                case "ip":
                case "text":
                    // For ip and text, arr[1] is the default value. A plain value is wrapped in
                    // single quotes as an SQL string literal, so "50|abc" gives the default 'abc'.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                    if (arr.Length > 1)
                    {
                        if (arr[1].Contains("velbevio ") && arr[1].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[1]);
                            RetagStr.FieldDefaultValue = "''";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "'" + arr[1] + "'";
                        }
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "''";
                    }
                    break;
                case "adduser":
                case "modiuser":
                    // Creator and editor names get an empty default, not the quoted '' literal
                    // used by the other string cases.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                    RetagStr.FieldDefaultValue = "";
                    break;
                case "textarea":
                    // Textarea uses an unbounded Text column, so LongDef is ignored, and its
                    // default sits at the third parameter, arr[2].
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Text);
                    if (arr.Length > 2)
                    {
                        if (arr[2].Contains("velbevio ") && arr[2].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[2]);
                            RetagStr.FieldDefaultValue = "''";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "'" + arr[2] + "'";
                        }
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "''";
                    }
                    break;
                case "number":
                    // A positive third parameter switches the form to Float input. For example,
                    // "10|0|2|5" gives Float, passes 2 as the third argument of the BigInt type
                    // request, and sets the default from "5".
                    if (arr.Length > 2 && int.Parse(Base.Fun.fun.IsZero(arr[2])) > 0)
                    {
                        RetagStr.Type = FormGetType.Float;
                    }
                    else
                    {
                        RetagStr.Type = FormGetType.HiddenField;
                    }
                    // A missing or non-positive arr[2] passes 0, so the numeric column is asked
                    // for with no extra precision argument value.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.BigInt, 0, (arr.Length > 2 ? int.Parse(Base.Fun.fun.IsZero(arr[2])) : 0));
                    if (arr.Length > 3)
                    {
                        if (arr[3].Contains("velbevio ") && arr[3].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[3]);
                            RetagStr.FieldDefaultValue = "0";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = Base.Fun.fun.IsZero(arr[3]);
                        }
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "0";
                    }
                    break;
                case "isdel":
                case "status":
                case "hits":
                case "isaudit":
                    // These flag and counter columns take their default from the first parameter;
                    // the "0|" used in CreateSysField gives arr[0] = "0".
                    RetagStr.Type = FormGetType.HiddenField;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Int);
                    RetagStr.FieldDefaultValue = Base.Fun.fun.IsZero(arr[0]);
                    break;
                case "editor":
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Text);
                    // The editor's default is read from arr[7], but only when the parameter string
                    // has at least nine parts; with fewer parts the default stays ''.
                    if (arr.Length > 8)
                    {
                        if (arr[7].Contains("velbevio ") && arr[7].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[7]);
                            RetagStr.FieldDefaultValue = "''";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "'" + arr[7] + "'";
                        }
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "''";
                    }
                    break;
                case "datetime":
                case "addtime":
                case "updatetime":
                    RetagStr.Type = FormGetType.DateTime;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.DateTime);
                    // Only when the first parameter is "1" does the column get a current-time
                    // default from Time_GetTimeFormat; otherwise FieldDefaultValue is left as the
                    // object's initial value.
                    if (arr[0].Equals("1"))
                    {
                        // With no second parameter, or any second parameter other than "1", true
                        // is passed. CreateSysField's "1|" splits to ["1",""], so true is passed.
                        RetagStr.FieldDefaultValue = Base.DataBase.Difference.Time_GetTimeFormat(DataBaseType, (arr.Length <= 1 ? true : !arr[1].Equals("1")));
                    }
                    break;
                case "userid":
                case "artiid":
                case "field":
                case "catid":
                case "speid":
                    // These reference columns are hidden BigInt columns with default 0, and their
                    // parameter string is not read.
                    RetagStr.Type = FormGetType.HiddenField;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.BigInt);
                    RetagStr.FieldDefaultValue = "0";
                    break;
                case "title":
                case "author":
                case "comefrom":
                case "keyword":
                case "video":
                case "fieldcall":
                case "oneclassify":
                    // The string types here share the arr[1] default rule of ip/text; title and
                    // keyword then also read keyword settings from later positions.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                    if (arr.Length > 1)
                    {
                        if (arr[1].Contains("velbevio ") && arr[1].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[1]);
                            RetagStr.FieldDefaultValue = "''";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "'" + arr[1] + "'";
                        }
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "''";
                    }
                    if (fieldType.Equals("title"))
                    {
                        // For title, keyword handling turns on when arr[2] is "1", and only if
                        // there are at least four parts. The format is read from arr[3] only if
                        // there are at least five.
                        if (arr.Length > 3 && arr[2] == "1")
                        {
                            RetagStr.IsKeyWords = true;
                            RetagStr.IsAddKeyArr = false;
                            if (arr.Length > 4)
                            {
                                RetagStr.KeyWordForMat = Base.Fun.fun.FNoSql(arr[3]);
                            }
                            // A format that is empty or has no "(value)" placeholder is replaced
                            // by the bare "(value)", so a usable format is always kept.
                            if (RetagStr.KeyWordForMat.Length == 0 || !RetagStr.KeyWordForMat.Contains("(value)"))
                            {
                                RetagStr.KeyWordForMat = "(value)";
                            }
                        }
                    }
                    else if (fieldType.Equals("keyword"))
                    {
                        // For keyword, the switch moves one position right (arr[3] flags, arr[4]
                        // formats), and IsAddKeyArr is true, where title sets it to false.
                        if (arr.Length > 4 && arr[3] == "1")
                        {
                            RetagStr.IsKeyWords = true;
                            RetagStr.IsAddKeyArr = true;
                            if (arr.Length > 5)
                            {
                                RetagStr.KeyWordForMat = Base.Fun.fun.FNoSql(arr[4]);
                            }
                            if (RetagStr.KeyWordForMat.Length == 0 || !RetagStr.KeyWordForMat.Contains("(value)"))
                            {
                                RetagStr.KeyWordForMat = "(value)";
                            }
                        }
                    }
                    break;
                case "pic":
                case "style":
                case "url":
                case "template":
                case "filelist":
                case "openmodel":
                    // Picture, style, url, template, file list and openmodel columns are plain
                    // strings with an empty-literal default, whatever their parameters.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                    RetagStr.FieldDefaultValue = "''";
                    break;
                case "posid":
                    RetagStr.Type = FormGetType.HiddenField;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Int);
                    if (arr.Length > 1)
                    {
                        // Position ids take their default from the second parameter, not the
                        // first.
                        RetagStr.FieldDefaultValue = fun.IsZero(arr[1]);
                    }
                    else
                    {
                        RetagStr.FieldDefaultValue = "0";
                    }
                    break;
                case "posttime":
                    RetagStr.Type = FormGetType.DateTime;
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.DateTime);
                    // AuditTime in CreateSysField uses this type, so that column gets a DateTime
                    // type with no default value.
                    RetagStr.FieldDefaultValue = "";
                    break;

                //newfield
                case "classify"://arr[0]存的是分类ID,arr[1]存的是默认值,arr[2]用来显示格式,arr[3]是否参加搜索
                    // When arr[3] is "1", the classify value is stored as an Int column with its
                    // default from arr[0]. For example, "5|x|fmt|1" gives Int with default from
                    // "5"; otherwise it is stored as a string.
                    if (arr.Length >= 4 && arr[3].Equals("1"))
                    {
                        RetagStr.Type = FormGetType.HiddenField;
                        RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Int);
                        if (arr[0].Contains("velbevio ") && arr[0].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[0]);
                            RetagStr.FieldDefaultValue = "0";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = Base.Fun.fun.IsZero(arr[0]);
                        }
                    }
                    else
                    {
                        RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                        // In the string branch the default still comes from arr[0], but only when
                        // there are at least two parts; a single part gives ''.
                        if (arr.Length > 1)
                        {
                            if (arr[0].Contains("velbevio ") && arr[0].Contains(" type="))
                            {
                                RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[0]);
                                RetagStr.FieldDefaultValue = "''";
                            }
                            else
                            {
                                RetagStr.FieldDefaultValue = "'" + arr[0] + "'";
                            }
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "''";
                        }
                    }
                    break;
                case "options":
                    // Options become an Int column when the fifth parameter is "1"; in both
                    // branches the default is taken from arr[2].
                    if (arr.Length >= 5 && arr[4].Equals("1"))
                    {
                        RetagStr.Type = FormGetType.HiddenField;
                        RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Int);
                        // Here arr[2] is read once arr.Length >= 5 holds, so the index is in
                        // range.
                        if (arr[2].Contains("velbevio ") && arr[2].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[2]);
                            RetagStr.FieldDefaultValue = "0";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = Base.Fun.fun.IsZero(arr[2]);
                        }
                    }
                    else
                    {
                        RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                        if (arr.Length > 2)
                        {
                            if (arr[2].Contains("velbevio ") && arr[2].Contains(" type="))
                            {
                                RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[2]);
                                RetagStr.FieldDefaultValue = "''";
                            }
                            else
                            {
                                RetagStr.FieldDefaultValue = "'" + arr[2] + "'";
                            }
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "''";
                        }
                    }
                    break;
                case "intelligent":
                    // Intelligent follows the classify layout: arr[3] = "1" picks Int, and arr[0]
                    // holds the default or setup tag.
                    if (arr.Length >= 4 && arr[3].Equals("1"))
                    {
                        RetagStr.Type = FormGetType.HiddenField;
                        RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Int);
                        if (arr[0].Contains("velbevio ") && arr[0].Contains(" type="))
                        {
                            RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[0]);
                            RetagStr.FieldDefaultValue = "0";
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = Base.Fun.fun.IsZero(arr[0]);
                        }
                    }
                    else
                    {
                        RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                        if (arr.Length >= 1)
                        {
                            if (arr[0].Contains("velbevio ") && arr[0].Contains(" type="))
                            {
                                RetagStr.FieldSetupValue = Base.Fun.fun.FNoSql(arr[0]);
                                RetagStr.FieldDefaultValue = "''";
                            }
                            else
                            {
                                RetagStr.FieldDefaultValue = "'" + arr[0] + "'";
                            }
                        }
                        else
                        {
                            RetagStr.FieldDefaultValue = "''";
                        }
                    }
                    break;
                case "googlemap":
                    // Map data gets an unbounded Text column with an empty-literal default.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.Text);
                    RetagStr.FieldDefaultValue = "''";
                    break;
                case "custom":
                //html_nojoin
                case "htmlnojoin":
                    // Custom and htmlnojoin both get a bounded string column of LongDef*2 with an
                    // empty-literal default.
                    RetagStr.FieldType = dt1.GetDataWordType(DataWordType.WordType.String, LongDef * 2);
                    RetagStr.FieldDefaultValue = "''";
                    break;
                default:
                    break;
            }
            return RetagStr;
        }
        /// <summary>
        /// 自动生成公共的字段
        /// </summary>
        /// <param name="modelID">模型ID</param>
        public static Dictionary<string, string> CreateFieldFromModel(string modelID, Web.Model.Admin.Content.Model.TypeEnum Type, List<Web.Model.Admin.Content.Model_Field> MFList)
        {
            // Maps each template FieldID to the id string that AllAdd returned for it. Child
            // fields use it to find their parent's new id.
            Dictionary<string, string> KeyValue = new Dictionary<string, string>();
            try
            {
                Model_Field Mo_F = new Model_Field();
                string retag = "";
                string ID = "";
                // Nothing is created unless the list holds a field of type "id"; without one, an
                // empty dictionary is returned.
                Web.Model.Admin.Content.Model_Field add_ModelField = MFList.Find(f => f.FieldType == "id");
                if (add_ModelField != null)
                {
                    add_ModelField.ModelID = modelID;
                    // A numeric return from AllAdd is taken as success. Only then is the column
                    // created through AllCreateField and the id recorded.
                    retag = Mo_F.AllAdd(add_ModelField);
                    if (Base.Fun.fun.pnumeric(retag))
                    {
                        AllCreateField(modelID, add_ModelField.FieldName, add_ModelField.FieldType, add_ModelField.Parameters, add_ModelField.LongRange, add_ModelField.Description, Type);
                        KeyValue.Add(add_ModelField.FieldID, retag);
                    }

                    // The top-level fields are stored before any child, so every parent's new id
                    // is in KeyValue before the children are remapped.
                    List<Web.Model.Admin.Content.Model_Field> MFList_Parent =
                                        MFList.FindAll(f => f.ParentID == 0 &&
                                            f.FieldType != "id"
                                        );
                    for (int i = 0; i < MFList_Parent.Count; i++)
                    {
                        // The template id is kept before the call so the new id returned by AllAdd
                        // can be recorded under it.
                        ID = MFList_Parent[i].FieldID;
                        MFList_Parent[i].ModelID = modelID;
                        retag = Mo_F.AllAdd(MFList_Parent[i]);
                        if (Base.Fun.fun.pnumeric(retag))
                        {
                            AllCreateField(modelID, MFList_Parent[i].FieldName, MFList_Parent[i].FieldType, MFList_Parent[i].Parameters, MFList_Parent[i].LongRange, MFList_Parent[i].Description, Type);
                            // A duplicate template FieldID makes Add throw. The catch below then
                            // stops all remaining fields and the Mdb and index steps.
                            KeyValue.Add(ID, retag);
                        }
                    }

                    // Child fields are not added to KeyValue, so every ParentID has to point at a
                    // top-level field that was stored successfully.
                    MFList_Parent =
                        MFList.FindAll(f => f.ParentID != 0);

                    for (int i = 0; i < MFList_Parent.Count; i++)
                    {
                        MFList_Parent[i].ModelID = modelID;
                        // The old parent id becomes the new one through KeyValue. A parent that
                        // failed or is missing makes the lookup throw, which skips the rest.
                        MFList_Parent[i].ParentID = int.Parse(KeyValue[MFList_Parent[i].ParentID.ToString()]);
                        retag = Mo_F.AllAdd(MFList_Parent[i]);
                        if (Base.Fun.fun.pnumeric(retag))
                        {
                            AllCreateField(modelID, MFList_Parent[i].FieldName, MFList_Parent[i].FieldType, MFList_Parent[i].Parameters, MFList_Parent[i].LongRange, MFList_Parent[i].Description, Type);
                        }
                    }
                    //创建Mdb
                    Web.UI.Admin.Tem.Mdb MDB = new Web.UI.Admin.Tem.Mdb();
                    // These steps run only after every field has been handled without an
                    // exception. The Mdb id is found through the model's table name.
                    Web.UI.Admin.Tem.Mdb.Create(Web.UI.Admin.Tem.Mdb.GetMdbID(Model.GetModelTableName(modelID)));
                    MDB.CreateJS();
                    Dispose(modelID);
                    CreateDefaultIndex(modelID,Type,"");
                }
            }
            catch (Exception err)
            {
                // The error is logged and the dictionary is returned with whatever mappings were
                // made before the failure.
                Error.WriteError(err);
            }
            return KeyValue;
        }
        /// <summary>
        /// 自动生成公共的字段列表
        /// </summary>
        /// <param name="modelID">模型ID</param>
        public static void CreateSysField(string modelID, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            try
            {
                List<Web.Model.Admin.Content.Model_Field> MFList = new List<Web.Model.Admin.Content.Model_Field>();
                // Every model type starts with the id field, which CreateFieldFromModel requires
                // before it creates anything; the type strings here are the ones GetFiledStr
                // handles.
                MFList.Add(new Web.Model.Admin.Content.Model_Field("1", modelID, "0", "ID", "ID", "", "id", "", "0|0", "", "", 0, 0, 1, 1, 1, 1, 0, ""));
                
                Web.Model.Admin.Content.Model.TypeEnum ModelType=Type;
                switch (ModelType)
                {
                    case Web.Model.Admin.Content.Model.TypeEnum.System:
                        // System models get only an IP field and an add-time field on top of id.
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("2", modelID, "0", "IP", Web.Language.Language.getKeyValue("IP地址"), "", "ip", "50|", "1|250", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("3", modelID, "0", "AddTime", Web.Language.Language.getKeyValue("添加时间"), "", "addtime", "1|", "0|0", "", "", 1, 1, 0, 1, 0, 1, 0, ""));
                        break;
                    case Web.Model.Admin.Content.Model.TypeEnum.App:                        
                        // App models get only a UserID reference field on top of id.
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("2", modelID, "0", "UserID", Web.Language.Language.getKeyValue("用户ID"), "", "userid", "0", "0|0", "", "", 1, 0, 0, 1, 1, 0, 0, ""));                          
                        break;
                    case Web.Model.Admin.Content.Model.TypeEnum.StaticArti:                        
                    default:
                        // StaticArti and every other model type share this title, column-id and
                        // status/audit/timestamp set; StaticArti differs only in the fourth and
                        // fifth fields.
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("2", modelID, "0", "Title", Web.Language.Language.getKeyValue("标题"), "", "title", "50|", "1|250", "", "", 1, 1, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("3", modelID, "0", "ClassID", Web.Language.Language.getKeyValue("栏目ID"), "", "catid", "0", "0|10", "", "", 1,0,0,1, 1, 0,0,""));
                        if(ModelType.Equals(Web.Model.Admin.Content.Model.TypeEnum.StaticArti))
                        {
                            // StaticArti replaces Url and Template with ArtiID and Field reference
                            // columns, both hidden BigInt columns defaulting to 0.
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("4", modelID, "0", "ArtiID", Web.Language.Language.getKeyValue("关联ID"), "", "artiid", "0", "0|10", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("5", modelID, "0", "Field", Web.Language.Language.getKeyValue("字段ID"), "", "field", "0", "0|10", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                        }
                        else
                        {
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("4", modelID, "0", "Url", Web.Language.Language.getKeyValue("跳转地址"), "", "url", "50|", "0|200", "", "", 0, 0, 0, 1, 0, 0, 0, ""));
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("5", modelID, "0", "Template", Web.Language.Language.getKeyValue("模板"), "", "template", "||", "0|0", "", "", 0, 0, 0, 1, 0, 0, 0, ""));
                        }
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("6", modelID, "0", "IsDel", Web.Language.Language.getKeyValue("回收站"), "", "isdel", "0|", "0|0", "", "", 0, 0, 0, 1, 1, 0, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("7", modelID, "0", "StatusValue", Web.Language.Language.getKeyValue("状态"), "", "status",  "0|", "0|0", "", "", 0, 0, 0, 1, 1, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("8", modelID, "0", "Hits", Web.Language.Language.getKeyValue("人气"), "", "hits", "0|",  "0|0", "", "", 0, 1, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("9", modelID, "0", "IsAudit", Web.Language.Language.getKeyValue("审核"), "", "isaudit", "0|",  "0|0", "", "", 0, 0, 0, 1, 0, 1, 0, ""));
                        // AuditTime uses the posttime type, so it gets a DateTime column with no
                        // default, unlike AddTime and UpdateTime.
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("10", modelID, "0", "AuditTime", Web.Language.Language.getKeyValue("审核时间"), "", "posttime", "0|", "0|0", "", "", 0, 0, 0, 1, 0, 1, 9, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("11", modelID, "0", "AddUser", Web.Language.Language.getKeyValue("录入人"), "", "adduser", "20|", "0|100", "", "", 0, 0, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("12", modelID, "0", "ModiUser", Web.Language.Language.getKeyValue("修改人"), "", "modiuser", "20|", "0|100", "", "", 0, 0, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("13", modelID, "0", "AddTime", Web.Language.Language.getKeyValue("添加时间"), "", "addtime", "1|", "0|0", "", "", 0, 1, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("14", modelID, "0", "UpdateTime", Web.Language.Language.getKeyValue("更新时间"), "", "updatetime", "1|", "0|0", "", "", 0, 1, 0, 1, 0, 1, 0, ""));
                        break;
                }
                // The id map returned by CreateFieldFromModel is not used here, and failures
                // inside it are logged there rather than passed up.
                CreateFieldFromModel(modelID, Type, MFList);
            }
            catch (Exception err)
            {
                Error.WriteError(err);
            }
        }
        /// <summary>
        /// 用来查询记录的值
        /// </summary>
        /// <param name="dt1">Datatable</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldType">字段类型</param>
        /// <returns>返回字段值</returns>
        public static string GetFieldValue(DataTable dt1, string fieldName, string fieldType, string defaultValue)
        {
            // Only the first row is read; a null or empty table gives back defaultValue unchanged.
            if (dt1 != null && dt1.Rows.Count > 0)
            {
                return GetFieldValue(dt1.Rows[0], fieldName, fieldType, defaultValue);
            }
            return defaultValue;
        }
        /// <summary>
        /// 用来查询记录的值
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldType">字段类型</param>
        /// <returns>返回字段值</returns>
        public static string GetFieldValue(DataRow dr, string fieldName, string fieldType, string defaultValue)
        {
            string ValueStr = "";
            try
            {
                // A column missing from the row's table gives defaultValue; an exception gives an
                // empty string instead.
                if (dr.Table.Columns.Contains(fieldName))
                {
                    if (fieldType.Equals("editor"))
                    {
                        // Editor content goes through FNoCon and ViewContent and is not
                        // HTML-encoded, so its markup is kept for display.
                        ValueStr = fun.ViewContent(fun.FNoCon(dr[fieldName].ToString()));
                    }
                    else
                    {
                        // Other types are filtered with FNoSql and then HTML-encoded through
                        // HttpContext.Current. Outside a web request that is null, and the catch
                        // turns it into an empty string.
                        ValueStr = HttpContext.Current.Server.HtmlEncode(fun.FNoSql(dr[fieldName].ToString()));
                    }
                }
                else
                {
                    ValueStr = defaultValue;
                }
            }
            catch (Exception err)
            {
                Error.WriteError(err);
            }
            return ValueStr;
        }
        /// <summary>
        /// 根据字段id获取字段对应的模型id
        /// </summary>
        /// <param name="FieldID"></param>
        /// <returns></returns>
        public static string GetFieldIDModelID(string FieldID)
        {
            string ModelID = "";
            // A non-numeric FieldID skips the lookup, and the empty result goes to IsZero.
            if (fun.pnumeric(FieldID))
            {
                Web.BLL.Admin.Content.Model_Field Mf = new Web.BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> List1 = Mf.GetInfo(FieldID);
                if (List1 != null)
                {
                    // The model id is the first pipe-separated part of the first record's
                    // Parameters. A non-null but empty list makes List1[0] throw, and this method
                    // does not catch it.
                    ModelID = List1[0].Parameters.Split('|')[0];
                }
            }
            return fun.IsZero(ModelID);
        }
        #endregion
        #region 私有方法集合        
        /// <summary>
        /// 处理显示的文字格式
        /// </summary>
        /// <param name="str">要处理的字符串</param>
        /// <returns>处理好的文字</returns>
        private static string GetShowTextDefaultValue(string str)
        {
            // An empty string is returned as it is and is never passed to RunLabelHtml.
            if (str.Length > 0)
            {
                str = VelbeVioHtml.RunLabelHtml(str, "");
            }
            return str;
        }
        /// <summary>
        /// 检测控件CSS自动添加系统类
        /// </summary>
        /// <param name="checkStr">要检测的字符</param>
        /// <param name="input">类名</param>
        /// <returns>处理后的值</returns>
        public static string checkStrClass(string checkStr, string input)
        {
            // An empty class name leaves the markup unchanged.
            if (input.Length > 0)
            {
                if (checkStr.Contains(" class=\""))
                {
                    // The class is put at the front of each existing class attribute. For example,
                    // ` class="a"` with "sys" becomes ` class="sys a"`.
                    checkStr = checkStr.Replace(" class=\"", " class=\"" + input + " ");
                }
                else
                {
                    // With no class attribute, a new one goes before the markup. For example, `
                    // style="x"` with "sys" becomes ` class="sys" style="x"`.
                    checkStr = " class=\"" + input + "\"" + checkStr;
                }
            }

            return checkStr;
        }
        #endregion
    }
}
