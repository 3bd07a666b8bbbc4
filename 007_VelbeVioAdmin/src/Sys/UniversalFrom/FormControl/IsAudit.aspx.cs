/*
 * Sets a property on one record of a custom form model. It needs a resolved model id and a numeric
 * posted id. It calls Arti.SaveProperty with the posted wordtype and the Operate log type and
 * writes back the returned text, or an error alert when that text is empty.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Base.IO;
using Base.Log;
using VelbeVio.Task;
using Web.UI;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class IsAudit : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            if (!modelID.pnumeric())
            {
                modelID = Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }

            if (modelID.pnumeric())
            {
                string ArtiID = Fetch.post("id");
                string wordType = Fetch.post("wordtype");
                if (ArtiID.pnumeric())
                {
                    string rtn = Web.UI.Admin.Arti.SaveProperty(ArtiID, modelID, wordType, "", LogType.Operate);
                    if (rtn.Length == 0)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：设置属性失败。"));
                    }
                    else
                    {
                        Response.Write(rtn);
                    }
                }
            }
            // A missing model id or a non-numeric record id ends with an empty body.
            Response.End();
        }

      
    }
}
