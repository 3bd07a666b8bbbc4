/*
 * Copies the posted action into a protected field for the keyword list markup to read.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
	/// <summary>
	/// Lists 的摘要说明
	/// </summary>
	public class Lists : Web.UI.Permissions
	{
		protected string action = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			action = Fetch.getpost("action");
		}
	}
}
