/*
 * Handles export settings for acquired content of the acquisition item given by id. Action "one"
 * writes the output of Acquisition_Content.ContentExport for the posted modelid. Action "two"
 * stores an export rule through SaveContentExport for a target ClassID and model. Any other action
 * loads the item's ModelID into modelid for the page markup. Each branch except that plain load
 * ends the response itself.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Language;
using Web.UI.Admin.System;
using System.Web.UI;
namespace VelbeVio.Admin.Sys.Acquisition.Content
{
	/// <summary>
	/// Add 的摘要说明
	/// </summary>
	public class Add : Web.UI.Permissions
	{
		/// <summary>
		/// The page markup reads this field; it comes from the request in actions one and two and
		/// from the stored item otherwise.
		/// </summary>
		protected string modelid = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			string ID = Fetch.getpost("id");
			if(ID.pnumeric())
			{
				string action = Fetch.getpost("action");
				if(action.Equals("one"))
				{
					modelid = Fetch.getpost("modelid");
					if(modelid.pnumeric())
					{
						//导出内容
						Response.Write(Acquisition_Content.ContentExport(0, ID, modelid));
					}
					else
					{
						WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
					}
					Response.End();
				}
				else if(action.Equals("two"))
				{
					modelid = Fetch.getpost("modelid");
					if(modelid.pnumeric())
					{
						string ClassID = Fetch.getpost("ClassID");
						if(ClassID.pnumeric())
						{
							// A false result is reported as no export having been chosen. On true,
							// the written script re-enables the AcquisitionContentExport button in
							// the browser.
							if(Acquisition_Content.SaveContentExport(ClassID, modelid, ID))
							{
								//成功
								WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：导出规则设置成功。"));
								Response.Write("<script type=\"text/javascript\">$('#AcquisitionContentExport').btn().enable();</script>");
							}
							else
							{
								WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：一个都没有指定导出。"));
							}
						}
						else
						{
							WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：目标栏目必须选择。"));
						}
					}
					else
					{
						WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
					}
					Response.End();
				}
				else
				{
					Web.Model.Admin.System.Acquisition m = Web.UI.Admin.System.Acquisition.ReadXmlToModelOnExport(ID);
					modelid = m.ModelID;
				}
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
				Response.End();
			}
		}
		public Add()
		{
		}
	}
}
