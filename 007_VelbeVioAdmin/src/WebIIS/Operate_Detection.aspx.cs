/*
 * Creates or checks the IIS site of one site record. It needs a numeric id, a record with a
 * non-empty domain name and a Setup whose IsCreate is "1". It then opens an imp session with the
 * stored credentials and closes it with endIMP. The create action builds the site and marks it
 * normal; any other action looks the site up and, if it is missing, asks the browser to call
 * IISSiteIf with the id.
 */
using System;
using Base.Fun;
using Web.UI.Admin.WebIIS;
using Web.Language;
using Base.IIS;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Operate_Detection : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");//获取ID
            string action = Fetch.getpost("action");
            //如果参数正常，对非添加模式进行初始化
            if (fun.pnumeric(id))
            {
                DoMain dm = new DoMain();
                //获取本ID的信息
                Web.Model.Admin.WebIIS.DoMain dmm = dm.view(id);
                if (dmm != null && dmm.DoMainName.Length > 0)
                {
                    Setup st = new Setup();
                    //获取系统设置的IIS信息。
                    Web.Model.Admin.WebIIS.Setup sm = st.view();
                    if (sm.IsCreate.Equals("1"))
                    {
                        //打开管理IIS
                        imp im = new imp(sm.UserName, sm.UserPassWord, sm.DoMain);
                        if (im.beginIMP())
                        {
                            if (action.Equals("create"))
                            {
                                // DoMain.CreateSite takes the record's path, name and domain
                                // together with the host IP and the Setup's PostValue and
                                // credentials.
                                if (DoMain.CreateSite(dmm.Path, fun.FNoSql(dmm.WebName), fun.GetHostIp(), dmm.DoMainName, sm.PostValue, sm.UserName, sm.DoMain, sm.UserPassWord))
                                {
                                    // Status "0" is stored only when creation succeeded.
                                    dm.StatusModiy(id, "0");//站点正常
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("站点建立成功。"));
                                }
                                else
                                {
                                    //删除原有的站点。
                                    getiisinfo gf = new getiisinfo();
                                    // On failure any site with this name on this host is deleted,
                                    // so no partly created site remains.
                                    gf.DeleteWebSiteByName(fun.FNoSql(dmm.WebName), fun.GetHostIp());
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：站点建立出错。"));
                                }
                            }
                            else
                            {
                                string webnum = getiisinfo.GetWebSiteNum(fun.FNoSql(dmm.WebName), fun.GetHostIp());
                                // An empty number means no site with this name was found on this
                                // host IP.
                                if (webnum == string.Empty)
                                {
                                    // A missing site is reported with a script call to IISSiteIf
                                    // carrying this id instead of an alert.
                                    Response.Write("<script type=\"text/javascript\">IISSiteIf(" + id + ");</script>");
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(true, string.Format(Language.getKeyValue("检测站点【{0}】正常"), dmm.WebName));
                                }
                            }
                            im.endIMP();
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：管理员登录失败，请检查。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("站点非自动建立，不能检测。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            // Every path ends here, so only the alert or script written above is sent.
            Response.End();
        }
    }
}
