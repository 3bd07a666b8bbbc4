/*
 * Refreshes a template's relationships and CSS. Unless action is "nocreate", the stored Index.html
 * is read and passed to Relationship.Update for the id. CreateCss then runs for the id. The
 * response is always "1", even for an id that fails fun.pnumeric.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    ///     取消关联模块
    /// </summary>
    public partial class Modi_Cancel : Web.UI.Permissions
    {
        /// <summary>
        ///     页面加载事件
        /// </summary>
        /// <param name="sender"> 事件源 </param>
        /// <param name="e"> 参数 </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(id))
            {
                // "nocreate" skips only the relationship update; CSS is still regenerated.
                if (!action.Equals("nocreate"))
                {
                    Web.UI.Admin.Tem.List htl = new Web.UI.Admin.Tem.List();
                    string temPath = htl.ReadPath(id);
                    // An empty template path skips the update but not CreateCss.
                    if (temPath.Length > 0)
                    {
                        //获取内容
                        string content =
                            File.ReadFile(Management.RealDirectory("Template/" + temPath + "/Index.html"));
                        Relationship relationship = new Relationship();
                        relationship.Update(content, id);
                    }
                }
                //生成css文件
                Web.UI.Admin.Tem.List.CreateCss(id);
            }

            Response.Write("1");
            Response.End();
        }
    }
}
