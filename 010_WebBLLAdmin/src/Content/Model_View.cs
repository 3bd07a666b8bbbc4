/*
 * Business-layer front for view records that tie fields and users to a class, type and list type.
 * Every method is a one-line call to a data-access object created with this instance and returns
 * its result unchanged. Deletion comes in several forms: by class, type and list type; by field;
 * per user; and through the four numbered variants that take a whole view model. The exact scope
 * of each form is defined in the data layer.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model_View
    {
        Web.DAL.Admin.Content.Model_View ViewDAL = new Web.DAL.Admin.Content.Model_View();
        public int Insert(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewDAL.Insert(ViewModel);
        }
        public string FieldIDClose(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewDAL.FieldIDClose(ViewModel);
        }
        public Web.Model.Admin.Content.Model_View ReadList(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // Despite its name, this overload returns a single Model_View, not a list; the
            // four-string ReadList below returns a list.
            return ViewDAL.ReadList(ViewModel);
        }
        public int Delete(string ClassID, string Type, string ListType)
        {
            return ViewDAL.Delete(ClassID, Type, ListType);
        }
        public int Delete(string  Field)
        {
            return ViewDAL.Delete(Field);
        }
        public int Delete_User(string ClassID, string Type, string ListType,string UserID)
        {
            // Takes the same arguments as the three-string Delete, with UserID added at the end.
            return ViewDAL.Delete_User(ClassID, Type, ListType,UserID);
        }
        public int Delete_1(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewDAL.Delete_1(ViewModel);
        }
        public int Delete_2(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewDAL.Delete_2(ViewModel);
        }
        public int Delete_3(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewDAL.Delete_3(ViewModel);
        }
        public int Delete_4(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewDAL.Delete_4(ViewModel);
        }
        public List<Web.Model.Admin.Content.Model_View> ReadListUserID(string Type, string ClassID, string ListType)//用户可以操作的内容
        {
            return ViewDAL.ReadListUserID(Type, ClassID, ListType);
        }
        public List<Web.Model.Admin.Content.Model_View> ReadListUserID(string Field)
        {
            // A single string selects this field-based overload; three strings select the class,
            // type and list type form above.
            return ViewDAL.ReadListUserID(Field);
        }
        public List<Web.Model.Admin.Content.Model_View> ReadListOnUserID(string UserID)
        {
            return ViewDAL.ReadListOnUserID(UserID);
        }
        public List<Web.Model.Admin.Content.Model_View> ReadList(string ListType, string Type, string ClassID, string UserId)
        {
            return ViewDAL.ReadList(ListType, Type, ClassID, UserId);
        }
    }
}
