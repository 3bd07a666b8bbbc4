/*
 * Plain property bag for one site's domain, path and FTP and OSS sync settings, with no logic or
 * checks, so values are stored exactly as they are set.
 */
using System;

namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// 站点域名及同步设置
    /// </summary>
    public class DoMain
    {
        public string ID { get; set; }
        public string WebName { get; set; }
        public string DoMainName { get; set; }
        public string Path { get; set; }
        public string Status { get; set; }
        public int IsHttps { get; set; }
        /// <summary>
        /// IsDoMain starts as the string "0", while the other string properties start as null.
        /// </summary>
        public string IsDoMain { get; set; } = "0";
        public int Type { get; set; }
        public string FtpIP { get; set; }
        public string FtpUName { get; set; }
        public string FtpUPass { get; set; }
        public string FtpPort { get; set; }
        public string FtpPassive { get; set; }
        public string FtpPath { get; set; }
        public string DelSourceFile { get; set; }
        public string OssName { get; set; }
    }
}
