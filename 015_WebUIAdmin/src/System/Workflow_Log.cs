/*
 * Renders the workflow log of one item as an HTML fragment: the static method asks the
 * business-layer Workflow_Log for the entries matching a type, class and article ID, and wraps
 * each entry in its own fieldset. Labels come from Language lookups, and the caller embeds the
 * returned string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

using Web.Model;
using Web.Model.Admin.Manager;
using Web.Model.Admin.System;
using Web.BLL;
using Web.BLL.Admin.Manager;
using Web.BLL.Admin.System;
using Web.Language;

using Base.Fun;

namespace Web.UI.Admin.System
{
    /// <summary>   
    /// 类名：Workflow_Log   
    /// </summary>   
    public class Workflow_Log
    {
        public Workflow_Log()
        {
        }

        public static string ReadWorkFlowLog(string Type, string ClassID, string ArtiID)
        {
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.System.Workflow_Log BLL = new Web.BLL.Admin.System.Workflow_Log();
            // Entries render in the order ReadList returns them, and an empty list yields an empty
            // string.
            List<Web.Model.Admin.System.Workflow_Log> Loglist = BLL.ReadList(Type, ClassID, ArtiID);
            foreach (Web.Model.Admin.System.Workflow_Log LL in Loglist)
            {
                str.Append("<fieldset style=\"padding:5px;margin:5px;\">");
                str.Append("<legend>" + LL.AddTime + "</legend>");
                // The user name and the content are passed through HtmlEncode before they join the
                // markup.
                str.Append("<b>" + Web.Language.Language.getKeyValue("操 作 人") + "：</b>" + WebUtility.HtmlEncode(LL.UserName) + "<br/>");
                str.Append("<b>" + Web.Language.Language.getKeyValue("审核步骤") + "：</b>" + LL.Step + "</br>");
                // Only the status "1" counts as passed; any other value is shown as rejected.
                str.Append("<b>" + Web.Language.Language.getKeyValue("操作状态") + "：</b>" + (LL.Status.Equals("1") ? Web.Language.Language.getKeyValue("通过") : Web.Language.Language.getKeyValue("驳回")) + "<br/>");
                str.Append(WebUtility.HtmlEncode(LL.Content));
                str.Append("</fieldset>");
            }
            return str.ToString();
        }
    }
}
