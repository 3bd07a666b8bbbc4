/*
 * Runs the export of acquired content to articles in two requests. The first request, with no
 * action, writes a script that opens a waiting box holding a hidden iframe that calls this page
 * again with action=one and the same id. That second request runs ContentExportToArti, then calls
 * the parent's AcquisitionContentReload and closes the box. The page derives from
 * System.Web.UI.Page and checks fun.IsSelfRefer and Users.CheckLogin itself.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace VelbeVio.Admin.Sys.Acquisition.Content
{
	/// <summary>
	/// 导出采集
	/// </summary>
	public class Add_Export : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if(fun.IsSelfRefer() && Users.CheckLogin())
			{
				string ID = Fetch.getpost("id");
				if(ID.pnumeric())
				{
					string action = Fetch.getpost("action");
					if(action.Equals("one"))
					{
						// 180 * 50000 = 9,000,000 seconds of script timeout for the long export
						// run.
						Server.ScriptTimeout = 180 * 50000;
						Acquisition_Content.ContentExportToArti(ID, true);
						Response.Write("<script type=\"text/javascript\">window.parent.AcquisitionContentReload();if(window.parent.UploadFileMess){window.parent.UploadFileMess.close();window.parent.UploadFileMess=null;}</script>");
					}
					else
					{
						Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"<div style='width:320px;'><div style='float:right;width:160px;color:red;text-align:right;' align='right' id='UpdateVelbevio_View'></div><div style='float:left;'>" + Language.getKeyValue("正在读取导出信息，请稍候...") + "<iframe src='System/Acquisition/Content/Add_Export.aspx?action=one&id=" + ID + "'  style='height:0px;width:0px;display:none;'></iframe></div></div><div style='clear:left;height:20px;width:320px;' id='Createspaceused1'>&nbsp;</div>\",null,null,null,null,null,400,60);</script>");
					}
				}
			}
			// The response ends on every path, so a failed check or an id that fails pnumeric
			// returns an empty response.
			Response.End();
		}
	}
}
