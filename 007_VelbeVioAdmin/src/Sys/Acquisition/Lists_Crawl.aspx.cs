/*
 * Runs crawling for one acquisition item in two requests, after checking fun.IsSelfRefer and
 * Users.CheckLogin. The first request writes a waiting box with a hidden iframe that calls this
 * page again with action=one and the same ID. That second request runs Acquisition.Crawl, then
 * calls the parent's AcquisitionContentReload with the ID and closes the box. The response ends on
 * every path.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using System.Web.UI;
namespace VelbeVio.Admin.Sys.Acquisition
{
	/// <summary>
	/// 执行采集
	/// </summary>
	public class Lists_Crawl : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if(fun.IsSelfRefer() && Users.CheckLogin())
			{
				string ID = Fetch.getpost("ID");
				if(ID.pnumeric())
				{
					string action = Fetch.getpost("action");
					if(action.Equals("one"))
					{
						// 180 * 50000 = 9,000,000 seconds, so a slow crawl is not cut off by the
						// default timeout.
						Server.ScriptTimeout = 180 * 50000;
						Web.UI.Admin.System.Acquisition ts = new Web.UI.Admin.System.Acquisition();
						ts.Crawl(ID, true);
						Response.Write("<script type=\"text/javascript\">window.parent.AcquisitionContentReload('" + ID + "');if(window.parent.UploadFileMess){window.parent.UploadFileMess.close();window.parent.UploadFileMess=null;}</script>");
					}
					else
					{
						Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"<div style='width:320px;'><div style='float:right;width:160px;color:red;text-align:right;' align='right' id='UpdateVelbevio_View'></div></div><div style='float:left;'>" + Language.getKeyValue("正在读取采集信息，请稍候...") + "<iframe src='System/Acquisition/Lists_Crawl.aspx?action=one&id=" + ID + "'  style='height:0px;width:0px;display:none;'></iframe></div></div><div style='clear:left;height:20px;width:320px;' id='Createspaceused1'>" + Language.getKeyValue("正在获取要采集的页面，根据网速情况可能需要一段时间...") + "</div>\",null,null,null,null,null,400,60);</script>");
					}
				}
			}
			Response.End();
		}
	}
}
