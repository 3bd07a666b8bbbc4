using System;
using System.Collections.Generic;
using Web.DAL.Admin;
namespace Web.BLL.Admin
{
    public class CategorySpecial_ViewScheme
    {
        /// <summary>
        /// Unlike the other classes this field is public, so callers can reach the data layer
        /// directly. Type is 1 for a topic and 0 for a section.
        /// </summary>
        public Web.DAL.Admin.CategorySpecial_ViewScheme VsDAL = new Web.DAL.Admin.CategorySpecial_ViewScheme();
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Type">1专题，0栏目</param>
        /// <param name="ClassID">栏目ID</param>
        public void Delete(string Type, string ClassID)
        {
            VsDAL.Delete(Type, ClassID);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="vsModel">预览方案实体</param>
        public int Update(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
           return VsDAL.Update(vsModel);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="vsModel">预览方案实体</param>
        public void Insert(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            VsDAL.Insert(vsModel);
        }

        /// <summary>
        /// 读取预览方案
        /// </summary>
        /// <param name="Type">1专题，0栏目</param>
        /// <param name="CateType">内容类型</param>
        /// <param name="ParentPath">父级路径</param>
        /// <param name="Depth">深度</param>
        /// <returns></returns>
        public List<Web.Model.Admin.CategorySpecial_ViewScheme> ReadList(string Type, string CateType, string ParentPath, string Depth)
        {
            // ReadList selects schemes by CateType, ParentPath and Depth, while Read selects a
            // single one by ClassID.
            return VsDAL.ReadList(Type, CateType, ParentPath, Depth);
        }

        /// <summary>
        /// 读取栏目实体，根据ClassID
        /// </summary>
        /// <param name="Type">1专题，0栏目</param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public Web.Model.Admin.CategorySpecial_ViewScheme Read(string Type, string ClassID)
        {
            return VsDAL.Read(Type, ClassID);
        }
    }
}
