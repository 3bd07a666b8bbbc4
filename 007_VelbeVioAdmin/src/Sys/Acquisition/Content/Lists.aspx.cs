/*
 * Prepares the content list for one acquisition item. When AcqID passes pnumeric, IsExist (read by
 * the page markup) is set from Acquisition.GetExport; otherwise an error alert is written and the
 * response ends.
 */
using System;
using System.Data.SqlClient;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition.Content
{
	/// <summary>
	/// Lists 的摘要说明
	/// </summary>
	public class Lists : Web.UI.Permissions
	{
		protected bool IsExist = false;
		protected string action = "";
		protected string AcqID = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			action = Fetch.getpost("action");
			AcqID = Fetch.getpost("AcqID");
			if(AcqID.pnumeric())
			{
				IsExist = Web.UI.Admin.System.Acquisition.GetExport(AcqID);
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
				Response.End();
			}
		}
	}
}
