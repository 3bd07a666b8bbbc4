/*
 * Edits a template's extended global stylesheet, Style/SpAll.Css, in the template's folder. The id
 * must be numeric and must resolve to a template path; otherwise an error alert is shown and the
 * response ends. On action "save" the posted CSS replaces the file, a success alert is shown and
 * the list grid reloads. Otherwise the file's current text is loaded into csscontent for the edit
 * form.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Base.Log;
using VelbeVio.Window;
using Base.Xml;
using Web.Language;
using Base.Fun;
using Web.BLL;
using Web.UI;
using Web.UI.Admin.Tem;
using Base.IO;
using Web.Model.Admin.Manager;


namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_SpreadCss : Web.UI.Permissions
    {
        #region 参数
        /// <summary>
        /// 传过来的ID
        /// </summary>
        protected string id;
        /// <summary>
        /// 操作的方式
        /// <para>save保存</para>
        /// <para>默认为编辑</para>
        /// </summary>
        protected string action = "";
        /// <summary>
        /// 扩展样式名上的Css代码
        /// </summary>
        protected string csscontent = "";
        #endregion
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            id = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(id))
            {
                string _path = "";
                Web.UI.Admin.Tem.List ListBll = new Web.UI.Admin.Tem.List();
                _path = ListBll.ReadPath(id);
                if (_path.Length > 0)
                {
                    string _rootPath = Management.RealDirectory();
                    if (action.Equals("save"))
                    {                        
                        csscontent = Fetch.post("csscontent");
                        // The write passes a path without the root prefix, while the read below
                        // prefixes _rootPath; each call uses a different file helper.
                        Web.UI.File.createfile(csscontent, "Template/" + _path + "/Style/SpAll.Css");
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("模板全局扩展Css样式保存成功。"));
                        // Emits a reload for the grid named "flex1" with this id, so the list
                        // reflects the save before the response ends.
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1",id, true));
                        Response.End();
                    }
                    else
                    {                        
                        // A missing or empty file leaves csscontent with whatever ReadFile
                        // returns, and the edit form shows it as is.
                        csscontent = Base.IO.File.ReadFile(_rootPath + "Template/" + _path + "/Style/SpAll.Css");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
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
