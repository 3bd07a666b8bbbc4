/*
 * Forwards field-setup operations to one data-access Info_Setup object. Each public method passes
 * its arguments through unchanged and returns whatever that object returns, with no checks,
 * caching or transformation here. Field types are matched by a FieldType string, and empty or null
 * arguments reach the data layer as given.
 */
using System;
using System.Collections.Generic;
using Web.Model.Admin.ArtiFun;

namespace Web.BLL.Admin.ArtiFun
{
    /// <summary>
    /// 字段管理
    /// </summary>
    public class Info_Setup
    {
        /// <summary>
        /// Created once per instance and shared by every method, so all calls on one Info_Setup
        /// object go through the same data-access object.
        /// </summary>
        private Web.DAL.Admin.ArtiFun.Info_Setup InfoSetupDAL = new Web.DAL.Admin.ArtiFun.Info_Setup();
        /// <summary>
        /// 读取字段管理
        /// </summary>
        /// <param name="FieldType">类型名称</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType)
        {
            return InfoSetupDAL.ReadList(FieldType);
        }

        /// <summary>
        /// 根据栏目读取字段管理
        /// </summary>
        /// <param name="FieldType"></param>
        /// <param name="Type">类型(1,2,3)</param>
        /// <param name="ClassID">栏目ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType, string Type, string ClassID)
        {
            // Narrows the FieldType lookup by a Type string and a ClassID; both stay strings, so
            // any parsing or range checks happen in the data layer.
            return InfoSetupDAL.ReadList(FieldType, Type, ClassID);
        }

        /// <summary>
        /// 根据当前栏目下级栏目联动
        /// </summary>
        /// <returns></returns>
        public Web.Model.Admin.ArtiFun.Info_Setup GetReadCategoryClassID(string FieldType, string Type, string ParentPath)
        {
            // Returns a single setup entity for the branch given by ParentPath, not a list; the
            // special-topic variant below has the same shape.
            return InfoSetupDAL.GetReadCategoryClassID(FieldType, Type, ParentPath);
        }

        /// <summary>
        /// 根据当前栏目下级栏目联动
        /// </summary>
        /// <returns></returns>
        public Web.Model.Admin.ArtiFun.Info_Setup GetReadSpecialClassID(string FieldType, string Type, string ParentPath)
        {
            return InfoSetupDAL.GetReadSpecialClassID(FieldType, Type, ParentPath);
        }

        /// <summary>
        /// 删除字段管理
        /// </summary>
        /// <param name="FieldType">类型名称</param>
        public int Delete(string FieldType)
        {
            return InfoSetupDAL.Delete(FieldType);
        }

        /// <summary>
        ///  自定义字段参数修改时使用
        /// </summary>
        /// <param name="OldFieldType">老类型名称</param>
        /// <param name="NewFieldType">新类型名称</param>
        public int ModiFieldType(string OldFieldType, string NewFieldType)
        {
            // Renames a field type in the setup records; the Info class has its own
            // ModiOnFieldType for the same rename on dynamic field rows, as a separate call.
            return InfoSetupDAL.ModiFieldType(OldFieldType, NewFieldType);
        }

        /// <summary>
        /// 根据栏目,删除字段
        /// </summary>
        /// <param name="InfoSetupModel">信息字段实体</param>
        public int DeleteClassID(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            // Takes a whole setup model rather than a FieldType string; the int result is the data
            // layer's return value.
            return InfoSetupDAL.DeleteClassID(InfoSetupModel);
        }

        /// <summary>
        /// 更新字段管理
        /// </summary>
        /// <param name="InfoSetupModel">信息字段实体</param>
        public int Update(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            return InfoSetupDAL.Update(InfoSetupModel);
        }

        /// <summary>
        /// 插入字段管理
        /// </summary>
        /// <param name="InfoSetupModel">信息字段实体</param>
        public int Insert(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            return InfoSetupDAL.Insert(InfoSetupModel);
        }

        /// <summary>
        /// 读取栏目、专题信息(False:信息中心左侧栏目读取；True：信息中心左侧专题读取;List：整站类型列表+栏目专题)
        /// </summary>
        /// <param name="ReturnType">返回类型</param>
        public List<InfoCategory> ReadWriteSetup(string ReturnType, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            // ReturnType is a string selector whose meaning is set in the data layer; the list
            // comes back unchanged.
            return InfoSetupDAL.ReadWriteSetup(ReturnType, InfoSetupModel);
        }

        /// <summary>
        /// 读取栏目、专题(整站类型列表+栏目专题)
        /// </summary>
        /// <param name="ReturnType">返回类型</param>
        /// <param name="Title">类型主标题</param>
        /// <param name="InfoSetupModel">info_Setup实体</param>
        /// <param name="PageSize">数量</param>
        public string ReadWriteSetupDataTable(string ReturnType, string Title, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel, int PageSize)
        {
            // PageSize is forwarded with the title and model; the result is a string, not a
            // DataTable object.
            return InfoSetupDAL.ReadWriteSetupDataTable(ReturnType, Title, InfoSetupModel, PageSize);
        }
    }
}
