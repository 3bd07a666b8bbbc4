/*
 * Checks whether an installed plugin has a newer, compatible release and, if so, hands off to the
 * download page. The plugin record is looked up by the posted id. An XML manifest for its PlusID
 * is then fetched from the remote update service. The manifest's version, path, sql and minver
 * values are run through three checks in order: database compatibility, the minimum host version,
 * and whether the release is newer. Any failed check shows an alert. Every path that does not
 * transfer ends the response here without rendering the page.
 */
using System;
using System.Data;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.Plus;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists_Upgrade : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");

            // Only a numeric id is looked up; any other value falls straight through to
            // Response.End with no output.
            if (fun.pnumeric(id))
            {
                //从网络获取最新版本号 
                Web.BLL.Admin.Plus.Management pm = new Web.BLL.Admin.Plus.Management();
                Web.Model.Admin.Plus.Management pmodel = pm.View(id);
                if (pmodel != null)
                {
                    // An empty download skips every check silently, so an unreachable update
                    // server gives no alert.
                    string r = Base.Network.Down.DownloadContent("http://plugins.cms-vendor.example/update/?Action=" + pmodel.PlusID);
                    if (!string.IsNullOrEmpty(r))
                    {
                        Base.Xml.XmlHelper x = new Base.Xml.XmlHelper("", r);
                        string NewVersion = fun.IsZero(x.GetValue("list/version"));
                        string NewPath = x.GetValue("list/path");
                        string NewSqlStaus = x.GetValue("list/sql");
                        // minver is parsed as a double so it can be compared numerically with the
                        // site version string in the check below.
                        double needver = Double.Parse(fun.IsZero(x.GetValue("list/minver")));

                        SiteInfo sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();

                        // The XML helper is released once every value has been read from the
                        // manifest.
                        x = null;
                        if (Web.UI.Admin.Plus.Management.IsSqlVersion(NewSqlStaus, ""))
                        {
                            // Example: minver 2.0 with site version 2.1 passes; site version 1.9
                            // shows the too-old alert with both numbers.
                            if (Double.Parse(sinfo.VerSion) >= needver)
                            {
                                // Example: manifest version 1.3 against installed 1.2 transfers;
                                // an equal or lower version shows the already-current alert.
                                if (Double.Parse(NewVersion) > Double.Parse(pmodel.Version))
                                {
                                    // The plugin id, download path and new version are joined with
                                    // commas into one URL-encoded id. The download page receives
                                    // them in that order.
                                    Server.Transfer("Lists_Down.aspx?id=" + Server.UrlEncode(pmodel.PlusID + "," + NewPath + "," + NewVersion));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("插件已是最新版本，无需升级。"));
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：主程序版本过低[{0}]，插件[{1}]，请升级到最新版本。"), sinfo.VerSion, needver.ToString()));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("适用的数据库版本与网站数据库不符。"));
                        }
                    }
                }
            }
            Response.End();
        }
    }
}
