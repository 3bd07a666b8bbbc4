/*
 * Looks up the model of a category, or of a special when Type is not "0", for a push tree page. It
 * stops with an error alert when no usable model id results.
 */
using System;
using System.Web.UI;
using Base.Fun;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.BasicEnum;
using VelbeVio.Window;
namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 内容管理类
    /// </summary>
    public partial class Push_CategoryTree : Web.UI.Permissions
    {
        protected string ClassId = "";
        protected string AllClassid = "";
        /// <summary>
        /// Starts as "0"; if ClassId fails pnumeric, this is the value the check below tests.
        /// </summary>
        protected string ModelId = "0";
        protected int cateType;
        protected void Page_Load(object sender, EventArgs e)
        {

                ClassId = Fetch.getpost("ClassId");
                string Type = fun.IsZero(Fetch.getpost("Type"));
                AllClassid = Fetch.getpost("AllClassid");
                if (fun.pnumeric(ClassId))
                {
                    if (Type.Equals("0"))
                    {
                        ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                        // Only categories set cateType; for specials it keeps its default of 0.
                        cateType = Web.UI.Admin.Category.GetCateType(ClassId);
                    }
                    else
                    {
                        ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                    }
                }
                // Response.End aborts the request here, so nothing further runs or renders.
                if (!fun.pnumeric(ModelId))
                {
                    WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
        }
    }
}
