/*
 * Keeps custom admin pages in step across the database, template files and a generated script.
 * Add, Modiy and Del go through the business layer first. Only after that succeeds do they write
 * or remove the page's .yq template under /Template/System/Page/, log the action and call Create.
 * Create rebuilds the whole JavaScript page list from a fresh ReadList on every change. GetOption
 * is static and builds HTML option tags from the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using Web.BLL;
using Web.Model;
using Base.Fun;
using Base.Log;
using Web.UI.Admin.System;
using Base.IO;
namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 自定义页面管理
    /// </summary>
    public class Page
    {
        /// <summary>
        /// Business-layer object shared by the instance methods; the static GetOption cannot reach
        /// it and creates its own.
        /// </summary>
        private Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
        /// <summary>
        /// 添加自定义页面
        /// </summary>
        /// <param name="PageModel">自定义页面数据实体</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Manager.Page PageModel)
        {
            bool Succeed = false;
            //添加信息
            PageModel = PageBLL.Insert(PageModel);
            //如果编号为数字
            if (fun.pnumeric(PageModel.ID))
            {
                //创建目录
                Dir.CheckDir("/Template/System/Page/");
                //保存文档
                File.createfile(PageModel.Content, "/Template/System/Page/" + PageModel.ID + ".yq");
                //创建日志
                Log.Add(LogType.Add, TablePrefix.GetTableName("Manager_Page"));
                //生成JS文件
                Create();
                
                Succeed = true;
            }
            return Succeed;
        }
        /// <summary>
        /// 修改配置文件时间
        /// </summary>
        public void ModiCssTime(string id)
        {
            PageBLL.UpdateCssTime(id);
        }
        /// <summary>
        /// 修改自定义页面
        /// </summary>
        /// <param name="PageModel">自定义页面数据实体</param>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Manager.Page PageModel)
        {
            bool Succeed = false;
            //修改自定义页面信息
            if (PageBLL.Update(PageModel) > 0)
            {
                // Success depends only on the update touching rows. A non-numeric ID skips the
                // file write, but logging and script regeneration still run.
                Succeed = true;
                //保存文档
                if (fun.pnumeric(PageModel.ID))
                {
                    File.createfile(PageModel.Content, "/Template/System/Page/" + PageModel.ID + ".yq");
                }
                //日志
                Log.Add(LogType.Update, TablePrefix.GetTableName("Manager_Page"));
                //生成JS文件
                Create();
            }
            return Succeed;
        }
        /// <summary>
        /// 删除自定义页面
        /// </summary>
        /// <param name="id">自定义页面编号</param>
        /// <returns></returns>
        public bool Del(string id)
        {
            bool Succeed = false;
            //开始删除数据
            if (PageBLL.Delete(id) > 0)
            {
                Succeed = true;
                //删除文档
                if (fun.pnumeric(id))
                {
                    // Only numeric IDs are removed as files, matching the file names Add creates.
                    File.DelFile("/Template/System/Page/" + id + ".yq");
                }
                //创建日志
                Log.Add(LogType.Del, TablePrefix.GetTableName("Manager_Page"));
                //生成JS文件
                Create();
            }
            return Succeed;
        }
        /// <summary>
        /// 数据展示
        /// </summary>
        public String View()
        {
            // The listing's page size comes from site settings.
            return PageBLL.View(SiteInfo.GetPageSize());
        }
        /// <summary>
        /// 读取自定义页面
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Page View(string id)
        {
            return PageBLL.View(id);
        }
        /// <summary>
        /// 生成JS文件到指定目录下
        /// </summary>
        public void Create()
        {
            // Uses the real management directory as the destination for the script.
            Create(Management.RealManagementDirectory());
        }
        public void Create(string AdminPath)
        {
            StringBuilder sb = new StringBuilder();
            //读取数据列表
            List<Web.Model.Admin.Manager.Page> WPMList = PageBLL.ReadList();
            // If the list is empty, the builder stays empty and an empty script is still written,
            // so the file never keeps stale entries.
            if (WPMList.Count > 0)
            {
                sb.Append("PageList = new Array(");
                int i=0;
                foreach(Web.Model.Admin.Manager.Page WorkFlowInfo in WPMList)
                {
                    // The comma is left off only after the last entry; with IDs 1, 2 and 3 the
                    // output is new Array(new Array("1", "A"),new Array("2", "B"),new Array("3",
                    // "C")). Only Title is passed through JavaScriptStringEncode.
                    sb.Append("new Array(\"" + WorkFlowInfo.ID + "\", \"" + HttpUtility.JavaScriptStringEncode(WorkFlowInfo.Title) + "\")" + (((i+1) != WPMList.Count) ? "," : ""));
                    i++;
                }
                sb.Append(");");
            }
            File.createfile(sb.ToString(), AdminPath + "/Js/TempPage.js");
            // After the file is written, its path relative to the admin directory is passed to
            // TaskMess.Add_Js.
            TaskMess.Add_Js("Js/TempPage.js");
        }
        public static string GetOption(string SID)
        {
            Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
            StringBuilder SelectOption = new StringBuilder();
            //获取列表
            List<Web.Model.Admin.Manager.Page> WMList = PageBLL.ReadList();
            if (WMList.Count > 0)
            {
                foreach (Web.Model.Admin.Manager.Page Model in WMList)
                {
                    // SID must not be null, since Equals is called on it. With SID "2", only the
                    // option whose ID is "2" gets Selected.
                    SelectOption.Append("<option" + ((SID.Equals(Model.ID)) ? " Selected=\"Selected\"" : "") + " value=\"" +
                      Model.ID + "\">" + Model.Title + "</option>");
                }
            }
            return SelectOption.ToString();
        }
    }
}
