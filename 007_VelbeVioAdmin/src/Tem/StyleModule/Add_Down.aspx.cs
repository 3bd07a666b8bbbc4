/*
 * Installs a downloaded style into the library given by MdbId, with action naming the style and
 * Dir passed along. If the style already exists and create is not "1", it asks the client through
 * StyleModuleIsExit instead of installing. After a successful install it either hands the new
 * style id to the calling window's script or shows an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Web.Language;
using Base.Fun;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Add_Down 的摘要说明
    /// </summary>
    public partial class Add_Down : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string MdbId = Fetch.getpost("MdbId");
            string action = Fetch.getpost("action");
            string dir = Fetch.getpost("Dir");
            string iswin = Fetch.getpost("iswin");
            string objid = Fetch.getpost("objid");

            // A non-empty action and a MdbId that passes fun.pnumeric are both required; otherwise
            // a parameter error alert is written.
            if (action.Length > 0 && fun.pnumeric(MdbId))
            {
                string create = Fetch.getpost("create");
                string newcreate = Fetch.getpost("newcreate");
                // A create value of "1" forces the install even when WwwDowhStyleIsexit reports
                // the action as already present.
                if (create.Equals("1") || !Web.UI.Admin.Tem.StyleModule.WwwDowhStyleIsexit(action))
                {
                    string mess = "";
                    string styleid = "";

                    // mess and styleid come back by ref. mess is shown on failure, and styleid
                    // decides whether the window script path can run.
                    if (Web.UI.Admin.Tem.StyleModule.WwwDowhStyle(MdbId, action, dir, newcreate, ref mess, ref styleid))
                    {
                        if (iswin.Length > 0 && fun.pnumeric(styleid))
                        {
                            // The script closes UploadFileMessDiag if it exists and passes MdbId,
                            // the new styleid and the encoded objid to AddStyleModleSave.
                            Response.Write("<script type=\"text/javascript\">if(UploadFileMessDiag){UploadFileMessDiag.close();}AddStyleModleSave(0, '" + MdbId + "', '" + styleid + "', '','" + HttpUtility.JavaScriptStringEncode(objid) + "');</script>");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("已下载安装完成。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(mess);
                    }
                }
                else
                {
                    // action and iswin are joined with "&iswin=" into one argument. MdbId is
                    // written unquoted but has already passed fun.pnumeric.
                    Response.Write("<script type=\"text/javascript\">StyleModuleIsExit('" + HttpUtility.JavaScriptStringEncode(action) + "&iswin=" + HttpUtility.JavaScriptStringEncode(iswin) + "','" + HttpUtility.JavaScriptStringEncode(dir) + "'," + MdbId + ")</script>");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            // Response.End runs on every path, so no page markup follows the script or alert.
            Response.End();
        }
    }
}
