using System;
using System.Collections.Generic;
using Web.Model.Admin.ArtiFun;
using Web.DAL.Admin.ArtiFun;

namespace Web.BLL.Admin.ArtiFun
{
    /// <summary>
    /// 附件管理
    /// </summary>
    public class File
    {
        /// <summary>
        /// Each instance builds its own data-layer object once and reuses it for every call; this
        /// class adds no checks and passes every argument and return value straight through.
        /// </summary>
        Web.DAL.Admin.ArtiFun.File FileDAL = new Web.DAL.Admin.ArtiFun.File();
        /// <summary>
        /// 更新附件管理
        /// </summary>
        /// <param name="FileModel">附件管理实体</param>
        public int Update(Web.Model.Admin.ArtiFun.File FileModel)
        {
            return FileDAL.Update(FileModel);
        }
        /// <summary>
        /// 修改附件分类
        /// </summary>
        /// <returns></returns>
        public int UpdateCategory(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            // ID is passed unchanged as a string; any parsing or splitting of it happens in the
            // data layer, not here.
            return FileDAL.UpdateCategory(FileModel, ID);
        }
        /// <summary>
        /// 修改附件分类
        /// </summary>
        /// <returns></returns>
        public string UpdateCategorySelect(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            return FileDAL.UpdateCategorySelect(FileModel, ID);
        }
        /// <summary>
        /// 插入附件管理
        /// </summary>
        /// <param name="FileModel">附件管理实体</param>
        public Web.Model.Admin.ArtiFun.File Insert(Web.Model.Admin.ArtiFun.File FileModel)
        {
            // Returns the model the data layer gives back, so callers should use the returned
            // instance rather than the one they passed in.
            return FileDAL.Insert(FileModel);
        }
        /// <summary>
        /// 删除附件管理
        /// </summary>
        /// <param name="Id">附件管理ID</param>
        public int Del(string Id)
        {
            return FileDAL.Del(Id);
        }
        /// <summary>
        /// 读取附件
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Id)
        {
            return FileDAL.ReadList(Id);
        }
        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="Type">附件类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <param name="FieldId">字段ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Type, string ClassID, string ArtiID, string FieldId)
        {
            return FileDAL.ReadList(Type, ClassID, ArtiID, FieldId);
        }
        /// <summary>
        /// 设置浏览量
        /// </summary>
        /// <param name="ID">文章ID</param>
        public int SetHits(string ID)
        {
            return FileDAL.SetHits(ID);
        }
        /// <summary>
        /// 调整排序
        /// </summary>
        /// <param name="ID">文章ID</param>
        public void SetOrderID(string ID)
        {
            FileDAL.SetOrderID(ID);
        }
    }
}
