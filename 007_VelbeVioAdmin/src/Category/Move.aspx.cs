/*
 * Handles the save request that moves a category under a new parent, given the source ClassId and
 * the target Moveid. It reads the source record and rejects a move onto itself, onto its current
 * parent, into a target whose Type isn't "0", or into one of its own descendants. Only then does
 * it call Category.Move with the permission flags inherited from Permissions. Every failure writes
 * an alert and ends the response. Success writes the RunFileName output, a success alert and the
 * text Category.Move returned.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Admin.Category
{
    public partial class Move : Permissions
    {
        /// <summary>
        /// Source category ID; the save steps run only when it passes fun.pnumeric.
        /// </summary>
        protected string ClassId = "";
        protected string cateType = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            ClassId = fun.IsZero(Fetch.getpost("ClassId"));
            cateType = fun.IsZero(Fetch.getpost("cateType"));
            string action = Fetch.getpost("action");
            // Requests without action=save, or with a ClassId that fails fun.pnumeric, fall
            // through and the page renders normally.
            if (fun.pnumeric(ClassId) && action.Equals("save"))
            {
                string OID = Fetch.post("Moveid");
                if (fun.IsNumeric(OID))
                {
                    if (OID.Equals(ClassId))
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("不能移动到自己里面。"));
                        Response.End();
                        return;
                    }
                    // catInf is loaded with the source first so its ParentId can be compared; the
                    // same object is reused for the target below.
                    Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
                    Web.Model.Admin.Category catInf = new Web.Model.Admin.Category();
                    if (cat.ViewOne(ref catInf, ClassId))
                    {
                        if (OID.Equals(catInf.ParentId))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("栏目已经在目标里面，不需要移动。"));
                            Response.End();
                            return;
                        }
                        // Target "0" is accepted without a lookup; otherwise ViewOne overwrites
                        // catInf with the target. When OID is "0" the Type test short-circuits,
                        // and catInf still holds the source for the path check.
                        if (OID.Equals("0") || cat.ViewOne(ref catInf, OID))
                        {
                            if (OID.Equals("0") || catInf.Type.Equals("0"))
                            {
                                // Both sides are wrapped in commas so IDs match whole entries
                                // only. With ParentPath "0,3,12", ClassId "3" finds ",3," and is
                                // refused, while ClassId "1" does not match inside "12".
                                if (("," + catInf.ParentPath + ",").Contains("," + ClassId + ","))
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("父级大栏目不能移到自己的子栏目内。"));
                                    Response.End();
                                    return;
                                }
                                string backmsg = cat.Move(ClassId, OID, IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder);
                                // A non-empty result means success; an empty string is treated as
                                // failure.
                                if (backmsg.Length > 0)
                                {
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName("Category", "0", "move", ClassId, "", "", "", "", ""));
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("移动成功。"));
                                    Response.Write(backmsg);
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：移动失败。"));
                                    Response.End();
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：目标栏目不是内部栏目。"));
                                Response.End();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：读取目标栏目出错。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：读取源栏目出错。"));
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
        }
    }
}
