/*
 * Derives directory paths from the current request URL. GetPlusPath works from Fetch.CurrentUrl
 * and HttpGetPlusPath from Fetch.CurrentUrl_Http. Both URL-decode that value, pass it through
 * fun.Replace with "default.aspx" and "", drop the query string and cut off a trailing file name.
 * The overloads taking an int start from that directory and climb the given number of levels.
 */
using System;
using System.Web;
using Base;
using Base.Fun;

namespace VelbeVio.Window
{
    public class PlusPath
    {
        /// <summary>
        /// 获取一级跳转目录
        /// </summary>
        public static string GetPlusPath()
        {
            string NowUrl = fun.Replace(HttpContext.Current.Server.UrlDecode(Fetch.CurrentUrl), "default.aspx", "");
            // Only the part before the first '?' is kept, so query parameters never affect the
            // result.
            string _CutPath = NowUrl.Split('?')[0];

            string[] _SplitItem = _CutPath.Split('/');
            // A dot in the last segment is treated as a file name, so "/admin/news/list.aspx"
            // becomes "/admin/news/". A path ending in "/" has an empty last segment and is
            // returned as is. "/admin/news" has no dot and keeps no trailing slash.
            if (_SplitItem[_SplitItem.Length - 1].Contains("."))
            {
                _CutPath = _CutPath.Substring(0, _CutPath.LastIndexOf("/")) + "/";
            }
            return _CutPath;

        }

        /// <summary>
        /// 返回无文件的Path
        /// </summary>
        /// <returns></returns>
        public static string HttpGetPlusPath()
        {
            //如传值URL不是.aspx结尾则开始截断
            //判断END最后一行是否包含.
            //去分割符后面内容
            //截取到这个文件夹
            //相对URL首页移动到文件目录

            string NowUrl = fun.Replace(HttpContext.Current.Server.UrlDecode(Fetch.CurrentUrl_Http), "default.aspx", "");
            string _CutPath = NowUrl.Split('?')[0];

            string[] _SplitItem = _CutPath.Split('/');
            if (_SplitItem[_SplitItem.Length - 1].Contains("."))
            {
                _CutPath = _CutPath.Substring(0, _CutPath.LastIndexOf("/")) + "/";
            }
            return _CutPath;

        }

      

        /// <summary>
        /// 获取指定级跳转目录
        /// </summary>
        public static string GetPlusPath(int Path_i)
        {
            string return_Value = GetPlusPath();
            // Each pass removes one directory. From "/admin/news/", one pass trims to
            // "/admin/news" and cuts after the last '/' to give "/admin/"; a second pass gives
            // "/". The loop stops early once the value holds no '/'. A Path_i of zero or less
            // returns the directory unchanged.
            for (int i = 0; i < Path_i; i++)
            {
                if(!return_Value.Contains("/"))
                {
                    break;
                }
                return_Value = return_Value.TrimEnd('/');
                return_Value = return_Value.Substring(0, return_Value.LastIndexOf("/")) + "/";

            }
            return return_Value;
        }


        /// <summary>
        /// 返回无文件的Path
        /// </summary>
        /// <returns></returns>
        public static string HttpGetPlusPath(int Path_i)
        {
            string return_Value = HttpGetPlusPath();
            // Climbs levels in the same way as GetPlusPath(int), but starting from
            // HttpGetPlusPath's result.
            for (int i = 0; i < Path_i; i++)
            {
                if (!return_Value.Contains("/"))
                {
                    break;
                }
                return_Value = return_Value.TrimEnd('/');
                return_Value = return_Value.Substring(0, return_Value.LastIndexOf("/")) + "/";

            }
            return return_Value;
        }
    }
}
