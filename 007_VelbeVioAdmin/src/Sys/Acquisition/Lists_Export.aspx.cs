/*
 * Exports one acquisition item's settings as an XML file and offers it for download. The item is
 * loaded with View and its fields are wrapped in CDATA under root/acquisition. The text is written
 * to /Template/Acquisition/{id}.xml through Management.RealDirectory. Finally a DownFile link to
 * Lists_DownFile.aspx is written, using the title as the file name.
 */
using System;
using System.Text;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Sys.Acquisition
{
	/// <summary>
	/// Lists_Export 的摘要说明
	/// </summary>
	public class Lists_Export : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string ID = Fetch.getpost("id");
			if(ID.pnumeric())
			{
				Web.UI.Admin.System.Acquisition acquisition = new Web.UI.Admin.System.Acquisition();
				Web.Model.Admin.System.Acquisition ms = acquisition.View(ID);
				StringBuilder sbreturn = new StringBuilder();
				sbreturn.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n");
				sbreturn.Append("<root>\r\n");
				sbreturn.Append("  <acquisition type=\"web\">\r\n");			
				sbreturn.Append("        <title><![CDATA[" + ms.Title + "]]></title>");
				sbreturn.Append("        <url><![CDATA[" + ms.Url + "]]></url>");
				sbreturn.Append("        <domaincode><![CDATA[" + ms.DoMainCode + "]]></domaincode>");
				sbreturn.Append("        <isdirectlink><![CDATA[" + ms.IsDirectLink + "]]></isdirectlink>");
				sbreturn.Append("        <linkurl><![CDATA[" + ms.LinkUrl + "]]></linkurl>");
				sbreturn.Append("        <orderby><![CDATA[" + ms.OrderBy + "]]></orderby>");
				// Content is HTML-encoded inside its CDATA section, while the other fields are
				// written as stored.
				sbreturn.Append("        <content><![CDATA[" + Server.HtmlEncode(ms.Content) + "]]></content>");
				sbreturn.Append("  </acquisition>\r\n");
				sbreturn.Append("</root>");
				// The same virtual path is mapped to disk for writing and URL-encoded as FileUrl
				// for the download link; for example, id 5 gives /Template/Acquisition/5.xml.
				string path="/Template/Acquisition/" + ID+ ".xml";
				Base.IO.File.createfile(sbreturn.ToString(),Management.RealDirectory(path));
				WindowsReturn.WindowsReturnAlert(true,Language.getKeyValue("导出成功。"));
				Response.Write(DownFile.DownUrlFileName("System/Acquisition/Lists_DownFile.aspx?FileName=" + Server.UrlEncode(ms.Title) + "&FileUrl=" + Server.UrlEncode(path)));
				Response.End();
			}
		}
	}
}
