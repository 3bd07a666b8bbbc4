/*
 * Runs one of two class operations chosen by action. "property" takes an id list accepted by
 * pnumericArray, calls Property, and answers with a success or failure alert. "isyes" takes a
 * single numeric id, calls the same Property method, then re-reads the class and writes its Isyes
 * value as the bare response for the caller to show. Any other action, or an id that fails its
 * check, ends with a parameter error alert.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// Operate
    /// </summary>
    public class Operate:Permissions
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            if(action.Equals("property"))
            {
                // pnumericArray is used here because this action can act on several ids at once,
                // while "isyes" below uses pnumeric for one id.
                if (fun.pnumericArray(id))
                {
                    var bll=new Web.UI.Admin.Tem.Class();
                    if (bll.Property(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改属性成功。"));
                        Response.End();
                        return;
                    }
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                    Response.End();
                    return;
                }
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            else if (action.Equals("isyes"))
            {
                if (fun.pnumeric(id))
                {
                    var bll=new Web.UI.Admin.Tem.Class();
                    if (bll.Property(id))
                    {
                        Web.Model.Admin.Tem.Class model = new Web.Model.Admin.Tem.Class();
                        // View runs after Property, so the written Isyes comes from the record as
                        // it stands after that call.
                        model = bll.View(id);
                        Response.Write(model.Isyes);
                        Response.End();
                        return;
                    }
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                    Response.End();
                    return;
                }
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            Response.End();
        }
    }
}
