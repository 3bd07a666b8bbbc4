/*
 * Handles three template-list actions chosen by the action parameter, each one answering a single
 * request. Every branch finishes with Response.End, so no page markup follows its output.
 * "property" passes id to Web.UI.Admin.Tem.List.Property and reports the result as an alert.
 * "isnoclasscss" calls SetIsNoClassCss, rebuilds CSS with CreateCss and writes back a flag.
 * "isyes" calls Property and echoes the record's Issys value; any other action ends the response
 * with no output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.System;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Content;
using Web.BLL.Admin.Content;
using Base.Fun;
using Web.Language;
using Web.UI.Html;
using CmsHtml.Model;
using VelbeVio.Window;
using Base.IO;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            // Only this branch checks id with fun.pnumericArray; the other two branches check the
            // same parameter with fun.pnumeric.
            if (action.Equals("property"))
            {
                if (fun.pnumericArray(id))
                {
                    Web.UI.Admin.Tem.List TemList = new Web.UI.Admin.Tem.List();
                    if (TemList.Property(id))
                    {
                        // The success alert uses the overload with a leading true, while the
                        // failure alerts below pass only the message.
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改属性成功。"));
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            else if (action.Equals("isnoclasscss"))
            {
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.List TemList = new Web.UI.Admin.Tem.List();
                    if (TemList.SetIsNoClassCss(id))
                    {
                        // CreateCss runs only after SetIsNoClassCss succeeds. The record is read
                        // again after both calls, so the value written comes from the stored state
                        // after the change.
                        Web.UI.Admin.Tem.List.CreateCss("0", id);
                        Web.Model.Admin.Tem.List info = TemList.View(id);
                        // Writes the inverse of the stored IsNoClassCss: "1" gives "0", and any
                        // other value, such as "0" or an empty string, gives "1".
                        Response.Write(info.IsNoClassCss.Equals("1") ? "0" : "1");
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("模板属性调入出错。"));
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("模板属性调入出错。"));
                    Response.End();
                }
            }
            else if (action.Equals("isyes"))
            {
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.List TemList = new Web.UI.Admin.Tem.List();
                    // Makes the same Property call as the "property" branch, but on success the
                    // caller gets the raw Issys text back instead of an alert.
                    if (TemList.Property(id))
                    {
                        Web.Model.Admin.Tem.List info = TemList.View(id);
                        Response.Write(info.Issys);
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("模板属性调入出错。"));
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("模板属性调入出错。"));
                    Response.End();
                }
            }
            else
            {
                Response.End();
            }
        }
    }
}
