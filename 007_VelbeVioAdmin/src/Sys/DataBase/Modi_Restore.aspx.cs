/*
 * Restores a database from a backup file on a "save" request. Type "bak" restores through
 * RestoreDataBase on the file under the site's physical root. Any other type uses DataBase.Restore
 * with the detected database type, writes the site version read beforehand back, and deletes the
 * file unless it is under /DbBack/. A successful restore of the "velbevio" connection runs
 * RestoreVelbeVio as an extra step. A failure alert shows the collected mag text when there is
 * any.
 */
using System;
using Base.DataBase;
using Base.Fun;
using Base.IO;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Modi_Restore : Web.UI.Permissions
    {
        protected string action = "";
        protected string mdbname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            mdbname = Fetch.getpost("mdbname");
            if (action.Equals("save"))
            {
                string FileName = Fetch.post("FileName");
                string type = Fetch.post("type");
                if (FileName.Length > 0)
                {
                    // With no posted mdbname, the connection name comes from the file name. For
                    // example, "main_1.bak" gives mdbname "main" and FileName
                    // "/DbBack/main_1.bak". A name without "_" leaves mdbname empty and leads to
                    // the missing-name alert.
                    if (mdbname.Length == 0 && FileName.IndexOf("_") != -1)
                    {
                        mdbname = FileName.Split('_')[0];
                        FileName = "/DbBack/" + FileName;
                    }
                    if (mdbname.Length > 0)
                    {
                        // The long timeout keeps a slow restore from being cut off.
                        Server.ScriptTimeout = 9000000;
                        bool bo = false;
                        string mag = "";
                        string dvpath = Management.RealDirectory();
                        if (type.Equals("bak"))
                        {
                            FileName = dvpath + FileName;
                            Base.DataBase.DataBase DataBase = new Base.DataBase.DataBase(mdbname);
                            string dbrname = DataBase.ReadName();
                            // Exceptions are swallowed, so bo stays false and the failure alert
                            // shows mag or the generic message. Dispose still runs in finally.
                            try
                            {
                                bo = DataBase.RestoreDataBase(dbrname, FileName, ref mag, true);
                            }
                            catch (Exception)
                            {

                            }
                            finally
                            {
                                DataBase.Dispose();
                            }
                        }
                        else
                        {
                            // The site info is read before the restore, so UpdateVersion receives
                            // the version that was in place before the data was replaced.
                            Web.Model.Admin.System.SiteInfo sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            bo = Web.UI.Admin.System.DataBase.Restore(mdbname, "", DataBaseType.GetDataBaseType(mdbname), FileName, dvpath, "Manager_MenuClass,Manager_MenuFiles");
                            Web.UI.Admin.System.SiteInfo.UpdateVersion(sinfo.VerSion, sinfo.VerSion);
                            // Uploaded files outside /DbBack/ are deleted after the restore,
                            // whether it succeeded or not.
                            if (!FileName.StartsWith("/DbBack/"))
                            {
                                File.DelFileNoDir(FileName);
                            }
                        }
                        // The name check is case-insensitive, and the extra step only runs when
                        // the first restore succeeded.
                        if (bo && mdbname.ToLower().Equals("velbevio"))
                        {
                            bo = Web.UI.Admin.System.DataBase.RestoreVelbeVio(dvpath, mdbname, ref mag);
                        }
                        if (bo)
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("还原成功！"), true);
                        }
                        else
                        {
                            if (mag.Length > 0)
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, mag, true);
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, Language.getKeyValue("还原失败，请重试......"), true);
                            }
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：请添加数据库连接名称"));
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：没有要还原的文件。"));
                }
                Response.End();
            }
        }
    }
}
