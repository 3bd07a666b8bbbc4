/*
 * Deletes an acquisition item by id together with its plan, then shows a success alert, or a
 * parameter error when id fails pnumeric, before ending the response.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition
{
	/// <summary>
	/// Del 的摘要说明
	/// </summary>
	public class Del : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string ID = Fetch.getpost("id");
			if(ID.pnumeric())
			{
				//删除数据库中的采集和规则信息
				Web.UI.Admin.System.Acquisition.Del(ID);
				//删除计划
				AutoTask AutoTaskBll = new AutoTask();
				Web.Model.Admin.System.AutoTask m = new Web.Model.Admin.System.AutoTask();
				m.Type = "10";
				m.ClassID = ID;
				// The model carries only Type "10" and ClassID = ID, the same key Add_Plan saves
				// under; its other values stay at the model's defaults.
				AutoTaskBll.Update(m);
				WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除成功！"));
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
			}
			Response.End();
		}
	}
}
