/*
 * Prepares the form for adding a category under a parent. It reads the parent id and category type
 * from the request and loads the type record. When the parent id passes fun.pnumeric, it checks
 * add permission and confirms the parent holds no content, then takes the parent's model id. A
 * failed check shows an alert and ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin;
using Web.Model.Admin;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.Language;

namespace VelbeVio.Admin.Category
{
    public partial class Add : Web.UI.Permissions
    {
        protected string ParentId = "";
        protected string modelID = "";
        protected string CateType = "0";
        #region 页面处理
        /// <summary>
        /// 页面加载时
        /// </summary>
        protected Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
        protected Web.Model.Admin.Category_Type ctModel = new Category_Type();
        protected void Page_Load(object sender, EventArgs e)
        {
            ParentId = fun.IsZero(Fetch.getpost("parentid"));

            CateType = fun.IsZero(Fetch.getpost("CateType"));
            // Loaded before the parent check, so it is set even when no parent id is given.
            ctModel = Web.UI.Admin.CategoryType.getCateType(CateType, 0);
            if (fun.pnumeric(ParentId))
            {
                //权限验证
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ParentId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    // AddContent fills IsAdd and the other flags through ref; only IsAdd decides
                    // here.
                    if (IsAdd)
                    {
                        // A numeric result from ArtiNum means the parent already holds content,
                        // which blocks adding a child.
                        string artiId = Web.UI.Admin.Arti.ArtiNum(ParentId, "0");
                        if (fun.pnumeric(artiId))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目内有内容，请删除内容再添加子栏目。"));
                            Response.End();
                            return;
                        }
                        // The new category defaults to the parent's model.
                        modelID = Web.UI.Admin.Category.GetModelId(ParentId);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                    Response.End();
                }
            }
        }
        #endregion
    }
}
