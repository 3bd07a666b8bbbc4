/*
 * Edits an existing layout: it is loaded by layoutid and must come back with the same ID. With
 * action=save it is written as a preview (view=1) or stored; any other action writes the class
 * view and the editor for it. Unlike adding, it uses the stored ModelID, Type, ClassID, CateType
 * and ID instead of request values. Each path ends at the single Response.End.
 */
namespace VelbeVio.Admin.Content.Model_Layout
{
    using Base.Fun;
    using VelbeVio.Window;
    using VelbeVio.Window.List.Grid;
    using System;
    using Web.BLL.Admin.Content;
    using Web.Language;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Content;

    public class Modi : Permissions
    {
        protected string action = "";
        protected string layoutid = "0";
        protected Web.Model.Admin.Content.Model_Layout mlModel = new Web.Model.Admin.Content.Model_Layout();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.action = Fetch.getpost("action");
            this.layoutid = Fetch.getpost("layoutid");
            if (fun.pnumeric(this.layoutid))
            {
                this.mlModel = new Web.BLL.Admin.Content.Model_Layout().ReadID(this.layoutid);
                // A lookup counts as failed when the returned ID differs from the one requested.
                if (this.mlModel.ID.Equals(this.layoutid))
                {
                    if (this.action.Equals("save"))
                    {
                        string str = Fetch.getpost("view");
                        if (str.Equals("1"))
                        {
                            base.Response.Write(Web.UI.Admin.Content.Model_Layout.SaveLayoutView(this.mlModel));
                        }
                        else
                        {
                            // layoutid is overwritten by the SaveLayout result, where -1 means a
                            // layout for the same scope exists. On success the grid reloads by
                            // mlModel.ID rather than by that return value.
                            this.layoutid = Web.UI.Admin.Content.Model_Layout.SaveLayout(this.mlModel);
                            if (this.layoutid.Equals("-1"))
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("存在此范围的布局设置。"));
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：布局设置成功。"));
                                base.Response.Write(GridReload.flexReload("flexLayout", this.mlModel.ID, true));
                            }
                        }
                    }
                    else
                    {
                        base.Response.Write("<div class=\"Rtop\" style=\"margin:0px;padding:0px;\" id=\"TabListLayout\">");
                        base.Response.Write(Web.UI.Admin.Content.Model_Field_Class.ReadClassViewString(this.mlModel));
                        base.Response.Write("</div>");
                        base.Response.Write("<div style=\"padding:10px;-moz-user-select: none;text-align:left;\" id=\"DiagDivArray\">");
                        // Passing mlModel.ID as the last argument, where adding passes 0, ties the
                        // editor to this layout.
                        base.Response.Write(Web.UI.Admin.Content.Model_Layout.ReadLayout(this.mlModel.ModelID, this.mlModel.Type, false, this.mlModel.ClassID, this.mlModel.CateType, "", this.mlModel.ID));
                        base.Response.Write("</div>");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            base.Response.End();
        }
    }
}
