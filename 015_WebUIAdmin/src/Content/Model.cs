/*
 * Manages content models for the admin UI. Each model row describes a content type with its own
 * database table, a layout, menu entries and an optional handler, and these methods create,
 * rename, delete and query those models. Reads go through Content_ModelList or the business-layer
 * GetModelValue, both given SiteInfo.CacheTime. Add, AddDataTableData, SetIsOpen, Del, Modi and
 * ModiFileName call ClearCache after a successful write. Creating a model registers its table with
 * Mdb, plus a "_Special" companion for types other than Local, Form and Page; deleting removes
 * tables, Mdb entries, sort links, layout files and fields before the model rows. The FileName
 * field holds either a page path, an "assembly:type" handler, or tagged values such as "AT:...;"
 * that RunFileName and AtString read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Error;
using Base.IO;
using Base.Fun;
using System.Web;
using Base.Log;
using Base.Conn;
using Base.Cache;
using System.Web.UI;
using System.Reflection;
using Web.Interface;
using Web.BLL;
using Web.UI.Admin.Content.Model_Layout_UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using static Web.Model.Admin.Content.Model_Layout;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// ModelClass 的摘要说明。
    /// </summary>
    public class Model
    {
        /// <summary>
        /// Shared by the instance methods (AddDataTableData, Add, Modi, ShowPageLists, ViewA); the
        /// static methods create their own business-layer object on each call.
        /// </summary>
        private Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();

        #region 判断是否存在特殊模型
        /// <summary>
        /// Decides whether a model type gets a second "_Special" table: true for every type except
        /// Local, Form and Page. Add, Del and ModiTableName all consult it, so changing it changes
        /// which companion tables are created, dropped and renamed.
        /// </summary>
        public static bool IsExistSpecial(Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            bool Exist = false;
            if (
                !Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Local)
                &&
                !Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Form)
                &&
                !Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Page)
                )
            {
                Exist = true;
            }
            return Exist;
        }
        #endregion

        #region 删除扩展字段
        /// <summary>
        /// 删除扩展字段 ID
        /// </summary>
        /// <param name="FieldID"></param>
        /// <returns></returns>
        public static bool DelOpenModelField(string ModelID, string FieldID)
        {
            // Acts only when ModelID is numeric, the model has a table name and
            // Model_Field.GetModelName yields a column name. The method returns true whether or
            // not anything was removed.
            if (fun.pnumeric(ModelID))
            {
                string TableName = Model.GetModelTableName(ModelID);
                if (!string.IsNullOrEmpty(TableName))
                {
                    string ColumnName = Model_Field.GetModelName(ModelID, "field", "");
                    if (!string.IsNullOrEmpty(ColumnName))
                    {
                        Web.BLL.ModelTable mt = new Web.BLL.ModelTable();
                        mt.DelOpenModelField(TableName, ColumnName, FieldID);
                    }
                }
            }
            return true;
        }
        #endregion

        #region 增加表格行
        /// <summary>
        /// 增加表格行
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="DataRow_i"></param>
        /// <param name="TableValue"></param>
        /// <returns></returns>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable TableValue)
        {
            string ID = "";
            // A null or empty table skips the insert, the log entry and the cache clear, and the
            // method returns "".
            if (dt != null && dt.Rows.Count > 0)
            {
                ID = ModelBLL.AddDataTableData(dt, DataRow_i, TableValue);

                Log.Add(LogType.添加, TablePrefix.GetTableName("Content_Model"));
                Web.UI.Admin.Content.Model.ClearCache();
            }
            return ID;
        }
        #endregion

        #region 清空缓存
        /// <summary>
        /// Empties the "Content_ModelList" cache entry; a new Cache object is created for each call
        /// and disposed straight after.
        /// </summary>
        public static void ClearCache()
        {
            Cache cache = new Cache();
            cache.clear("Content_ModelList");
            cache.Dispose();
        }
        #endregion

        #region 增加方法
        /// <summary>
        /// 增加方法
        /// </summary>
        /// <param name="ModelModel"></param>
        /// <returns></returns>
        public string Add(Web.Model.Admin.Content.Model ModelModel)
        {
            string ID = "";
            try
            {
                // Insert hands the model back, and only a numeric ModelID afterwards counts as
                // success; the follow-up steps run only then. ID is set before the Mdb
                // registration, so an exception there is logged by Error.WriteError and the ID is
                // still returned.
                ModelModel = ModelBLL.Insert(ModelModel);
                if (fun.pnumeric(ModelModel.ModelID))
                {
                    ID = ModelModel.ModelID;
                    Log.Add(LogType.添加, TablePrefix.GetTableName("Content_Model"));
                    Web.UI.Admin.Content.Model.ClearCache();
                    //创建表 VelbeVio_MdbName 
                    string ShortName = ModelModel.TableName.Replace("VelbeVio_Form_", "").Replace("VelbeVio_", "");
                    // The table name loses its "VelbeVio_Form_" or "VelbeVio_" prefix and is split
                    // on '-' and '_'. The loop assigns each segment's upper-cased first letter to
                    // ShortName in turn, so ShortName ends as the last one. For
                    // "VelbeVio_News_Item" the segments are "News" and "Item", and ShortName
                    // becomes "I". If no segment remains, ShortName keeps the stripped name.
                    string[] Names = ShortName.Split(new char[] { '-', '_' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var Texts in Names)
                    {
                        ShortName = Texts.Substring(0, 1).ToUpper();
                    }
                    // Registers the new table with Mdb as a system entry that is not set up or
                    // viewed. When MBll.AddTrue returns true for the record, a suffix from
                    // fun.GetGuidRandom(3, "1") is appended to Shortname before MBll.Add stores
                    // it.
                    Mdb MBll = new Mdb();
                    Web.Model.Admin.Tem.Mdb MdbMode = new Web.Model.Admin.Tem.Mdb();
                    MdbMode.Title = ModelModel.ModelName;
                    MdbMode.Mdbname = ModelModel.TableName;
                    MdbMode.SqlLink = "VelbeVio";
                    MdbMode.Shortname = ShortName;
                    MdbMode.IsSetup = "0";
                    MdbMode.IsSys = "1";
                    MdbMode.IsView = "0";
                    if (MBll.AddTrue(MdbMode)) MdbMode.Shortname += fun.GetGuidRandom(3, "1");
                    MBll.Add(ref MdbMode);
                    // The same MdbMode object is reused for the companion table, so its fields are
                    // set again. The name becomes TableName + "_Special", the title gets a "专题_"
                    // prefix, and the short name ends in "_S" before the same AddTrue check.
                    if (IsExistSpecial(ModelModel.Type))
                    {
                        //创建表 VelbeVio_S_MdbName 
                        MdbMode.Title = "专题_" + ModelModel.ModelName;
                        MdbMode.Mdbname = ModelModel.TableName + "_Special";
                        MdbMode.SqlLink = "VelbeVio";
                        MdbMode.Shortname = ShortName + "_S";
                        if (MBll.AddTrue(MdbMode)) MdbMode.Shortname += fun.GetGuidRandom(3, "1");
                        MdbMode.IsSetup = "0";
                        MdbMode.IsSys = "1";
                        MdbMode.IsView = "0";
                        MBll.Add(ref MdbMode);
                    }
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return ID;
        }
        #endregion

        #region 获取一个实体
        /// <summary>
        /// Searches the cached list for an exact ModelID match. List.Find gives null when nothing
        /// matches, so the result can be null instead of the empty model built first. The empty
        /// model is returned only when reading the list throws.
        /// </summary>
        public static Web.Model.Admin.Content.Model GetInfo(string modelID)
        {
            Web.Model.Admin.Content.Model model = new Web.Model.Admin.Content.Model();
            try
            {

                List<Web.Model.Admin.Content.Model> Lists = Content_ModelList();
                model = Lists.Find(v => v.ModelID == modelID);
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return model;
        }
        #endregion

        #region 是否开户
        /// <summary>
        /// Flips the open flag: a stored "0" becomes "1" and any other value becomes "0". The new
        /// value is saved, the cache is cleared, and the new value is returned.
        /// </summary>
        public static string SetIsOpen(string ModelID)
        {
            Web.Model.Admin.Content.Model Textsmodel = GetInfo(ModelID);
            string IsOpen = "0";
            if (Textsmodel.IsOpen.Equals("0")) IsOpen = "1";
            Web.BLL.Admin.Content.Model Texts = new Web.BLL.Admin.Content.Model();
            Texts.SetIsOpen(ModelID, IsOpen);
            Web.UI.Admin.Content.Model.ClearCache();
            return IsOpen;
        }
        #endregion

        #region 删除方法
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="modelIDs"></param>
        /// <returns></returns>
        public static bool Del(string modelIDs)
        {
            // modelIDs is a comma-separated list of IDs, deleted together in one call.
            bool IsTrue = false;
            string ManageFolder = Management.RealDirectory();
            try
            {
                Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> Lists = ModelBLL.Content_ModelList(SiteInfo.CacheTime);
                // Wrapping both sides in commas stops an ID from matching inside another ID. For
                // "3,12" the text is ",3,12,", which contains ",3," and ",12," but not ",1,".
                Lists = Lists.FindAll(m => ("," + modelIDs + ",").Contains("," + m.ModelID + ","));
                Mdb MBLL = new Mdb();
                foreach (var List in Lists)
                {
                    // Local models keep their table, Mdb entry and sort links; for them only the
                    // layout template files and layout records are removed.
                    if (!List.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Local))
                    {
                        DelTable(List.TableName);
                        if (IsExistSpecial(List.Type)) DelTable(List.TableName + "_Special");
                        MBLL.DelTableName(List.TableName);
                        if (IsExistSpecial(List.Type)) MBLL.DelTableName(List.TableName + "_Special");
                        Model_Sort.ModelDel(List.ModelID);
                    }
                    //模型设计布局页面 
                    List<string> TemplateList = Base.IO.Dir.ReadDirFile(ManageFolder + "Template/System/Model/", true);
                    foreach (string Texts in TemplateList)
                    {
                        // A layout file belongs to a model when the second piece, after splitting
                        // on '_', '.' and 'V', equals its ID. "Model_5.html" splits into "Model",
                        // "5" and "html", so it is removed for model 5.
                        string[] TemplateNames = Texts.Split(new char[] { '_', '.', 'V' });
                        if (TemplateNames.Length >= 2 && TemplateNames[1].Equals(List.ModelID))
                        {
                            File.DelFile(ManageFolder + "Template/System/Model/" + Texts);
                        }
                    }
                    Model_Layout.Del_Model(List.ModelID);
                }
                // Field links and fields are removed for the whole ID list before the model rows
                // themselves. IsTrue becomes true only if every step ran without an exception.
                Model_Field.Link_Del(modelIDs);
                Model_Field.ModelDel(modelIDs);
                ModelBLL.Del(modelIDs);
                Log.Add(LogType.删除, TablePrefix.GetTableName("Content_Model"));
                IsTrue = true;
                Web.UI.Admin.Content.Model.ClearCache();
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return IsTrue;
        }
        #endregion

        #region 修改方法
        /// <summary>
        /// 修改方法
        /// </summary>
        /// <param name="ModelModel"></param>
        /// <returns></returns>
        public bool Modi(Web.Model.Admin.Content.Model ModelModel)
        {
            bool IsTrue = false;
            try
            {
                // Any exception from Update or logging leaves the result false, and the cache is
                // cleared only after success.
                ModelBLL.Update(ModelModel);
                Log.Add(LogType.修改, TablePrefix.GetTableName("Content_Model"));
                IsTrue = true;
                Web.UI.Admin.Content.Model.ClearCache();
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return IsTrue;
        }
        #endregion

        #region 修改URL文件指向
        /// <summary>
        /// 修改URL文件指向
        /// </summary>
        /// <param name="ModelModel"></param>
        /// <returns></returns>
        public static bool ModiFileName(string ModelID, string FileName)
        {
            bool IsTrue = false;
            try
            {
                Web.BLL.Admin.Content.Model Texts = new Web.BLL.Admin.Content.Model();
                // Counts as success only when the business layer reports at least one changed row;
                // only then are the log entry and cache clear done.
                if (Texts.ModiFileName(ModelID, FileName) > 0)
                {
                    Log.Add(LogType.修改, TablePrefix.GetTableName("Content_Model"));
                    IsTrue = true;
                    Web.UI.Admin.Content.Model.ClearCache();
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return IsTrue;
        }
        #endregion

        #region 模型列表
        public string ShowPageLists(Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            string PageLists = "";
            DataTable GetPageListsDataTable = new DataTable();
            try
            {
                try
                {
                    // The table comes from the business layer's cached list call. It is locked
                    // while a DataView filters it by the numeric value of Type, e.g. "Type=1". The
                    // filtered rows go to Json.DataTable2Json together with 1 and the filtered row
                    // count.
                    GetPageListsDataTable = ModelBLL.Content_ModelListDataTable(SiteInfo.CacheTime);
                    //当前页
                    lock (GetPageListsDataTable)
                    {
                        DataView GridDataView = new DataView(GetPageListsDataTable, "Type=" + ((int)Type).ToString(), "", DataViewRowState.CurrentRows);
                        PageLists = Json.DataTable2Json(1, GridDataView.Count, GridDataView.ToTable(), null);
                        GridDataView.Dispose();
                    }

                }
                catch (Exception ex) { Error.WriteError(ex); }
            }
            finally
            {
                // The outer try/finally disposes the table even when the inner catch has already
                // logged an error.
                GetPageListsDataTable.Dispose();
            }

            return PageLists;
        }
        #endregion

        #region 获取创建类型

        /// <summary>
        /// Returns a JavaScript object literal that maps CreateHtml_0 to the localised text for "否"
        /// (no) and CreateHtml_1 to that for "是" (yes).
        /// </summary>
        public static string GetCreateHtml()
        {
            StringBuilder StrJson = new StringBuilder();
            StrJson.Append("{");
            StrJson.Append("CreateHtml_0:'" + Language.Language.getKeyValue("否") + "',");
            StrJson.Append("CreateHtml_1:'" + Language.Language.getKeyValue("是") + "'");
            StrJson.Append("}");
            return StrJson.ToString();
        }

        #endregion

        #region 创建表格

        /// <summary>
        /// Does nothing for a null or empty table name.
        /// </summary>
        public static void CreateTable(string tableName)
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                Web.BLL.Admin.Content.Model Texts = new Web.BLL.Admin.Content.Model();
                Texts.CreateTable(tableName);
            }
        }
        #endregion

        #region 修改表格

        /// <summary>
        /// Renames the main table and, for types that IsExistSpecial accepts, its "_Special"
        /// companion. The Mdb record is renamed for every type except Form. Errors are logged and
        /// swallowed.
        /// </summary>
        public static void ModiTableName(string tableNameOld, string tableNameNew, string modelName, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            try
            {
                Web.BLL.Admin.Content.Model Texts = new Web.BLL.Admin.Content.Model();
                Texts.ModiTableName(tableNameOld, tableNameNew);
                if (IsExistSpecial(Type)) Texts.ModiTableName(tableNameOld + "_Special", tableNameNew + "_Special");
                if (!Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Form))
                {
                    Mdb ModBll = new Mdb();
                    ModBll.ModiTableName(tableNameOld, tableNameNew, modelName);
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
        }
        #endregion

        #region 删除表格

        /// <summary>
        /// Errors are logged and swallowed, so Del carries on with its next step if a drop fails.
        /// </summary>
        public static void DelTable(string tableName)
        {
            try
            {
                Web.BLL.Admin.Content.Model Texts = new Web.BLL.Admin.Content.Model();
                Texts.DelTable(tableName);
            }
            catch (Exception ex) { Error.WriteError(ex); }
        }
        #endregion

        #region 获得下拉列表框

        /// <summary>
        /// Uses Article as the type filter.
        /// </summary>
        public static string GetModelOptions(string selected)
        {
            return GetModelOptions(selected, Web.Model.Admin.Content.Model.TypeEnum.Article);
        }
        #endregion

        #region 判断是否有重复表名

        /// <summary>
        /// True only when another model with a different ID already owns the same table name,
        /// compared without case. A model checked against its own name gives false, so the check
        /// also works while editing.
        /// </summary>
        public bool IsExistTableName(Web.Model.Admin.Content.Model ModelTable)
        {
            bool Exist = false;
            Web.Model.Admin.Content.Model Texts = GetModelTableModelOnTableName(ModelTable.TableName);
            if (fun.pnumeric(Texts.ModelID) && !Texts.ModelID.Equals(ModelTable.ModelID))
            {
                Exist = true;
            }
            return Exist;
        }
        #endregion

        #region 获得下拉列表框

        /// <summary>
        /// Each model of the given type becomes an option whose value is its ModelID; the one equal
        /// to selected is marked, and names are HTML-encoded. An error returns the options built so
        /// far.
        /// </summary>
        public static string GetModelOptions(string selected, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            StringBuilder GetModelOptions = new StringBuilder();
            try
            {
                Web.BLL.Admin.Content.Model ModelBLL;
                ModelBLL = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> Lists = ModelBLL.Content_ModelList(SiteInfo.CacheTime);
                List<Web.Model.Admin.Content.Model> TextsList = Lists.FindAll(v => v.Type == Type);
                foreach (var DataRow in TextsList)
                {
                    GetModelOptions.Append("<option value='" + DataRow.ModelID + "'");
                    if (DataRow.ModelID.Equals(selected)) GetModelOptions.Append(" selected ");
                    GetModelOptions.Append(">" + HttpUtility.HtmlEncode(DataRow.ModelName) + "</option>");
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return GetModelOptions.ToString();
        }
        #endregion

        #region 获取模型名称

        /// <summary>
        /// A numeric argument is taken as a model ID, anything else as a table name.
        /// </summary>
        public static string GetModelName(string modelID)
        {
            Web.Model.Admin.Content.Model ModelBLL = new Web.Model.Admin.Content.Model();
            if (fun.pnumeric(modelID)) ModelBLL = GetModelTableModel(modelID); else ModelBLL = GetModelTableModelOnTableName(modelID);
            return ModelBLL.ModelName;
        }
        #endregion

        #region 获取ID

        /// <summary>
        /// 获取ID
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static string GetTableName(string TableName)
        {
            // Returns the ModelID, not a table name, of the first model whose table name matches
            // without case, or "" when none does. GetFormModelID depends on this.
            string mId = "";
            Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
            List<Web.Model.Admin.Content.Model> Lists = ModelBLL.GetModelValue(m => m.TableName.Equals(TableName, StringComparison.CurrentCultureIgnoreCase), SiteInfo.CacheTime);
            if (Lists != null && Lists.Count > 0) mId = Lists[0].ModelID;
            return mId;
        }
        #endregion

        #region 获得表格名称

        public static string GetModelTableName(string modelID)
        {
            // Returns "" when no model has exactly this ModelID.
            string TableName = "";
            Web.BLL.Admin.Content.Model ModelTableBLL = new Web.BLL.Admin.Content.Model();
            List<Web.Model.Admin.Content.Model> Lists = ModelTableBLL.GetModelValue(m => m.ModelID == modelID, SiteInfo.CacheTime);
            if (Lists != null && Lists.Count > 0) TableName = Lists[0].TableName;
            return TableName;
        }
        #endregion

        #region 获得模型对象

        public static Web.Model.Admin.Content.Model GetModelTableModel(string modelID)
        {
            // When no model matches, a new empty model object is returned; the list from
            // GetModelValue is cleared after its first item is taken.
            Web.Model.Admin.Content.Model ModelModel = new Web.Model.Admin.Content.Model();
            Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
            List<Web.Model.Admin.Content.Model> Lists = ModelBLL.GetModelValue(m => m.ModelID == modelID, SiteInfo.CacheTime);
            if (Lists != null && Lists.Count > 0) ModelModel = Lists[0];
            Lists.Clear();
            return ModelModel;
        }
        #endregion

        #region 获得模型对象
        public static Web.Model.Admin.Content.Model GetModelTableModelOnTableName(string tableName)
        {
            Web.Model.Admin.Content.Model ModelModel = new Web.Model.Admin.Content.Model();
            Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
            List<Web.Model.Admin.Content.Model> Lists = ModelBLL.GetModelValue(m => m.TableName.Equals(tableName, StringComparison.CurrentCultureIgnoreCase), SiteInfo.CacheTime);
            if (Lists != null && Lists.Count > 0) ModelModel = Lists[0];
            Lists.Clear();
            return ModelModel;
        }
        #endregion

        #region 获得模型类型
        /// <summary>
        /// Reads the type through GetModelTableModel, so an unknown ID yields the type of an empty
        /// model.
        /// </summary>
        public static Web.Model.Admin.Content.Model.TypeEnum GetModelTableType(string modelID)
        {
            Web.Model.Admin.Content.Model model = GetModelTableModel(modelID);
            return model.Type;
        }
        #endregion

        #region 获得文件地址

        /// <summary>
        /// Accepts a model ID or a table name, as GetModelName does; an empty argument gives the
        /// FileName of an empty model.
        /// </summary>
        public static string GetModelFileNameValue(string modelID)
        {
            Web.Model.Admin.Content.Model ModelMode = new Web.Model.Admin.Content.Model();
            if (!string.IsNullOrEmpty(modelID))
            {
                if (fun.pnumeric(modelID)) ModelMode = GetModelTableModel(modelID); else ModelMode = GetModelTableModelOnTableName(modelID);
            }
            return ModelMode.FileName;
        }
        /// <summary>
        /// Turns the stored FileName into a runnable target. A value containing "F:" is reduced by
        /// Regxp.RegExpValue to its "F" value. A value with no ':' that does not start with
        /// "/admin/" gets the management directory as a prefix, e.g. "/Form/Add.aspx" becomes that
        /// directory plus "Form/Add.aspx". A result without ':' that does not exist under
        /// RealDirectory gives ""; one with ':' is kept for RunFileName.
        /// </summary>
        public static string GetModelFileName(string modelID)
        {
            string FileName = GetModelFileNameValue(modelID);
            if (FileName.Length > 0)
            {
                if (FileName.Contains("F:")) FileName = Regxp.RegExpValue(FileName, "F");
                else if (!FileName.Contains(":") && !FileName.StartsWith("/admin/", StringComparison.CurrentCultureIgnoreCase))
                {
                    FileName = Management.GetManagementDirectory() + FileName.TrimStart('/');
                }
                if (!FileName.Contains(":") && !Base.IO.File.isexist(Management.RealDirectory() + FileName)) FileName = "";
            }
            return FileName;
        }
        /// <summary>
        /// Extracts the "AT" value from FileName and URL-decodes it; returns "" when the field has
        /// no "AT:".
        /// </summary>
        public static string GetModelAT(string modelID)
        {
            string AtStr = "";
            string FileName = GetModelFileNameValue(modelID);
            if (FileName.Length > 0 && FileName.Contains("AT:")) AtStr = HttpUtility.UrlDecode(Regxp.RegExpValue(FileName, "AT"));
            return AtStr;
        }
        /// <summary>
        /// Stores AtStr as an "AT:value;" segment in FileName. An existing segment is replaced,
        /// otherwise the segment is appended; an empty field with "a=1" becomes "AT:a=1;". The
        /// write goes through ModiFileName, which also clears the cache.
        /// </summary>
        public static void SaveModelAT(string modelID, string AtStr)
        {
            string FileName = GetModelFileNameValue(modelID);
            if (FileName.Length > 0)
            {
                if (FileName.Contains("AT:")) FileName = FileName.Replace("AT:" + Regxp.RegExpValue(FileName, "AT") + ";", "AT:" + AtStr + ";"); else FileName += "AT:" + AtStr + ";";
            }
            else FileName = "AT:" + AtStr + ";";
            Web.UI.Admin.Content.Model.ModiFileName(modelID, FileName);
        }
        #endregion

        #region 获得模型值

        /// <summary>
        /// Filters the cached list with the predicate. A null predicate returns the whole list, and
        /// an exception returns an empty one.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model> GetModelValue(Predicate<Web.Model.Admin.Content.Model> t)
        {
            List<Web.Model.Admin.Content.Model> Lists = new List<Web.Model.Admin.Content.Model>();
            try
            {
                Lists = Content_ModelList();
                if (t != null) Lists = Lists.FindAll(t);
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return Lists;
        }
        #endregion

        #region 查看模型
        /// <summary>
        /// Produces text such as "{ModelID_3:'News',ModelID_4:'Blog'}" for all models. Names are
        /// escaped for JavaScript strings, and the comma is left off after the last entry. No
        /// models gives "".
        /// </summary>
        public static string ViewJavaScript()
        {
            StringBuilder ViewJavaScript = new StringBuilder();
            List<Web.Model.Admin.Content.Model> Lists = new List<Web.Model.Admin.Content.Model>();
            try
            {
                Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
                Lists = ModelBLL.Content_ModelList(SiteInfo.CacheTime);
                if (Lists != null && Lists.Count > 0)
                {
                    ViewJavaScript.Append("{");
                    int i = 0;
                    int Count = Lists.Count;
                    foreach (var _Model in Lists)
                    {
                        ViewJavaScript.Append("ModelID_" + _Model.ModelID + ":'" + HttpUtility.JavaScriptStringEncode(_Model.ModelName) + "'" + (i + 1 < Count ? "," : ""));
                        i++;
                    }

                    ViewJavaScript.Append("}");
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return ViewJavaScript.ToString();
        }
        /// <summary>
        /// Static access to the cached model list, used by GetInfo and GetModelValue.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model> Content_ModelList()
        {
            Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
            return ModelBLL.Content_ModelList(SiteInfo.CacheTime);
        }
        /// <param name="Type"></param>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public string ViewA(string Type, ref string ModelID, bool isRecycle)
        {
            // Links are built only for Article models; Type only goes into each link's request
            // text. If ModelID is not numeric on entry, it is set to the first model's ID, so that
            // link gets class "dq" and the caller receives the chosen ID through the ref
            // parameter. isRecycle switches the target between Recycle.aspx and Lists.aspx.
            StringBuilder ViewA = new StringBuilder();
            try
            {
                List<Web.Model.Admin.Content.Model> Lists = ModelBLL.GetModelValue(v => v.Type == Web.Model.Admin.Content.Model.TypeEnum.Article, SiteInfo.CacheTime);
                if (Lists != null && Lists.Count > 0)
                {
                    foreach (var _Model in Lists)
                    {
                        if (!fun.pnumeric(ModelID)) ModelID = _Model.ModelID;
                        ViewA.Append("<a href=\"#\" onclick=\"AjaxFun('ArtiList/" + (isRecycle ? "Recycle" : "Lists") + ".aspx','action=view&Type=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Type)) + "&modelID=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(_Model.ModelID)) + "', ' ', '.Rnr');return false;\"" + ((ModelID.ToString().Equals(_Model.ModelID)) ? " class=\"dq\"" : "") + ">" + HttpUtility.HtmlEncode(_Model.ModelName) + "</a>");
                    }
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return ViewA.ToString();
        }
        #endregion

        #region 查看A方法[左侧模型]
        /// <summary>
        /// Lists Article models as menu items whose link is Url with "&amp;ModelID=&lt;id&gt;"
        /// appended. Names are shortened with Fetch.Intercept_Char before HTML encoding.
        /// </summary>
        public static string ViewAOnLeft(string Url)
        {
            StringBuilder ViewA = new StringBuilder();
            try
            {
                Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> Lists = ModelBLL.GetModelValue(v => v.Type == Web.Model.Admin.Content.Model.TypeEnum.Article, SiteInfo.CacheTime);
                if (Lists != null && Lists.Count > 0)
                {
                    foreach (var _Model in Lists)
                    {
                        ViewA.Append("<li class=\"three\"><a href=\"" + HttpUtility.HtmlAttributeEncode(Url + "&ModelID=" + _Model.ModelID) + "\">" + HttpUtility.HtmlEncode(Fetch.Intercept_Char(_Model.ModelName, 14, 2)) + "</a></li>");
                    }
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            return ViewA.ToString();
        }
        #endregion

        #region 建立表单
        /// <summary>
        /// 表单生成
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="tableName"></param>
        /// <param name="modelName"></param>
        /// <param name="memuid"></param>
        public static void FormCreate(string ModelID, string tableName, string modelName, string memuid)
        {
            // The folder name "VelbeVio_Form_" plus the ID is what GetFormModelID parses back into
            // the model ID.
            string PlusName = "VelbeVio_Form_" + ModelID;
            // Creates the model's folder under the real management directory's Plus folder and
            // writes nine stub pages. Each stub only transfers, keeping form data, to the page of
            // the same name in System/UniversalFrom/FormControl; for example, Lists.aspx goes to
            // FormControl/Lists.aspx.
            string Path = Base.IO.Dir.Combine(Management.RealManagementDirectory(), "/Plus/", PlusName);
            Dir.CheckDir(Path);
            string str = "<%@ Page Language=\"c#\" Trace=\"false\" AutoEventWireup=\"false\" %>\r\n<%Server.Transfer(\"../../System/UniversalFrom/FormControl/{1}.aspx\",true);%>";
            File.createfile(string.Format(str, tableName, "Lists"), Path + "/Lists.aspx");
            File.createfile(string.Format(str, tableName, "Modi"), Path + "/Modi.aspx");
            File.createfile(string.Format(str, tableName, "Lists_View"), Path + "/Lists_View.aspx");
            File.createfile(string.Format(str, tableName, "Del"), Path + "/Del.aspx");
            File.createfile(string.Format(str, tableName, "Lists_Search"), Path + "/Lists_Search.aspx");
            File.createfile(string.Format(str, tableName, "Lists_Export"), Path + "/Lists_Export.aspx");
            File.createfile(string.Format(str, tableName, "Operate"), Path + "/Operate.aspx");
            File.createfile(string.Format(str, tableName, "IsAudit"), Path + "/IsAudit.aspx");
            File.createfile(string.Format(str, tableName, "Add"), Path + "/Add.aspx");
            //创建生成栏目版式页面;
            string PostStr = "<%@ Page Language=\"c#\" Inherits=\"Web.UI.Admin.Content.Model_Layout_UI.Add\" Trace=\"false\" AutoEventWireup=\"false\" %>";
            File.createfile(PostStr, Base.IO.Dir.Combine("/Plus/", PlusName, "/Add.aspx"));
            //增加菜单
            CreateMenuSys(fun.pnumeric(memuid) ? memuid : MenuClass.GetPlusID(), ModelID, modelName, PlusName);
        }
        /// <summary>
        /// 生成Menu
        /// </summary>
        /// <param name="Pid"></param>
        /// <param name="ModelID"></param>
        /// <param name="modelName"></param>
        /// <param name="FormPath"></param>
        private static void CreateMenuSys(string Pid, string ModelID, string modelName, string FormPath)
        {
            // Pid is the chosen parent menu; the resulting list entry points to Lists.aspx for the
            // model's Plus folder.
            MenuClass MEB = new MenuClass();
            Web.Model.Admin.Manager.MenuClass MenuModel = new Web.Model.Admin.Manager.MenuClass();
            Web.Model.Admin.Manager.MenuClass _ParentModel = MEB.View(Pid);
            string ParentMenuId = "";
            string ParentMenuDirectory = "";
            // When the chosen parent is itself a submenu (it has a numeric Pid), the list link
            // goes straight under it. Otherwise a new submenu is created under Pid with key
            // "VelbeVio_" plus the model ID.
            if (fun.pnumeric(_ParentModel.Pid))
            {
                ParentMenuDirectory = "~/Plus/" + FormPath + "/";
                ParentMenuId = Pid;
            }
            else
            {
                // When Pid is the Plus root from MenuClass.GetPlusID, the new submenu's directory
                // is the bare folder name; otherwise it gets a "~/Plus/" prefix.
                // ParentMenuDirectory stays "" in this branch, so the file entry's Url is just
                // "Lists.aspx".
                string PlusID = MenuClass.GetPlusID();
                MenuModel.Pid = Pid;
                MenuModel.Name = string.Format(Language.Language.getKeyValue("{0}管理"), modelName);
                MenuModel.Ishow = "1";
                MenuModel.Issys = "1";
                if (PlusID.Equals(Pid)) MenuModel.DirectoryName = FormPath; else MenuModel.DirectoryName = "~/Plus/" + FormPath;
                MenuModel.Key = "VelbeVio_" + ModelID;
                if (MEB.Add(ref MenuModel) == true)
                {
                    ParentMenuId = MenuModel.Id;
                }
            }
            // The list entry is added only when there is a parent: the chosen submenu, or the new
            // one if MEB.Add succeeded. Both the menu and the file carry the key "VelbeVio_" +
            // ModelID, which FormModi passes to PathModiName and PathDel.
            if (fun.pnumeric(ParentMenuId))
            {
                Web.Model.Admin.Manager.MenuFiles MfileModel = new Web.Model.Admin.Manager.MenuFiles();
                MfileModel.Mcid = ParentMenuId;
                MfileModel.Url = ParentMenuDirectory + "Lists.aspx";
                MfileModel.FileName = string.Format(Language.Language.getKeyValue("{0}管理"), modelName);
                MfileModel.Ishow = "1";
                MfileModel.Issys = "1";
                MfileModel.Key = "VelbeVio_" + ModelID;
                Web.UI.Admin.Manager.MenuFiles MFB = new Web.UI.Admin.Manager.MenuFiles();
                MFB.Add(ref MfileModel);
            }
        }
        /// <summary>
        /// 修改表单
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="ModelID"></param>
        /// <param name="modelName"></param>
        /// <param name="memuid"></param>
        public static void FormModi(string tableName, string ModelID, string modelName, string memuid)
        {
            // If memuid equals the menu ID that MenuClass.GetKeyID returns for ModelID, the menu
            // keeps its place and is only renamed by key; if that rename returns false, the menus
            // are created again. A different memuid makes MEB.PathDel run with the key, and the
            // menus are rebuilt under the new parent. The Mdb record is renamed in every case.
            MenuClass MEB = new MenuClass();
            string MenuID = MenuClass.GetKeyID(ModelID);
            string PlusName = "VelbeVio_Form_" + ModelID;
            if (MenuID.Equals(memuid))
            {
                if (!MEB.PathModiName(string.Format(Language.Language.getKeyValue("{0}管理"), modelName), "VelbeVio_" + ModelID))
                {
                    CreateMenuSys(fun.pnumeric(memuid) ? memuid : MenuClass.GetPlusID(), ModelID, modelName, PlusName);
                }
            }
            else
            {
                MEB.PathDel("VelbeVio_" + ModelID);
                CreateMenuSys(fun.pnumeric(memuid) ? memuid : MenuClass.GetPlusID(), ModelID, modelName, PlusName);
            }
            Web.UI.Admin.Tem.Mdb MDB = new Mdb();
            MDB.ModiTableName(tableName, modelName);
        }
        /// <summary>
        /// 获得表单对应的模型
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static string GetFormModelID(string Path)
        {
            // Returns "0" when the folder segment is empty.
            string ID = "0";
            string[] _Path = Path.Split(new char[] { '/' });
            // The second-to-last path segment is the page's folder.
            // "/Plus/VelbeVio_Form_7/Lists.aspx" gives "VelbeVio_Form_7", then "7". Any other folder is
            // looked up as a table "VelbeVio_" plus the folder name. Path must contain at least one
            // '/'.
            string folderName = _Path[_Path.Length - 2];
            if (!string.IsNullOrEmpty(folderName))
            {
                if (folderName.StartsWith("VelbeVio_Form_"))
                {
                    ID = fun.IsZero(folderName.Replace("VelbeVio_Form_", ""));
                }
                else
                {
                    folderName = "VelbeVio_" + folderName;
                    ID = Web.UI.Admin.Content.Model.GetTableName(folderName);
                }
            }
            return ID;
        }
        #endregion

        #region 读取自定义模型数据

        public DataTable ReadModelMdbClassDataTable(string TableName, string ViewField, string WhereFieldName, string WhereFieldValue)
        {
            DataTable DB = new DataTable();
            // Returns an empty table unless all four arguments are non-empty.
            if (!string.IsNullOrEmpty(TableName) && !string.IsNullOrEmpty(ViewField) && !string.IsNullOrEmpty(WhereFieldName) && !string.IsNullOrEmpty(WhereFieldValue))
            {
                Web.BLL.ModelTable ModelTableBLL = new Web.BLL.ModelTable();
                DB = ModelTableBLL.ReadModelMdbClassDataTable(TableName, ViewField, WhereFieldName, WhereFieldValue);
            }
            return DB;
        }
        #endregion

        #region 把用户设置的附加条件传到Filter变量中

        /// <summary>
        /// 把用户设置的附加条件传到Filter变量中
        /// </summary>
        /// <param name="Filter"></param>
        /// <param name="ModelID"></param>
        /// <param name="TableName"></param>
        /// <param name="TableShortName"></param>
        /// <returns></returns>
        public static string AtString(string Filter, string ModelID, string TableName, string TableShortName)
        {
            // Appends the model's stored "AT" condition to Filter. The condition is expanded by
            // CmsHtml.Html.AtFunToStr using the table's Mdb ID and short name. It is then joined
            // with " and ", or with a leading space when Filter is empty. Every " [Short]."
            // qualifier becomes TableShortName plus ".", or nothing. With Filter "a=1", expansion
            // "[N].b=2", short name "N" and TableShortName "t", the result is "a=1 and t.b=2".
            // Filter is unchanged when there is no condition, no numeric Mdb ID or an empty
            // expansion.
            string Sql = Web.UI.Admin.Content.Model.GetModelAT(ModelID);
            if (Sql.Length > 0)
            {
                string MdbID = Mdb.GetMdbID(TableName);
                if (fun.pnumeric(MdbID))
                {
                    CmsHtml.Html Html = new CmsHtml.Html();
                    Html.IsDefaultAt = false;
                    string ShortName = Mdb.GetShortName(MdbID);
                    Sql = Html.AtFunToStr("", Sql, MdbID, ShortName);
                    Html.Dispose();
                    if (Sql.Length > 0)
                    {
                        Filter = Filter + ((Filter.Length > 0 ? " and " : " ") + Sql).Replace(" [" + ShortName + "].", " " + (TableShortName.Length > 0 ? TableShortName + "." : ""));
                    }
                }
            }
            return Filter;
        }

        #endregion

        #region 运行模型指向的相应文件

        /// <summary>
        /// 运行模型指向的文件(栏目、专题本身的操作，不带内容ID)
        /// </summary>
        public static string RunFileName(string modelID, string cateType, string action, string classId)
        {
            // Overload for operations on a category or special itself, with ids passed as "".
            return RunFileName(modelID, cateType, action, classId, "");
        }

        public static string RunFileName(string modelID, string cateType, string action, string classId, string ids, string wordtype = "", string FieldID = "", string AddClassId = "", string AddSpecialid = "")
        {
            string HtmlStr = "";
            try
            {
                // A FileName without ':' is a page. It runs through Server.Execute with a query
                // string carrying type, action, classId, modelId, id and the extra values, and its
                // output is returned. A failure there is logged, and whatever output was written
                // is still returned.
                string FileName = Web.UI.Admin.Content.Model.GetModelFileName(modelID);
                if (FileName.Length > 0)
                {
                    if (!FileName.Contains(":"))
                    {
                        string postString = "type=" + cateType.ToString() + "&action=" + action + "&classId=" + classId + "&modelId=" + fun.IsZero(modelID) + "&id=" + ids + "&wordtype=" + wordtype + "&FieldID=" + FieldID + "&AddClassId=" + AddClassId + "&AddSpecialid=" + AddSpecialid;
                        using (global::System.IO.StringWriter myWriter = new global::System.IO.StringWriter())
                        {

                            try
                            {
                                HttpContext.Current.Server.Execute(FileName + "?" + postString, myWriter,false);
                            }
                            catch (Exception ex) { Error.WriteError(ex);}
                            HtmlStr = myWriter.ToString();
                            
                        }
                    }
                    else
                    {
                        // Otherwise the text before any '{' must split into "assembly:type". The
                        // instance is read from the cache under the assembly name. When it is
                        // missing, the assembly is loaded from bin, the type is created and stored
                        // back with GetObject and a duration of 1000000. Only an ArtiModel gets
                        // Operations called, with cateType parsed by int.Parse; a non-numeric
                        // value throws and is logged by the outer catch. This branch always
                        // returns "".
                        string[] FileArr = FileName.Split('{')[0].Split(':');
                        if (FileArr.Length == 2)
                        {
                            Base.Cache.Cache TextCache = new Base.Cache.Cache();
                            Object Tempobj = TextCache.GetObject(FileArr[0], null, 0) as ArtiModel;
                            if (Tempobj == null)
                            {
                                Assembly assembly = Assembly.LoadFrom(Base.Fun.Management.RealDirectory() + "/bin/" + FileArr[0]);
                                Type type = assembly.GetType(FileArr[1]);
                                if (type != null)
                                {
                                    Tempobj = Activator.CreateInstance(type);
                                    TextCache.GetObject(FileArr[0], Tempobj, 1000000);
                                }
                            }
                            if (Tempobj != null)
                            {
                                ArtiModel acc = Tempobj as ArtiModel;
                                if (acc != null) acc.Operations(int.Parse(cateType), action, classId, fun.IsZero(modelID), ids, wordtype, FieldID, AddClassId, AddSpecialid);
                            }
                        }
                    }
                }

            }
            catch (Exception ex) { Error.WriteError(ex); }
            return HtmlStr;
        }
        #endregion
        #region 加载文章模型列表

        /// <summary>
        /// Turns the names InterfaceList.readList returns for "Web.Interface.ArtiModel" into
        /// options. Each option shows ':' as " --&gt; " but keeps the raw name as its value, and
        /// the entry matching strOption is marked through fun.isSelected.
        /// </summary>
        public static string readArtiModelList(string strOption)
        {
            List<string> Texts = InterfaceList.readList("Web.Interface.ArtiModel");
            StringBuilder GetModelOptions = new StringBuilder();
            foreach (var DataRow in Texts)
            {
                GetModelOptions.Append("<option value=\"" + DataRow + "\" " + fun.isSelected(DataRow, strOption) + ">" + DataRow.Replace(":", " --> ") + "</option>");
            }
            return GetModelOptions.ToString();
        }
        #endregion
    }
}
