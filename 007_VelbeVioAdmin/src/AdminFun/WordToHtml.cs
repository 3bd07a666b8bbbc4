/*
 * Converts an uploaded Word document, located by the posted WordFileUrl, to HTML and writes it
 * back, then deletes the source file. The request must be self-referred, posted and from a
 * logged-in user, and the resolved file must lie inside the site's upload folder.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Model.Admin.System;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;
using Base.IO;
using Base.Office;
using Base.EditorCode;
namespace VelbeVio.Admin.AdminFun
{
	public class WordToHtml : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!fun.IsSelfRefer() || !fun.ispost())
			{
				Response.End();
				return;
			}
			if (Users.CheckLogin())
			{
				string WordFileUrl = Fetch.post("WordFileUrl");
				if (WordFileUrl.Length > 0)
				{
					Web.Model.Admin.System.SiteInfo siteModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    Base.Office.Word word = new Base.Office.Word();
					word.fileName = Management.RealDirectory(WordFileUrl);
					word.UploadFilePath = siteModel.UpFilePath;
					if (!IsInUploadFolder(word.fileName, siteModel.UpFilePath))
					{
						Response.End();
						return;
					}
					string _Content = EditorCode.ThidNameClass(word.WordToHtml());
                    if (word.ErrorString.Length == 0)
					{
						Response.Write(_Content.Replace("<title></title>", ""));
					}
					else
					{
						VelbeVio.Window.WindowsReturn.WindowsReturnAlert(fun.NoSql(word.ErrorString));
					}
					// The file is deleted whether the conversion succeeded or reported an error.
					Base.IO.File.DelFile(word.fileName);
				}
			}
			Response.End();
		}

		private static bool IsInUploadFolder(string fileName, string upFilePath)
		{
			try
			{
				string root = System.IO.Path.GetFullPath(Management.RealDirectory(upFilePath)).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
				string full = System.IO.Path.GetFullPath(fileName);
				return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
