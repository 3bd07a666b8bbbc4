/*
 * Sets the list page's action and page values. Page defaults to "1" when it fails pnumeric; when
 * acqID passes pnumeric, page is replaced by Acquisition.GetPage for the site's page size.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition
{
	/// <summary>
	/// Lists 的摘要说明
	/// </summary>
	public class Lists : Web.UI.Permissions
	{
		protected string action = "";
		protected string page = "";
		protected string acqID = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			action = Fetch.getpost("action");
			page = Fetch.getpost("page");
			if(!page.pnumeric())
			{
				page = "1";
			}
			acqID = Fetch.getpost("acqID");
			if(acqID.pnumeric())
			{
				page = Web.UI.Admin.System.Acquisition.GetPage(Web.UI.Admin.System.SiteInfo.GetPageSize(), acqID);
			}
		}
	}
}
