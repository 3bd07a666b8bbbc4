/*
 * Imports a collection rule from an uploaded XML file when action is "save". The posted fileUrl is
 * mapped through RealDirectory and must exist. Fields are read from nodes under "acquisition", and
 * content is HTML-decoded. The XML helper is disposed before validation. A record needs a
 * non-empty title and url before Add is called. Success reloads grid flex1 at SiteInfo.MaxPage,
 * alerts, and deletes the uploaded file; on any failure the file stays. The response always ends
 * after a save attempt.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Sys.Acquisition
{
    /// <summary>
    ///导入规则
    /// </summary>
    public class Add_Import : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Base.Fun.Fetch.getpost("action");
            if (action.Equals("save"))
            {
                //文件路径
                string filepath = Base.Fun.Fetch.getpost("fileUrl");
                if (filepath.Length > 0)
                {
                    // The posted path is mapped through RealDirectory before the existence check,
                    // so isexist tests the mapped path.
                    filepath = Base.Fun.Management.RealDirectory(filepath);
                    if (Base.IO.File.isexist(filepath))
                    {
                        Web.Model.Admin.System.Acquisition ms = new Web.Model.Admin.System.Acquisition();
                        Base.Xml.XmlHelper delxml = new Base.Xml.XmlHelper(filepath, "");
                        ms.Title = delxml.GetValue("acquisition/title");
                        ms.Url = delxml.GetValue("acquisition/url");
                        ms.DoMainCode = delxml.GetValue("acquisition/domaincode");
                        ms.IsDirectLink = delxml.GetValue("acquisition/isdirectlink");
                        ms.LinkUrl = delxml.GetValue("acquisition/linkurl");
                        ms.OrderBy = delxml.GetValue("acquisition/orderby"); 
                        // Only content is HTML-decoded; the other fields are stored exactly as
                        // read from their nodes.
                        ms.Content = Server.HtmlDecode(delxml.GetValue("acquisition/content"));
                        // The helper is released here, after all reads and before the same file is
                        // deleted on success.
                        delxml.Dispose();

                        // Only title and url are required; the other imported fields can be empty.
                        if (ms.Title.Length > 0 && ms.Url.Length > 0)
                        {
                            Web.UI.Admin.System.Acquisition sz = new Web.UI.Admin.System.Acquisition();
                            if (sz.Add(ms))
                            {
                                //添加成功
                                //重载
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", ms.ID, Web.UI.Admin.System.SiteInfo.MaxPage, true));
                                //成功
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("导入成功！"));
                                //删除副本
                                Base.IO.File.DelFileNoDir(filepath);
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：导出失败。"));
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：缺失必要数据"));
                        }

                    }
                    else
                    {
                        // A path that does not exist gets the same upload prompt as an empty path.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("请上传要导入的规则文件!"));
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("请上传要导入的规则文件！"));
                }
                // Every save attempt ends the response, whatever its outcome.
                Response.End();
            }
        }
    }
}
