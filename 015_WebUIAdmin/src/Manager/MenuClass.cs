/*
 * Manages the back end's menu groups and renders menu HTML for the current administrator. Instance
 * methods wrap a data-layer object for add, read, delete, show toggling, and renaming or removing
 * by key, logging successful adds and deletes. Static methods build the top banner, the left menu,
 * the management table and the pop-up menu items. Results are filtered by role: holders of role 1
 * read everything, while other roles pass the group and file IDs reached by their file
 * permissions.
 */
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
        /// <summary>
        /// Shared by the instance methods; the static methods create their own data-layer objects.
        /// </summary>
        private Web.BLL.Admin.Manager.MenuClass MCBLL = new Web.BLL.Admin.Manager.MenuClass();

        /// <summary>
        /// 添加菜单组，成功时 MCModel.Id 为新ID
        /// </summary>
        public bool Add(ref Web.Model.Admin.Manager.MenuClass MCModel)
        {
            // The model returned by Insert replaces the caller's, and its Id decides success: a
            // non-numeric or "0" Id counts as failure and nothing is logged.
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
            // The same ID list drives both deletes; an empty list returns false before anything is
            // removed.
            string ids = MCBLL.GetPidList(id);
            if (ids.Length == 0)
            {
                return false;
            }
            // Files are deleted before groups. The result reflects only the group delete, so the
            // method returns false when no group row is removed, even if files were.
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
            // Any value other than "1" counts as hidden and flips to "1".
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
            // Items are read in pairs, and the i + 1 bound drops a trailing odd item. For example,
            // "3,7,1" sets order 3 on ID 7 and ignores the lone 1.
            for (int i = 0; i + 1 < Orders.Length; i += 2)
            {
                // A pair whose ID is not numeric is skipped.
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
            // Menus created by the program are looked up with the "VelbeVio_" prefix added to the
            // key. A group match is tried first and takes precedence over a file match.
            string ID = bll.Select_Key("VelbeVio_" + Key);
            if (fun.pnumeric(ID))
            {
                Web.Model.Admin.Manager.MenuClass model = bll.Read(ID);
                // For a group the parent Pid is returned, and for a file (below) its owning
                // group's Mcid; the result is empty when nothing matches or the row cannot be
                // read.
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
            // Unlike GetKeyID, the key is used exactly as given, with no prefix.
            string ID = MCBLL.Select_Key(Key);
            if (fun.pnumeric(ID))
            {
                bo = MCBLL.SetName(ID, Name) > 0;
            }
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            ID = MFBLL.Select_Key(Key);
            if (fun.pnumeric(ID))
            {
                // The call sits left of || so it always runs, while a true from the group rename
                // is kept when the file rename changes nothing.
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
                // Del's result is not checked; the found group ID is returned either way.
                Del(ID);
            }
            else
            {
                ID = "";
            }
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            string FileID = MFBLL.Select_Key(Key);
            // Several files may share a key, so each pass deletes one match and searches again.
            // The loop ends when no match is found or a delete removes nothing, which prevents an
            // endless loop on a row that will not delete.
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
            // A numeric ID from the directory lookup means a plugin group with that directory
            // already exists.
            return fun.pnumeric(MCBLL.Select_Plus(DirectoryName));
        }

        /// <summary>
        /// 当前管理员可见的顶部菜单
        /// </summary>
        internal static List<Web.Model.Admin.Manager.MenuClass> TopMenuList()
        {
            Web.Model.Admin.Manager.UserLogin info = Users.GetUserInfo();
            // With no logged-in user the list is empty, so the banner and the pop-up menu render
            // nothing.
            if (!fun.pnumeric(info.UserID))
            {
                return new List<Web.Model.Admin.Manager.MenuClass>();
            }
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            // ReadList's first argument is 1 for the super role and 0 otherwise; non-super roles
            // also pass the group IDs returned by ReadPid for their roles.
            if (Roles.GetSuperRole(info.RoleIDS))
            {
                return bll.ReadList(1, "", "");
            }
            Web.BLL.Admin.Manager.Manager_FilePermissions MFBLL = new Web.BLL.Admin.Manager.Manager_FilePermissions();
            return bll.ReadList(0, "", MFBLL.ReadPid(info.RoleIDS));
        }

        /// <summary>
        /// 顶部菜单，单击后在左侧框架(left)载入其菜单；id 为选中的菜单
        /// </summary>
        public static string ReadTopBanner(string id)
        {
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Manager.MenuClass> list = TopMenuList();
            if (list.Count > 0)
            {
                // A missing or non-numeric id selects the first top menu.
                if (!fun.pnumeric(id)) id = list[0].Id;
                sb.Append("<ul>");
                foreach (Web.Model.Admin.Manager.MenuClass m in list)
                {
                    // Each item is a small form that posts its id to Left.aspx in the "left"
                    // frame. The name is attribute-encoded because it sits inside a value
                    // attribute.
                    sb.Append("<li id=\"BannerMenu_" + m.Id + "\"" + (m.Id == id ? " class=\"on\"" : "") + "><form method=\"post\" action=\"Left.aspx\" target=\"left\"><input type=\"hidden\" name=\"id\" value=\"" + m.Id + "\" /><input type=\"submit\" value=\"" + HttpUtility.HtmlAttributeEncode(m.Name) + "\" /></form></li>");
                }
                sb.Append("</ul>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 左侧菜单：顶部菜单 id 下当前管理员可见的菜单组及其显示的菜单文件，文件在主框架(main)打开
        /// </summary>
        public static string ReadLeft(string id)
        {
            StringBuilder sb = new StringBuilder();
            Web.Model.Admin.Manager.UserLogin info = Users.GetUserInfo();
            if (!fun.pnumeric(info.UserID) || !fun.pnumeric(id))
            {
                return "";
            }
            // roleid doubles as the super flag passed to both ReadList calls; for the super role
            // the ID filters stay empty.
            int roleid = Roles.GetSuperRole(info.RoleIDS) ? 1 : 0;
            string MenuIDS = "", FileIDS = "";
            if (roleid == 0)
            {
                MenuIDS = new Web.BLL.Admin.Manager.Manager_FilePermissions().ReadPid(info.RoleIDS);
                List<string> IDs = new List<string>();
                // The permitted file IDs are collected into a comma list that filters the files
                // shown under each group.
                foreach (Web.Model.Admin.Manager.Manager_FilePermissions fp in Users.RoleFiles(info))
                {
                    IDs.Add(fp.FileID);
                }
                FileIDS = string.Join(",", IDs.ToArray());
            }
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            foreach (Web.Model.Admin.Manager.MenuClass m in bll.ReadList(roleid, id, MenuIDS))
            {
                sb.Append("<h3>" + HttpUtility.HtmlEncode(m.Name) + "</h3><ul>");
                foreach (Web.Model.Admin.Manager.MenuFiles f in MFBLL.ReadList(m.Id, roleid, FileIDS))
                {
                    // Trimming the leading slash turns AllUrl into a link relative to the current
                    // page's folder; URL and name are encoded for their attribute and text
                    // positions.
                    sb.Append("<li><a href=\"" + HttpUtility.HtmlAttributeEncode((f.AllUrl ?? "").TrimStart('/')) + "\" target=\"main\">" + HttpUtility.HtmlEncode(f.FileName) + "</a></li>");
                }
                sb.Append("</ul>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 菜单管理列表：菜单组逐级列出，各组下是其菜单文件(编号、名称、目录或地址、排序号、显示)
        /// </summary>
        public static string ViewList()
        {
            StringBuilder sb = new StringBuilder("<table class=\"table\">");
            // Recursion starts at parent "0", the top level.
            ViewList(sb, "0", 0);
            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// Depth-first: each group row is followed by its files, then by its child groups, indented
        /// with one full-width space per level. A top group has no indent, its files get one space,
        /// and a file in a second-level group gets two.
        /// </summary>
        static void ViewList(StringBuilder sb, string pid, int depth)
        {
            Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();
            Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();
            foreach (Web.Model.Admin.Manager.MenuClass m in bll.ReadClassPIDTwo(pid, "asc"))
            {
                sb.Append("<tr><td>" + m.Id + "</td><td>" + new string('　', depth) + "<b>" + HttpUtility.HtmlEncode(m.Name) + "</b></td><td>" + HttpUtility.HtmlEncode(m.DirectoryName) + "</td><td>" + m.OrderId + "</td><td>" + m.Ishow + "</td></tr>");
                foreach (Web.Model.Admin.Manager.MenuFiles f in MFBLL.ReadList(m.Id))
                {
                    sb.Append("<tr><td>" + f.Id + "</td><td>" + new string('　', depth + 1) + HttpUtility.HtmlEncode(f.FileName) + "</td><td>" + HttpUtility.HtmlEncode(f.AllUrl) + "</td><td>" + f.OrderId + "</td><td>" + f.Ishow + "</td></tr>");
                }
                ViewList(sb, m.Id, depth + 1);
            }
        }

        /// <summary>
        /// 个人菜单中的顶部菜单项(popUpMenu 数组项)
        /// </summary>
        public static string basicMenuList()
        {
            List<string> Items = new List<string>();
            foreach (Web.Model.Admin.Manager.MenuClass m in TopMenuList())
            {
                // Each entry is a JavaScript object literal. The name is JS-string encoded because
                // it sits in single quotes, and the command passes Left.aspx, the menu id and the
                // .l_nav selector to AjaxFun.
                Items.Add("{ text: '" + HttpUtility.JavaScriptStringEncode(m.Name) + "', cmd: function () { AjaxFun('Left.aspx', 'id=" + m.Id + "', '', '.l_nav'); } }");
            }
            // The separator lets the result be dropped inside an array literal; it is empty when
            // there are no menus.
            return string.Join(",\r\n        ", Items.ToArray());
        }
    }
}
