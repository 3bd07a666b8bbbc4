/*
 * Reads the request parameters Type, ClassID and cateType into fields for the page markup, with no
 * permission or numeric checks on ClassID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.Language;
using Web.UI;
using Web.Model.Admin;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.Model.BasicEnum;
using Base.Fun;
using Base;
namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 批量生成栏目
    /// </summary>
    public class Operate_Create : Web.UI.Permissions
    {
        //参数数据
        protected string Type = "", ClassID = "";
        //栏目类型
        protected int cateType;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Lower-cased, so "ALL" and "all" arrive as the same value.
            Type = Fetch.getpost("Type").ToLower();
            ClassID = Fetch.getpost("ClassID");
            // The result of fun.IsZero goes straight to int.Parse, which throws a FormatException
            // when that text is not an integer.
            cateType = int.Parse(fun.IsZero(Fetch.getpost("cateType")));
        }
    }
}
