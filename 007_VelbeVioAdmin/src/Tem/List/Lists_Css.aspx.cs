/*
 * Writes one template's stored CSS file as the response body. Given a listid, ClassOneList
 * supplies a folder under Template. Type "1" picks SpAll.Css and any other value picks All.Css.
 * For IEtype MYIE or MSIE, the text goes through fun.NoSql before it is written.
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
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 读取css文件
    /// </summary>
    public partial class Lists_Css : Web.UI.Permissions
    {

        #region 页面事件

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string type= Fetch.getpost("Type");
            string id = Fetch.getpost("listid");

            string uagent = Fetch.getpost("IEtype");

            // A listid that fails fun.pnumeric writes nothing here.
            if (fun.pnumeric(id))
            {
                string cssPath = Web.UI.Admin.Tem.List.ClassOneList(id);
                // An empty folder from ClassOneList sends the alert and ends the response.
                if (cssPath.Length > 0)
                {
                    // Example: folder Blue with Type "1" gives Template/Blue/Style/SpAll.Css, and
                    // with any other Type gives Template/Blue/Style/All.Css.
                    cssPath = "Template/" + cssPath + "/Style/";
                    if (type.Equals("1"))
                    {
                        cssPath = cssPath + "SpAll.Css";
                    }
                    else
                    {
                        cssPath = cssPath + "All.Css";
                    }

                    // Only these two exact IEtype values change the output; an empty or other
                    // value writes the file exactly as read.
                    if (uagent.Equals("MYIE") || uagent.Equals("MSIE"))
                    {
                        Response.Write(
                            fun.NoSql(File.ReadFile(Management.RealDirectory(cssPath))));
                    }
                    else
                    {
                        Response.Write(File.ReadFile(Management.RealDirectory(cssPath)));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：同级还没有其它模板存在。"));
                    Response.End();
                }
            }
        }

        #endregion



    }
}
