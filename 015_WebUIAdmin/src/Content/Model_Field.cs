/*
 * Admin-side helper for the fields of a content model, wrapping a business-layer field object with
 * name checks, logging and error capture. After each change it calls Dispose with the model ID so
 * the model's cached field data is cleared. Most lookups fetch the model's whole field list
 * through GetAllModel_Field, keyed by model ID, real directory and site cache time, and then
 * filter it in memory. Sets of field IDs travel as comma-separated strings and are matched by
 * wrapping both sides in commas. Deletion first clears labels, sort entries, word and relation
 * data, then removes the rows and rebuilds the index and scripts.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Base.Fun;
using Base.Error;
using Base.Log;
using Web.BLL;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Model_Field_Info = Web.Model.Admin.Content.Model_Field;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 栏目模型字段管理辅助类
    /// </summary>
    public partial class Model_Field
    {
        /// <summary>
        /// Business-layer instance used by the instance methods Add, AddDataTableData, AllAdd and
        /// Modi; the static methods create their own.
        /// </summary>
        private Web.BLL.Admin.Content.Model_Field ModelFieldBLL = new Web.BLL.Admin.Content.Model_Field();

        /// <summary>
        /// 添加实例
        /// </summary>
        /// <param name="FieldModel">栏目模型字段Model</param>
        /// <returns>字段ID</returns>
        public string Add(Model_Field_Info FieldModel)
        {
            // AllAdd returns the new field ID, or an empty string when the name is taken or an
            // error was logged; only a numeric result counts as success, so the cache is cleared
            // only then.
            string result = AllAdd(FieldModel);
            if (fun.pnumeric(result))
            {
                Dispose(FieldModel.ModelID);
            }
            return result;
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="OrderID">数据</param>
        public static void SetOrder(string OrderID, string modelID)
        {
            Web.BLL.Admin.Content.Model_Field bll = new Web.BLL.Admin.Content.Model_Field();
            // OrderID holds values in pairs, e.g. "5,A,7,B" gives the calls (IsZero("5"), "A") and
            // (IsZero("7"), "B"); the loop steps by two, so the string needs an even count of
            // items or order[i + 1] runs past the end of the array.
            string[] order = OrderID.Split(',');
            for (int i = 0; i < order.Length; i += 2)
            {
                bll.SetOrder(fun.IsZero(order[i]), order[i + 1]);
            }
            // The cache is cleared once after every pair has been written, not once per pair.
            Dispose(modelID);
        }

        /// <summary>
        /// 添加子模型字段
        /// </summary>
        /// <param name="dt">模型字段</param>
        /// <param name="DataRow_i">当前行位置</param>
        /// <param name="ht">模型</param>
        /// <returns>String</returns>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable ht)
        {
            string result = "";
            try
            {
                // Exceptions from the business layer or the log go to Error.WriteError and are
                // swallowed, so on failure the caller gets an empty string.
                result = ModelFieldBLL.AddDataTableData(dt, DataRow_i, ht);
                Log.Add(LogType.Add, TablePrefix.GetTableName("Content_Model_Field"));
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }
        public string AllAdd(Model_Field_Info FieldModel)
        {
            string result = "";
            try
            {
                // The new name is compared exactly, case-sensitively, against the model's current
                // fields; on a match nothing is installed and the empty result is returned.
                var Model_Field = ModelFieldBLL.GetAllModel_Field(FieldModel.ModelID, Management.RealDirectory(), SiteInfo.CacheTime);
                if (Model_Field.Find(f => f.FieldName == FieldModel.FieldName) == null)
                {
                    // Install returns the stored field, and its FieldID is what Add tests with
                    // fun.pnumeric.
                    result = ModelFieldBLL.Install(FieldModel).FieldID;
                    Log.Add(LogType.Add, TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }

        /// <summary>
        /// 获取一个实例数据
        /// </summary>
        /// <param name="ModelID">模型id</param>
        /// <param name="fieldID">关系id</param>
        /// <returns>模型字段Model</returns>
        public static Model_Field_Info GetInfo(string ModelID, string fieldID)
        {
            // Find returns null when no field ID matches, and that null is passed back; fieldID
            // must not be null, since Equals is called on it.
            List<Model_Field_Info> lm = GetAllModel_Field(ModelID, "");
            Model_Field_Info model = lm.Find(f => (fieldID.Equals(f.FieldID)));
            return model;
        }

        public static List<Model_Field_Info> GetInfoList(string ModelID, string fieldID)
        {
            List<Model_Field_Info> lm = GetAllModel_Field(ModelID, "");
            // Both sides are wrapped in commas so that only whole IDs match: for fieldID "3,12"
            // the pattern is ",3,12,", which contains ",12," but not ",1,", so field 1 is not
            // picked up inside 12.
            return lm.FindAll(f => ("," + fieldID + ",").Contains("," + f.FieldID + ","));
        }

        #region 所有引用标签的数据库全部删除
        /// <summary>
        /// 所有引用标签的数据库全部删除
        /// </summary>
        /// <param name="modelID">模型ID</param>
        public static bool Link_Del(string modelID)
        {
            bool result = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field model_field_bll = new Web.BLL.Admin.Content.Model_Field();
                var Model_Field = model_field_bll.GetAllModel_Field(modelID, Management.RealDirectory(), SiteInfo.CacheTime);
                foreach (Model_Field_Info m in Model_Field)
                {
                    // Each field's labels are keyed as FieldName_modelID, e.g. field Title in
                    // model 8 gives Title_8, and that key is cleared in both the Info_Setup and
                    // the Info label stores.
                    Web.UI.Admin.ArtiFun.Info_Setup.Link_Del(m.FieldName + "_" + modelID);
                    Web.UI.Admin.ArtiFun.Info.Link_Del(m.FieldName + "_" + modelID);
                }
                // Logged once as a drop after the loop; an exception partway through stops the
                // loop and skips the log.
                Log.Add(LogType.Drop, TablePrefix.GetTableName("Content_Model_Field"));
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }

        /// <summary>
        /// 模型删除
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        public static void ModelDel(string ModelID)
        {
            try
            {
                Web.BLL.Admin.Content.Model_Field model_field_bll = new Web.BLL.Admin.Content.Model_Field();
                var Model_Field = model_field_bll.GetAllModel_Field(ModelID, Management.RealDirectory(), SiteInfo.CacheTime);
                // Only fields of type openmodel are kept; for each, the first |-separated item of
                // Parameters is passed with the field ID to Model.DelOpenModelField.
                Model_Field = Model_Field.FindAll(f => f.FieldType == "openmodel");
                foreach (Model_Field_Info m in Model_Field)
                {
                    Model.DelOpenModelField(m.Parameters.Split('|')[0], m.FieldID);
                }
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
        }

        #region 删除实例
        /// <summary>
        /// 删除实例
        /// </summary>
        public static void DelFieldMessage(string ModelID, string fieldIDs)
        {
            // The fields are resolved from the cached list before anything is deleted, so every ID
            // in the comma-separated set is cleaned up while its row still exists.
            List<Model_Field_Info> Model_Fields = GetInfoList(ModelID, fieldIDs);
            foreach (Model_Field_Info modelField in Model_Fields)
            {
                DelField(modelField);
                Web.UI.Admin.ArtiFun.Info_Setup.Link_Del(modelField.FieldName + "_" + modelField.ModelID);
                Web.UI.Admin.ArtiFun.Info.Link_Del(modelField.FieldName + "_" + modelField.ModelID);//删除数据标签
                //删除系统搜索
                Model_Sort.Re_Exist(modelField.ModelID, modelField.FieldID);

                // In this pass the word and relation cleanup is keyed by FieldID against the
                // model's table name.
                Web.UI.Admin.Tem.Word.SysAutoDel(Model.GetModelTableName(modelField.ModelID), modelField.FieldID);
                Web.UI.Admin.Tem.Relation.VelbevioAutoDel(Model.GetModelTableName(modelField.ModelID), modelField.FieldID);
                if (modelField.FieldType.ToString().Equals("openmodel"))
                {
                    Model.DelOpenModelField(modelField.Parameters.Split('|')[0],
                        modelField.FieldID);
                }
            }

            // The list is read again and the same cleanup repeats, this time passing FieldName
            // rather than FieldID to the word and relation cleanup, so both keys are covered; the
            // openmodel step is not repeated.
            Model_Fields = GetInfoList(ModelID, fieldIDs);
            foreach (Model_Field_Info modelField in Model_Fields)
            {
                DelField(modelField);
                Web.UI.Admin.ArtiFun.Info_Setup.Link_Del(modelField.FieldName + "_" + modelField.ModelID);
                Web.UI.Admin.ArtiFun.Info.Link_Del(modelField.FieldName + "_" + modelField.ModelID);//删除数据标签
                //删除系统搜索
                Model_Sort.Re_Exist(modelField.ModelID, modelField.FieldID);

                Web.UI.Admin.Tem.Word.SysAutoDel(Model.GetModelTableName(modelField.ModelID), modelField.FieldName);
                Web.UI.Admin.Tem.Relation.VelbevioAutoDel(Model.GetModelTableName(modelField.ModelID), modelField.FieldName);
            }
        }

        /// <summary>
        /// 删除实例
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldIDs">字段集</param>
        /// <returns>bool</returns>
        public static bool Del(string ModelID, string fieldIDs)
        {
            bool result = false;
            try
            {
                // This cleanup must run before model_field_bll.Del, because DelFieldMessage finds
                // the fields by reading them back from the model's field list.
                DelFieldMessage(ModelID, fieldIDs);
                Web.BLL.Admin.Content.Model_Field model_field_bll = new Web.BLL.Admin.Content.Model_Field();
                model_field_bll.Del(fieldIDs);

                // result is set as soon as the rows are gone, so a failure in the rebuilding below
                // is logged but still leaves the result true.
                result = true;
                // When ModelID is not numeric, the cache clear and the index and Mdb rebuild are
                // skipped, but ModiField and the log still run.
                if (fun.pnumeric(ModelID))
                {
                    Dispose(ModelID);
                    Web.Model.Admin.Content.Model.TypeEnum type = Model.GetModelTableType(ModelID);
                    // The default index is recreated for the model's table type once the fields
                    // are gone.
                    CreateDefaultIndex(ModelID, type, "");

                    // For every type except Honor, the Mdb for the model's table is regenerated
                    // and its script is rebuilt with CreateJS.
                    if (type != Web.Model.Admin.Content.Model.TypeEnum.Honor)
                    {
                        Web.UI.Admin.Tem.Mdb m = new Web.UI.Admin.Tem.Mdb();
                        Web.UI.Admin.Tem.Mdb.Create(Web.UI.Admin.Tem.Mdb.GetMdbID(Model.GetModelTableName(ModelID)));
                        m.CreateJS();
                    }

                }
                // ModiField gets the removed IDs with the flag "1"; the toggle methods below pass
                // "0".
                Model_View.ModiField(fieldIDs, "1");
                Log.Add(LogType.Drop, TablePrefix.GetTableName("Content_Model_Field"));
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }
        #endregion

        #region 设置实例是否禁用
        /// <summary>
        /// 设置实例是否禁用
        /// </summary>
        /// <param name="ModelID">模型id</param>
        /// <param name="fieldID">关系id</param>
        public static bool SetIsDisable(string ModelID, string fieldID)
        {
            string setValue = ""; bool result = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mf_bll = new Web.BLL.Admin.Content.Model_Field();
                List<Model_Field_Info> Model_Fields = GetInfoList(ModelID, fieldID);
                foreach (Model_Field_Info modelField in Model_Fields)
                {
                    // The flag flips from its stored value: "1" becomes "0", and any other value,
                    // "0" included, becomes "1".
                    setValue = modelField.IsDisable.ToString();
                    if (setValue.Equals("1"))
                    {
                        setValue = "0";
                    }
                    else
                    {
                        setValue = "1";
                    }
                    // The whole fieldID string is passed to SetDisable, and the body runs once for
                    // each matched field, so result stays false when nothing matches.
                    mf_bll.SetDisable(setValue, fieldID);//禁用设置
                    result = true;
                    Dispose(ModelID);
                    Model_View.ModiField(fieldID, "0");
                    Log.Add(LogType.Set, TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }
        #endregion

        #region 是否列表显示
        /// <summary>
        /// 设置实例是否列表显示
        /// </summary>
        /// <param name="ModelID">模型id</param>
        /// <param name="fieldID">关系id</param>
        public static bool SetIsList(string ModelID, string fieldID)
        {
            string setValue = ""; bool result = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mf_bll = new Web.BLL.Admin.Content.Model_Field();
                List<Model_Field_Info> Model_Fields = GetInfoList(ModelID, fieldID);
                foreach (Model_Field_Info modelField in Model_Fields)
                {
                    // Same toggle as SetIsDisable, applied to IsList and written through SetList.
                    setValue = modelField.IsList.ToString();
                    if (setValue.Equals("1"))
                    {
                        setValue = "0";
                    }
                    else
                    {
                        setValue = "1";
                    }
                    mf_bll.SetList(setValue, fieldID);//设置是否列表
                    result = true;
                    Dispose(ModelID);
                    Model_View.ModiField(fieldID, "0");
                    Log.Add(LogType.Set, TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 检查字段名是否已存在
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <returns>bool</returns>
        public static bool IsExist(string ModelID, string FieldName, string FieldID)
        {
            List<Model_Field_Info> Model_Fields = GetModel_Field(ModelID, "");
            bool result = false;
            // The name check ignores case under the current culture and skips the field whose
            // FieldID is given, so keeping a field's own name is not a conflict; to check a new
            // field, pass an ID that matches no field.
            if (Model_Fields.FindAll(mf => mf.FieldName.Equals(FieldName, StringComparison.CurrentCultureIgnoreCase) && !mf.FieldID.Equals(FieldID)).Count > 0)
            {
                result = true;
            }
            Model_Fields.Clear();
            Model_Fields = null;
            return result;
        }

        #region 是否基本信息
        /// <summary>
        /// 是否基本信息
        /// </summary>
        public static bool SetBaseInfo(string ModelID, string fieldID)
        {
            string setValue = ""; bool result = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mf_bll = new Web.BLL.Admin.Content.Model_Field();
                List<Model_Field_Info> Model_Fields = GetInfoList(ModelID, fieldID);
                foreach (Model_Field_Info modelField in Model_Fields)
                {
                    // Same toggle as the other setters, applied to IsBaseInfo, but it does not
                    // call Model_View.ModiField.
                    setValue = modelField.IsBaseInfo.ToString();
                    if (setValue.Equals("1"))
                    {
                        setValue = "0";
                    }
                    else
                    {
                        setValue = "1";
                    }
                    mf_bll.SetBaseInfo(setValue, fieldID);
                    result = true;
                    Dispose(ModelID);
                    Log.Add(LogType.Set, TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }
        #endregion

        #region 设置是否在后台搜索
        /// <summary>
        /// 设置是否在后台搜索
        /// </summary>
        public static bool SetSearch(string Modelid, string SelectObj)
        {
            Web.BLL.Admin.Content.Model_Field fb = new Web.BLL.Admin.Content.Model_Field();
            // Search flags for the whole model are reset first, so any field left out of SelectObj
            // ends up unset.
            fb.SetLikeSearchKong(Modelid);

            if (!string.IsNullOrEmpty(SelectObj))
            {
                // SelectObj is a comma list of four-part |-separated items, e.g. "12|a|b%20c|d"
                // gives field 12, the decoded text "b c" and position 1; items without exactly
                // four parts or with a non-numeric first part are skipped, but they still use up a
                // position, since i + 1 counts every item.
                string[] name = SelectObj.Split(',');
                for (int i = 0; i < name.Length; i++)
                {
                    string[] info = name[i].Split('|');
                    if (info.Length == 4 && fun.pnumeric(info[0]))
                    {
                        fb.SetSearch(Modelid, info[0], HttpUtility.UrlDecode(info[2]), (i + 1).ToString());
                    }
                }
            }
            Dispose(Modelid);
            Log.Add(LogType.Set, TablePrefix.GetTableName("Content_Model_Field"));

            // Always returns true; nothing here catches exceptions, so a failure reaches the
            // caller.
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// 修改实例
        /// </summary>
        /// <param name="ModelFieldModel">栏目模型字段Model</param>
        /// <returns>bool</returns>
        public bool Modi(Model_Field_Info ModelFieldModel)
        {
            bool result = false;
            try
            {
                // The edit goes ahead only if the field ID exists in the model and no field with a
                // different FieldID already uses the new name, compared case-sensitively.
                List<Model_Field_Info> Model_Fields = GetInfoList(ModelFieldModel.ModelID, ModelFieldModel.FieldID);
                if (Model_Fields != null && Model_Fields.Count > 0)
                {
                    var mf = ModelFieldBLL.GetAllModel_Field(Model_Fields[0].ModelID, Management.RealDirectory(), SiteInfo.CacheTime);
                    if (mf.Find(f => f.FieldName == ModelFieldModel.FieldName && f.FieldID != ModelFieldModel.FieldID) == null)
                    {
                        ModelFieldBLL.Update(ModelFieldModel);
                        Dispose(ModelFieldModel.ModelID);
                        result = true;
                        Log.Add(LogType.Modi, TablePrefix.GetTableName("Content_Model_Field"));
                    }
                }
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return result;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="ModelID"></param>
        public static void Dispose(string ModelID)
        {
            // Clears the cache with the four filter arguments set to "0" and an empty path,
            // passing it all to the six-argument overload.
            Dispose(ModelID, "0", "0", "0", "0", "");
        }

        public static void Dispose(string ModelID, string Path)
        {
            // Same as the one-argument form, but with the given Path passed through.
            Dispose(ModelID, "0", "0", "0", "0", Path);
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="Type"></param>
        public static void Dispose(string ModelID, string UserId, string ListType, string Type, string ClassID)
        {
            // Keeps the given filter values and adds an empty path before handing on to the
            // six-argument overload.
            Dispose(ModelID, UserId, ListType, Type, ClassID, "");
        }
    }
}
