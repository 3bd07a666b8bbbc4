using System.Data.SqlClient;
using System.Collections.Generic;
using Web.Model.Admin.System;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// ContentKeyword 的摘要说明。
    /// </summary>
    public class ContentKeyword
    {
        /// <summary>
        /// Keyword operations forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.ContentKeyword CKDAL = new Web.DAL.Admin.System.ContentKeyword();


        /// <summary>
        /// 判断标题是否存在
        /// </summary>
        /// <param name="Title">标题</param>
        /// <param name="ID">ID</param>
        /// <returns>返回行数</returns>
        public string ExistTitle(string Title, string ID)
        {
            // Passing ID lets an edit skip its own row when checking for a duplicate title.
            return CKDAL.ExistTitle(Title, ID);
        }

        /// <summary>
        /// 判断标题是否存在
        /// </summary>
        /// <param name="Title">标题</param>
        /// <returns>返回行数</returns>
        public string ExistTitle(string Title)
        {
            return CKDAL.ExistTitle(Title);
        }


        /// <summary>
        /// 添加一条访问记录
        /// </summary>
        /// <param name="CKModel">实体</param>
        /// <returns>信息实体</returns>
        public Web.Model.Admin.System.ContentKeyword Insert(Web.Model.Admin.System.ContentKeyword CKModel)
        {
            return CKDAL.Insert(CKModel);
        }


        /// <summary>
        /// 自增1
        /// </summary>
        /// <param name="IsSys">IsSys</param>
        /// <param name="IsClose">IsClose</param>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int SetAddNum(string IsSys, string IsClose, string ID)
        {
            // Adds one to the count of the row chosen by IsSys, IsClose and ID.
            return CKDAL.SetAddNum(IsSys, IsClose, ID);
        }

        /// <summary>
        /// 搜索关键字次数自减1
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int SetDeleteNum(string ID)
        {
            // Takes one off the search count for the given ID.
            return CKDAL.SetDeleteNum(ID);
        }





        /// <summary>
        /// 释放搜索关键字次数为0
        /// </summary>
        public void DeleteSysNumZero()
        {
            // Resets system keyword search counts to zero.
            CKDAL.DeleteSysNumZero();
        }

        /// <summary>
        /// 删除指定URL 注：只能删除非系统搜索关键了
        /// </summary>
        /// <param name="Url">Url</param>
        /// <returns>影响行数</returns>
        public bool DeleteUrl(string Url)
        {
            // True when at least one row was deleted; by its own note only non-system keywords are
            // removed.
            return CKDAL.DeleteUrl(Url) > 0;
        }


        /// <summary>
        /// 更新搜索关键字的关闭或开启
        /// </summary>
        /// <param name="Url">Url</param>
        /// <param name="IsClose"></param>
        /// <returns>影响行数</returns>
        public bool UpdateIsClose(string Url, string IsClose)
        {
            // True when at least one row was changed.
            return CKDAL.UpdateIsClose(Url, IsClose) > 0;
        }


        /// <summary>
        /// 更新一条搜索关键字
        /// </summary>
        /// <param name="CKModel">实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.System.ContentKeyword CKModel)
        {
            return CKDAL.Update(CKModel);
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="IDs">ID以“,”隔开的字符串</param>
        /// <returns>影响行数</returns>
        public int Delete(string IDs)
        {
            return CKDAL.Delete(IDs);
        }

        /// <summary>
        /// 自动排序
        /// </summary>
        /// <param name="OrderID">排序值</param>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int SetOrder(string OrderID, string ID)
        {
            return CKDAL.SetOrder(OrderID, ID);
        }

        /// <summary>
        ///  读取信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.ContentKeyword Read(string ID)
        {
            return CKDAL.Read(ID);
        }

        /// <summary>
        /// 设置关闭
        /// </summary>
        /// <param name="IsClose">是否关闭</param>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int SetClose(string IsClose, string ID)
        {
            return CKDAL.SetClose(IsClose, ID);
        }



        /// <summary>
        /// 读取系统搜索关键字
        /// </summary>
        /// <param name="CacheTime">更新采时间</param>
        /// <returns></returns>
        public List<Web.Model.Admin.System.ContentKeyword> ReadListNotClose(int CacheTime)
        {
            // CacheTime lets the open keyword list come from cache.
            return CKDAL.ReadListNotClose(CacheTime);
        }








    }
}
