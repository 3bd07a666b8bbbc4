/*
 * Wraps the application-wide state of the current ASP.NET request context. Reads return an empty
 * string or null instead of throwing, and adds first remove any entry with the same name so the
 * new value takes its place.
 */
using System;
using System.Web;

namespace Base.Fun
{
    public class Application
    {
        public static string GetApplication(string str)
        {
            object obj2 = GetApplicationObj(str);
            if (obj2 == null)
            {
                // A missing key or a failed lookup gives "" rather than null.
                return "";
            }
            return obj2.ToString();
        }

        /// <summary>  
        /// 获取指定的Application对象 返回object类型 注意判断是否为空  
        /// </summary>  
        /// <param name="str"></param>  
        /// <returns></returns>  
        public static object GetApplicationObj(string str)
        {
            object obj2 = null;
            // Any exception, such as there being no current HttpContext, is swallowed, so the
            // method returns null.
            try
            {
                obj2 = HttpContext.Current.Application[str];
            }
            catch (Exception)
            {
            }
            return obj2;
        }

        public static void DelApplication(string strname)
        {
            if (GetApplicationObj(strname) != null)
            {
                HttpContext.Current.Application.Remove(strname);
            }
        }

        public static void AddApplication(string strname, string str)
        {
            AddApplicationObj(strname, str);
        }

        public static void AddApplicationObj(string strname, object str)
        {
            // Removing first means later reads of this name see the new value.
            DelApplication(strname);
            HttpContext.Current.Application.Add(strname, str);
        }
    }
}
