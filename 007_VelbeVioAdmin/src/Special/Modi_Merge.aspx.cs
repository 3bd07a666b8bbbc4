/*
 * Handles a class merge for super administrators only; anyone else gets a no-permission alert and
 * the response ends. When action is "save", YClassid and MClassid are read from the post, and only
 * if both pass pnumeric is the output of spe.Merge written, followed by the output of RunFileName
 * for "merge". A super administrator sending any other action gets nothing written here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Special
{
    /// <summary>
    ///表格 的摘要说明。
    /// </summary>
    public class Modi_Merge : Web.UI.Permissions
    {
        //主要生成操作部分
        protected Web.UI.Admin.Special spe = new Web.UI.Admin.Special();

        protected void Page_Load(object sender, EventArgs e)
        {
            //判断管理员超管
            if (base.SuperAdmin)
            {
                // Only the value "save" leads to any work; other values fall through and the page
                // renders normally.
                string action = Base.Fun.Fetch.getpost("action");

                //判断修改栏目
                if (action.Equals("save"))
                {
                    string YClassid = Base.Fun.Fetch.post("YClassid");
                    string Mclassid = Base.Fun.Fetch.post("MClassid");
                    //必须格式为数字
                    if (Base.Fun.fun.pnumeric(YClassid) && Base.Fun.fun.pnumeric(Mclassid))
                    {
                        // Merge output goes out first, then the RunFileName output for the source
                        // class id.
                        Response.Write(spe.Merge(YClassid, Mclassid));
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "merge", YClassid));
                        Response.End();
                    }
                    else
                    {
                        // Either id failed pnumeric, so nothing is merged and a parameter-error
                        // alert is written.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                        Response.End();
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此操作权限。"));
                Response.End();
            }
        }
    }
}
