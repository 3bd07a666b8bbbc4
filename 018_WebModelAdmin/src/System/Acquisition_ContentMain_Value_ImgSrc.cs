/*
 * An Open switch, false by default, plus a Join string for image paths.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集值的图片绝对路径设置
    /// </summary>
    public class Acquisition_ContentMain_Value_ImgSrc
    {
        public bool Open { get; set; }
        public string Join { get; set; }
    }
}
