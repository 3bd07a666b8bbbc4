using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Base.Fun;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台菜单组：没有上级的是顶部菜单，其余是左侧菜单组；Key 为程序建立的菜单的标识
    /// </summary>
    public class MenuClass
    {
        private Web.BLL.Admin.Manager.MenuClass MCBLL = new Web.BLL.Admin.Manager.MenuClass();

        /// <summary>
        /// 添加菜单组，成功时 MCModel.Id 为新ID
        /// </summary>
        public bool Add(ref Web.Model.Admin.Manager.MenuClass MCModel)
        {
            MCModel = MCBLL.Insert(MCModel);
            bool bo = fun.pnumeric(MCModel.Id) && !MCModel.Id.Equals("0");
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Manager_MenuClass"));
            }
            return bo;
        }

        /// <summary>
        /// 读取菜单组，没有时为null
        /// </summary>
        public Web.Model.Admin.Manager.MenuClass View(string id)
        {
            return fun.pnumeric(id) ? MCBLL.Read(id) : null;
        }

        /// <summary>
        /// 删除菜单组及其下级菜单组和菜单文件
        /// </summary>
        public bool Del(string id)
        {
            string ids = MCBLL.GetPidList(id);
            if (ids.Length == 0)
            {
                return false;
            }
            MCBLL.DeleteOnClassFile(ids);
            bool bo = MCBLL.DeleteOnClass(ids) > 0;
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Del, Web.BLL.TablePrefix.GetTableName("Manager_MenuClass"));
            }
            return bo;
        }

        /// <summary>
        /// 切换显示状态
        /// </summary>
        /// <returns>新的显示状态(1显示、0隐藏)，失败时为空</returns>
        public string SetShow(string id)
        {
            Web.Model.Admin.Manager.MenuClass model = View(id);
            if (model == null)
            {
                return "";
            }
            string Ishow = model.Ishow == "1" ? "0" : "1";
            return MCBLL.SetIshow(id, Ishow) > 0 ? Ishow : "";
        }

        /// <summary>
        /// 排序，OrderID 为“排序号,ID,排序号,ID...”
        /// </summary>
        public static void SetOrder(string OrderID)
        {
            string[] Orders = (OrderID ?? "").Split(',');
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            for (int i = 0; i + 1 < Orders.Length; i += 2)
            {
                if (fun.pnumeric(Orders[i + 1]))
                {
                    bll.SetOrder(fun.IsZero(Orders[i]), Orders[i + 1]);
                }
            }
        }

        /// <summary>
        /// 插件根菜单(目录为Plus的菜单组)的ID
        /// </summary>
        public static string GetPlusID()
        {
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            return bll.Select_Plus("Plus");
        }

        /// <summary>
        /// 标识为 "VelbeVio_"+Key 的菜单所挂的上级菜单ID：菜单组取其上级，菜单文件取其所属菜单组
        /// </summary>
        public static string GetKeyID(string Key)
        {
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            string ID = bll.Select_Key("VelbeVio_" + Key);
            if (fun.pnumeric(ID))
            {
                Web.Model.Admin.Manager.MenuClass model = bll.Read(ID);
                return model == null ? "" : model.Pid;
            }
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            ID = MFBLL.Select_Key("VelbeVio_" + Key);
            if (fun.pnumeric(ID))
            {
                Web.Model.Admin.Manager.MenuFiles file = MFBLL.Read(ID);
                return file == null ? "" : file.Mcid;
            }
            return "";
        }

        /// <summary>
        /// 修改标识为 Key 的菜单组和菜单文件的名称
        /// </summary>
        /// <returns>是否找到并修改了</returns>
        public bool PathModiName(string Name, string Key)
        {
            bool bo = false;
            string ID = MCBLL.Select_Key(Key);
            if (fun.pnumeric(ID))
            {
                bo = MCBLL.SetName(ID, Name) > 0;
            }
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            ID = MFBLL.Select_Key(Key);
            if (fun.pnumeric(ID))
            {
                bo = MFBLL.SetName_ID(ID, Name) > 0 || bo;
            }
            return bo;
        }

        /// <summary>
        /// 删除标识为 Key 的菜单组(连同下级和文件)和菜单文件
        /// </summary>
        /// <returns>删除的菜单组ID，没有时为空</returns>
        public string PathDel(string Key)
        {
            string ID = MCBLL.Select_Key(Key);
            if (fun.pnumeric(ID))
            {
                Del(ID);
            }
            else
            {
                ID = "";
            }
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            string FileID = MFBLL.Select_Key(Key);
            while (fun.pnumeric(FileID) && MFBLL.Delete(FileID) > 0)
            {
                FileID = MFBLL.Select_Key(Key);
            }
            return ID;
        }

        /// <summary>
        /// 是否已有此目录的插件菜单组
        /// </summary>
        public bool DirectoryNameIsExist(string DirectoryName)
        {
            return fun.pnumeric(MCBLL.Select_Plus(DirectoryName));
        }

        /// <summary>
        /// 当前管理员可见的顶部菜单
        /// </summary>
        internal static List<Web.Model.Admin.Manager.MenuClass> TopMenuList()
        {
            Web.Model.Admin.Manager.UserLogin info = Users.GetUserInfo();
            if (!fun.pnumeric(info.UserID))
            {
                return new List<Web.Model.Admin.Manager.MenuClass>();
            }
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            if (Roles.GetSuperRole(info.RoleIDS))
            {
                return bll.ReadList(1, "", "");
            }
            Web.BLL.Admin.Manager.Manager_FilePermissions MFBLL = new Web.BLL.Admin.Manager.Manager_FilePermissions();
            return bll.ReadList(0, "", MFBLL.ReadPid(info.RoleIDS));
        }

        /// <summary>
        /// 顶部菜单，单击后在左侧(.l_nav)载入其菜单；id 为选中的菜单
        /// </summary>
        public static string ReadTopBanner(string id)
        {
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Manager.MenuClass> list = TopMenuList();
            if (list.Count > 0)
            {
                if (!fun.pnumeric(id)) id = list[0].Id;
                sb.Append("<ul>");
                foreach (Web.Model.Admin.Manager.MenuClass m in list)
                {
                    sb.Append("<li id=\"BannerMenu_" + m.Id + "\"" + (m.Id == id ? " class=\"on\"" : "") + "><a href=\"#\" onclick=\"AjaxFun('Left.aspx', 'id=" + m.Id + "', '', '.l_nav');return false;\">" + HttpUtility.HtmlEncode(m.Name) + "</a></li>");
                }
                sb.Append("</ul>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 个人菜单中的顶部菜单项(popUpMenu 数组项)
        /// </summary>
        public static string basicMenuList()
        {
            List<string> Items = new List<string>();
            foreach (Web.Model.Admin.Manager.MenuClass m in TopMenuList())
            {
                Items.Add("{ text: '" + HttpUtility.JavaScriptStringEncode(m.Name) + "', cmd: function () { AjaxFun('Left.aspx', 'id=" + m.Id + "', '', '.l_nav'); } }");
            }
            return string.Join(",\r\n        ", Items.ToArray());
        }
    }
}
