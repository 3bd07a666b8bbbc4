/*
 * Writes the result of Arti.IsExistArti for the posted title, model, form, class and type. When
 * the title is empty or the model ID is not numeric, the response ends with nothing written.
 */
using System;
using Base.Fun;
using Web.UI;

namespace VelbeVio.Admin.Arti
{
    public class Lists_IsExist : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string Type = Fetch.getpost("Type");
            string title = Server.UrlDecode(Fetch.getpost("Title"));
            string modelId = Fetch.getpost("modelID");
            string FormName = Fetch.getpost("FormName");
            string ClassID = Fetch.getpost("ClassID");

            if (title.Length > 0 && fun.pnumeric(modelId))
            {
                string str = Web.UI.Admin.Arti.IsExistArti(FormName, ClassID, Type, title, modelId);
                Response.Write(str);
            }
            Response.End();
        }
    }
}
