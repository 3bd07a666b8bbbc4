/*
 * Builds a script block as a string that, when run in the browser, swaps in a fresh pop-up user
 * menu with password-change and logout entries plus a shared list of basic items.
 */
using System.Web;
using Web.Language;

namespace Web.UI.Admin.Manager
{
    public class UserMenu
    {
        /// <summary>
        /// The user name appears only in the password window's title.
        /// </summary>
        public static string UserMenuStr(string userName)
        {//个人菜单
            global::System.Text.StringBuilder strb = new global::System.Text.StringBuilder();
            // Removing the old menu and the userAdMenu elements first keeps repeated output from
            // stacking menus. The user name is JavaScript-encoded, but the translated labels and
            // basicMenuList's text are inserted raw. basicMenuList's text goes straight into the
            // array after the separator item.
            strb.Append("    <script type=\"text/javascript\">\r\n    menuAdmin.del(\"userAdMenuView\");\r\n    $(\".userAdMenu\").remove();\r\n    var userAdMenuView = new popUpMenu([\r\n        {\r\n            text: '修改密码', ico: 'images/icon/user_edit.png', cmd: function () {\r\n                CreateWindow('Manager/MyInfo/Modi_Pass.aspx', \"" + Web.Language.Language.getKeyValue("修改密码") + "【" + HttpUtility.JavaScriptStringEncode(userName) + "】\", 'Manager/MyInfo/Modi_Pass.aspx?action=save', 400, 95, 'UsersPassModi')\r\n            }\r\n        },\r\n        {\r\n            text: '退出登录', ico: 'images/icon/user_go.png', cmd: function () {\r\n                Dialog.confirm('" + Web.Language.Language.getKeyValue("您确定要退出登录吗？") + "', function () { UserLogOut(); });\r\n            }\r\n        },{ line: true },\r\n        " + MenuClass.basicMenuList() + "\r\n    ], null, null, 'userAdMenuView',' userAdMenu');\r\n    menuAdmin.init('userAdMenuView').add($id('userAdMenu'), userAdMenuView);\r\n</script>");
            return strb.ToString();
        }
    }
}
