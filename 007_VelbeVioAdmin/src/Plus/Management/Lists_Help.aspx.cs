/*
 * Loads a plugin's plain-text help into content for the page markup. The ID must pass fun.pnumeric
 * and match a record returned by the BLL Management View method. That record's Path then locates
 * Plus/<Path>/Help/ReadHelp.txt under the management directory. A bad ID, a missing record and a
 * missing help file each show their own alert and end the response.
 */
using System;
using Web.UI;
using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;
using Base.Fun;
using Web.Model.Admin.Plus;
using Web.BLL.Admin.Plus;
using Web.Language;
using Base.IO;
using VelbeVio.Window;

namespace VelbeVio.Admin.Plus.Management
{
    public partial class Lists_Help : Permissions
    {
        /// <summary>
        /// Filled only on success; the markup outputs whatever is read from the file.
        /// </summary>
        protected string content = "";
        protected void Page_Load(object sender, EventArgs e)
        {            
            //数据主标识
            string ID = Fetch.getpost("ID");
            if (fun.pnumeric(ID))
            {
                Web.BLL.Admin.Plus.Management abm = new Web.BLL.Admin.Plus.Management();
                Web.Model.Admin.Plus.Management ami = abm.View(ID);
                //确保有插件内容
                if (ami != null)
                {
                    //读取管理文件目录
                    string RealDirectory = Base.Fun.Management.RealManagementDirectory();
                    if (Base.IO.File.isexist(RealDirectory + "Plus/" + ami.Path + "/Help/ReadHelp.txt"))
                    {
                        content = Base.IO.File.ReadFile(RealDirectory + "Plus/" + ami.Path + "/Help/ReadHelp.txt");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：此插件没有简单帮助文档。"));
                        // Ending here keeps the page from rendering with an empty content after
                        // the alert.
                        Response.End();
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
        }//end load


    }//end calss
}
