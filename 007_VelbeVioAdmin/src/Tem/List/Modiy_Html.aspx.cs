/*
 * Edits a template's Index.html. Without save, the stored file is HTML-encoded into htmlcontent
 * for the editor. On save, the posted HTML is URL-decoded, passed to Relationship.Update and
 * written back. Its varvalue labels are kept in VarValue.yq, or that file is removed when there
 * are none. Then the template CSS and its Index.DHtml are regenerated, the edit is logged and the
 * grid reloads on the id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.IO;
using Base.Log;
using CmsHtml;
using VelbeVio.Window;
using Web.BLL;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板内容编辑
    /// </summary>
    public partial class Modiy_Html : Web.UI.Permissions
    {
        #region  声明

        /// <summary>
        /// 操作类型
        /// </summary>
        protected string action = "";


        /// <summary>
        /// 模板内容HTML
        /// </summary>
        protected string htmlcontent = "";

        /// <summary>
        /// 页面编号
        /// </summary>
        protected string id;

        #endregion

        #region 页面事件

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");

            id = Fetch.getpost("id");

            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List dtem = new Web.UI.Admin.Tem.List();

                string temPath = dtem.ReadPath(id);
                if (temPath.Length > 0)
                {
                    //物理路径
                    string FileRealPath = Management.RealDirectory();

                    if (action.Equals("save"))
                    {
                        //编辑器内容                        
                        htmlcontent = Server.UrlDecode(Fetch.post("htmlcontent"));

                        Log.Add(LogType.Add, "Tem_Tem_List");
                        Relationship relationship = new Relationship();
                        // Relationship.Update runs on the posted HTML before Index.html is
                        // written.
                        relationship.Update(htmlcontent, id);

                        Web.UI.File.createfile(htmlcontent,
                                                      "Template/" + temPath + "/Index.html");

                        string varvalue = "";

                        Html htmlParser = new Html();
                        // Collects the varvalue labels with GetHtmlArrayNoReplace, passing 1, and
                        // joins their LabelString values with no separator.
                        System.Collections.Generic.List<HtmlLabel> varvaluelabel =
                            htmlParser.GetHtmlArrayNoReplace(htmlcontent, "varvalue", 1);
                        foreach (HtmlLabel htmlLabel in varvaluelabel)
                        {
                            varvalue += htmlLabel.LabelString;
                        }
                        // No labels means VarValue.yq is removed with DelFileNoDir; otherwise the
                        // joined labels replace its content.
                        if (string.IsNullOrEmpty(varvalue))
                        {
                            Web.UI.File.DelFileNoDir("Template/" + temPath + "/VarValue.yq");
                        }
                        else
                        {
                            Web.UI.File.createfile(varvalue,
                                                          "Template/" + temPath + "/VarValue.yq");
                        }
                        
                        //生成css文件
                        Web.UI.Admin.Tem.List.CreateCss("0", id);

                        //生成文件
                        Web.UI.Admin.Tem.List.CreateUserDhtml(id, "Template/" + temPath + "/Index.DHtml");

                        //模块缓存文件存放地址
                        string moduPath =
                            FileRealPath +
                            "Template/" + temPath + "/Index.DHtml";

                        // After CreateCss and CreateUserDhtml, createfile is also called with only
                        // the physical path of the same Index.DHtml.
                        Web.UI.File.createfile(moduPath);


                        // ID= plus the id is logged as an edit of the list table, for example
                        // ID=12.
                        Log.Add(LogType.Edit, TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + id);

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板HTML保存成功。"));


                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));


                        Response.End();
                    }
                    else
                    {
                        // The content is encoded so the stored markup shows as text in the editor
                        // field instead of being parsed as page markup.
                        htmlcontent =
                            Server.HtmlEncode(
                                File.ReadFile(FileRealPath + "Template/" + temPath +
                                              "/Index.html"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            else
            {
                //参数传递错误
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
        #endregion
    }
}
