using System.Data;
using System.Collections.Generic;
using Web.Model.Admin.ArtiFun;


namespace Web.BLL.Admin.ArtiFun
{
    /// <summary>
    /// 动态字段
    /// </summary>
    public class Info
    {
        /// <summary>
        /// Every method below passes its arguments straight to this data-layer object and returns
        /// its result unchanged, with no validation here.
        /// </summary>
        private Web.DAL.Admin.ArtiFun.Info InfoDAL = new Web.DAL.Admin.ArtiFun.Info();
        /// <summary>
        /// 插入动态字段
        /// </summary>
        /// <param name="info">动态字段实体</param>
        public Web.Model.Admin.ArtiFun.Info Insert(Web.Model.Admin.ArtiFun.Info info)
        {
            return InfoDAL.Insert(info);
        }

        /// <summary>
        /// 读取动态字段
        /// </summary>
        /// <param name="info">动态字段实体</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(Web.Model.Admin.ArtiFun.Info info)
        {
            return InfoDAL.ReadList(info);
        }

        /// <summary>
        /// 读取动态字段（根据文章ID）
        /// </summary>
        /// <param name="info">动态字段实体</param>
        /// <returns></returns>
        public Web.Model.Admin.ArtiFun.Info Read(string ID)
        {
            return InfoDAL.Read(ID);
        }

        /// <summary>
        /// 读取动态字段（根据文章ID）
        /// </summary>
        /// <param name="info">动态字段实体</param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(string IDs)
        {
            return InfoDAL.ReadList(IDs);
        }

        /// <summary>
        /// 调整排序
        /// </summary>
        /// <param name="Order"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int SetOrder(string Order, string ID)
        {
            return InfoDAL.SetOrder(Order, ID);
        }

        /// <summary>
        /// 数量+1
        /// </summary>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public int SetAddNum(string FieldType, string Title)
        {
            // Paired with SetReductionNum; callers must call both with the same FieldType and
            // Title, or the stored count drifts.
            return InfoDAL.SetAddNum(FieldType, Title);
        }

        /// <summary>
        /// Same as SetAddNum, but the target is picked by ID instead of by Title.
        /// </summary>
        public int SetAddNumOnID(string FieldType, string ID)
        {
            return InfoDAL.SetAddNumOnID(FieldType, ID);
        }

        /// <summary>
        /// 数量-1
        /// </summary>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public int SetReductionNum(string FieldType, string Title)
        {
            return InfoDAL.SetReductionNum(FieldType, Title);
        }

        /// <summary>
        /// Counterpart of SetAddNumOnID; matching add and reduce calls must use the same key.
        /// </summary>
        public int SetReductionNumOnID(string FieldType, string ID)
        {
            return InfoDAL.SetReductionNumOnID(FieldType, ID);
        }

        /// <summary>
        /// 读取动态字段(返回只有ID)
        /// </summary>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadListID(Web.Model.Admin.ArtiFun.Info info)
        {
            return InfoDAL.ReadListID(info);
        }
        /// <summary>
        /// 更新动态字段
        /// </summary>
        /// <param name="info">动态字段实体</param>
        public int Update(Web.Model.Admin.ArtiFun.Info info)
        {
            return InfoDAL.Update(info);
        }

        /// <summary>
        /// 删除动态字段
        /// </summary>
        /// <param name="FieldType"></param>
        public int DeleteOnFieldType(string FieldType)
        {
            return InfoDAL.DeleteOnFieldType(FieldType);
        }

        /// <summary>
        /// 自定义字段参数修改时使用
        /// </summary>
        /// <param name="OldFieldType">老类型名称</param>
        /// <param name="NewFieldType">新类型名称</param>
        public int ModiOnFieldType(string OldFieldType, string NewFieldType)
        {
            // Renames FieldType on stored values; Info_Setup.ModiFieldType does the same for
            // definitions, so both are needed to keep them matched.
            return InfoDAL.ModiOnFieldType(OldFieldType, NewFieldType);
        }
        /// <summary>
        /// 删除动态字段
        /// </summary>
        /// <param name="info">文章ID</param>
        public int Delete(string ID)
        {
            return InfoDAL.Delete(ID);
        }

        /// <summary>
        /// 联动栏目
        /// </summary>
        public DataTable Link_ClassOnCategory(string ClassID)
        {
            return InfoDAL.Link_ClassOnCategory(ClassID);
        }

        /// <summary>
        /// 联动栏目
        /// </summary>
        public DataTable Link_ClassOnSpecial(string ClassID)
        {
            return InfoDAL.Link_ClassOnSpecial(ClassID);
        }
    }
}
