/*
 * Serves an admin request that either returns a container style sheet or writes script that fills
 * two picker lists. With action "read", it joins a container folder's index.css with the css of
 * the matching list entry in html.xml and points every url() at the template base. Otherwise it
 * builds radio lists of velbevio_ container folders and of html.xml list entries, and injects each
 * through a jQuery html() call on elements named from objid. Both paths take the image base from
 * site info when a second domain is on, and both end the response.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.Tem.Tem
{
    public partial class Lists_System : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        	string m = Base.Fun.Management.RealDirectory();
            string action = Base.Fun.Fetch.getpost("action");
            string tagName = Base.Fun.Fetch.getpost("TagName");
            string className = Base.Fun.Fetch.getpost("ClassName");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (action.Equals("read"))
            {
                // The folder comes straight from TagName, and the list css found below is appended
                // after this file's text.
                string css=Base.IO.File.ReadFile(m+"Template/containers/" + tagName + "/index.css");
                Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper("",Base.IO.File.ReadFile(m+"Template/containers/html.xml"));
                int nodecount = xml.GetNodeLength("lists");
                for (int i = 0; i < nodecount; i++)
                {
                    // Only the first list whose class equals ClassName is added; if none matches,
                    // css stays as index.css alone.
                    if (xml.GetAttributeValue("/root/lists/list", i, "class").Equals(className))
                    {
                        css += "\r\n" + xml.GetValue("/root/lists/list", i, "css");
                        break;
                    }
                }
                xml.Dispose();
                // Quotes are stripped so that one later replace of "url(" can prefix every path
                // alike, e.g. url('a.png') becomes url(a.png), then
                // url(/Template/containers/X/a.png).
                css = css.Replace("url('", "url(");
                css = css.Replace("url(\"", "url(");
                css = css.Replace("')", ")");
                css = css.Replace("\")", ")");
                // With a second domain enabled, ModelDomainUrl replaces this base, so it must end
                // where "containers/" can follow.
                string newpath = "/Template/";
                Web.Model.Admin.System.SiteInfo siM = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (siM.IsOpenSecondDomain == 1 && siM.ModelDomainUrl.Length > 0)
                {
                    newpath = siM.ModelDomainUrl;
                }
                css = css.Replace("url(", "url(" + newpath + "containers/" + tagName + "/");
                Response.Write(css);
            }
            else
            {
                // objid is JavaScript-encoded because it is written inside double-quoted script
                // strings.
                string id = HttpUtility.JavaScriptStringEncode(Base.Fun.Fetch.getpost("objid"));
                List<string> dirlist = Base.IO.Dir.ReadDir(m+"Template/containers");
                string thempath = "/Template/containers/";
                Web.Model.Admin.System.SiteInfo siM = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (siM.IsOpenSecondDomain == 1 && siM.ModelDomainUrl.Length > 0)
                {
                    thempath= siM.ModelDomainUrl+"containers/";
                }
                sb.Append("<ul style=\"padding:5px 0;height:500px;overflow:hidden;overflow-y:auto;\">");
                int n = 0;
                int thisn = 0;
                foreach (string str in dirlist)
                {
                	// Only velbevio_ folders count, so n and the radio ids stay consecutive.
                	if(str.StartsWith("velbevio_"))
                	{
                		Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper("",Base.IO.File.ReadFile(m+"Template/containers/" + str + "/layout.xml"));
                    	// The radio value joins the folder name and layout.xml's top "exist"
                    	// attribute with a comma; it is checked when the folder equals TagName
                    	// ignoring case.
                    	sb.Append("<li style=\"float:left;width:125px;height:110px;text-align:center;\"><label for=\"SystemTemList_" + n.ToString() + "\"><img src=\""+ thempath + str + "/thumb.gif\" width=\"90\" height=\"70\"/></label><br/><input type=\"radio\" name=\"SystemTemList\" value=\"" + str +"," + xml.GetAttributeValue("/root/layout/top", "exist") + "\" "+ (string.Compare(tagName, str, true)==0 ? " checked=\"checked\"" : "") +" id=\"SystemTemList_" + n.ToString() + "\"><label for=\"SystemTemList_"+ n.ToString() + "\">"+
                    xml.GetValue("/root/name")+"</label></li>");
                    xml.Dispose();
                    if (string.Compare(tagName, str, true) == 0)
                    {
                        // thisn is the 1-based position of the selected folder, or 0 when none
                        // matches.
                        thisn = n + 1;
                    }
                    n++;
                	}
                    
                }
                if (thisn > 8)
                {
                    // Integer division sets the scroll in 110 px rows, e.g. thisn 20 gives
                    // (13/7)*110 = 110.
                    sb.Append("<script type=\"text/javascript\">$('#SystemTemListUI ul').eq(0).scrollTop(" + ((thisn - 7) / 7 * 110) + ");</script>");
                }
                sb.Append("</ul>");
                Response.Write("<script type=\"text/javascript\">");
                // The list HTML is converted to string content for the script and placed in the
                // element id + "tab1".
                Response.Write("$(\"#" + id + "tab1\").html(\"" + Base.Fun.JScript.htmltojavascriptNoD(sb.ToString()) + "\");");
                // The builder is cleared so the style list starts empty.
                sb.Remove(0, sb.Length);
                sb.Append("<ul style=\"padding:5px 0;height:220px;overflow:hidden;overflow-y:auto;\">");
                Base.Xml.XmlHelper x = new Base.Xml.XmlHelper("",Base.IO.File.ReadFile(m+"Template/containers/html.xml"));
                int nodecount1 = x.GetNodeLength("lists");
                string cname="";
                for (int i = 0; i < nodecount1; i++)
                {
                    cname = x.GetAttributeValue("/root/lists/list", i, "class");
                    // Value joins the class and style attributes; matching ClassName here is
                    // case-sensitive, unlike the folder match.
                    sb.Append("<li style=\"float:left;width:140px;height:110px;text-align:center;\"><label for=\"SystemStyleList_" + i.ToString() + "\"><img src=\"" + thempath + "images/" + x.GetAttributeValue("/root/lists/list", i, "pic") + "\" width=\"90\" height=\"70\"/></label><br/><input type=\"radio\""+(cname.Equals(className)?" checked=\"checked\"":"")+" name=\"SystemStyleList\" value=\"" + cname + "," + x.GetAttributeValue("/root/lists/list", i, "style") + "\" id=\"SystemStyleList_" + i.ToString() + "\"><label for=\"SystemStyleList_" + i.ToString() + "\">" +
                    x.GetAttributeValue("/root/lists/list", i, "name")+"</label></li>");
                }
                x.Dispose();
                sb.Append("</ul>");
                Response.Write("$(\"#" + id + "tab3List\").html(\"" + Base.Fun.JScript.htmltojavascriptNoD(sb.ToString()) + "\");");
                Response.Write("</script>");
                
            }
            // Ending the response keeps page markup out of the written css or script.
            Response.End();
        }
    }
}
