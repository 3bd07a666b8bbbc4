/*
 * Carries one FTP sync command: the connection settings, the target path and flags as settable
 * properties, with no behaviour of its own.
 */
using System;

namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// FTP同步命令
    /// </summary>
    public class FtpMessage
    {
        public int Type { get; set; }
        public string FtpID { get; set; }
        public string FtpIP { get; set; }
        public string FtpUName { get; set; }
        public string FtpUPass { get; set; }
        public string FtpPort { get; set; }
        public string FtpPassive { get; set; }
        public string FtpPath { get; set; }
        public string OssName { get; set; }
        public string IsDir { get; set; }
        public string IsCreate { get; set; }
        public string DelFile { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Error is the only int here besides Type and starts at zero; every string property starts
        /// as null.
        /// </summary>
        public int Error { get; set; }
    }
}
