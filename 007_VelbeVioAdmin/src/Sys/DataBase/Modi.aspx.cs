/*
 * Compresses the database named by MdbName with Compression and alerts success or failure. An
 * exception's message is shown with its single quotes turned into spaces. The using block disposes
 * the database object on every path, and an empty name gets the parameter-error alert.
 */
using System;
using Base.DataBase;
using Base.Fun;
using Web.Language;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Modi : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string mdbname = Fetch.getpost("MdbName");
            if (mdbname.Length > 0)
            {
                using (Base.DataBase.DataBase DataBase = new Base.DataBase.DataBase(mdbname))
                {
                    try
                    {
                        // The very long script timeout stops ASP.NET from aborting a slow
                        // compression partway.
                        Server.ScriptTimeout = 9000000;
                        if (DataBase.Compression())
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("数据库压缩成功。"));
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库压缩失败（可能没有权限）。"));
                        }
                    }
                    catch (Exception ex)
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, ex.Message.Replace("'", " "), true);
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
