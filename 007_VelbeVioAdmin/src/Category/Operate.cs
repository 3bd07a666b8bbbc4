/*
 * Batch-sets a property on a category. Classid must be numeric, AddContent must grant access, and
 * the IsOperate flag it sets must be true. Only action "property" is handled: the posted wordtype
 * goes to Category.SetProperty, and an empty result counts as failure. On success RunFileName's
 * output and the returned text are written, and CreateClass is called. Every branch ends the
 * response.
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
    /// 批量设置栏目属性
    /// </summary>
    public class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //接收程序类型
            string action = Fetch.getpost("action");
            //栏目ID
            string classid = Fetch.post("Classid");
            // Classid comes from the posted form only, unlike action, which getpost reads.
            if (fun.pnumeric(classid))
            {
                //检查权限
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classid, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    // Passing AddContent is not enough; the IsOperate flag it fills by ref must
                    // also be true.
                    if (IsOperate)
                    {
                        switch (action)
                        {
                            case "property":
                                //属性
                                string wordtype = Fetch.post("wordtype");
                                // An empty wordtype is treated as a parameter error without
                                // calling SetProperty.
                                if (wordtype.Length > 0)
                                {
                                    //批量修改属性
                                    string classproperty = Web.UI.Admin.Category.SetProperty(classid, wordtype);
                                    // SetProperty signals failure with an empty string; any other
                                    // text is its result and is written to the response.
                                    if (classproperty.Length == 0)
                                    {
                                        //属性设置
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：设置属性失败。"));
                                    }
                                    else
                                    {
                                        Response.Write(Model.RunFileName("Category", "0", "operate", classid, "", wordtype));
                                        Response.Write(classproperty);
                                        // CreateClass's return value is discarded here, while Modi
                                        // and Modi_Type write it to the response.
                                        Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classid, "0");
                                    }
                                }
                                else
                                {
                                    //属性设置
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                                }
                                Response.End();
                                break;
                            // Any action other than "property", including an empty one, gets the
                            // parameter error.
                            default:
                                //参数
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                                Response.End();
                                break;
                        }
                    }
                    else
                    {
                        //权限
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
                    }
                }
                else
                {
                    //权限
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    Response.End();
                }
            }
            else
            {
                //参数
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
