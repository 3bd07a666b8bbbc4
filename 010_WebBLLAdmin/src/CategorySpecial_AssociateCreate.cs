using System;
using System.Collections.Generic;
using Web.DAL.Admin;
namespace Web.BLL.Admin
{
    public class CategorySpecial_AssociateCreate
    {
        /// <summary>
        /// Linked-publishing records; Type is 0 for a section and 1 for a topic, and all calls are
        /// forwarded unchanged.
        /// </summary>
        private Web.DAL.Admin.CategorySpecial_AssociateCreate acDAL = new Web.DAL.Admin.CategorySpecial_AssociateCreate();
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Type">栏目类型（0栏目，1专题）</param>
        /// <param name="ClassID">栏目ID</param>
        public void Delete(string Type, string ClassID)
        {
            acDAL.Delete(Type, ClassID);
        }

        /// <summary>
        /// 删除，根据联动栏目
        /// </summary>
        /// <param name="Type">栏目类型</param>
        /// <param name="ClassID">栏目ID</param>
        public void Delete_OnAssociateID(string Type, string ClassID)
        {
            // Deletes the rows where ClassID appears as the linked section, rather than as the
            // owner.
            acDAL.Delete_OnAssociateID(Type, ClassID);
        }

        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="asModel">联动发布实体</param>
        public void Insert(Web.Model.Admin.CategorySpecial_AssociateCreate asModel)
        {
            acDAL.Insert(asModel);
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="Type">栏目类型（0栏目，1专题）</param>
        /// <param name="ClassID">栏目ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.CategorySpecial_AssociateCreate> ReadList(string Type, string ClassID)
        {
            return acDAL.ReadList(Type, ClassID);
        }
    }
}
