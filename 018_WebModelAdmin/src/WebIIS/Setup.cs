/*
 * Holds IIS settings; each string starts non-null, IsCreate as "0" and PostValue as "80".
 */
using System;

namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// IIS设置
    /// </summary>
    public class Setup
    {
        public string UserName { get; set; } = "";
        public string UserPassWord { get; set; } = "";
        public string DoMain { get; set; } = "";
        public string IsCreate { get; set; } = "0";
        public string PostValue { get; set; } = "80";
    }
}
