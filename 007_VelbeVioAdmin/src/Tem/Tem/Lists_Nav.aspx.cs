/*
 * Serves the navigation style picker. When a Path is given, it returns that style's CSS with every
 * url() reference rewritten to an absolute path. When no Path is given, it returns option markup
 * built from Template/nav/nav.xml. Either way the response ends after the write.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelbeVio.Admin.Tem.Tem
{
    public partial class Lists_Nav : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Path = Base.Fun.Fetch.getpost("Path");
            string m = Base.Fun.Management.RealDirectory();  
            
            if (Path.Length > 0)//获取样式
            {
                 // The path is built from the site's real directory, so Path names a folder under
                 // Template/nav/.
                 string value = Base.IO.File.ReadFile(m+"Template/nav/" + Path + "/css.css");               
                    // Quotes are removed from url() references first, so the later prefix is
                    // inserted the same way for each form. For example, url('img/a.png') becomes
                    // url(img/a.png) and then url(/Template/nav/{Path}/img/a.png).
                    value = value.Replace("url('", "url(");
                    value = value.Replace("url(\"", "url(");
                    value = value.Replace("')", ")");
                    value = value.Replace("\")", ")");
                     string newpath = "/Template/";
                    Web.Model.Admin.System.SiteInfo siM = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    // When second domains are enabled and a model domain URL is set, that URL
                    // replaces "/Template/" as the base. It is joined directly with "nav/", so it
                    // must provide its own trailing separator.
                    if (siM.IsOpenSecondDomain == 1 && siM.ModelDomainUrl.Length > 0)
                    {
                        newpath = siM.ModelDomainUrl;
                    }
                    value = value.Replace("url(", "url(" + newpath + "nav/" + Path + "/");
                    Response.Write(value);
                
            }
            else
            {
                // Without a Path, an option list is built instead: a placeholder option with an
                // empty value, then one optgroup per /root/lists/group node.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                
                    sb.Append("<option value=\"\">"+Web.Language.Language.getKeyValue("请选择样式")+"</option>");
               
                Base.Xml.XmlHelper x = new Base.Xml.XmlHelper("", Base.IO.File.ReadFile(m+"Template/nav/nav.xml"));
                //获取样式
                System.Xml.XmlNodeList xnl = x.GetNodeList("/root/lists/group");
                foreach (System.Xml.XmlNode xn in xnl)
                {
                    sb.Append("<optgroup label=\"" + xn.Attributes["name"].Value + "\">");
                    foreach (System.Xml.XmlNode xnn in xn.ChildNodes)
                    {
                        // Each child node's inner text becomes the option value and its name
                        // attribute becomes the visible label.
                        sb.Append("<option value=\"" + xnn.InnerText + "\">" + xnn.Attributes["name"].Value + "</option>");

                    }
                    sb.Append("</optgroup>");
                }
                // The helper is disposed only after all nodes have been read.
                x.Dispose();
                Response.Write(sb.ToString());
            }
            Response.End();
        }
    }
}
