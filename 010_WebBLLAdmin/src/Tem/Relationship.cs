/*
 * Forwards relationships between lists, templates, list spreads and style modules to one
 * DAL.Admin.Tem.Relationship instance. Setters, deletes and Insert return nothing, while Update,
 * Update_IsRead and Update_Page return the data layer's int. The reads come in pairs.
 * ReadList_Class and ReadList_List each have a _Pe variant that returns a different model type.
 * Templates, list spreads and style modules each have a CreateListData read and a ViewData read
 * keyed by their own id. Every call is passed through unchanged.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class Relationship
    {
        /// <summary>
        /// Created once per wrapper by the field initializer.
        /// </summary>
        DAL.Admin.Tem.Relationship RsDAL = new DAL.Admin.Tem.Relationship();

        public void SetIsRead(string listid, string IsRead)
        {
            RsDAL.SetIsRead(listid, IsRead);
        }

        public void DeleteIsReadTrue(string listid)
        {
            RsDAL.DeleteIsReadTrue(listid);
        }

        /// <summary>
        /// 删除模板列表和列表内容模板和样式模型列表
        /// </summary>
        public void Delete(string id, string Type)
        {
            // Type is passed along with id untouched, and this layer checks neither value.
            RsDAL.Delete(id, Type);
        }

        /// <summary>
        /// 删除样式模型
        /// </summary>
        public void DeleteStyleModule(string StyleModuleID)
        {
            RsDAL.DeleteStyleModule(StyleModuleID);
        }

        public int Update(Model.Admin.Tem.Relationship RsModel)
        {
            return RsDAL.Update(RsModel);
        }

        public List<Model.Admin.Tem.Tem> ModelTemList(string ListID)
        {
            // Returns Model.Admin.Tem.Tem items rather than relationship models, straight from the
            // data layer.
            return RsDAL.ModelTemList(ListID);
        }

        /// <summary>
        /// 修改内容页默认模板状态
        /// </summary>
        public int Update_IsRead(string ListID, string ID, string Type)
        {
            // The three strings go on in the order ListID, ID, Type.
            return RsDAL.Update_IsRead(ListID, ID, Type);
        }

        public int Update_Page(string ID, string Page)
        {
            // Update_Page writes, and Read_Page reads, the page value for the same ID, with no
            // caching between the two calls.
            return RsDAL.Update_Page(ID, Page);
        }

        public string Read_Page(string ID)
        {
            return RsDAL.Read_Page(ID);
        }

        public void Insert(Model.Admin.Tem.Relationship RsModel)
        {
            // Unlike most Insert methods in these wrappers, this one returns nothing, so the
            // caller keeps only the model it passed in.
            RsDAL.Insert(RsModel);
        }

        public List<Model.Admin.Tem.RelationshipListModel> ReadList_Class(string ClassID)
        {
            return RsDAL.ReadList_Class(ClassID);
        }
        public List<Model.Admin.Tem.RelationshipListModelPr> ReadList_Class_Pe(string ClassID)
        {
            // Takes the same ClassID input as ReadList_Class but returns RelationshipListModelPr
            // items.
            return RsDAL.ReadList_Class_Pe(ClassID);
        }


        public List<Model.Admin.Tem.RelationshipListModel> ReadList_List(string ListID)
        {
            return RsDAL.ReadList_List(ListID);
        }

        public List<Model.Admin.Tem.RelationshipListModelPr> ReadList_List_Pe(string ListID)
        {
            return RsDAL.ReadList_List_Pe(ListID);
        }

        public List<Model.Admin.Tem.RelationshipLinkList> TemCreateListData(string TemID)
        {
            // TemCreateListData and TemViewData take the same TemID and both return
            // RelationshipLinkList items; they differ only in the data-layer method used.
            return RsDAL.TemCreateListData(TemID);
        }

        public List<Model.Admin.Tem.RelationshipLinkList> TemViewData(string TemID)
        {
            return RsDAL.TemViewData(TemID);
        }


        public List<Model.Admin.Tem.RelationshipLinkList> ListSpreadCreateListData(string SpreadID)
        {
            return RsDAL.ListSpreadCreateListData(SpreadID);
        }

        public List<Model.Admin.Tem.RelationshipLinkList> ListSpreadViewData(string SpreadID)
        {
            return RsDAL.ListSpreadViewData(SpreadID);
        }

        public List<Model.Admin.Tem.RelationshipLinkList> StyleModuleCreateListData(string StyleModuleID)
        {
            return RsDAL.StyleModuleCreateListData(StyleModuleID);
        }

        public List<Model.Admin.Tem.RelationshipLinkList> StyleModuleViewData(string StyleModuleID)
        {
            return RsDAL.StyleModuleViewData(StyleModuleID);
        }

        public List<Model.Admin.Tem.Relationship> ReadPageValue(string PageID)
        {
            return RsDAL.ReadPageValue(PageID);
        }

    }
}
