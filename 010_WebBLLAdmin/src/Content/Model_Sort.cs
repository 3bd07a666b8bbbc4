/*
 * Business-layer front for the sort records of a content model. Every method forwards to one
 * data-access object made with this instance and returns its result unchanged. Records can be read
 * one at a time, as a list, as a DataTable for a model or as the string View produces. They can be
 * removed by record ID through Delete or for a whole model through DeleteModel.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model_Sort
    {
        Web.DAL.Admin.Content.Model_Sort SortDAL=new Web.DAL.Admin.Content.Model_Sort();
        public Web.Model.Admin.Content.Model_Sort Insert(Web.Model.Admin.Content.Model_Sort  SortModel)
        {
            // Returns the Model_Sort object the data layer hands back, not an integer like Update
            // and Delete do.
            return SortDAL.Insert(SortModel);
        }
        public int Update(Web.Model.Admin.Content.Model_Sort  SortModel)
        {
            return SortDAL.Update(SortModel);
        }
        public int Delete(string ID)
        {
            return SortDAL.Delete(ID);
        }
        public int DeleteModel(string ModelID)
        {
            return SortDAL.DeleteModel(ModelID);
        }
        public Web.Model.Admin.Content.Model_Sort ReadOne(string ID)
        {
            return SortDAL.ReadOne(ID);
        }
        public List<Web.Model.Admin.Content.Model_Sort> ReadList(string ID)
        {
            return SortDAL.ReadList(ID);
        }
        public List<Web.Model.Admin.Content.Model_Sort> ReadData(string ModelID)
        {
            return SortDAL.ReadData(ModelID);
        }
        public DataTable ReadDataTable(string ModelID)
        {
            return SortDAL.ReadDataTable(ModelID);
        }
        public string View(string ModelID)
        {
            return SortDAL.View(ModelID);
        }
        public List<Web.Model.Admin.Content.Model_Sort> ReadTableFileNameToModel(String FileNameSchema, String FileName)
        {
            return SortDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
