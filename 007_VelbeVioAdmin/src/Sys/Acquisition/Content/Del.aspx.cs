/*
 * Deletes acquired content by the posted ID, which may be a comma-separated list. Action "del"
 * calls Acquisition_Content.Delete and action "content" calls DeleteonContent.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition.Content
{
	/// <summary>
	/// Del 的摘要说明
	/// </summary>
	public class Del : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string ID = Fetch.getpost("ID");
			string AcqID = Fetch.getpost("AcqID");
			// Commas are removed before pnumeric, so "3,7,12" is checked as "3712". An unknown
			// action writes nothing before the response ends.
			if(ID.Replace(",", "").pnumeric())
			{
				string action = Fetch.getpost("action");
				switch(action)
				{
					case "del":
						Acquisition_Content.Delete(ID);
						WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
						break;
					case "content":
						Acquisition_Content.DeleteonContent(ID);
						WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除内容成功。"));
						break;
				}
			}
			Response.End();
		}
	}
}
