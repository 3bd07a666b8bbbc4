/*
 * Prepares the layout list page for a model. When classid passes fun.pnumeric, the model is taken
 * from a category (type 0) or a special; otherwise modelID comes straight from the request. The
 * resolved modelID must pass fun.pnumeric before the model type, name and action are loaded;
 * otherwise an error alert ends the response.
 */
namespace VelbeVio.Admin.Content.Model_Layout
{
    using Base.Fun;
    using VelbeVio.Admin.Content;
    using VelbeVio.Window;
    using System;
    using Web.Language;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin;

    public class Lists : Permissions
    {
        protected string modelID = "";
        protected string modelName = "";
        protected string className = "";
        protected string action = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected Web.Model.Admin.Category_Type ctModel = new Web.Model.Admin.Category_Type();
        protected string catetype = "0";
        protected string classid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            this.modelID = Fetch.getpost("modelID");
            this.catetype = fun.IsZero(Fetch.getpost("type"));
            this.classid = fun.IsZero(Fetch.getpost("classid"));
            if (fun.pnumeric(this.classid))
            {
                // catetype 0 loads a category's banner, model id and category type model. Any
                // other value treats classid as a special, and ctModel keeps its fresh empty
                // instance.
                if (this.catetype.Equals("0"))
                {
                    this.className = Category.GetClassBanner(this.classid);
                    this.modelID = Category.GetModelId(this.classid);
                    this.ctModel = CategoryType.getCateType(Category.GetCateType(this.classid).ToString(), 0);
                }
                else
                {
                    this.className = Special.GetSpecialBannerNoa(this.classid);
                    this.modelID = Special.GetModelId(this.classid);
                }
            }
            // A modelID found through classid replaces the one from the request.
            if (fun.pnumeric(this.modelID))
            {
                this.Type = Web.UI.Admin.Content.Model.GetModelTableType(this.modelID);
                this.modelName = Web.UI.Admin.Content.Model.GetModelName(this.modelID);
                this.action = Fetch.getpost("action");
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                base.Response.End();
            }
        }
    }
}
