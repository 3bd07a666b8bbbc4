/*
 * Loads and saves the schedule of one acquisition item as an AutoTask record of type "10" keyed by
 * the posted ID. A save request builds two small XML fragments and passes them to AutoTask.Update:
 * one holds pageType and Export, the other holds the URL-encoded time content. Any other request
 * reads the same record back with XmlHelper and fills the protected fields for the page markup.
 * The page runs only when ID passes pnumeric and the AutoTimePlay value from fun.getapp also
 * passes pnumeric.
 */
using System;
using VelbeVio.Window;
using Base.Fun;
using Base.IO;
using Base.Xml;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition
{
	/// <summary>
	/// Add_Plan 的摘要说明
	/// </summary>
	public class Add_Plan : Web.UI.Permissions
	{
		/// <summary>
		/// The page markup reads these protected fields; they stay empty when no stored plan is
		/// found.
		/// </summary>
		protected string ID = "";
		protected string AutoTaskPlay = "";
		protected string pageType = "";
		protected string Export = "";
		protected string timecontent = "";
		protected string action = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			ID = Fetch.getpost("ID");
			if(ID.pnumeric())
			{
				AutoTaskPlay = fun.getapp("AutoTimePlay");
				if(AutoTaskPlay.pnumeric())
				{
					action = Fetch.getpost("action");
					if(action.Equals("save"))
					{
						//保存
						timecontent = Fetch.getpost("AutoTime");
						Export = Fetch.getpost("export").IsZero();
						pageType = Fetch.getpost("pageType");
						AutoTask AutoTaskBll = new AutoTask();
						// Type "10" with ClassID = ID is the key of the plan, the same pair used
						// by the read branch below and by Del.aspx, so changing it here breaks
						// both. Only timecontent is URL-encoded before wrapping.
						Web.Model.Admin.System.AutoTask m = new Web.Model.Admin.System.AutoTask("", "10", ID, "<pagetype>" + pageType + "</pagetype><export>" + Export + "</export>", "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent>");
						AutoTaskBll.Update(m);
						WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("计划功能已经成功保存。"));
						// The alert is written first, then the flex1 grid is reloaded for this ID,
						// and the response ends so no page markup follows.
						Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1",ID,true));
						Response.End();
					}
					else
					{
						AutoTask AutoTaskBll = new AutoTask();
						Web.Model.Admin.System.AutoTask m = new Web.Model.Admin.System.AutoTask();
						m.Type = "10";
						m.ClassID = ID;
						m = AutoTaskBll.Read(m);
						// Content holds the pagetype/export fragment and AutoTime holds the
						// timecontent fragment, matching the two XML strings built on save.
						string pagetype = m.Content;
						if(! string.IsNullOrEmpty(pagetype))
						{
							XmlHelper h = new XmlHelper("", pagetype);
							pageType = Server.UrlDecode(h.GetValue("pagetype"));
							Export = Server.UrlDecode(h.GetValue("export"));
							h.Dispose();
						}
						string autotimes = m.AutoTime;
						if(! string.IsNullOrEmpty(autotimes))
						{
							XmlHelper h = new XmlHelper("", autotimes);
							timecontent = Server.UrlDecode(h.GetValue("timecontent"));
							h.Dispose();
						}
					}
				}
				else
				{
					// Reached when AutoTimePlay fails pnumeric; the alert asks for the
					// scheduled-task feature to be enabled, and nothing is saved or read.
					WindowsReturn.WindowsReturnAlert(false, Language.getKeyValue("注：请开启“设置-自动任务-定时任务”中的功能。"), true);
					Response.End();
				}
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
				Response.End();
			}
		}
	}
}
