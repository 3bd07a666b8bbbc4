/*
 * Business-layer front for field class records tied to a layout ID. Reading, deleting by layout
 * and inserting each go straight to one data-access object created with this instance, and its
 * results come back unchanged.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.Content
{
    public class Model_Field_Class
    {
        Web.DAL.Admin.Content.Model_Field_Class ModelFieldClassDAL=new Web.DAL.Admin.Content.Model_Field_Class();
        public List<Web.Model.Admin.Content.Model_Field_Class> ReadClass(string LayoutID)
        {
            return ModelFieldClassDAL.ReadClass(LayoutID);
        }
        public int Del_ID(string LayoutID)
        {
            return ModelFieldClassDAL.Del_ID(LayoutID);
        }
        /// <summary>
        /// 插入类的数据
        /// </summary>
        /// <param name="ModelFieldClassModel"></param>
        /// <returns></returns>
        public int Insert(Web.Model.Admin.Content.Model_Field_Class  ModelFieldClassModel)
        {
            return ModelFieldClassDAL.Insert(ModelFieldClassModel);
        }
    }
}
