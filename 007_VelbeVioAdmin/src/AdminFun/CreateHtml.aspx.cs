/*
 * Starts static page generation for the requested action, either by queuing it as a console task
 * or by generating it within the request. Either way it answers with an alert.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;

namespace VelbeVio.Admin.AdminFun
{
    /// <summary>
    /// 生成静态页：接收 CreateHtml({...}) 所带的参数(action、classid、specialid、id、ClassType...)，
    /// 站点信息为控制台生成时写入 RunFile 由 CmsHtmlCmd 生成，否则在本次请求中生成
    /// </summary>
    public partial class CreateHtml : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Length == 0)
            {
                return;
            }
            // Uses the raw form string when fields were posted, else the query string, so the
            // parameters reach the generator unchanged.
            string QueryString = Request.Form.Count > 0 ? Request.Form.ToString() : Request.QueryString.ToString();
            string Type = "", IDString = "";
            //不能识别的生成类型
            if (Web.UI.Admin.CreateArti.ActionName(QueryString, ref Type, ref IDString).Equals(action))
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            // When IsConsole is "1", the work is handed to a background task under the current
            // user instead of running now.
            if (new Web.UI.Admin.System.SiteInfo().GetInfo().IsConsole.Equals("1"))
            {
                Web.UI.Admin.Arti.CreateConSole(UserID, QueryString, "");
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("已加入后台生成任务。"));
            }
            else
            {
                // A long script timeout, in seconds, lets large generation runs finish within this
                // request.
                Server.ScriptTimeout = 90000;
                Web.UI.Admin.CreateArti.Create(QueryString, "", "");
                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("生成完成。"));
            }
            Response.End();
        }
    }
}
