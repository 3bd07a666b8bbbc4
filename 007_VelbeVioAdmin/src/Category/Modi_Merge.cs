/*
 * Merges one category into another, for super admins only. With action "save" and numeric YClassid
 * and MClassid, it writes the output of Category.Merge, given the page's permission flags,
 * followed by RunFileName's output for the source category, then ends. A super admin request
 * without "save" falls through so the page renders with cateType set. Any other caller gets a
 * permission alert.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Web.UI.Admin.Tem;
using System.Web.UI;
using Web.Model.Admin;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.Language;
using Base;
using Base.Fun;
using Web.UI.Admin.Content;
namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 栏目合并
    /// </summary>
    public class Modi_Merge : Web.UI.Permissions
    {
        //栏目类
        protected Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
        //栏目类别
        protected string cateType = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only super admins get past this check; every other caller ends with the permission
            // alert.
            if (SuperAdmin)
            {
                // Read for the page markup only; the merge call below does not use it.
                cateType = fun.IsZero(Fetch.getpost("cateType"));
                //接收程序类型
                string action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    //原始栏目
                    string yclassid = Fetch.post("YClassid");
                    //目标栏目
                    string mclassid = Fetch.post("MClassid");
                    // Both ids must be numeric, otherwise the parameter alert ends the response.
                    if (fun.pnumeric(yclassid) && fun.pnumeric(mclassid))
                    {
                        //栏目合并
                        Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
                        // Merge returns text that is written straight to the response, and
                        // RunFileName's output is written after it for the source id only.
                        Response.Write(cat.Merge(yclassid, mclassid, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder));
                        //创建相应的栏目
                        Response.Write(Model.RunFileName("Category", "0", "merge", yclassid));
                        Response.End();
                    }
                    else
                    {
                        //参数
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                        Response.End();
                    }
                }
            }
            else
            {
                //权限
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                Response.End();
            }
        }
    }
}
