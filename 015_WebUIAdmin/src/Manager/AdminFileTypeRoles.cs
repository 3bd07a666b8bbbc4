/*
 * Builds checkbox markup for the permission kinds a role holds on a file, for use when removing
 * permissions on a category or special. Two parallel arrays pair each permission flag with its
 * label. The extension method walks them together, emitting one checkbox for each flag present in
 * the file value and ticking those also present in the category value.
 */
using System;
using System.Text;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 权限类型的选项
    /// </summary>
    public static class AdminFileTypeRoles
    {
        /// <summary>
        /// Parallel to Names: the flag at each index is labelled by the name at the same index, so
        /// both arrays must keep the same length and order.
        /// </summary>
        private static readonly Web.Model.AdminFileType[] Types = new Web.Model.AdminFileType[] {
            Web.Model.AdminFileType.View, Web.Model.AdminFileType.Operate, Web.Model.AdminFileType.Add, Web.Model.AdminFileType.Modi,
            Web.Model.AdminFileType.Del, Web.Model.AdminFileType.Audit, Web.Model.AdminFileType.Order, Web.Model.AdminFileType.Push,
            Web.Model.AdminFileType.Layout, Web.Model.AdminFileType.Export, Web.Model.AdminFileType.Recycle, Web.Model.AdminFileType.Format };
        /// <summary>
        /// Each label is passed to the language lookup before display, so these strings act as
        /// lookup keys.
        /// </summary>
        private static readonly string[] Names = new string[] { "查看", "操作", "添加", "修改", "删除", "审核", "排序", "推送", "布局", "导出", "回收站", "格式化" };

        /// <summary>
        /// 栏目、专题可移除的权限复选框：列出文件权限值 Fpvalue 中的各权限，栏目权限值 c_Pvalue 中有的选中
        /// </summary>
        /// <param name="Fpvalue">角色在文件上的权限值</param>
        /// <param name="c_Pvalue">角色在栏目上已移除的权限值</param>
        /// <param name="index">序号</param>
        /// <param name="ID">角色ID</param>
        /// <param name="Name">复选框名前缀(后接角色ID)</param>
        /// <param name="DisAbled">禁用属性</param>
        /// <param name="Event">事件属性</param>
        public static string CategorySpecailRoles(this Web.Model.AdminFileType type, int Fpvalue, int c_Pvalue, int index, string ID, string Name, string DisAbled, string Event)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Types.Length; i++)
            {
                int Value = (int)Types[i];
                // Whole-flag test. With Fpvalue 5, a flag of value 4 gives 5 & 4 = 4 and its box
                // is emitted, while a flag of value 2 gives 5 & 2 = 0 and is skipped.
                if ((Fpvalue & Value) == Value)
                {
                    // The id joins prefix, role ID, index and flag value so label targets stay
                    // distinct when several roles or rows share one page.
                    string InputID = Name + ID + "_" + index + "_" + Value;
                    // DisAbled and Event are appended directly after the closing quote, so callers
                    // must pass ready-formed attribute text that begins with a space.
                    sb.Append("<input type=\"checkbox\" name=\"" + Name + ID + "\" id=\"" + InputID + "\" value=\"" + Value + "\"" + ((c_Pvalue & Value) == Value ? " checked" : "") + DisAbled + Event + " /><label for=\"" + InputID + "\">" + Web.Language.Language.getKeyValue(Names[i]) + "</label>");
                }
            }
            return sb.ToString();
        }
    }
}
