/*
 * Runs Acquisition_KeyWord.DownWWWKeyWords with a script timeout of 900000 seconds, then shows a
 * success alert and reloads the flex1 grid; no action or parameter is checked.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
	/// <summary>
	/// Add_WWW 的摘要说明
	/// </summary>
	public class Add_WWW : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			Server.ScriptTimeout = 900000;
			Acquisition_KeyWord.DownWWWKeyWords();
			WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("更新成功！"));
			Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
			Response.End();
		}
	}
}
