/*
 * Wraps category-type operations for the admin layer. Every method builds a fresh Category_Type
 * data-access object, makes one call on it and returns the result, so no state is kept between
 * calls.
 */
using Web.Model.Admin;
using Web.DAL.Admin;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 存放栏目类型
    /// </summary>
    public class CategoryType
    {
        /// <summary>
        /// 查询类型表
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public string View(int PageSize, int pageIndex)
        {
            Web.DAL.Admin.Category_Type ctDal = new Web.DAL.Admin.Category_Type();
            return ctDal.View(PageSize, pageIndex);
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="ctModel">栏目类型信息实体</param>
        public string insert(Web.Model.Admin.Category_Type ctModel)
        {
            Web.DAL.Admin.Category_Type ctDal = new Web.DAL.Admin.Category_Type();
            // Writes the id returned by the data layer back onto ctModel, so the caller's own
            // object carries the new id after insert as well as through the return value.
            ctModel.Id = ctDal.insert(ctModel);
            return ctModel.Id;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="ctModel">栏目类型信息实体</param>
        public int update(Web.Model.Admin.Category_Type ctModel)
        {
            Web.DAL.Admin.Category_Type ctDal = new Web.DAL.Admin.Category_Type();
            return ctDal.update(ctModel);
        }
        /// <summary>
        /// 删除分配列表
        /// </summary>
        /// <param name="id"></param>
        public int delete(string id)
        {
            Web.DAL.Admin.Category_Type ctDal = new Web.DAL.Admin.Category_Type();
            return ctDal.delete(id);
        }

        /// <summary>
        /// 查询栏目类型
        /// </summary>
        public Web.Model.Admin.Category_Type select(string id)
        {
            Web.DAL.Admin.Category_Type ctDal = new Web.DAL.Admin.Category_Type();
            return ctDal.select(id);
        }

        /// <summary>
        /// 查询栏目类型
        /// </summary>
        public Web.Model.Admin.Category_Type select(int type)
        {
            // This overload takes an int type code instead of the string id; C# picks it by
            // argument type, so a numeric string still reaches the id overload above.
            Web.DAL.Admin.Category_Type ctDal = new Web.DAL.Admin.Category_Type();
            return ctDal.select(type);
        }
    }
}
