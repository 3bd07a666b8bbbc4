/*
 * Finishes installation after Installed.IsContinue. It creates the site's working folders under
 * the application root, writes Install/lock.config holding the current time, sets SetupVelbeVio to
 * "1" in the config file and redirects to the admin area.
 */
using System;
using Base.Fun;
using Base.IO;

namespace VelbeVio.Install
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// 页加载时
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
            //创建相关文件夹.          
            string applicationPath = Server.MapPath("~").TrimEnd(new char[] { '\\' });
            // Dir.CheckDir runs for parent folders before their children, for example Template
            // before Template\System\Model.
            Dir.CheckDir(applicationPath + "\\Template\\");//生成静态模板文件夹
            Dir.CheckDir(applicationPath + "\\FileCache\\");//文件缓存
            Dir.CheckDir(applicationPath + "\\Template\\LabelJs\\");//模板标签调用JS
            Dir.CheckDir(applicationPath + "\\Template\\Velbevio_List\\");//生成静态模板文件列表标签
            Dir.CheckDir(applicationPath + "\\Template\\Velbevio_Spread\\");//推广模块
            Dir.CheckDir(applicationPath + "\\Template\\Velbevio_StyleModule\\");//展示模块
            Dir.CheckDir(applicationPath + "\\Template\\Velbevio_Tem\\");//生成静态模板
            Dir.CheckDir(applicationPath + "\\Template\\System\\");//系统模板库
            Dir.CheckDir(applicationPath + "\\Template\\System\\Arti_Info\\");//系统内容页模板库
            Dir.CheckDir(applicationPath + "\\Template\\System\\DataBase\\");//所使用的数据库文件存放地.
            Dir.CheckDir(applicationPath + "\\Template\\System\\Model\\");//系统模板库模型保存地
            Dir.CheckDir(applicationPath + "\\Log\\");//日志
            Dir.CheckDir(applicationPath + "\\Log\\Error\\");//错误日志
            Dir.CheckDir(applicationPath + "\\Log\\Operating\\");//操作日志
            Dir.CheckDir(applicationPath + "\\DbBack\\");//数据备份文件
            Dir.CheckDir(applicationPath + "\\Pic\\Cache\\");//图片缓存
            Dir.CheckDir(applicationPath + "\\RunFile\\");//建站过程中调用的文件放此
            Dir.CheckDir(applicationPath + "\\SystemWebZip\\");//采集的资料放置区
            Dir.CheckDir(applicationPath + "\\FtpFile\\");//FTP过程文件
            Dir.CheckDir(applicationPath + "\\UpLoadFile\\");//上传文件目录
            Dir.CheckDir(applicationPath + "\\UpLoadFile\\Temp\\");//上传文件目录
            // The lock file is a small XML document whose createtime element holds DateTime.Now in
            // the server's default string format.
            File.createfile("<?xml version=\"1.0\"?>\r\n<root>\r\n<createtime>" + System.DateTime.Now + "</createtime>\r\n</root>", applicationPath + "\\Install\\lock.config");//创建锁定文件.
            // The change made by modifyElement reaches the config file only through saveConfigDoc
            // on the line after it.
            Base.Xml.Config cm = new Base.Xml.Config(0);
            // Setting SetupVelbeVio to "1" also makes the install start page skip its SQLite dll
            // step from now on.
            cm.modifyElement("SetupVelbeVio", "1");
            cm.saveConfigDoc();
            cm = null;
            //重定向到管理后台.
            Response.Redirect("/Admin");
        }
    }
}
