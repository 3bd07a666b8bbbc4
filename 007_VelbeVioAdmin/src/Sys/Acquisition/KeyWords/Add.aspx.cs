/*
 * Adds a keyword pair when action is "save". OldTitle and NewTitle must both be non-empty, OrderID
 * is passed through IsZero, and the model goes to Insert on the Acquisition_KeyWord BLL. Other
 * actions fall through, so the page markup renders the form.
 */
using System;
using VelbeVio.Window;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
	/// <summary>
	/// Add 的摘要说明
	/// </summary>
	public class Add : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string action = Fetch.getpost("action");
			if(action.Equals("save"))
			{
				string OldTitle = Fetch.getpost("OldTitle");
				if(OldTitle.Length>0)
				{
					string NewTitle = Fetch.getpost("NewTitle");
					if(NewTitle.Length>0)
					{
						string OrderID = Fetch.getpost("OrderID").IsZero();
						Web.BLL.Admin.System.Acquisition_KeyWord Acquisition_KeyWordBll = new Web.BLL.Admin.System.Acquisition_KeyWord();
						Web.Model.Admin.System.Acquisition_KeyWord ms = new Web.Model.Admin.System.Acquisition_KeyWord();
						ms.OldTitle = OldTitle;
						ms.NewTitle = NewTitle;
						ms.OrderID = OrderID;
						// Success is judged by the ID of the model that Insert returns passing
						// pnumeric. The keyword cache is cleared only after a success, so a failed
						// insert leaves it as it was.
						if (Acquisition_KeyWordBll.Insert(ms).ID.pnumeric())
						{
							WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
							Acquisition_KeyWord.ClearCache();
						}
						else
						{
							WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
						}
					}
					else
					{
						WindowsReturn.WindowsReturnAlert(Language.getKeyValue("新关键词没有填写。"));
					}
				}
				else
				{
					WindowsReturn.WindowsReturnAlert(Language.getKeyValue("关键词没有填写。"));
				}
				Response.End();
			}
		}
	}
}
