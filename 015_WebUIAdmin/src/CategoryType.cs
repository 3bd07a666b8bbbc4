/*
 * Serves the category-type admin pages: a paged list, a lookup of one type with a built-in
 * fallback, the checkbox list of enum-based content ranges, and upkeep of the admin menu entry
 * that opens each type's list page. modiMenu keeps that entry in step with the menu chosen for a
 * type. It calls CreateMenuSys to build a menu class and a menu file keyed "VelbeVio_cateType_"
 * plus the type Id.
 */
using Base.Fun;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.BLL.Admin;
using Web.Model.Admin;

namespace Web.UI.Admin
{
    public class CategoryType
    {
        #region 显示模型下拉列表
        /// <summary>
        /// 显示模型的下拉列表
        /// </summary>
        /// <returns></returns>
        public static string View(int pageIndex)
        {
            Web.BLL.Admin.CategoryType BLL = new Web.BLL.Admin.CategoryType();
            return BLL.View(Web.UI.Admin.System.SiteInfo.GetPageSize(), pageIndex);
        }
        /// <summary>
        /// 根据栏目类型Id获取栏目类型对象
        /// </summary>
        /// <param name="cateTypeId"></param>
        /// <param name="type">当前链接页面是栏目或专题类型判定</param>
        /// <returns></returns>
        public static Web.Model.Admin.Category_Type getCateType(string cateTypeId, int type)
        {
            Category_Type temp = new Category_Type();
            Web.BLL.Admin.CategoryType CTBll = new Web.BLL.Admin.CategoryType();
            // A numeric cateTypeId is looked up directly. Otherwise type 0 asks for record 1 and
            // any other type asks for record -1.
            if (fun.pnumeric(cateTypeId))
            {
                temp = CTBll.select(cateTypeId);
            }
            else if (type == 0)
            {
                temp = CTBll.select(1);
            }
            else
            {
                temp = CTBll.select(-1);
            }
            // When nothing usable is found, a default category type is returned instead of null. A
            // non-null result with a non-numeric Id is patched in place, so its other properties
            // survive alongside the defaults written here.
            if (temp == null || !fun.pnumeric(temp.Id))
            {
                if (temp == null)
                {
                    temp = new Category_Type();
                }
                temp.title = Language.Language.getKeyValue("栏目");
                temp.Id = "0";
                temp.IsArti = 1;
                temp.KeyName = "classId";
                temp.TypeStr = "0,1,2";
                temp.ViewContent = "all";
            }
            return temp;
        }
        /// <summary>
        /// 获取栏目模型可用范围
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> getCategoryType()
        {
            Dictionary<string, string> PSDIC = new Dictionary<string, string>();
            Type enumType = typeof(CategoryName);
            // Entries follow Enum.GetValues order and are keyed by member name, with the
            // Description text as the value. The first attribute returned for each member is cast
            // to DescriptionAttribute: a member with no attributes throws
            // IndexOutOfRangeException, and one with another attribute type throws
            // InvalidCastException.
            var enumValues = Enum.GetValues(enumType);
            for (Int64 i = 0; i < enumValues.LongLength; i++)
            {
                CategoryName p = (CategoryName)enumValues.GetValue(i);
                var fieldInfo = p.GetType().GetField(p.ToString());
                object[] objs = fieldInfo.GetCustomAttributes(false);
                global::System.ComponentModel.DescriptionAttribute des = (global::System.ComponentModel.DescriptionAttribute)objs[0];
                PSDIC.Add(Enum.GetName(typeof(CategoryName), p), des.Description);
            }
            return PSDIC;
        }
        /// <summary>
        /// 获取栏目模型可用范围复选输出
        /// </summary>
        /// <returns></returns>
        public static string getCategoryTypeOption(string selectStr)
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> PSDIC = getCategoryType();
            foreach (string key in PSDIC.Keys)
            {
                // Keys are matched as whole entries of the comma-separated selectStr. Every box
                // shares the name ViewContent and the validate[required] class.
                sb.Append("<input class=\"validate[required]\" type=\"checkbox\"" + ((("," + selectStr + ",").Contains("," + key + ",")) ? " checked=\"checked\"" : "") + " name=\"ViewContent\" id=\"ViewContent_" + key + "\" value=\"" + key + "\"><label for=\"ViewContent_" + key + "\">" + PSDIC[key] + "</label>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 生成菜单
        /// </summary>
        /// <param name="Pid"></param>
        /// <param name="Id"></param>
        /// <param name="title"></param>
        public static void CreateMenuSys(string Pid, string Id, string title)
        {
            Web.UI.Admin.Manager.MenuClass BLL = new Web.UI.Admin.Manager.MenuClass();
            Web.Model.Admin.Manager.MenuClass info = new Web.Model.Admin.Manager.MenuClass();
            Web.Model.Admin.Manager.MenuClass info1 = BLL.View(Pid);
            string Id_1 = "";
            string Url = "";
            // If the menu class at Pid has no numeric parent, a new menu class for this type is
            // created under it and the file goes there. Otherwise Pid itself holds the file, and
            // the file's URL gets a "~/Category/" prefix. If Add fails, Id_1 stays empty and no
            // file is added.
            if (!fun.pnumeric(info1.Pid))
            {
                info.Pid = Pid;
                info.Name = title;
                info.Ishow = "1";
                info.Issys = "1";
                info.DirectoryName = "~/Category/";
                // The same key string is given to the menu class and the menu file; modiMenu
                // passes it to PathModiName and PathDel.
                info.Key = "VelbeVio_cateType_" + Id;
                if (BLL.Add(ref info))
                {
                    Id_1 = info.Id;
                }
            }
            else
            {
                Url = "~/Category/";
                Id_1 = Pid;
            }
            if (fun.pnumeric(Id_1))
            {
                Web.Model.Admin.Manager.MenuFiles info1_ = new Web.Model.Admin.Manager.MenuFiles();
                info1_.Mcid = Id_1;
                info1_.Url = Url + "Lists.aspx?action=view&cateType=" + Id;
                info1_.FileName = title;
                info1_.Ishow = "1";
                info1_.Issys = "1";
                info1_.Key = "VelbeVio_cateType_" + Id;
                Web.UI.Admin.Manager.MenuFiles BLL1 = new Web.UI.Admin.Manager.MenuFiles();
                BLL1.Add(ref info1_);
            }
        }
        /// <summary>
        /// memuid is the menu chosen for this type. If it equals the menu found for the type's key,
        /// only the title is renamed, and a fresh entry is built when PathModiName returns false.
        /// Otherwise PathDel is called with the key and the entry is rebuilt under memuid. A
        /// non-numeric memuid leaves no new entry.
        /// </summary>
        public static void modiMenu(string Id, string title, string memuid)
        {
            Web.UI.Admin.Manager.MenuClass BLL = new Web.UI.Admin.Manager.MenuClass();
            string nameId = Web.UI.Admin.Manager.MenuClass.GetKeyID("cateType_" + Id);
            if (nameId.Equals(memuid))
            {
                if (!BLL.PathModiName(title, "VelbeVio_cateType_" + Id))
                {
                    if (fun.pnumeric(memuid))
                    {
                        CreateMenuSys(memuid, Id, title);
                    }
                }
            }
            else
            {
                BLL.PathDel("VelbeVio_cateType_" + Id);
                if (fun.pnumeric(memuid))
                {
                    CreateMenuSys(memuid, Id, title);
                }
            }
        }
        #endregion

    }
}
