/*
 * Shows and saves the All.css of one template. The id must pass fun.pnumeric and ReadPath must
 * return a folder. Without save, the current file is read into csscontent for the editor. On save,
 * the posted text replaces the file, or removes it when blank. Then the template CSS is
 * regenerated, the edit is logged and the grid reloads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.IO;
using Base.Log;
using VelbeVio.Window;
using Web.BLL;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板CSS编辑
    /// </summary>
    public partial class Modi_Css : Web.UI.Permissions
    {
        #region  声明

        /// <summary>
        /// 操作
        /// </summary>
        protected string action = "";

        /// <summary>
        /// 文件内容
        /// </summary>
        protected string csscontent = "";

        /// <summary>
        /// 页面ID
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
            string winview = Fetch.getpost("winview");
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
                        //css样式
                        csscontent = Fetch.post("csscontent");
                        // CssModiTime receives the posted text before the file changes, and is
                        // called even when the text is blank.
                        Web.UI.Admin.Tem.List.CssModiTime(id, csscontent);
                        // Whitespace-only text counts as blank, so the file is deleted rather than
                        // written with spaces.
                        if (csscontent.Trim().Length > 0)
                        {
                            // createfile is given the site-relative path, while DelFile below gets
                            // the physical path built from FileRealPath.
                            Web.UI.File.createfile(csscontent,
                                                          "Template/" + temPath + "/Style/All.css");
                        }
                        else
                        {
                            Web.UI.File.DelFile(FileRealPath + "Template/" + temPath + "/Style/All.css");
                        }
                        // CreateCss("0", id) runs whether the file was written or deleted.
                        Web.UI.Admin.Tem.List.CreateCss("0", id);
                        // The log entry names the list table and ListCss= plus the id, for example
                        // ListCss=12.
                        Log.Add(LogType.Edit, TablePrefix.GetTableName("Tem_Tem_List"), "ListCss=" + id);

                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板Css样式保存成功。"));

                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));

                        Response.End();
                    }
                    else
                    {
                        csscontent =
                            File.ReadFile(
                                FileRealPath + "Template/" + temPath + "/Style/All.css");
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
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
        #endregion
    }
}
