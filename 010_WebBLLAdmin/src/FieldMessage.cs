/*
 * Business-layer front for table columns and their metadata. It forwards to one data-access object
 * created with this instance, which reads column lists as Word objects and adds, renames and
 * removes columns, defaults, constraints, descriptions, full-text entries and indexes. Apart from
 * the one-argument ReadList, every method passes its arguments through unchanged. The void methods
 * report nothing back, so a caller learns of a failure only from an exception the data layer
 * throws.
 */
using System;
using System.Collections.Generic;
using Base.DataBase.Model;
namespace Web.BLL.Admin
{
    public class FieldMessage
    {
        Web.DAL.Admin.FieldMessage FMDAL = new Web.DAL.Admin.FieldMessage();
        public List<Word> ReadList(string TableName)
        {
            // Supplies an empty string as SqlLink, so this behaves exactly like the two-argument
            // ReadList called with an empty SqlLink.
            return FMDAL.ReadList(TableName,"");
        }
        public List<Word> ReadList(string TableName, string SqlLink)
        {
            return FMDAL.ReadList(TableName,SqlLink);
        }
        public String ReadDataDescription(String TableName, String FieldName, String SqlLink)
        {
            return FMDAL.ReadDataDescription(TableName, FieldName, SqlLink);
        }
        public bool CreateMdbField(string tableName, string fieldName, string fieldType, string FieldDefaultValue)
        {
            return FMDAL.CreateMdbField(tableName, fieldName, fieldType, FieldDefaultValue);
        }
        public void DeleteWord(string tableName, string fieldName)
        {
            FMDAL.DeleteWord(tableName, fieldName);
        }
        public void DeleteFullText(string tableName, string fieldName)
        {
            FMDAL.DeleteFullText(tableName, fieldName);
        }
        public void AddDataDescription(string tableName, string fieldName, string description)
        {
            FMDAL.AddDataDescription(tableName, fieldName, description);
        }
        public void ModiyDataDescription(string tableName, string fieldName, string description)
        {
            FMDAL.ModiyDataDescription(tableName,fieldName,description);
        }
        public void DelDataDescription(string tableName, string fieldName)
        {
            FMDAL.DelDataDescription(tableName,fieldName);
        }
        public void DelConstraint(string tableName, string fieldName)
        {
            FMDAL.DelConstraint(tableName,fieldName);
        }
        public void ModiFieldName(string tableName, string newFieldName, string oldFieldName)
        {
            // The new name comes before the old name, the reverse of Model.ModiTableName. Swapping
            // them asks the data layer to rename in the other direction.
            FMDAL.ModiFieldName(tableName,newFieldName,oldFieldName);
        }
        public void CreateWordDefault(string tableName, string fieldName,string FieldDefaultValue)
        {
            FMDAL.CreateWordDefault(tableName,fieldName,FieldDefaultValue);
        }
        public void LengthWord(string tableName, string fieldName, string fieldType)
        {
            FMDAL.LengthWord(tableName,fieldName,fieldType);
        }
        public void DeleteMdbIndex(string TableName, string IndexName)
        {
            FMDAL.DeleteMdbIndex(TableName,IndexName);
        }
        public void AddMdbIndex(string TableName, string IndexName,string IndexIDList,string IndexIDColumn)
        {
            // Four strings in the order table, index name, index ID list and index ID column,
            // forwarded as given.
            FMDAL.AddMdbIndex(TableName, IndexName,IndexIDList,IndexIDColumn);
        }
    }
}
