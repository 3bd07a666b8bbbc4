/*
 * Reads and saves the auto-delete settings of an automatic task whose Type comes from the request.
 * On save, it stores delday wrapped in <del> and the URL-encoded AutoTime wrapped in <timecontent>
 * through AutoTask.Update, then alerts. If the AutoTimePlay app setting is numeric, it also sets
 * the #icon_AutoTaskbutton label; otherwise the alert adds a note about turning on the scheduled
 * task. On load, it reads the task and parses both fragments back into del and timecontent for the
 * form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Web.UI.Admin.Manager;
using Web.Language;
using VelbeVio.Window;
using Base.Fun;
using Base.Xml;
using Web.UI.Admin.System;
namespace VelbeVio.Admin.Manager.Log
{
    public partial class Del_Log : Web.UI.Permissions
    {
        protected string action="";
        protected string del="";
        protected string timecontent = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
            string Type = Fetch.getpost("Type");
            if (action.Equals("save"))
            {
                timecontent = Fetch.getpost("AutoTime");
                del = Fetch.getpost("delday");
                AutoTask Bll = new AutoTask();
                // Only timecontent is URL-encoded before being wrapped; del is stored as posted.
                Web.Model.Admin.System.AutoTask Model = new Web.Model.Admin.System.AutoTask("", Type, "0", "<del>" + del + "</del>", "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent>");
                Bll.Update(Model);
                if (fun.pnumeric(fun.getapp("AutoTimePlay")))
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动删除功能已经成功保存。"));
                    Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val(\"" + AutoTask.ReadRunTime(Type,"", Language.getKeyValue("设置自动删除功能")) + "\");</script>");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("自动删除功能已经成功保存。") + "<br/><font color=\"red\">" + Language.getKeyValue("注：请开启“设置-自动任务-定时任务”中的功能。") + "</font>",true);
                }
                Response.End();
                return;
            }
            else
            {
                AutoTask Bll = new AutoTask();
                Web.Model.Admin.System.AutoTask Model = new Web.Model.Admin.System.AutoTask();
                Model.Type = Type;
                // Read gets a model with only Type set, and its result replaces Model.
                Model = Bll.Read(Model);
                string Content = Model.Content;
                if (!string.IsNullOrEmpty(Content))
                {
                    XmlHelper _xmlHelper = new XmlHelper("", Content);
                    // Both values are URL-decoded on read, which reverses the encoding applied to
                    // timecontent on save.
                    del = Server.UrlDecode(_xmlHelper.GetValue("del"));
                    _xmlHelper.Dispose();
                }
                string AutoTime = Model.AutoTime;
                if (!string.IsNullOrEmpty(AutoTime))
                {
                    XmlHelper _xmlHelper = new XmlHelper("", AutoTime);
                    timecontent = Server.UrlDecode(_xmlHelper.GetValue("timecontent"));
                    _xmlHelper.Dispose();
                }
                // A missing or non-numeric del falls back to "7" for the form.
                if (!fun.pnumeric(del))
                {
                    del = "7";
                }
            }
        }
    }
}
