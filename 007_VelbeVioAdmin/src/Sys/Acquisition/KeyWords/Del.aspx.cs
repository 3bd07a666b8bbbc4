/*
 * Deletes one keyword through Acquisition_KeyWord.Del when id passes pnumeric; nothing is written
 * here and the response is not ended.
 */
using System;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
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
				Acquisition_KeyWord.Del(ID);
			}
		}
	}
}
