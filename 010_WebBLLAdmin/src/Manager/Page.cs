/*
 * Business-layer front for template pages. Insert, update, delete, CSS time updates and reads all
 * forward to one data-access object created with this instance, which returns the results
 * unchanged.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 模板页面模型
    /// </summary>
    public class Page
    {
        Web.DAL.Admin.Manager.Page PageDAL=new Web.DAL.Admin.Manager.Page();
        /// <summary>
        /// 添加页面
        /// </summary>
        /// <param name="PageModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Page Insert(Web.Model.Admin.Manager.Page PageModel)
        {
            return PageDAL.Insert(PageModel);
        }
        /// <summary>
        /// 修改页面
        /// </summary>
        /// <param name="PageModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Manager.Page PageModel)
        {
            return PageDAL.Update(PageModel);
        }
        public int Delete(string id)
        {
            return PageDAL.Delete(id);
        }
        public string View(int PageSize)
        {
            // An int argument selects this overload, which returns the paged output as a string; a
            // string ID selects View below, which returns one Page model.
            return PageDAL.View(PageSize);
        }
        public void UpdateCssTime(String id)
        {
            // The method returns nothing, so the caller gets no result back from the update.
            PageDAL.UpdateCssTime(id);
        }
        public Web.Model.Admin.Manager.Page View(string id)
        {
            return PageDAL.View(id);
        }
        public List<Web.Model.Admin.Manager.Page> ReadList()
        {
            return PageDAL.ReadList();
        }
        public List<Web.Model.Admin.Manager.Page> ReadTableFileNameToModel(String FileNameSchema, String FileName)
        {
            return PageDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
