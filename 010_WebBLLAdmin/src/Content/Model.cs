/*
 * Business-layer front for content models. Each public method hands its arguments, unchanged and
 * in the same order, to one data-access object and returns that object's result as is. So records,
 * cached lists and creating, renaming or removing tables all happen below this class. Nothing here
 * validates, converts or catches, so empty or null arguments and any thrown exception reach the
 * caller exactly as the data layer produces them.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model
    {
        /// <summary>
        /// Created by the field initializer when this object is built and never reassigned, so
        /// every call on one instance goes to the same data-access object.
        /// </summary>
        Web.DAL.Admin.Content.Model ModelDAL = new Web.DAL.Admin.Content.Model();
        public string AddDataTableData(DataTable dt, int DataRow_i, global::System.Collections.Hashtable TableValue)
        {
            return ModelDAL.AddDataTableData(dt, DataRow_i, TableValue);
        }
        public Web.Model.Admin.Content.Model  Insert(Web.Model.Admin.Content.Model  ModelModel)
        {
            return ModelDAL.Insert(ModelModel);
        }
        public void Del(string modelIDs)
        {
            ModelDAL.Del(modelIDs);
        }
        public int SetIsOpen(string ModelID,string IsOpen)
        {
            return ModelDAL.SetIsOpen(ModelID, IsOpen);
        }
        public DataTable Content_ModelListDataTable(int CacheTime)
        {
            return ModelDAL.Content_ModelListDataTable(CacheTime);
        }
        public List<Web.Model.Admin.Content.Model> Content_ModelList(int CacheTime)
        {
            return ModelDAL.Content_ModelList(CacheTime);
        }
        public int Update(Web.Model.Admin.Content.Model  ModelModel)
        {
            return ModelDAL.Update(ModelModel);
        }
        public int ModiFileName(string ModelID, string FileName)
        {
            return ModelDAL.ModiFileName(ModelID, FileName);
        }
        public void CreateTable(string tableName)
        {
            ModelDAL.CreateTable(tableName);
        }
        /// <summary>
        /// The old name comes first and the new name second; a swapped call still compiles, because
        /// both are strings, and asks the data layer to rename the other way.
        /// </summary>
        public void ModiTableName(string OldTableName,string NewTableName)
        {
            ModelDAL.ModiTableName(OldTableName,NewTableName);
        }
        public void DelTable(string tableName)
        {
            ModelDAL.DelTable(tableName);
        }
        /// <summary>
        /// The predicate is not applied here; it is forwarded together with CacheTime, and the
        /// filtering happens in the data layer.
        /// </summary>
        public List<Web.Model.Admin.Content.Model> GetModelValue(Predicate<Web.Model.Admin.Content.Model> t, int CacheTime)
        {
            return ModelDAL.GetModelValue(t, CacheTime);
        }
        public List<Web.Model.Admin.Content.Model> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return ModelDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
