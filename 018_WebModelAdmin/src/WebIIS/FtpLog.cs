/*
 * Data holder for one FTP sync log entry; its flags and time are kept as strings, and FtpContent
 * starts empty while the other properties start as null.
 */
using System;

namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// FTP同步日志
    /// </summary>
    public class FtpLog
    {
        public string id { get; set; }
        public string IsDir { get; set; }
        public string IsCreate { get; set; }
        public string Name { get; set; }
        public string ErrorMess { get; set; }
        public string FtpContent { get; set; } = "";
        public string addTime { get; set; }
    }
}
