/*
 * Streams a file under the posted name to a logged-in user on a self-referred request, but only if
 * FileUrl resolves under Template/Acquisition/; any failed check ends without output.
 */
using System;
using System.IO;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition
{
	/// <summary>
	/// 下载文件至本地
	/// </summary>
	public class Lists_DownFile : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			//获取文件内容
			if(! fun.IsSelfRefer())
			{
				return;
			}
			if(Users.CheckLogin())
			{
				string FileName = Fetch.getpost("FileName");
				if(FileName.Length>0)
				{
					string FileUrl = Fetch.getpost("FileUrl");
					if(FileUrl.Length>0)
					{
						//只下载导出目录中的文件
						FileUrl = Path.GetFullPath(Management.RealDirectory(FileUrl));
						if(FileUrl.StartsWith(Path.GetFullPath(Management.RealDirectory("Template/Acquisition/")), StringComparison.OrdinalIgnoreCase))
						{
							Base.IO.File.DownFile(FileUrl, FileName, false);
						}
					}
				}
			}
		}
	}
}
