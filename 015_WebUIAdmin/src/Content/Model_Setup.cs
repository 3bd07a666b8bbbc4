/*
 * Static helpers that store and read a module's popup window settings (width, height and mode) for
 * a type and class. setSetup inserts, updates or deletes the stored setting, and getSetup parses
 * it back into the caller's variables.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Web.BLL.Admin.Content;
using Base.Fun;
using Web.Model.Admin.Content;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 模块的弹出设置
    /// </summary>
    public class Model_Setup
    {
        /// <summary>
        /// 设置模式的弹出设置
        /// </summary>
        /// <param name="SetupModel">弹出设置</param>
        public static bool setSetup(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            bool result = true;
            // Nothing is written unless all three values are non-empty; the method returns true in
            // every case.
            if (SetupModel.WinWidth.Length > 0 && SetupModel.WinHeight.Length > 0 && SetupModel.WinMove.Length > 0)
            {
                Web.BLL.Admin.Content.Model_Setup Model_SetupBLL = new Web.BLL.Admin.Content.Model_Setup();
                // Three zeros mean no custom setting, so the stored row is removed.
                if (SetupModel.WinWidth.Equals("0") && SetupModel.WinHeight.Equals("0") && SetupModel.WinMove.Equals("0"))
                {
                    Model_SetupBLL.Delete(SetupModel);
                }
                else if (Model_SetupBLL.Update(SetupModel) < 1)
                {
                    // Reached when Update affected no rows, so one call covers both new and
                    // existing settings.
                    Model_SetupBLL.Insert(SetupModel);
                }
            }
            return result;
        }
        /// <summary>
        /// 获取模块的弹出设置
        /// </summary>
        /// <param name="Type">模块类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="WinWidth">弹出宽度</param>
        /// <param name="WinHeight">弹出高度</param>
        /// <param name="WinMove">弹出模式</param>
        public static void getSetup(string Type, string ClassID, ref string WinWidth, ref string WinHeight, ref string WinMove)
        {
            Web.BLL.Admin.Content.Model_Setup Model_SetupBLL = new Web.BLL.Admin.Content.Model_Setup();
            // Stored as width|height|move, for example "800|600|1".
            string mvalue = Model_SetupBLL.ReadContent(Type, ClassID);
            if (mvalue.Length > 0)
            {
                string[] mv = mvalue.Split(new char[] { '|' });
                // Only a value with exactly three parts is used, and each part replaces the
                // caller's value only when numeric, so passed-in defaults survive a missing or
                // malformed setting.
                if (mv.Length == 3)
                {
                    if (Base.Fun.fun.pnumeric(mv[0])) WinWidth = mv[0];
                    if (Base.Fun.fun.pnumeric(mv[1])) WinHeight = mv[1];
                    if (Base.Fun.fun.pnumeric(mv[2])) WinMove = mv[2];
                }
            }
        }
    }
}
