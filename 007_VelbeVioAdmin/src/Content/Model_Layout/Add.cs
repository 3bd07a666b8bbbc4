/*
 * Creates a layout for a model. With action=save it builds a Model_Layout with id 0, the ModelID
 * and the requested Type. With view=1 the result of SaveLayoutView is written back directly;
 * otherwise it is stored through SaveLayout. Without save it writes the class view and the layout
 * editor markup. Every path, including an invalid ModelID, ends at the single Response.End.
 */
namespace VelbeVio.Admin.Content.Model_Layout
{
    using Base.Fun;
    using VelbeVio.Window;
    using VelbeVio.Window.List.Grid;
    using System;
    using Web.Language;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Content;

    public class Add : Permissions
    {
        protected string action = "";
        protected string ModelID = "";
        protected string catetype = "";
        protected string classid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            this.action = Fetch.getpost("action");
            this.ModelID = Fetch.getpost("ModelID");
            this.catetype = fun.IsZero(Fetch.getpost("catetype"));
            this.classid = fun.IsZero(Fetch.getpost("classid"));
            // Type is parsed and cast before ModelID is checked, and both the save and display
            // paths use it.
            Web.Model.Admin.Content.Model_Layout.TypeLayout type = (Web.Model.Admin.Content.Model_Layout.TypeLayout) int.Parse(fun.IsZero(Fetch.getpost("Type")));
            if (fun.pnumeric(this.ModelID))
            {
                if (this.action.Equals("save"))
                {
                    string str = Fetch.getpost("view");
                    if (str.Equals("1"))
                    {
                        base.Response.Write(Web.UI.Admin.Content.Model_Layout.SaveLayoutView(new Web.Model.Admin.Content.Model_Layout("0", this.ModelID, type)));
                    }
                    else
                    {
                        string str2 = Web.UI.Admin.Content.Model_Layout.SaveLayout(new Web.Model.Admin.Content.Model_Layout("0", this.ModelID, type));
                        // A return of -1 means a layout for the same scope already exists. Any
                        // other value is taken as the new layout id and used to reload that row of
                        // the flexLayout grid.
                        if (str2.Equals("-1"))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("存在此范围的布局设置。"));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：布局设置成功。"));
                            base.Response.Write(GridReload.flexReload("flexLayout", str2, true));
                        }
                    }
                }
                else
                {
                    base.Response.Write("<div class=\"Rtop\" style=\"margin:0px;padding:0px;\" id=\"TabListLayout\">");
                    base.Response.Write(Web.UI.Admin.Content.Model_Field_Class.ReadClassViewString(new Web.Model.Admin.Content.Model_Layout(type)));
                    base.Response.Write("</div>");
                    base.Response.Write("<div style=\"padding:10px;-moz-user-select: none;text-align:left;\" id=\"DiagDivArray\">");
                    // The editor is read with layout id 0 and with the classid and catetype from
                    // the request.
                    base.Response.Write(Web.UI.Admin.Content.Model_Layout.ReadLayout(this.ModelID, type, false, this.classid, this.catetype, "", "0"));
                    base.Response.Write("</div>");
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
