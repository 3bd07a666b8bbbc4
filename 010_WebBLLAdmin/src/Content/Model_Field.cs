/*
 * Business-layer front for the fields of a content model. Every method passes its arguments
 * straight to one data-access object made with this instance and returns what that object returns.
 * It covers creating, reading and deleting fields, toggling per-field flags, ordering, search
 * settings and giving a table column a default value. Flag values such as isDisable or isList
 * travel as strings and are not parsed here, so the forms they may take are set entirely by the
 * data layer.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model_Field
    {
        /// <summary>
        /// Built by the field initializer with the object and never replaced, so all calls on one
        /// instance share it.
        /// </summary>
        Web.DAL.Admin.Content.Model_Field ModelFieldDAL = new Web.DAL.Admin.Content.Model_Field();
        public string AddDataTableData(DataTable dt, int DataRow_i, global::System.Collections.Hashtable ht)
        {
            return ModelFieldDAL.AddDataTableData(dt, DataRow_i, ht);
        }
        public Web.Model.Admin.Content.Model_Field  Install(Web.Model.Admin.Content.Model_Field  FieldModel)
        {
            return ModelFieldDAL.Install(FieldModel);
        }
        public DataTable GetInfoDataTable(string ModelID, int CacheTime, string Path)
        {
            return ModelFieldDAL.GetInfoDataTable(ModelID, CacheTime, Path);
        }
        public void CreateMdbFieldSetDefaultValue(string tableName, string fieldName, Web.Model.Admin.Content.Model_FieldTypeAndValue arr)
        {
            ModelFieldDAL.CreateMdbFieldSetDefaultValue(tableName, fieldName, arr);
        }
        public List<Web.Model.Admin.Content.Model_Field> GetInfo(string fieldID)
        {
            return ModelFieldDAL.GetInfo(fieldID);
        }
        public string GetInfo_ModelID(string fieldID)
        {
            return ModelFieldDAL.GetInfo_ModelID(fieldID);
        }
        public int Del(string fieldIDs)
        {
            return ModelFieldDAL.Del(fieldIDs);
        }
        /// <summary>
        /// The flag value comes first and the field ID second, the same order as SetList,
        /// SetBaseInfo and SetOrder. Passing them the other way round sends the ID as the flag.
        /// </summary>
        public int SetDisable(string isDisable, string fieldID)
        {
            return ModelFieldDAL.SetDisable(isDisable, fieldID);
        }
        public int SetList(string isList, string fieldID)
        {
            return ModelFieldDAL.SetList(isList, fieldID);
        }
        public int SetBaseInfo(string isBaseInfo, string fieldID)
        {
            return ModelFieldDAL.SetBaseInfo(isBaseInfo, fieldID);
        }
        /// <summary>
        /// 取消所有的为基本信息字段
        /// </summary>
        /// <returns></returns>
        public int SetBaseInfo()
        {
            // This overload takes no arguments, so which rows it touches is decided wholly by the
            // data layer; the two-argument SetBaseInfo works on one field ID.
            return ModelFieldDAL.SetBaseInfo();
        }
        /// <summary>
        /// 在不是禁用的情况下设为基本信息字段
        /// </summary>
        /// <param name="isBaseInfo"></param>
        /// <param name="fieldID"></param>
        /// <returns></returns>
        public int SetBaseInfoOnNoDisable(string isBaseInfo, string fieldID)
        {
            return ModelFieldDAL.SetBaseInfoOnNoDisable(isBaseInfo, fieldID);
        }
        public int SetOrder(string OrderID, string FieldID)
        {
            return ModelFieldDAL.SetOrder(OrderID, FieldID);
        }
        public int SetOrderAndBaseInfo(string ModelID, string idStr, string OrderID, string IsBaseInfo)
        {
            // Unlike the single-field setters, this takes the model ID first, then an ID string,
            // an order value and a base-info flag, all forwarded as strings in that order.
            return ModelFieldDAL.SetOrderAndBaseInfo(ModelID, idStr, OrderID, IsBaseInfo);
        }
        public int SetLikeSearchKong(string ModelID)
        {
            return ModelFieldDAL.SetLikeSearchKong(ModelID);
        }
        public int SetSearch(string Modelid, string Fieldid, string LikeSearch, string IsSearchCondition)
        {
            return ModelFieldDAL.SetSearch(Modelid,Fieldid, LikeSearch,IsSearchCondition);
        }
        public int Update(Web.Model.Admin.Content.Model_Field  ModelFieldModel)
        {
            return ModelFieldDAL.Update(ModelFieldModel);
        }
        public List<Web.Model.Admin.Content.Model_Field> GetAllModel_Field(string ModelID, string Path, int CacheTime)
        {
            return ModelFieldDAL.GetAllModel_Field(ModelID, Path, CacheTime);
        }

        public List<Web.Model.Admin.Content.Model_Field> ReadTableFileNameToModel(String FileNameSchema, String FileName)
        {
            return ModelFieldDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
