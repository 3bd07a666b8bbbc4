/*
 * Sets one property on a form record. The form model ID comes from the request, or else from the
 * decoded current URL. The posted FieldID is mapped to a field name, and SaveProperty is called
 * with it. The response ends after every branch, so the page never renders markup.
 */
using System;
using System.Web;
using VelbeVio.Window;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin.Content;
using Web.Model;
using Base;
using Web.Language;
using Web.Model.Admin.Manager;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl {
    public partial class Operate : Permissions {

        protected void Page_Load(object sender, EventArgs e) {
            string modelID = Fetch.getpost("modelID");
            if (!fun.pnumeric(modelID)) {
                // When modelID in the request fails fun.pnumeric, the model is found from the
                // URL-decoded current address instead.
                modelID = Web.UI.Admin.Content.Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(modelID)) {
                string id = Fetch.getpost("id");
                string fieldId = Fetch.getpost("FieldID");
                if (fun.pnumeric(id) && fun.pnumeric(fieldId)) {
                    string fieldName = Web.UI.Admin.Content.Model_Field.GetModelFieldName(modelID, fieldId);
                    if (!string.IsNullOrEmpty(fieldName)) {
                        string msg = Web.UI.Admin.Arti.SaveProperty(id, modelID, fieldName, "", Base.Log.LogType.Form);
                        // An empty message from SaveProperty is treated as failure and shown as an
                        // alert. Any other text is written to the client unchanged.
                        if (msg.Length == 0) {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：设置属性失败。"));
                        }else {
                            Response.Write(msg);
                        }
                    }
                }
            }
            Response.End();
        }

    }
}
