/*
 * Resolves the model id and category type for a Classid on a push tree page. It ends with an error
 * alert when Classid fails pnumeric.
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
    public partial class Push_SpecialTree : Web.UI.Permissions
    {
        /// <summary>
        /// SpecialId is read from the request and kept as is, without any check.
        /// </summary>
        protected string SpecialId = "";
        protected string Classid = "";
        protected string ModelId = "";
        protected string Type = "";
        protected int cateType;
        protected void Page_Load(object sender, EventArgs e)
        {

                Type = fun.IsZero(Fetch.getpost("Type"));
                SpecialId = Fetch.getpost("SpecialId");
                Classid = Fetch.getpost("Classid");
                if (fun.pnumeric(Classid))
                {
                    // With Type "0", the model comes from Special.GetModelId and cateType from
                    // Category.GetCateType. Any other Type takes the model from
                    // Category.GetModelId and leaves cateType at 0.
                    if (Type.Equals("0"))
                    {
                        ModelId = Web.UI.Admin.Special.GetModelId(Classid);
                        cateType = Web.UI.Admin.Category.GetCateType(Classid);
                    }
                    else
                    {
                        ModelId = Web.UI.Admin.Category.GetModelId(Classid);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
        }
    }
}
