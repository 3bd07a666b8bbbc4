/*
 * Saves a role's per-file menu permissions from the posted selections. It validates the role,
 * parses and merges the "file_value" pairs, replaces the role's stored rows, logs the change and
 * returns the pop-up reply string.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using VelbeVio.Window;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 角色的菜单文件权限
    /// </summary>
    public class Manager_FilePermissions
    {
        /// <summary>
        /// 保存角色的文件权限：Permissions 为选中的“文件ID_权限值”，逗号分隔(如 12_1,12_4,15_1)，
        /// 同一文件的权限值按位合并；角色原有的文件权限先全部删除
        /// </summary>
        /// <returns>弹窗返回串</returns>
        public static string Update(string RoleID, string Permissions)
        {
            if (!fun.pnumeric(RoleID))
            {
                return WindowsReturn.WindowsReturnStr(Web.Language.Language.getKeyValue("错误：配置权限失败。"));
            }
            // Keyed by file ID, so repeated entries for one file collapse into a single stored
            // value.
            Dictionary<string, int> Values = new Dictionary<string, int>();
            foreach (string Item in (Permissions ?? "").Split(','))
            {
                string[] Pair = Item.Trim().Split('_');
                int Value;
                // Malformed pairs, non-numeric file IDs and zero or negative values are skipped
                // silently rather than failing the save.
                if (Pair.Length == 2 && fun.pnumeric(Pair[0]) && int.TryParse(Pair[1], out Value) && Value > 0)
                {
                    int Old;
                    // TryGetValue leaves Old at 0 for a new file. For example, "12_1,12_4" gives
                    // 0|1 = 1, then 1|4 = 5, so 5 is stored for file 12.
                    Values.TryGetValue(Pair[0], out Old);
                    Values[Pair[0]] = Old | Value;
                }
            }
            Web.BLL.Admin.Manager.Manager_FilePermissions bll = new Web.BLL.Admin.Manager.Manager_FilePermissions();
            // The delete runs before the inserts, so an empty or fully invalid list clears every
            // file permission of the role.
            bll.Delete(RoleID);
            foreach (KeyValuePair<string, int> kv in Values)
            {
                bll.Insert(RoleID, kv.Key, kv.Value.ToString());
            }
            Base.Log.Log.Add(Base.Log.LogType.Modi, Web.BLL.TablePrefix.GetTableName("Manager_FilePermissions"));
            return WindowsReturn.WindowsReturnStr(true, Web.Language.Language.getKeyValue("成功：配置权限成功。"));
        }
    }
}
