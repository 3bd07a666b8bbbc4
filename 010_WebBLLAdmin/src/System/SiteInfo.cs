using System.Data.SqlClient;
using Web.Model.Admin.System;
using System.Data;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// SiteInfo 的摘要说明。
    /// </summary>
    public class SiteInfo
    {
        /// <summary>
        /// Site settings forward to this data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.SiteInfo SIDAL=new Web.DAL.Admin.System.SiteInfo();

       
        /// <summary>
        /// 更新网站基本信息
        /// </summary>
        /// <param name="SIModel">实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.System.SiteInfo SIModel)
        {
            return SIDAL.Update(SIModel);
        }
        /// <summary>
        /// 读取网站基本信息字段列表
        /// </summary>
        /// <returns>字段列表</returns>
        public string FieldList()
        {
            // Exposes the data layer's FieldList property through a method.
            return SIDAL.FieldList;
        }
        /// <summary>
        /// 读取网站基本信息
        /// </summary>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.SiteInfo Read(int CacheTime)
        {
            // CacheTime lets the settings come from cache.
            return SIDAL.Read(CacheTime);
        }

        /// <summary>
        /// 设置是否自动清库（其中包括清：网站回收站、用户权限目录、上传图片记录等）
        /// </summary>
        /// <param name="IsAutoDel">是否自动清库</param>
        public void SetIsAutoDel(string IsAutoDel)
        {
            SIDAL.SetIsAutoDel(IsAutoDel);
        }


        /// <summary>
        /// 读取网站信息指定字段结果集
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <returns>结果集</returns>
        public DataTable Read_DataTable(string FieldName)
        {
            // FieldName chooses the returned column and is passed through unchanged.
            return SIDAL.Read_DataTable(FieldName);
        }

        /// <summary>
        /// 更新网站版本号（替换网站中需要动态生成的文件）
        /// </summary>
        /// <param name="newstring">新版本</param>
        /// <param name="oldstring">旧版本</param>
        public void UpdateVersion(string newstring, string oldstring)
        {
            // Replaces oldstring with newstring wherever the data layer stores the site version.
            SIDAL.UpdateVersion(newstring,oldstring);
        }
        




    }
}
