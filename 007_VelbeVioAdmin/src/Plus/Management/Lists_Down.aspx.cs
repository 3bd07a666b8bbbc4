/*
 * Downloads and then installs or upgrades the plugins listed in the ID value, whose entries are
 * separated by '|' and each hold an id, a path key and a version separated by ','. Each entry with
 * at least three parts is looked up through the BLL Management class, and an existing plugin whose
 * stored version is not lower than the requested one is skipped. Otherwise the zip file is fetched
 * from the plugin catalog into a new upload path and passed to the UI Management Install method.
 * Alerts are written only for the last entry, so the message reflects that entry alone. The ID
 * value uses the same format that Lists_InsertReady builds.
 */
using System;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Model.Admin.Plus;
using Web.BLL.Admin.Plus;
using Base.Network;
using Base.IO;
using Web.UI.Admin.System;
using Base.UpFiles;
using Base.Xml;
using Web.Language;
using System.Web;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists_Down : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)  //获取主类别标识确定数据
        {            
            string ID = Fetch.getpost("ID");
            // A missing or empty ID goes straight to the parameter-error alert.
            if (!string.IsNullOrEmpty(ID))
            {
                //pid,url,版本
                string[] PlusID = ID.Split(new Char[] { '|' });
                // For ID "12,p1,1.2|15,p2,2.0", the loop runs twice: first with plugin 12, key p1
                // and version 1.2, then with plugin 15.
                for (int i = 0; i < PlusID.Length; i++)
                {
                    string[] adss = PlusID[i].Split(new Char[] { ',' });
                    // Entries with fewer than three comma parts are skipped silently; if the last
                    // entry is one of these, no alert is written at all.
                    if (adss.Length >= 3)
                    {
                        // ID is reused to hold the current entry's plugin id; the loop works on
                        // the already-split array, so overwriting ID does not affect the
                        // iteration.
                        ID = adss[0];
                        //升级类型
                        bool PlusUpInsert = true;
                        // PlusUpInsert decides whether to download. PlusUp records that the plugin
                        // already exists, and it selects the upgrade wording in the alerts.
                        bool PlusUp = false;
                        //地址
                        string Key = adss[1];
                        //版本
                        string Version = adss[2];
                        Web.UI.Admin.Plus.Management au = new Web.UI.Admin.Plus.Management();
                        Web.BLL.Admin.Plus.Management ab = new Web.BLL.Admin.Plus.Management();
                        Web.Model.Admin.Plus.Management am = new Web.Model.Admin.Plus.Management();
                        // isexist receives the model by ref with only PlusID set; View is then
                        // called with am.ID from that same model.
                        am.PlusID = ID;
                        //判断插件是否存在
                        if (ab.isexist(ref am))
                        {
                            PlusUp = true;
                            //得到插件信息，判断版本
                            am = ab.View(am.ID);
                            // Versions are compared as doubles. A stored version of 1.2 against a
                            // requested 1.10 gives 1.2 >= 1.1, so the entry counts as current and
                            // is not downloaded.
                            if (am != null && double.Parse(am.Version) >= double.Parse(Version))
                            {
                                PlusUpInsert = false;
                            }
                        }
                        if (PlusUpInsert)
                        {
                            // The entry's key is appended to the fixed catalog base address to
                            // form the download address.
                            Key = "http://plugins.vendor.example/catalog/" + Key;
                            string RealDirectory = Base.Fun.Management.RealDirectory();
                            SiteInfo ssi = new SiteInfo();
                            Web.Model.Admin.System.SiteInfo asPsi = ssi.GetInfo();
                            //得到文件上传路径
                            string UploadPathTotal = UpFiles.FileUploadPath(asPsi.UpFilePath, "zip");
                            // CheckDir runs on the folder part of the target path before the
                            // download writes into it.
                            Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(RealDirectory + UploadPathTotal));
                            Down.Download(Key, "", RealDirectory + UploadPathTotal);
                            am.Path = "";
                            string InstallError = "";
                            //判断路径是否存在
                            if (Base.IO.File.isexist(RealDirectory + UploadPathTotal))
                            {
                                if (au.Install(UploadPathTotal, ref InstallError))
                                {
                                    // Only the last entry writes an alert, and earlier entries
                                    // succeed or fail silently. With three entries, i is 2 on the
                                    // last one, and 2 + 1 equals 3.
                                    if ((i + 1).Equals(PlusID.Length))
                                    {
                                        if (PlusUp)
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("插件升级成功。"));
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("插件安装成功。"));
                                            // The left navigation is refreshed only for a new
                                            // install, not for an upgrade.
                                            Response.Write("<script type=\"text/javascript\">AjaxFun(\"Left.aspx\", \"id=" + MenuClass.GetPlusID() + "\", \"\", \".l_nav\");</script>");
                                        }
                                        // The flex1 grid reloads after either a successful install
                                        // or a successful upgrade.
                                        Response.Write(GridReload.flexReload("flex1", true));
                                    }
                                }
                                else//错误
                                {
                                    if ((i + 1).Equals(PlusID.Length))
                                    {
                                        // A non-empty InstallError is shown as it is; otherwise
                                        // the wording follows PlusUp.
                                        if (string.IsNullOrEmpty(InstallError))
                                        {
                                            if (PlusUp)
                                            {
                                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("插件升级失败。"));
                                            }
                                            else
                                            {
                                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：插件安装失败。"));
                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(InstallError);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if ((i + 1).Equals(PlusID.Length))
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("插件下载失败。"));
                                }
                            }                            
                        }
                        else
                        {
                            // This branch is reached when the plugin already exists with an equal
                            // or newer version.
                            if ((i + 1).Equals(PlusID.Length))
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("插件存在并已是最新。"));
                              }
                        }
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }//end Page_Load
    }//end class
}
