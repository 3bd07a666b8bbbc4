/*
 * Builds header values for a logged-in administrator: the user name, the group name from the role
 * ids, and, when the site setting IsCreateHtml equals 1, a generate-column link plus a pop-up menu
 * script collected in createCate.
 */
using System;
using System.Text;
using System.Web.UI;
using Base;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;

namespace VelbeVio.Admin
{
    public class UserMess : System.Web.UI.Page
    {
        protected StringBuilder createCate = new StringBuilder();
        /// <summary>
        /// Inline style that hides an element; it is cleared only when IsCreateHtml is 1 and
        /// IsConsole is "1".
        /// </summary>
        protected string DisplayRun = " style=\"display:none;\"";
        protected string groupName = "";
        protected string userName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request that fails fun.IsSelfRefer or fun.ispost ends here with nothing written.
            if (!fun.IsSelfRefer() || !fun.ispost())
                Response.End();
            if (Users.CheckLogin())
            {
                var Model = Users.GetUserInfo();
                userName = Model.UserName;
                groupName = Users.GetGroupName(Model.RoleIDS);

                var BLL = new SiteInfo();
                var info = BLL.GetInfo();
                if (info.IsCreateHtml.Equals(1))
                {
                    createCate.Append("<a href=\"\" id=\"BannerCategoryClass\" onclick=\"CategoryCreate('','Class');return false;\">" + Web.Language.Language.getKeyValue("生成栏目") + "</a>");
                    createCate.Append("<script type=\"text/javascript\">var m1 = new popUpMenu([{ text: '" + Web.Language.Language.getKeyValue("生成内容") + "', ico: 'images/icon/application_view_detail.png', cmd: function() { CategoryCreate('','Content');} }], null, null, \"Category_Create\");menuAdmin.init(\"Category_Create\").add($id('BannerCategoryClass'), m1, -3, 5);</script>");
                    if (info.IsConsole.Equals("1")) DisplayRun = "";
                }
            }
            else
            {
                // Without a login the login reply is written and the request ends.
                Window.WindowsReturn.Login();
                Response.End();
            }
        }
    }
}
