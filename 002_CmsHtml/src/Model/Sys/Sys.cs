/*
 * Defines two plain holders, one for a single address string and one for five string style
 * settings, with no logic joining them.
 */
using System;
using System.Web;

namespace CmsHtml.Model.Sys
{
    //地址调整
    public class GoToUrl
    {
        private string _url = "";
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
	/// <summary>
	/// 样式
	/// </summary>
    public class Sys_Style
    {
        /// <summary>
        /// All five settings start as empty strings, so an unset property reads as "" rather than
        /// null unless a setter assigned null.
        /// </summary>
        private string _add = "";
        private string _type = "";
        private string _depth = "";
        private string _word = "";
        private string _format = "";

        public string Add
        {
            get { return _add; }
            set { _add = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
        public string Word
        {
            get { return _word; }
            set { _word = value; }
        }
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }
    }

}
