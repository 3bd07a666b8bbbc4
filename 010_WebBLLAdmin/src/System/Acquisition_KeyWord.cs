/*
 * Handles Acquisition_KeyWord records, which the summaries describe as keyword replacements.
 * Unlike most classes nearby, it has no field: each method creates its own data-layer object,
 * makes one call and drops it, so nothing carries over between calls. Results come back unchanged
 * as the inserted model, an affected-row count, an existence value as text, a JSON page string, or
 * a list.
 */
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// Acquisition_KeyWord 的摘要说明
    /// </summary>
    public class Acquisition_KeyWord
    {

        /// <summary>
        /// 添加一个实体
        /// </summary>
        /// <param name="KeyWordModel">实体</param>
        /// <returns>实体</returns>
        public Web.Model.Admin.System.Acquisition_KeyWord Insert(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            // A new data-layer object is created for this single call, as in every method of this
            // class.
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            return AKdal.Insert(KeyWordModel);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="KeyWordModel">实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            return AKdal.Update(KeyWordModel);
        }

        /// <summary>
        /// 查询信息是否存在
        /// </summary>
        /// <param name="KeyWordModel">实体</param>
        /// <returns>大于0则存在</returns>
        public string IsExist(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            // The result is a string, not a number, so callers must parse it before they compare
            // it with zero.
            return AKdal.IsExist(KeyWordModel);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Ids">要删除的Id</param>
        /// <returns>影响行数</returns>
        public int Delete(string Ids)
        {
            // Ids goes through as one string; the data layer decides how to split it into separate
            // IDs.
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            return AKdal.Delete(Ids);
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="PageSize">行数</param>
        /// <param name="oldtitle">旧的关键字</param>
        /// <param name="newtitle">新的关键字</param>
        /// <returns>Json字符串</returns>
        public string View(int PageSize, string oldtitle, string newtitle)
        {
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            // The page size goes first, followed by the old-keyword and new-keyword filters in
            // that order.
            return AKdal.View(PageSize,oldtitle, newtitle);
        }

        public Web.Model.Admin.System.Acquisition_KeyWord ReadOne(string ID)
        {
            // Reads a single keyword record by ID through a new data-layer object.
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            return AKdal.ReadOne(ID);
        }

        /// <summary>
        /// 系统初始化用到的关键字替换
        /// </summary>
        /// <returns>结果集</returns>
        public List<Web.Model.Admin.System.Acquisition_KeyWord> ReadList()
        {
            // Takes no filter, so the data layer alone decides which rows the list contains.
            Web.DAL.Admin.System.Acquisition_KeyWord AKdal = new Web.DAL.Admin.System.Acquisition_KeyWord();
            return AKdal.ReadList();
        }
    }
}
