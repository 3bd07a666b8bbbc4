/*
 * Normalizes a posted file URL through Web.UI.File.FilePath and echoes it back to a logged-in
 * user, cropping the image first when action is cut. URLs containing ://, a backslash or
 * Base.IO.File.Separator, or starting with //, end the response with no body.
 */
using System;
using System.Web;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.AdminFun
{
	public class ReadFileUrl : System.Web.UI.Page
	{
	 protected void Page_Load(object sender, EventArgs e)
        {           
            if (Users.CheckLogin())
            {
                string FileUrl = Fetch.getpost("FileUrl");
				string action=Fetch.getpost("action");
				if(FileUrl.Length>0)
				{
					FileUrl=Web.UI.File.FilePath(FileUrl);
				}
                // Response.End stops the page here, so the writes below only ever see URLs that
                // passed this check.
                if (FileUrl.Contains("://") || FileUrl.StartsWith("//") || FileUrl.Contains("\\") || FileUrl.Contains(Base.IO.File.Separator))
                {
                    Response.End();
                }
				if (!(FileUrl.Contains(Base.IO.File.Separator) || FileUrl.StartsWith("//") ))
				{
					if (action.Equals("cut"))
					{
						string syscutpic = Fetch.getpost("syscutpic");
						string SaveWidth = "";
						string SaveHeight="";
						string DefaultSreenWidth="";
						string DefaultSreeenHeight="";
						if (syscutpic.Length > 0)
						{
							// Expects four pipe-separated values in the order save width, save
							// height, screen width, screen height, for example 200|150|800|600.
							string[] syscutpicArr = syscutpic.Split('|');
							SaveWidth = syscutpicArr[0];
							SaveHeight = syscutpicArr[1];
							DefaultSreenWidth = syscutpicArr[2];
							DefaultSreeenHeight = syscutpicArr[3];
							string RealOldFile = Management.RealDirectory(FileUrl);
							if (FileUpExt.SysCutPic(SaveWidth, SaveHeight, DefaultSreenWidth, DefaultSreeenHeight, ref RealOldFile, ref FileUrl, false))
							{
								// With the example above and a successful crop, this writes
								// (150|800|600) followed by the URL, which SysCutPic may have
								// changed through its ref argument.
								Response.Write("(" + SaveHeight + "|" + DefaultSreenWidth + "|" + DefaultSreeenHeight + ")" + FileUrl);
							}
							else
							{
								Response.Write(FileUrl);
							}
						}
						else
						{
							Response.Write(FileUrl);
						}
					}
					else
					{
						Response.Write(FileUrl);
					}
				}
            }
            Response.End();
        }
	}
}
