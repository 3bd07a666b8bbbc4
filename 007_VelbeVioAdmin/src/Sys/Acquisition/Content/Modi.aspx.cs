/*
 * Writes Acquisition_Content.ModiContent's result for the posted action and id to the response,
 * only when id passes pnumeric.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.System;
using System.Web.UI;
namespace VelbeVio.Admin.Sys.Acquisition.Content
{
	/// <summary>
	/// Modi
	/// </summary>
	public class Modi : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string ID = Fetch.getpost("id");
			string action = Fetch.getpost("action");
			if(ID.pnumeric())
			{
				//保存
				Response.Write(Acquisition_Content.ModiContent(action, ID));
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
			}
			// Called on both branches, so no further page output follows.
			Response.End();
		}
	}
}
