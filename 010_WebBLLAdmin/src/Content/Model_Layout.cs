/*
 * Business-layer front for content-model layouts. It forwards every call, with the arguments in
 * the same order, to one data-access object created with this instance and returns that object's
 * results unchanged. Layouts are looked up or removed by model ID, by category type and class ID,
 * by role, or by the TypeLayout value. The paged output from View comes back as a string built by
 * the data layer.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model_Layout
    {
        Web.DAL.Admin.Content.Model_Layout LayoutDAL=new Web.DAL.Admin.Content.Model_Layout();
        public int Update(Web.Model.Admin.Content.Model_Layout  ModelLayoutModel)
        {
            return LayoutDAL.Update(ModelLayoutModel);
        }
        public bool Select(string ModelID,Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            return LayoutDAL.Select(ModelID, Type);
        }
        public string SelectID(string CateType, string ClassID, string ModelID,string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            // The argument order is category type, class ID, model ID, role ID and then the layout
            // type. All but the last are plain strings, so a misordered call still compiles.
            return LayoutDAL.SelectID(CateType, ClassID, ModelID,RoleID, Type);
        }
        public string Insert(Web.Model.Admin.Content.Model_Layout  ModelLayoutModel)
        {
            return LayoutDAL.Insert(ModelLayoutModel);
        }
        public int Delete_Class(string CateType, string ClassID)
        {
            return LayoutDAL.Delete_Class(CateType, ClassID);
        }
        public int Delete(string  layoutID)
        {
            return LayoutDAL.Delete(layoutID);
        }
        public int Delete_ModelID(string modelid)
        {
            return LayoutDAL.Delete_ModelID(modelid);
        }
        public int Delete_ModelID(string modelid, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            return LayoutDAL.Delete_ModelID(modelid, lType);
        }
        public string View(int PageSize, string modelID, string CateType, string ClassID)
        {
            return LayoutDAL.View(PageSize, modelID, CateType, ClassID);
        }
        public DataTable Read(string ModelID)
        {
            return LayoutDAL.Read(ModelID);
        }
        public Web.Model.Admin.Content.Model_Layout ReadID(string id)
        {
            return LayoutDAL.ReadID(id);
        }
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, string Type, string ClassID, string RoleID)
        {
            return LayoutDAL.ReadList(ModelID, Type, ClassID, RoleID);
        }
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID)
        {
            return LayoutDAL.ReadList(ModelID);
        }
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            return LayoutDAL.ReadList(ModelID, lType);
        }
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string CateID, string ClassID)
        {
            // With two string arguments, overload resolution always picks this category-and-class
            // form. To filter a model by layout type, the TypeLayout overload needs an enum value,
            // not a string.
            return LayoutDAL.ReadList(CateID, ClassID);
        }
        public List<Web.Model.Admin.Content.Model_Layout> ReadTableFileNameToModel(String FileNameSchema, String FileName)
        {
            return LayoutDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
