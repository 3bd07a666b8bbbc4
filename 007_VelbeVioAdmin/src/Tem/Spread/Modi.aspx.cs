/*
 * Edits an existing extended style record. The page stops at once unless fun.IsSelfRefer and
 * fun.ispost both return true, then runs the permission check and requires a numeric id. With
 * action save, the posted module id, name and CSS overwrite the stored record, the CSS change time
 * is recorded, and on success List.CreateCss is called and grid flex1 reloads at the record.
 * Otherwise the record and its style module fill protected fields and the Yhtml builder, which
 * gets the same preview and form markup List_View writes, but with the stored name and CSS filled
 * in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.Language;
using Web.UI.Admin;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.Model.Admin;
using Web.Model.Admin.Tem;
using VelbeVio.Window;
using Web.BLL;
using Base.Fun;
using Base.IO;
using Web.UI;
namespace VelbeVio.Admin.Tem.Spread
{
    public partial class Modi : Permissions
    {


        /// <summary>
        /// These protected fields feed the page markup. Most are filled only on the view path; the
        /// save path sets only styleid, CssName and CssContent.
        /// </summary>
        protected string action = "";
        protected string id;
        /// <summary>
        /// Yhtml collects the module preview and form markup for the page to output, instead of
        /// writing it to the response directly.
        /// </summary>
        protected StringBuilder Yhtml = new StringBuilder();
        protected string CssName = "";
        protected string CssContent = "";
        protected string bid = "";
        protected string listid = "";
        protected string styleid = "";
        protected string mdbid = "";
        /// <summary>
        /// 修改资料及显示资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both checks must pass before anything else runs; a failed check ends the response
            // with an empty body.
            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                Response.End();
                return;
            }
            // Users.CheckPermission is called before any id is read.
            Users.CheckPermission();
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                action = Fetch.getpost("action");
                Web.UI.Admin.Tem.ListSpread sp = new Web.UI.Admin.Tem.ListSpread();
                if (action.Equals("save"))
                {

                    // MoId carries the chosen style module id; a non-numeric value gets the
                    // module-required error.
                    styleid = Fetch.post("MoId");
                    if (fun.pnumeric(styleid))
                    {
                        CssName =fun.NoCon(Fetch.post("CssName"));
                        CssContent = fun.NoCon(Fetch.post("CssContent"));
                        // The stored record is fetched and only its name, CSS and module id are
                        // overwritten, so fields such as ListId keep their stored values.
                        Web.Model.Admin.Tem.ListSpread ls = sp.View(id);
                        if (ls != null)
                        {
                            ls.CssName = CssName;
                            ls.Css = CssContent;
                            ls.StyleModuleId = styleid;

                            // CssModiTime is called with the new CSS before Modiy, so it runs even
                            // when the update then fails.
                            Web.UI.Admin.Tem.ListSpread.CssModiTime(id, CssContent);
                            if (sp.Modiy(ls))
                            {
                                // After a successful update, List.CreateCss is called with "2" and
                                // the page's ID, and then the success alert and grid reload are
                                // written.
                                Web.UI.Admin.Tem.List.CreateCss("2",this.ID);
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("扩展样式修改成功。"));
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                                Response.End();
                                return;
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                Response.End();
                                return;
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：样式模块必须选择。"));
                        Response.End();
                    }
                    // The save path never falls through to the view code below.
                    return;
                }
                // View path: the record and its module fill listid, styleid and mdbid, and then
                // the preview markup is built.
                Web.Model.Admin.Tem.ListSpread lm = sp.View(id);
              
                if (lm != null)
                {
                    listid = lm.ListId;
                    Web.UI.Admin.Tem.StyleModule sm = new Web.UI.Admin.Tem.StyleModule();
                    Web.Model.Admin.Tem.StyleModule smm = sm.View(lm.StyleModuleId);
                    styleid = lm.StyleModuleId;
                    if (smm != null)
                    {
                        mdbid = smm.Mdbid;
                        bool IsView = false;
                        string path;
                        string aheight = "200";
                        // As in List_View, an existing SpAll.Css under the list template's Style
                        // folder enables the load button, and without a list id the preview box is
                        // 260 pixels tall instead of 200.
                        if (fun.pnumeric(lm.ListId))
                        {
                            Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                            path = l.ReadPath(lm.ListId);
                            if (path.Length > 0 && Base.IO.File.isexist(Management.RealDirectory("Template/" + path + "/Style/SpAll.Css")))
                            {
                                IsView = true;
                            }
                        }
                        else
                        {
                            aheight = "260";
                        }
                        Yhtml.Append("<div><div style=\"height:" + aheight + "px;overflow:auto;\"><fieldset><legend>"+  Language.getKeyValue("代码")+"</legend><div class=\"CssStyle\">");
                        // The six template pieces are appended only when non-empty, in the order
                        // header, item, alternate, empty, separator, footer, each through
                        // fun.NoSql.
                        if (smm.HeaderItem.Length > 0)
                        {
                            Yhtml.Append("<fieldset><legend>" + Language.getKeyValue("开始显示") + "</legend><div " +
                                "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(smm.HeaderItem) + "</code></pre></div></fieldset>");
                        }
                        if (smm.Item.Length > 0)
                        {
                            Yhtml.Append("<fieldset><legend>" + Language.getKeyValue("循环显示") + "</legend><div " +
                                "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(smm.Item) + "</code></pre></div></fieldset>");
                        }
                        if (smm.AlterItem.Length > 0)
                        {
                            Yhtml.Append("<fieldset><legend>" + Language.getKeyValue("交换显示") + "</legend><div " +
                                "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(smm.AlterItem) + "</code></pre></div></fieldset>");
                        }
                        if (smm.NoItem.Length > 0)
                        {
                            Yhtml.Append("<fieldset><legend>" + Language.getKeyValue("无时显示") + "</legend><div " +
                                "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(smm.NoItem) + "</code></pre></div></fieldset>");
                        }
                        if (smm.SeparItem.Length > 0)
                        {
                            Yhtml.Append("<fieldset><legend>" + Language.getKeyValue("最后不显示") + "</legend><div " +
                                "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(smm.SeparItem) + "</code></pre></div></fieldset>");
                        }
                        if (smm.FooterItem.Length > 0)
                        {
                            Yhtml.Append("<fieldset><legend>" + Language.getKeyValue("结束显示") + "</legend><div " +
                                "class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(smm.FooterItem) + "</code></pre></div></fieldset>");
                        }                        
                        Yhtml.Append("</div>");
                        // Whitespace-only CSS is skipped; otherwise its brightstring result closes
                        // the code fieldset and fills a separate CSS fieldset.
                        if (smm.Css.Trim().Length > 0)
                        {
                            csscreate.csscreate cc = new csscreate.csscreate();
                            Yhtml.Append("</fieldset><fieldset><legend>Css</legend><div class=\"CssStyle\">" + cc.brightstring(smm.Css) + "</div></fieldset>");
                        }
                        Yhtml.Append("</div><div>");
                        if (fun.pnumeric(lm.ListId))
                        {
                            Yhtml.Append("<div style=\"padding:10px 0px;\">");
                            // The name box and the textarea are prefilled with the stored CssName
                            // and Css, and the hidden CssParent holds the record's module id. The
                            // save branch above reads the module id from MoId, not from CssParent.
                            Yhtml.Append("<div style=\"padding:3px;float:left;\">"+  Language.getKeyValue("扩展样式名称") + "：<input type=\"hidden\" name=\"CssParent\" value=\"" +
                              lm.StyleModuleId
                                + "\" /> <input type=\"text\" name=\"CssName\" id=\"CssName\" class=\"text\" size=\"45\" value=\"" + lm.CssName +
                              "\" maxlength=\"100\" /></div>");
                            if (IsView)
                            {
                                Yhtml.Append("<div style=\"float:left;\"><input type=\"button\" onclick=\"LoadSpreadView('CssName'," + lm.ListId +
                                       ",'CssContent');\" value=\"" + Language.getKeyValue("调入扩展样式信息") + "\" icon=\"icon-eye\" /></div>");
                            }
                            Yhtml.Append("<div style=\"float:left;\"><input type=\"button\" onclick=\"SpreadView('" + lm.StyleModuleId + "','" + lm.ListId +
                                "');\" value=\"" + Language.getKeyValue("样式模块代码效果") + "\" icon=\"icon-eye\" /></div>");
                            if (!string.IsNullOrEmpty(smm.Path))
                            {
                                Yhtml.Append("<div style=\"float:left;\"><input type=\"button\" value=\"" + Language.getKeyValue("网络样式模块效果") + "\" onclick=\"StyleModuleWHelpDemo"
                             + "('http://styles.example/modules/" + smm.Path + "/Demo/');\" icon=\"icon-eye\">" +
                             "</div>");
                            }
                            Yhtml.Append("</div><div><fieldset style=\"clear:both;\"><legend>" + Language.getKeyValue("扩展Css代码") + "</legend><textarea style=\"width:98%;height:140px;\" id=\"CssContent\" ListID=\"" + lm.ListId + "\" name=\"CssContent\">" + lm.Css +
                                "</textarea></fieldset></div></div></div>");
                        }
                        else
                        {
                            // This is the same permission test as in List_View for the edit-module
                            // button. Here the button id has no objid suffix and the onclick
                            // passes no trailing arguments.
                            bool Permissions = Users.CheckPermission(Management.GetDirectory() + "Tem/StyleModule/Modi.aspx", Web.Model.AdminFileType.Show);
                            Yhtml.Append("<hr/><div><span style=\"float:right;\">" +
                               (Permissions ? "<input type=\"button\" id=\"SelectStyleModelModi\" value=\"" +
                             Language.getKeyValue("修改样式模块") + "\" onclick=\"ItemViewFun"
                               + "('" + smm.Id + "',null,AddStyleModleSave,this.MemberList,1,this.WordSelectObj);\" icon=\"icon-edit\">" : "") +
                               (!string.IsNullOrEmpty(smm.Path) ? "<input type=\"button\" value=\"" + Language.getKeyValue("网络样式模块效果") + "\" onclick=\"StyleModuleWHelpDemo"
                            + "('http://styles.example/modules/" + smm.Path + "/Demo/');\" icon=\"icon-eye\">" : "") +
                            "</span></div>");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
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
