/*
 * Static helpers for per-class display names of model fields: copying them between classes,
 * replacing them from posted form data, reading the list and resolving one field's name. Upadate
 * clears the stored names and their cache entry, and ViewName falls back to the original name when
 * no override exists.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Web.BLL.Admin.Content;
using Base.Fun;
using Web.Model.Admin.Content;
using Base.Log;
using Base.Cache;
using Web.UI.Admin.System;

namespace Web.UI.Admin.Content
{
    public class Model_Name
    {
        /// <summary>
        /// 复制模块的匹配名称
        /// </summary>
        /// <param name="SourceClassID">源栏目</param>
        /// <param name="TargetClassID">目标栏目</param>
        /// <param name="Type">模块类型</param>
        public static void Copy(string SourceClassID, string TargetClassID, string Type)
        {
            Web.BLL.Admin.Content.Model_Name Model_NameBLL = new Web.BLL.Admin.Content.Model_Name();
            // Copy is passed straight to the business layer.
            Model_NameBLL.Copy(SourceClassID, TargetClassID, Type);
        }

        /// <summary>
        /// 修改模块的匹配名称
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">模块类型</param>
        public static void Upadate(string ClassID,string Type)
        {
            Web.BLL.Admin.Content.Model_Name Model_NameBLL = new Web.BLL.Admin.Content.Model_Name();
            // All existing names for this type and class are deleted first, so fields left blank
            // in the form end up with no override.
            Model_NameBLL.Delete(Type, ClassID);
            string FieldID_List = Base.Fun.Fetch.getpost("FieldID_List");
            // The whole list must be digits once commas are removed: "3,7,12" checks "3712". Any
            // other character skips the inserts, leaving every name deleted.
            if (FieldID_List.Length > 0 && Base.Fun.fun.pnumeric(FieldID_List.Replace(",", "")))//最外层为栏目第一层，往下循环
            {
                string[] FieldID_Sp = FieldID_List.Split(new char[] { ',' });
                string NameValue = "";
                for (int i = 0; i < FieldID_Sp.Length; i++)
                {
                    if (Base.Fun.fun.pnumeric(FieldID_Sp[i]))
                    {
                        // Each field's name comes from the form value FieldID_Name_ plus its ID,
                        // after Base.Fun.fun.NoCon; empty results are not stored.
                        NameValue = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("FieldID_Name_" + FieldID_Sp[i]));
                        if (NameValue.Length > 0)
                        {
                            Model_NameBLL.Insert(new Web.Model.Admin.Content.Model_Name(FieldID_Sp[i], NameValue, Type, ClassID));
                        }
                    }
                }
            }
            Base.Cache.Cache c = new Base.Cache.Cache();
            // Clears the cached list for this type and class, so the next read sees the new names.
            c.clear("Content_Model_Name_" + Type + "_" + ClassID);
            c.Dispose();
        }

        public static List<Web.Model.Admin.Content.Model_Name> View(string ClassID, string Type)
        {
            Web.BLL.Admin.Content.Model_Name Model_NameBLL = new Web.BLL.Admin.Content.Model_Name();
            // Read through the business layer using the site's cache time.
            return Model_NameBLL.ReadList(ClassID, Type, Web.UI.Admin.System.SiteInfo.CacheTime);
        }

        /// <summary>
        /// 读取指定栏目对应的名称
        /// </summary>
        /// <param name="NameList">栏目字段集合</param>
        /// <param name="FieldID">字段ID</param>
        /// <param name="YName">原名称</param>
        /// <returns>指定栏目对应的名称</returns>
        public static string ViewName(List<Web.Model.Admin.Content.Model_Name> NameList, string FieldID, string YName)
        {
            string value = YName;
            if (NameList != null)
            {
                // The first entry whose FieldID matches wins; a null list or no match returns
                // YName unchanged.
                Web.Model.Admin.Content.Model_Name list = NameList.Find(n => n.FieldID == FieldID);
                if (list != null)
                {
                    value = list.Title;
                }
            }
            return value;
        }
    }
}
