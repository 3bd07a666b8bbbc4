/*
 * Asks the plugin catalog about the plugins named in PlusString and, if it answers, writes a
 * confirm dialog listing them. The XML reply is read with XmlHelper: each list/name node becomes a
 * table row, and each record's id, path and version are joined with commas, URL-encoded and
 * separated by '|'. Confirming the dialog sends that string to Lists_Down.aspx, which downloads
 * and installs each entry. An empty PlusString or an empty reply produces an empty response.
 */
using System;
using System.Linq;
using System.Text;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Language;
using Base.Network;
using Base.Xml;
using VelbeVio.Window;
using System.Web;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists_InsertReady : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            //数据主标识
            string PlusString = Fetch.getpost("PlusString");
            // Leading and trailing commas are trimmed before encoding, so ",3,7," is sent as
            // "3,7".
            if (!string.IsNullOrEmpty(PlusString))
            {
                //获取插件信息
                string content = Down.DownloadContent("http://plugins.vendor.example/catalog/?Action=" + HttpUtility.UrlEncode(PlusString.Trim(new char[] { ',' })));
                //判断是否有信息
                if (!string.IsNullOrEmpty(content))
                {
                    XmlHelper xh = new XmlHelper("", content);
                    StringBuilder HtmlImportsInstallOne = new StringBuilder();
                    // The row count comes from list/name, and list/id, list/path and list/version
                    // are read at the same index, so they must line up with the names.
                    int nodeCount = xh.GetNodeListLength("list/name");//判断几条记录
                    StringBuilder JsonNames = new StringBuilder();
                    HtmlImportsInstallOne.Append("<div style=\"width:410px;height:180px;overflow-y:auto;overflow-x:hidden\"><table class=\"table StyleView\" id=\"HtmlImportsInstallOne\" width=\"100%\" valign=\"top\">");
                    HtmlImportsInstallOne.Append("<tr><th colspan=\"3\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>" + Language.getKeyValue("所需插件") + "</b></th></tr>");
                    HtmlImportsInstallOne.Append("<tr><th align=\"center\" width=\"60\"><b>" + Language.getKeyValue("序号") + "</b></th><th align=\"center\"><b>" + Language.getKeyValue("标识码") + "</b></th><th align=\"center\"><b>" + Language.getKeyValue("名称") + "</b></th></tr>");
                     for (int i = 0; i < nodeCount; i++)
                     {
                        // Row ids and the visible numbers start at 1, while the XML index i starts
                        // at 0.
                        HtmlImportsInstallOne.Append("<tr id=\"HtmlImportsInstallOne_Plus_" + (i + 1) + "\"><td align=\"left\">&nbsp;&nbsp;" + (i + 1) + "</td><td>" + xh.GetValue("list/id", i) + "</td><td>&nbsp;&nbsp;" + xh.GetValue("list/name", i) + "</td></tr>");
                        // Each record is encoded as a whole, so its commas become %2c. For id 5,
                        // path p5 and version 1.0, the entry is 5%2cp5%2c1.0 followed by '|'.
                        JsonNames.Append(HttpUtility.UrlEncode(xh.GetValue("list/id", i) + "," + xh.GetValue("list/path", i) + "," + xh.GetValue("list/version", i)) + "|");
                     }
                     // After the table closes, the markup is turned into a JavaScript string by
                     // JScript.htmltojavascriptNoD for Dialog.confirm, and the trailing '|' is
                     // trimmed so Lists_Down gets no empty last entry.
                     HtmlImportsInstallOne.Append("</table></div>");
                     //采用信息框，确定导入
                     Response.Write("<script type=\"text/javascript\">Dialog.confirm(\"" + JScript.htmltojavascriptNoD(HtmlImportsInstallOne.ToString()) + "\", function(){AjaxFun('Plus/Management/Lists_Down.aspx', 'id=" + JsonNames.ToString().TrimEnd(new char[]{'|'}) + "', '" + Language.getKeyValue("正在下载安装，请稍候......") + "');}, null, 500, 200, \"" + Language.getKeyValue("确定") + "\", \"" + Language.getKeyValue("取消") + "\");</script>");
                }
            }
            Response.End();
        }//end Page_Load
    }//end class
}
