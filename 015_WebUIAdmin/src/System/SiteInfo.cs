/*
 * Exposes the site settings record to admin pages. Reads go through GetInfo, which asks the
 * business layer for the record with CacheTime. Modi, SetIsAutoDel and UpdateVersion write through
 * the business layer, then clear the "WebSitePage" cache entry so later reads see the change. The
 * static getters each build a throwaway instance and take one field from a fresh GetInfo call.
 * Other helpers check the web root for a media converter executable and its config file, and read
 * the upload type from application settings.
 */
using System;
using System.IO;

using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.BLL;
using Base;
using Base.Cache;
using Base.Log;
using Base.Xml;
using Base.Fun;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// 系统信息SiteInfo 的摘要说明
    /// </summary>
    public class SiteInfo
    {
        public SiteInfo()
        {
        }

        private Web.BLL.Admin.System.SiteInfo SIBLL = new Web.BLL.Admin.System.SiteInfo();
        /// <summary>
        /// Passed to SIBLL.Read here and to every ReadList call in TaskMess, so one value sets the
        /// cache argument for both the settings record and the notice list.
        /// </summary>
        public static int CacheTime = 6000;
        public static string MaxPage = "1000000";

        /// <summary>
        /// 修改

        ///  SIModel

        /// </summary>
        public bool Modi(Web.Model.Admin.System.SiteInfo SIModel)
        {
            bool blflag = false;
            // Cache clearing and logging happen only when Update reports at least one affected
            // row; otherwise false is returned and the cached settings are left as they were.
            if (SIBLL.Update(SIModel) > 0)
            {
                Base.Cache.Cache objCache = new Base.Cache.Cache();
                objCache.clear("WebSitePage");
                blflag = true;
                Log.Add(LogType.修改数据, TablePrefix.GetTableName("WebSiteInfo"));
            }
            return blflag;
        }
        //获得选中缓存的名称
        public static string GetCacheName()
        {
            SiteInfo obj = new SiteInfo();
            Web.Model.Admin.System.SiteInfo SIMOdel = obj.GetInfo();
            return SIMOdel.CacheName;
        }

        public static int GetPageSize()
        {
            SiteInfo obj = new SiteInfo();
            Web.Model.Admin.System.SiteInfo SIMOdel = obj.GetInfo();
            // int.Parse throws FormatException if the stored PageSize is not an integer string,
            // and ArgumentNullException if it is null.
            return int.Parse(SIMOdel.PageSize);
        }

        public static string GetEditorStyle()
        {
            SiteInfo obj = new SiteInfo();
            Web.Model.Admin.System.SiteInfo SIMOdel = obj.GetInfo();
            return SIMOdel.EditorStyle;
        }

        public static string GetIsAutoDel()
        {
            SiteInfo obj = new SiteInfo();
            Web.Model.Admin.System.SiteInfo SIMOdel = obj.GetInfo();
            return SIMOdel.IsAutoDel;
        }

        /// <summary>
        /// 设置是否自动清理垃圾附件
        /// </summary>
        /// <param name="_isautodel"></param>
        public static void SetIsAutoDel(string _isautodel)
        {
            Web.BLL.Admin.System.SiteInfo obj = new Web.BLL.Admin.System.SiteInfo();
            obj.SetIsAutoDel(_isautodel);

            Base.Cache.Cache objCache = new Base.Cache.Cache();
            // Clearing "WebSitePage" after the write stops GetInfo from returning the previous
            // IsAutoDel value from cache.
            objCache.clear("WebSitePage");
            objCache.Dispose();
        }

        /// <summary>
        /// 读取

        /// </summary>
        public Web.Model.Admin.System.SiteInfo GetInfo()
        {
            Web.Model.Admin.System.SiteInfo SIModel = SIBLL.Read(CacheTime);
            return SIModel;
        }
        /// <summary>
        /// 从旧SYCMS6.0内部版本升级时
        /// </summary>
        /// <param name="newstring"></param>
        public static void UpdateVersion(string newstring, string oldstring)
        {
            Web.BLL.Admin.System.SiteInfo obj = new Web.BLL.Admin.System.SiteInfo();
            obj.UpdateVersion(newstring, oldstring);

            // The same cache entry is cleared here because the business-layer update changes
            // stored settings that GetInfo would otherwise serve from cache.
            Base.Cache.Cache objCache = new Base.Cache.Cache();
            objCache.clear("WebSitePage");
            objCache.Dispose();
        }

        /// <summary>
        /// 是否安装转换器
        /// </summary>
        /// <param name="WebPath">网站目录</param>
        /// <returns></returns>
        public static bool Is2Flv(string WebPath)
        {
            // WebPath is joined directly, so it must end with a separator; "/site/" gives
            // "/site/Bin/Web.Media2flv.exe", while "/site" gives "/siteBin/Web.Media2flv.exe".
            if (Base.IO.File.isexist(WebPath + "Bin/Web.Media2flv.exe"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否安装转换器配置文件
        /// </summary>
        /// <param name="WebPath">网站目录</param>
        /// <returns></returns>
        public static bool Is2FlvConfig(string WebPath)
        {
            if (Base.IO.File.isexist(WebPath + "Bin/Web.Media2flv.exe.Config"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否上传H5类型
        /// </summary>
        /// <returns></returns>
        public static bool isH5()
        {
            // The comparison is ordinal and case-sensitive, so a setting of "H5" yields false.
            if (Base.Fun.fun.getapp("UploadFileType").Equals("h5"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
