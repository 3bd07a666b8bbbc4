/*
 * Builds the HTML strip of extra tools shown under an editor: a Word file input, a batch image
 * upload button and a batch image select button, each bound to the given editor ID. When IsOpen is
 * false nothing is appended and an empty string is returned. The upload button also carries a
 * per-user token built from the client IP, user ID, the user's passport value, site version and
 * current time. That token is compressed and URL-encoded before it goes into the onclick script.
 */
using System;
using System.Text;
using Base.Fun;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
using System.Web;

namespace Web.UI
{
    public class Editor
    {
        /// <summary>
        /// 增加批量图片,涂鸦,WORD导入等功能
        /// </summary>
        /// <param name="IsOpen"></param>
        /// <param name="EditorID"></param>
        /// <returns></returns>
        public static string AddFunction(Boolean IsOpen, string EditorID)
        {
            StringBuilder sb = new StringBuilder();
            if (IsOpen)
            {
                sb.Append("<div style=\"clear:both;padding-top:3px;\">");
                //word导入
                sb.Append("<div style=\"float:left;padding-right:10px;\"><input type=\"file\" title=\"" + Web.Language.Language.getKeyValue("导入Word文档到编辑器") + "\" data-call=\"InsertWordFileZip\" data-ext=\"|doc|docx|\" data-parameter=\"" + EditorID + "\" icon=\"icon-save\" /></div>");

                SiteInfo siteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                UserLogin userinfo = Web.UI.Admin.Manager.Users.GetUserInfo();
                string Passports = Web.UI.Admin.Manager.Users.ViewPass(userinfo.UserID);

                string UserInfo = fun.GetRealIP() + "_" + userinfo.UserID + "_" + Passports + "_" + siteInfo.VerSion + "_" + DateTime.Now.ToString();
                UserInfo = Zip.Compress(UserInfo);
                UserInfo = HttpUtility.UrlEncode(UserInfo);
                //图片批量上传
                sb.Append("<div style=\"float:left;padding-right:10px;\"><input type=\"button\" value=\"" + Web.Language.Language.getKeyValue("图片批量上传") + "\" onclick=\"EditorAddMorePic('" + UserInfo + "', '" + EditorID + "','" + siteInfo.UpFileExt + "', '" + siteInfo.UpFileSize + "');\" icon=\"icon-pictures\" /></div>");
                //图片批量选择
                sb.Append("<div style=\"float:left;padding-right:10px;\"><input type=\"button\" value=\"" + Web.Language.Language.getKeyValue("图片批量选择") + "\" onclick=\"EditorSelectMorePic('" + EditorID + "','" + siteInfo.UpFileExt + "', '" + siteInfo.UpFileSize + "');\" icon=\"icon-pictures_thumbs\" /></div>");
                sb.Append("</div>");

            }
            return sb.ToString();
        }
    }
}
