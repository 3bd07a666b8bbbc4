/*
 * Moves one special, given by SpecialId, under a target parent given by FSpecialid when action is
 * "save". The checks run in a fixed order, and each failure writes an alert and ends the response.
 * The target must pass pnumeric and differ from the source. The source must load and not already
 * sit under the target. The target must load, have Type "0", and not lie inside the source's own
 * subtree. Only then is spe.Move called. Success writes the RunFileName output for "move", a
 * success alert and a reload of the grid "flex1". One model object, ms, is reused: it holds the
 * source after the first ViewOne and the target after the second.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Special
{
    /// <summary>
    /// 表格 的摘要说明。
    /// </summary>
    public class Move : Web.UI.Permissions
    {
        /// <summary>
        /// 栏目ID
        /// </summary>
        protected string SpecialId = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // IsZero is applied to the posted id before the pnumeric check, so the check below
            // sees its result rather than the raw value.
            SpecialId = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("SpecialId"));
            string action = Base.Fun.Fetch.getpost("action");

            //判断栏目id格式

            if (Base.Fun.fun.pnumeric(SpecialId))
            {
                //判断修改栏目
                if (action.Equals("save"))
                {
                    string fspecial = Base.Fun.Fetch.post("FSpecialid");

                    //判断目标
                    if (Base.Fun.fun.pnumeric(fspecial))
                    {
                        // This is a plain string comparison of the two posted ids, which stops a
                        // special being moved into itself.
                        if (fspecial.Equals(SpecialId))
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("不能移动到自己里面。"));
                            Response.End();
                            return;
                        }
                        Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
                        Web.Model.Admin.Special ms = new Web.Model.Admin.Special();

                        //判断读取栏目成功
                        if (spe.ViewOne(ref ms, SpecialId))
                        {
                            //判断当前移入目标就是移动父级
                            if (fspecial.Equals(ms.ParentId))
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("栏目已经在目标里面，不需要移动。"));
                                Response.End();
                                return;
                            }
                            // This second read overwrites ms with the target, so Type and
                            // ParentPath below belong to the target, not the source.
                            if (spe.ViewOne(ref ms, fspecial))
                            {
                                //目标必须是内部栏目
                                if (ms.Type.Equals("0"))
                                {
                                    // Wrapping both sides in commas makes only whole ids match.
                                    // For example, with ParentPath "1,5,9" and SpecialId "5",
                                    // ",1,5,9," contains ",5,", so the target is a descendant and
                                    // the move is refused. With SpecialId "15" nothing matches.
                                    if (("," + ms.ParentPath + ",").IndexOf("," + SpecialId + ",") != -1)
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("父级大栏目不能移到自己的子栏目内。"));
                                        Response.End();
                                        return;
                                    }
                                    // The move runs only after every check above has passed; the
                                    // result of Move alone decides between the success output and
                                    // the failure alert.
                                    if (spe.Move(SpecialId, fspecial))
                                    {
                                        // The RunFileName output is written before the alert and
                                        // the grid reload for flex1.
                                        Response.Write(Web.UI.Admin.Content.Model.RunFileName("Special", "1", "move", SpecialId));

                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("移动成功。"));
                                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                                        Response.End();
                                    }
                                    else
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：移动失败。"));
                                        Response.End();
                                    }
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：目标栏目不是内部栏目。"));
                                    Response.End();
                                }
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：读取目标栏目出错。"));
                                Response.End();
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：读取源栏目出错。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        // FSpecialid failed pnumeric. If SpecialId fails it instead, nothing is
                        // written and the page renders normally.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                        Response.End();
                    }
                }
            }
        }
    }
}
