/*
 * Sets a property on the content item(s) given by the posted id for a model. When modelID and id
 * pass pnumeric and the action is "property", Arti.SetProperty performs the change and returns a
 * string. That string is written after the Model.RunFileName output for the same ids and property,
 * and an empty result raises an error alert. The "open" action writes nothing, and every request
 * ends the response.
 */
using System;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.BLL;
using Web.UI.Admin.Content;
using Fun = Base.Fun;
using Language = Web.Language;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Operate_Property : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.post("modelID");
            string ids = Fetch.post("id");
            string Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            string wordtype = Fetch.post("wordtype");
            if (Fun.fun.pnumeric(modelID) && Fun.fun.pnumeric(ids))
            {
                string action = Fetch.post("action");
                switch (action)
                {
                    case "open":
                        break;
                    case "property":
                        {
                            // wordtype names the property being set and is passed unchanged to
                            // both SetProperty and RunFileName.
                            string ri = Web.UI.Admin.Arti.SetProperty(ids, modelID, wordtype, Type);
                            if (ri.Length == 0)
                            {
                                WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：设置属性失败。"));
                            }
                            else
                            {
                                Response.Write(Model.RunFileName(modelID, Type, "property", "", ids, wordtype, "", "", ""));

                                Response.Write(ri);
                            }
                            break;
                        }
                }
            }
            Response.End();
        }
    }
}
