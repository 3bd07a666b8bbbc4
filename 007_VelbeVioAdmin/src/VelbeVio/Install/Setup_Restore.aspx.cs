/*
 * Lists the backup files in ~/DbBack as radio buttons and restores the one posted back as MdbName,
 * reporting the result through script alerts. .bak files use a native restore into the database
 * named by the "VelbeVio" connection. Other files go through Web.UI.Admin.System.DataBase.Restore.
 * After either restore succeeds, RestoreVelbeVio also runs, and only when both succeed does the
 * user go to Login.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Conn;
using Base.Fun;
using Base.IO;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Install
{
    public partial class Setup_Restore : System.Web.UI.Page
    {

        /// <summary>
        /// HTML for the file list, built on a plain request and rendered by the page markup.
        /// </summary>
        public string FileStr = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();

            string MdbName = Request.Form["MdbName"];
            if (!string.IsNullOrEmpty(MdbName))
            {
                string sitedir = Server.MapPath("~/");
                // GetFileName keeps only the final name segment. For example, a posted "sub/x.bak"
                // becomes "/DbBack/x.bak".
                MdbName = "/DbBack/" + System.IO.Path.GetFileName(MdbName);
                
                string VelbeVio = "VelbeVio";
                string ext = Base.IO.File.FileExt(MdbName);
                bool rtn = false;
                string err = "";
                // .bak files need a restore run by the database server itself, which is why the
                // listing notes that web and database must share a server.
                if (ext.ToLower().Equals("bak"))
                {
                    MdbName = sitedir + MdbName;
                    Base.DataBase.DataBase db = new Base.DataBase.DataBase(VelbeVio);
                    string dbname = db.ReadName();
                    try
                    {
                        rtn = db.RestoreDataBase(dbname, MdbName, ref err);
                    }
                    catch (Exception ex)
                    {
                        rtn = false;
                        err = ex.Message;
                    }
                    finally
                    {
                        db.Dispose();
                    }
                }
                else
                {
                    // No connection string or type is passed here; the restore works from the
                    // logical name "VelbeVio" and the site-relative path.
                    rtn = Web.UI.Admin.System.DataBase.Restore(VelbeVio, "", 0, MdbName, sitedir, "");
                }

                if (rtn)
                {
                    rtn = Web.UI.Admin.System.DataBase.RestoreVelbeVio(sitedir, VelbeVio, ref err);
                }

                if (rtn)
                {
                    JScript.AlertAndRedirect("数据库还原成功。", "Login.aspx");
                }
                else
                {
                    // A message from either restore step is shown first; otherwise a generic
                    // failure text is shown. Both paths go back one page to the list.
                    if (err.Length > 0)
                    {
                        JScript.Alert(err);
                        JScript.GoHistory(-1);
                    }
                    else
                    {
                        JScript.Alert("还原失败，请重试......");
                        JScript.GoHistory(-1);
                    }
                }
                // Ends the response so only the script output reaches the client.
                Response.End();
                return;
            }
            else
            {
                List<FileMessage> list = new List<FileMessage>();
                list = Base.IO.Dir.ReadDirFileArray("~/DbBack/", "*.bak");
                if (list.Count > 0)
                {
                    FileStr += "<p><h3>还原数据库文件————Web和数据库同一服务器才能还原</h3></p>";
                    int i = 0;
                    foreach (Base.IO.FileMessage item in list)
                    {
                        // The first entry is pre-checked. All buttons share the name MdbName, so
                        // exactly one file is posted. The name is URL-encoded in the value, and
                        // the .zip group uses MdbName_1_ ids so its ids differ from this group's.
                        FileStr += "<p><span style=\"float:right;\">" + item.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + (i == 0 ? "checked" : "") + " id=\"MdbName_" + i + "\" value=\"" + Server.UrlEncode(item.Name) + "\" /><label for=\"MdbName_" + i + "\">" + item.Name + "</label></p>";
                        i++;
                    }
                }
                list = Base.IO.Dir.ReadDirFileArray("~/DbBack/", "*.zip");
                if (list.Count > 0)
                {
                    FileStr += "<p><h3>还原系统备份文件</h3></p>";
                    int i = 0;
                    foreach (Base.IO.FileMessage item in list)
                    {
                        FileStr += "<p><span style=\"float:right;\">" + item.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + (i == 0 ? "checked" : "") + " id=\"MdbName_1_" + i + "\" value=\"" + Server.UrlEncode(item.Name) + "\" /><label for=\"MdbName_1_" + i + "\">" + item.Name + "</label></p>";
                        i++;
                    }
                }
            }
        }
    }
}
