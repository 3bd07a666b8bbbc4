/*
 * Saves or shows the list layout of a form model. With action "save" it URL-decodes the posted
 * content and stores it as a Lists-type layout. A "-1" result is shown as a conflict alert. Any
 * other result is used to reload the "flexLayout" grid. Any other action hands the request to
 * FormControl/Lists.aspx with admin flags, the posted width and a fixed height of 380. A modelID
 * that fails fun.pnumeric only shows an alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI;
using VelbeVio.Window;
using Base;
using Web.Language;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.Sys.UniversalFrom.Layout {
    public partial class Lists_Field : Permissions {
        protected string modelID = "",width="";
        protected void Page_Load(object sender, EventArgs e) {
			modelID = Fetch.getpost("modelID");
			if (fun.pnumeric(modelID)) {
				string action = Fetch.getpost("action");
                string layoutId = fun.IsZero(Fetch.getpost("layoutId"));
                if (action.Equals("save")) {
				    //保存
					string content = Server.UrlDecode(Fetch.getpost("content"));
                    string msg = Web.UI.Admin.Content.Model_Layout.SaveLayout(new Web.Model.Admin.Content.Model_Layout(layoutId, modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Lists, content));
                    // SaveLayout's "-1" is the only result treated as a clash. Every other return
                    // value is passed to flexReload as the row to refresh.
                    if (msg == "-1") {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("存在此范围的布局设置。"));
                    } else {
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：布局设置成功。"));
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flexLayout", msg, true));
                    }
				    Response.End();
				}else {
                    width = Fetch.getpost("width");
                    // Server.Transfer with preserveForm set to true keeps the posted form and
                    // query values readable in Lists.aspx. No redirect reaches the browser.
                    Server.Transfer("../FormControl/Lists.aspx?ModelID=" + modelID + "&IsAdmin=1&Width=" + width + "&height=380&action=" + action, true);
                }
			}else {
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
			}
        }
    }
}
