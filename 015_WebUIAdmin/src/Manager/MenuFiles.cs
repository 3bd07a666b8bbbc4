/*
 * Manages admin menu files, the page entries inside menu groups, through a data-layer object, and
 * logs successful adds and deletes. After an insert it reads the file's URL with its group and
 * parent-group directories, composes the full back-end path and stores it as AllUrl. MenuClass's
 * left menu links to that stored AllUrl. The class also toggles visibility, applies batch ordering
 * and counts same-named files in a group.
 */
using System;
using System.Collections.Generic;
using Base.Fun;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台菜单文件：Url 相对所属菜单组目录(以~/开头时相对后台根目录)，AllUrl 为相对后台根目录的完整地址
    /// </summary>
    public class MenuFiles
    {
        private Web.BLL.Admin.Manager.MenuFiles MFBLL = new Web.BLL.Admin.Manager.MenuFiles();

        /// <summary>
        /// 添加菜单文件并生成其完整地址
        /// </summary>
        public bool Add(ref Web.Model.Admin.Manager.MenuFiles MFModel)
        {
            MFModel = MFBLL.Insert(MFModel);
            bool bo = fun.pnumeric(MFModel.Id) && !MFModel.Id.Equals("0");
            if (bo)
            {
                // The full path needs the directories stored with the group, so it is computed
                // after the insert and written back. If ReadAllUrl yields null, the file is still
                // reported as added, without AllUrl.
                Web.Model.Admin.Manager.MenuClassFile mcf = MFBLL.ReadAllUrl(MFModel.Id);
                if (mcf != null)
                {
                    MFModel.AllUrl = GetAllUrl(mcf);
                    MFBLL.SetUrl(MFModel.Id, MFModel.AllUrl);
                }
                Base.Log.Log.Add(Base.Log.LogType.Add, Web.BLL.TablePrefix.GetTableName("Manager_MenuFiles"));
            }
            return bo;
        }

        /// <summary>
        /// 由文件地址、所属菜单组目录及其上级目录拼出完整地址，如 /System/Files/Lists.aspx?action=view
        /// </summary>
        private static string GetAllUrl(Web.Model.Admin.Manager.MenuClassFile mcf)
        {
            // Backslashes become slashes before any "~/" check, so "~\" is treated like "~/".
            string Url = (mcf.Url ?? "").Replace('\\', '/');
            string AllUrl;
            // A "~/" URL ignores both directories: "~/a/b.aspx" becomes "/a/b.aspx".
            if (Url.StartsWith("~/"))
            {
                AllUrl = Url.Substring(1);
            }
            else
            {
                string Dir = (mcf.DirectoryName ?? "").Replace('\\', '/');
                if (Dir.StartsWith("~/"))
                {
                    Dir = Dir.Substring(1);
                }
                else
                {
                    string PDir = (mcf.PDirectoryName ?? "").Replace('\\', '/');
                    // For example, parent "System", directory "Files" and URL "Lists.aspx" give
                    // Dir "/System/Files". The next line then produces
                    // "//System/Files/Lists.aspx", which is collapsed to
                    // "/System/Files/Lists.aspx".
                    Dir = (PDir.StartsWith("~/") ? PDir.Substring(1) : "/" + PDir) + "/" + Dir;
                }
                AllUrl = "/" + Dir + "/" + Url;
            }
            // This repeats because one Replace pass turns "///" into "//". Every doubled slash in
            // the string is collapsed, including any in a query string.
            while (AllUrl.Contains("//"))
            {
                AllUrl = AllUrl.Replace("//", "/");
            }
            return AllUrl;
        }

        /// <summary>
        /// 删除菜单文件，ID 可为逗号列表
        /// </summary>
        public bool Del(string ID)
        {
            // The ID list must pass fun.pnumericArray before any delete runs, and nothing is
            // logged on failure.
            bool bo = fun.pnumericArray(ID) && MFBLL.Delete(ID) > 0;
            if (bo)
            {
                Base.Log.Log.Add(Base.Log.LogType.Del, Web.BLL.TablePrefix.GetTableName("Manager_MenuFiles"));
            }
            return bo;
        }

        /// <summary>
        /// 切换显示状态
        /// </summary>
        /// <returns>新的显示状态(1显示、0隐藏)，失败时为空</returns>
        public string SetShow(string id)
        {
            Web.Model.Admin.Manager.MenuFiles model = fun.pnumeric(id) ? MFBLL.Read(id) : null;
            if (model == null)
            {
                return "";
            }
            // Any value other than "1" flips to "1". Note that this data-layer call takes the
            // state first and the id second, the reverse of MenuClass.SetIshow.
            string Ishow = model.Ishow == "1" ? "0" : "1";
            return MFBLL.SetShow(Ishow, id) > 0 ? Ishow : "";
        }

        /// <summary>
        /// 排序，OrderID 为“排序号,ID,排序号,ID...”
        /// </summary>
        public static void SetOrder(string OrderID)
        {
            string[] Orders = (OrderID ?? "").Split(',');
            Web.BLL.Admin.Manager.MenuFiles bll = new Web.BLL.Admin.Manager.MenuFiles();
            // Same pair parsing as MenuClass.SetOrder: a trailing odd item is ignored and pairs
            // with non-numeric IDs are skipped.
            for (int i = 0; i + 1 < Orders.Length; i += 2)
            {
                if (fun.pnumeric(Orders[i + 1]))
                {
                    bll.SetOrder(fun.IsZero(Orders[i]), Orders[i + 1]);
                }
            }
        }

        /// <summary>
        /// 菜单组 mcid 下名为 fileName 的文件数
        /// </summary>
        public int GetFileNameCount(string mcid, string fileName)
        {
            return MFBLL.GetFileNameCount(mcid, fileName);
        }
    }
}
