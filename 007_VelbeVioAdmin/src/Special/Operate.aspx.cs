/*
 * Sets a property on one special in response to a posted id and wordtype. The id must pass
 * pnumeric, and the permission check AddContent(id, "1", false, ref IsOperate) must succeed.
 * SetProperty returns a string, and an empty string is treated as failure. Otherwise that string,
 * the RunFileName output for "operate" and a script built by CreateClass are written. A
 * non-numeric id writes nothing, and the response is not ended here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Special
{
    /// <summary>
    /// 表格 的摘要说明。
    /// </summary>
    public class Operate : Web.UI.Permissions
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Base.Fun.Fetch.post("id");
            string wordtype = Base.Fun.Fetch.post("wordtype");
            //判断栏目id格式
            if (Base.Fun.fun.pnumeric(id))
            {
                //判断管理员操作权限
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(id, "1", false, ref IsOperate))
                {
                    // wordtype goes to SetProperty exactly as posted; only the id is
                    // format-checked.
                    string isrt = Web.UI.Admin.Special.SetProperty(id, wordtype);
                    // An empty result is the failure signal; any non-empty text counts as success
                    // and is sent to the browser as is.
                    if (isrt.Length == 0)
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：设置属性失败。"));
                    }
                    else
                    {
                        Response.Write(isrt);
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "operate", id, "", wordtype));
                        // The CreateClass output is wrapped in a script element so the browser
                        // runs it after the property change.
                        Response.Write("<script type=\"text/javascript\">" + Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(id, "1") + "</script>");
                    }
                    // The response ends for both outcomes of SetProperty.
                    Response.End();
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此栏目权限。"));
                    Response.End();
                }
            }
        }
    }
}
