/*
 * Edits one keyword pair identified by ID. With action "save", the posted OldTitle, NewTitle and
 * OrderID (passed through IsZero) are written with the BLL Update, and the cache is cleared on
 * success. Otherwise the stored record is read with ReadOne into the same protected fields, so the
 * form shows the current values. An ID that fails pnumeric ends the response with no output.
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
	/// Modi 的摘要说明
	/// </summary>
	public class Modi : Web.UI.Permissions
	{
		protected string OldTitle = "";
		protected string NewTitle = "";
		protected string OrderID = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			string action = Fetch.getpost("action");
			string ID = Fetch.getpost("ID");
			if(ID.pnumeric())
			{
				if(action.Equals("save"))
				{
					OldTitle = Fetch.getpost("OldTitle");
					if(OldTitle.Length>0)
					{
						NewTitle = Fetch.getpost("NewTitle");
						if(NewTitle.Length>0)
						{
							OrderID = Fetch.getpost("OrderID").IsZero();
							Web.BLL.Admin.System.Acquisition_KeyWord Acquisition_KeyWordBll = new Web.BLL.Admin.System.Acquisition_KeyWord();
							Web.Model.Admin.System.Acquisition_KeyWord m = new Web.Model.Admin.System.Acquisition_KeyWord();
							m.ID = ID;
							m.OldTitle = OldTitle;
							m.NewTitle = NewTitle;
							m.OrderID = OrderID;
							// Only a result above zero counts as success, and only then is the
							// keyword cache cleared.
							if (Acquisition_KeyWordBll.Update(m) > 0)
							{
								WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
								Acquisition_KeyWord.ClearCache();
							}
							else
							{
								WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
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
				else
				{
					//读取原值
					Web.Model.Admin.System.Acquisition_KeyWord m = new Web.BLL.Admin.System.Acquisition_KeyWord().ReadOne(ID);
					// A null from ReadOne leaves all three fields empty, so the form opens blank.
					if (m != null)
					{
						OldTitle = m.OldTitle;
						NewTitle = m.NewTitle;
						OrderID = m.OrderID;
					}
				}
			}
			else
			{
				Response.End();
			}
		}
	}
}
