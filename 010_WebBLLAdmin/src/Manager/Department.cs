/*
 * Business-layer front for departments. Insert, update, delete, reads of one, several or all
 * departments, a paged view as a string and name-to-ID lookup all go straight to one data-access
 * object created with this instance, and the results come back unchanged.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Manager
{
    public class Department
    {
        Web.DAL.Admin.Manager.Department DDAL=new Web.DAL.Admin.Manager.Department();
        public Web.Model.Admin.Manager.Department Insert(Web.Model.Admin.Manager.Department  DModel)
        {
            return DDAL.Insert(DModel);
        }
        public int Update(Web.Model.Admin.Manager.Department  DModel)
        {
            return DDAL.Update(DModel);
        }
        /// <summary>
        /// 根据部门名称得到部门ＩＤ，如果没有就创建
        /// </summary>
        /// <param name="DName"></param>
        /// <returns></returns>
        public String GetDID( string DName)
        {
            return DDAL.GetDID(DName);
        }

        /// <summary>
        /// 根据部门名称得到部门ID，如果没有就创建
        /// </summary>
        /// <param name="DName"></param>
        /// <returns></returns>
        public String GetDID(string DName,string ID)
        {
            // The extra ID is forwarded next to the name, and its use is left entirely to the data
            // layer. The returned ID comes back as given.
            return DDAL.GetDID(DName,ID);
        }
        public List<Web.Model.Admin.Manager.Department> ReadList()
        {
            return DDAL.ReadList();
        }
        /// <summary>
        /// 读取一个部门信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Department Read(string  ID)
        {
            return DDAL.Read(ID);
        }
        public List<Web.Model.Admin.Manager.Department> ReadList(string IDs)
        {
            // A single string argument picks this multi-ID overload; the parameterless ReadList
            // passes no filter at all.
            return DDAL.ReadList(IDs);
        }
        public int Delete(string ID)
        {
            return DDAL.Delete(ID);
        }
        public string View(int PageSize, string Title)
        {
            return DDAL.View(PageSize, Title);
        }
    }
}
