/*
 * Runs the final data-import stage of installation, one step per request. Page_Load continues only
 * when the error parameter is exactly "false", hands off to Login.aspx when testdata is "true",
 * and otherwise, when start is present, replies with the result of InsertValue for the step named
 * by set. InsertValue maps each step name to an XML file under Install/SQL/Value, loads it into
 * the database, runs any step-specific follow-up, and returns a progress text; the end step
 * instead generates scripts and records the version.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Conn;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Tem;

namespace VelbeVio.Install
{
    public partial class Setup_End : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();

            Response.CacheControl = "no-cache";
            string error = Fetch.getpost("error");
            string testdata = Fetch.getpost("testdata");
            // A missing error parameter also stops here, because only the exact value "false" lets
            // the page go on.
            if (error != "false")
            {
                Response.Write("请安装管理员，再进行此操作！");
                Response.End();
                return;
            }
            if (testdata.Equals("true"))
            {
                Server.Transfer("Login.aspx");
                return;
            }

            string i = Fetch.getpost("start");
            // Without start the page renders its normal markup; with it, the reply is only the
            // step's result text.
            if (i != string.Empty && i != null)
            {
                Response.Write(InsertValue(Fetch.getpost("set")));
                Response.End();
            }
        }

        /// <summary>
        /// Returns the progress text for a completed step, an error text for a missing file or an
        /// exception, or an empty string for the end step and for any unknown name.
        /// </summary>
        protected string InsertValue(string par)
        {
            string sitedir=Server.MapPath("~/");
            string data = string.Empty;
            string path = string.Empty;

            //默认进度条情况
            string process = "0/9";

            try
            {
                Database db = new Database();

                switch (par)
                {
                    case "site_param":
                        path = sitedir + "Install\\SQL\\Value\\WebSiteInfo.xml";
                        process = "1/9，参数设置导入成功。";
                        break;
                    case "menu":
                        path = sitedir + "Install\\SQL\\Value\\Menu.xml";
                        process = "2/9，功能菜单导入成功。";
                        break;
                    case "label":
                        path = sitedir + "Install\\SQL\\Value\\Tem_StyleModule.xml";
                        process = "3/9，内置标签导入成功。";
                        break;
                    case "news":
                        path = sitedir + "Install\\SQL\\Value\\Content_Model.xml";
                        process = "4/9，新闻模型导入成功。";
                        break;
                    case "newslabel":
                        path = sitedir + "Install\\SQL\\Value\\Tem_Mdb.xml";
                        process = "5/9，新闻标签模块导入成功。";
                        break;
                    case "page":
                        path = sitedir + "Install\\SQL\\Value\\Page.xml";
                        process = "6/9，前台默认分页导入成功。";
                        break;
                    case "user":
                        path = sitedir + "Install\\SQL\\Value\\All_Users.xml";
                        process = "7/9，前台用户配置导入成功。";
                        break;
                    case "other":
                        path = sitedir + "Install\\SQL\\Value\\Other.xml";
                        process = "8/9，配置信息导入成功。";
                        break;
                    // Both end and any unrecognised name land here; only end acts on it below, so
                    // this 9/9 text is never returned.
                    default :
                        process = "9/9，配置信息生成成功。";
                        break;
                }
                if (par.Equals("end"))
                {
                    Mdb aspx = new Mdb();
                    // Generates scripts from the site root into the Admin folder, then writes the
                    // configured version as both version arguments.
                    aspx.CreateJS(sitedir, sitedir+"Admin/");

                    string version = fun.getapp("version");
                    Web.UI.Admin.System.SiteInfo.UpdateVersion(version, version);
                }
                else if (path.Length > 0 && !Base.IO.File.isexist(path))
                {
                    // Reports the path relative to the site root with forward slashes, e.g. root
                    // C:\web\ and path C:\web\Install\SQL\Value\Menu.xml give
                    // Install/SQL/Value/Menu.xml.
                    data = "错误：没有找到文件 " + path.Substring(sitedir.Length).Replace("\\", "/") + "。";
                }
                else if (path.Length > 0)
                {
                    string strValue = Base.IO.File.ReadFile(path);
                    // An empty file skips the import but still runs the follow-up below and
                    // reports success.
                    if (strValue.Length > 0)
                    {
                        Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", strValue);
                    }

                    switch (par)
                    {
                        case "news":
                            // Clears the model cache, then calls Model_Field.Dispose with the site
                            // root for every ModelID now in Content_Model.
                            Web.UI.Admin.Content.Model.ClearCache();

                            DataTable list = db.GetData("SELECT [ModelID] FROM [Content_Model]");
                            for (int i = 0; i < list.Rows.Count; i++)
                            {
                                Web.UI.Admin.Content.Model_Field.Dispose(list.Rows[i][0].ToString(), sitedir);
                            }
                            list.Dispose();
                            break;
                        case "newslabel":
                            // Calls Mdb.Create once per row of Tem_Mdb_List, passing its Id and
                            // the site root.
                            DataTable list1 = db.GetData("SELECT [Id] FROM [Tem_Mdb_List]");
                            for (int i = 0; i < list1.Rows.Count; i++)
                            {
                                Mdb.Create(list1.Rows[i][0].ToString(), sitedir);
                            }
                            list1.Dispose();
                            break;
                        case "page":
                            Web.UI.Admin.Manager.Page pg = new Web.UI.Admin.Manager.Page();
                            // Writes the page set under Admin, then copies the content of page
                            // record 1, if it exists, to Template/System/Page/<ID>.yq.
                            pg.Create(sitedir + "Admin/");

                            Web.Model.Admin.Manager.Page model = pg.View("1");
                            if (model != null)
                            {
                                Base.IO.File.createfile(model.Content, Management.RealDirectory("Template/System/Page/" + model.ID + ".yq"));
                            }
                            break;
                    }
                    data = process;
                }
                db.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception becomes reply text instead of propagating, so the caller still
                // gets a string.
                data = "发生错误." + ex.Message;
            }
            return data;
        }


    }
}
