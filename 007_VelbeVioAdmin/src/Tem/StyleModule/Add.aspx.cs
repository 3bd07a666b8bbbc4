/*
 * Handles the save request for a style module form, and does work only when the posted action is
 * "string". It first checks in order that there is a title, an item template and a numeric library
 * id, and alerts on the first one that is missing. With a usable id (taken directly or through an
 * extended-style record) it updates that module. Otherwise it creates a new module, optionally
 * starting from a copy of an existing one. Both paths reject a duplicate name through AddTrue
 * before anything is written. On success both paths reply either with a bracketed list and script
 * call or with a window alert plus a grid reload.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Language;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.BLL.Admin;

namespace VelbeVio.Admin.Tem.StyleModule
{
    /// <summary>
    /// Add 的摘要说明
    /// </summary>
    public partial class Add : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = "";
            string id = "";
            string pid = "";
            string yid = "";
            string css = "";

            string title = "";
            string pyid = "";




            action = Fetch.post("action");
            id = Fetch.post("id");
            // The posted field spid feeds pid and ySpid feeds pyid; each names an extended-style
            // record whose StyleModuleId later replaces id or yid.
            pid = Fetch.post("spid");
            yid = Fetch.post("yid");
            pyid = Fetch.getpost("ySpid");

            title = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("title")));
            string spview = Base.Fun.fun.IsZero(Fetch.post("SpView"));
            string itemhtml = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("itemhtml")));
            string alterstyle = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("alter")));
            string footerstyle = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("Footer")));
            string headerstyle = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("Header")));
            string seperstyle = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("Separ")));
            string nostyle = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("NoItem")));
            string listid = Base.Fun.fun.IsZero(Fetch.post("listid"));
            string mdbid = Base.Fun.fun.IsZero(Fetch.post("Mdbid"));
            string istem = Base.Fun.fun.IsZero(Fetch.post("istem"));

            css = Base.Fun.fun.NoCon(Server.UrlDecode(Fetch.post("css1")));

            // Any action other than "string" leaves the method without writing anything.
            if (action.Equals("string"))
            {
                if (title.Length > 0)
                {
                    if (itemhtml.Length > 0)
                    {
                        if (fun.pnumeric(mdbid))
                        {
                            // When an extended style is named, its StyleModuleId overrides any
                            // posted id, so the edit lands on the base module behind that
                            // extension.
                            if (fun.pnumeric(pid))
                            {
                                ListSpread LSpread = new ListSpread();
                                Web.Model.Admin.Tem.ListSpread mLSpread = LSpread.View(pid);

                                id = mLSpread.StyleModuleId;
                            }

                            // A usable id selects the edit path; otherwise the else branch creates
                            // a new module.
                            if (fun.pnumeric(id))
                            {
                                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();
                                Web.Model.Admin.Tem.StyleModule Model = new Web.Model.Admin.Tem.StyleModule();

                                Model.Title = title;
                                Model.Mdbid = mdbid;
                                Model.Id = id;


                                // AddTrue is called with only Title, Mdbid and Id set; a true
                                // result takes the duplicate-name branch, so false is the go-ahead
                                // to fill in the templates.
                                if (!UList.AddTrue(Model))
                                {
                                    Model.IsTem = istem;
                                    Model.Item = itemhtml;
                                    Model.AlterItem = alterstyle;
                                    Model.FooterItem = footerstyle;
                                    Model.HeaderItem = headerstyle;
                                    Model.SeparItem = seperstyle;
                                    Model.NoItem = nostyle;
                                    Model.Css = css;

                                    Web.UI.Admin.Tem.Relationship Rel = new Web.UI.Admin.Tem.Relationship();

                                    // The six templates are passed as one concatenated string
                                    // together with id; a non-empty result is written back as-is
                                    // and ends the request, so Modiy never runs when this check
                                    // fails.
                                    string error = Rel.UpdateStyleModule(itemhtml+alterstyle+footerstyle+headerstyle+seperstyle+nostyle, id);

                                    if (error.Length > 0)
                                    {
                                        Response.Write(error);
                                    }
                                    else
                                    {
                                        // CssModiTime runs before Modiy, so whatever it sets on
                                        // Model is stored by the same save.
                                        Web.UI.Admin.Tem.StyleModule.CssModiTime(id, Model);
                                        if (UList.Modiy(Model))
                                        {
                                            Web.UI.Admin.Tem.List.CreateCss("3", id);

                                            // When SpView passes fun.pnumeric, the caller gets a
                                            // bracketed list starting with '10' followed by the
                                            // message, mdbid, id and title, then a script call
                                            // with the id. Otherwise it gets a window alert and a
                                            // grid reload.
                                            if (fun.pnumeric(spview))
                                            {
                                                Response.Write("['10','" + Language.getKeyValue("修改样式模块成功。") + "','" + mdbid + "','" + id + "','" + title + "']");
                                                Response.Write("<script type=\"text/javascript\">ChangeTextFunAdd('" + id + "')</script>");
                                            }
                                            else
                                            {
                                              

                                                Web.UI.Admin.Tem.List.CreateCss("3", id);

                                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改标签模块成功。"));
                                                // The reload targets the grid page holding Model.Id.
                                                // PageMessage.ReadPage works that page out from the
                                                // site page size over the table filtered by MdbId.
                                                Response.Write(GridReload.flexReload("flex1", Model.Id, PageMessage.ReadPage(Model.Id, SiteInfo.GetPageSize(), "Tem_Tem_StyleModule", "MdbId=" + mdbid), true));

                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                        }
                                    }
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：存在相同名称的基础标签模块。"));
                                }
                            }
                            else
                            {
                                // On the create path pyid, from ySpid, plays the same role for
                                // yid: the extended style's StyleModuleId becomes the module to
                                // copy from.
                                if (fun.pnumeric(pyid))
                                {
                                    ListSpread LSpread = new ListSpread();
                                    Web.Model.Admin.Tem.ListSpread mLSpread = LSpread.View(pyid);

                                    yid = mLSpread.StyleModuleId;
                                }


                                Web.UI.Admin.Tem.StyleModule UList = new Web.UI.Admin.Tem.StyleModule();
                                Web.Model.Admin.Tem.StyleModule Model = new Web.Model.Admin.Tem.StyleModule();

                                // With a source id, the new module starts as a copy of that module
                                // with its Id cleared. Fields not set from the form below keep the
                                // source's values, and the AddTrue check and Add treat it as a new
                                // record.
                                if (fun.pnumeric(yid))
                                {
                                    Model = UList.View(yid);
                                    Model.Id = "";
                                }

                                Model.Title = title;
                                Model.Mdbid = mdbid;
                                if (!UList.AddTrue(Model))
                                {
                                    Model.Item = itemhtml;
                                    Model.AlterItem = alterstyle;
                                    Model.FooterItem = footerstyle;
                                    Model.HeaderItem = headerstyle;
                                    Model.SeparItem = seperstyle;
                                    Model.NoItem = nostyle;
                                    Model.IsTem = istem;
                                    Model.Css = css;
                                    // The new module has no id yet, so CssModiTime is given "0".
                                    Web.UI.Admin.Tem.StyleModule.CssModiTime("0", Model);
                                    // Add takes Model by ref; the code reads Model.Id and
                                    // Model.Mdbid afterwards for the reply and the grid reload.
                                    if (UList.Add(ref Model))
                                    {   
                                        if (fun.pnumeric(spview))
                                        {
                                            Response.Write("['10','" + Language.getKeyValue("添加样式模块成功。") + "','" + Model.Mdbid + "','" + Model.Id + "','" + title + "']");
                                            Response.Write("<script type=\"text/javascript\">ChangeTextFunAdd('" + Model.Id + "')</script>");
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加标签模块成功。"));
                                            // Unlike the edit path, the grid reload here is given
                                            // page "1".
                                            Response.Write(GridReload.flexReload("flex1", Model.Id, "1", true));
                                        }

                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                                    }
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：存在相同名称的基础标签模块。"));
                                }
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：标签循体没有填写。"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：标题没有填写。"));
                }
            }
        } 
    }
}
