/*
 * Fills the main admin page's header values for a logged-in user and keeps the HtmlPathDepth
 * setting in step with the directory the admin runs from. Requests must pass fun.IsSelfRefer and
 * fun.ispost. After the login check, it reads the user name, group name and last-login details,
 * then compares HtmlPathDepth with Management.GetDirectory(). At "/", depth is set to 1 and the
 * site's domain settings are checked; an error script is written if they are incomplete.
 * Elsewhere, depth is set to 0. Users who are not logged in are sent to WindowsReturn.Login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.Fun;
using VelbeVio.Window;
using Base.Xml;
namespace VelbeVio.Admin
{
    public partial class Main : System.Web.UI.Page
    {
        /// <summary>
        /// Site settings are read when the page object is constructed, before Page_Load runs its
        /// request checks.
        /// </summary>
        protected Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
        protected string userName = "";
        protected string groupName = "";
        protected string LastLoginTime = "";
        protected string LoginTimes = "";
        protected string LoginIp = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Base.Fun.fun.IsSelfRefer() || !Base.Fun.fun.ispost())
            {
                Response.End();
                return;
            }
            if (Users.CheckLogin())
            {
                Web.Model.Admin.Manager.UserLogin userinfo = Users.GetUserInfo();
                userName = userinfo.UserName;
                groupName = Users.GetGroupName(userinfo.RoleIDS);
                Users Bll = new Users();
                Web.Model.Admin.Manager.Users user = Bll.View(userinfo.UserID);
                LastLoginTime = user.LastLoginTime;
                LoginTimes = user.LoginTimes.ToString();
                LoginIp = user.LastLoginIP;
                // HtmlPathDepth is parsed as an int so it can be compared with the depth each
                // branch below requires.
                int locat = int.Parse(fun.IsZero(fun.getapp("HtmlPathDepth")));
                if (Management.GetDirectory().Equals("/"))
                {
                    if (locat != 1)
                    {
                        // Config(0) is changed and saved only when the stored depth differs, so
                        // repeated page loads leave the config alone.
                        Config c = new Config(0);
                        c.modifyElement("HtmlPathDepth", "1");
                        c.modifyElement("FCKeditor:UserFilesWebPath", site.PicDomainUrl);
                        c.saveConfigDoc();
                    }
                    // An IsOpenSecondDomain of 0 gives an error dialog. Otherwise the Js, Model
                    // and Pic domain URLs must all be non-empty, or a second error dialog is
                    // written.
                    if (site.IsOpenSecondDomain.Equals(0))
                    {
                        Response.Write("<script type=\"text/javascript\">var str=\"" + Language.getKeyValue("后台单独域名了，请进入【系统设置->网站配置->网站信息设置->访问管理】中开启单独访问地址。") + "\";LoadWarting(\"" + Language.getKeyValue("错误") + "\",str, \"error\", 0, '',null,null,400,WindowsReturnHeight(str),1);</script>");
                        return;
                    }
                    else if (site.JsDomainUrl.Length == 0 || site.ModelDomainUrl.Length == 0 || site.PicDomainUrl.Length == 0)
                    {
                        Response.Write("<script type=\"text/javascript\">var str=\"" + Language.getKeyValue("后台单独域名了，请进入【系统设置->网站配置->网站信息设置->访问管理】设置各访问地址。") + "\";LoadWarting(\"" + Language.getKeyValue("错误") + "\", str, \"error\", 0, '',null,null,400,WindowsReturnHeight(str),1);</script>");
                        return;
                    }
                }
                else
                {
                    if (locat != 0)
                    {
                        Config c = new Config(0);
                        c.modifyElement("HtmlPathDepth", "0");
                        if (site.PicDomainUrl.Length > 0)
                        {
                            c.modifyElement("FCKeditor:UserFilesWebPath", site.PicDomainUrl);
                        }
                        else
                        {
                            // Without a PicDomainUrl, the editor's upload path element is removed
                            // rather than set to an empty string.
                            c.removeElement("FCKeditor:UserFilesWebPath");
                        }
                        c.saveConfigDoc();
                    }
                }
            }
            else
            {
                WindowsReturn.Login();
                Response.End();
            }
        }
    }
}
