/*
 * Settings for extracting one named value, including replacement text, a default and split steps.
 */
using System;
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集字段的取值设置
    /// </summary>
    public class Acquisition_ContentMain_Value
    {
        public string Name { get; set; }
        public string DelAll { get; set; }
        public string Page { get; set; }
        public string HtmlCode { get; set; }
        public string HtmlType { get; set; }
        public string Default { get; set; }
        public string Replace { get; set; }
        /// <summary>
        /// ImgSrc is created up front, so ImgSrc.Open can be read without a null check and starts
        /// false. Split has no initial value and stays null.
        /// </summary>
        public Acquisition_ContentMain_Value_ImgSrc ImgSrc { get; set; } = new Acquisition_ContentMain_Value_ImgSrc();
        public List<Acquisition_ContentMain_Value_Split> Split { get; set; }
    }
}
