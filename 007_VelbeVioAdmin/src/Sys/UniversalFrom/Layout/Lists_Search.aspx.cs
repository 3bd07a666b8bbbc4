/*
 * Lets an admin choose which fields of a form model take part in searching. With action "save",
 * the posted ObjSelect value goes to SetSearch and the response ends. Otherwise the model's search
 * fields are turned into option tags, skipping several rich or structural field types. The tags
 * are split between two builders: str holds fields whose IsSearchCondition passes fun.pnumeric,
 * and strn holds the rest. A modelID that fails fun.pnumeric leaves both builders empty.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.Language;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.Sys.UniversalFrom.Layout
{
    public partial class Lists_Search : Permissions
    {
        protected StringBuilder str = new StringBuilder();
        protected StringBuilder strn = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
			string modelID = Fetch.getpost("modelID");
            string type = Fetch.getpost("action");
			if (fun.pnumeric(modelID)) {
				if (type.Equals("save")) {
					string idValue = Fetch.getpost("ObjSelect");
                    Web.UI.Admin.Content.Model_Field.SetSearch(modelID, idValue);
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置搜索字段成功。"));
					Response.End();
				}else {
                    List<Web.Model.Admin.Content.Model_Field> modelFieldArr = Web.UI.Admin.Content.Model_Field.ReadSearchField(modelID, "");
                    foreach (Web.Model.Admin.Content.Model_Field modelField in modelFieldArr)
                    {
                        // The leading and trailing pipes make this a whole-name match. For
                        // example, type "text" looks for "|text|", which is absent from this list,
                        // so it is kept. Type "textarea" matches "|textarea|" and is skipped.
                        if ("|openmodel|googlemap|fieldcall|editor|id|textarea|".Contains("|" + modelField.FieldType + "|"))
                        {
                            continue;
                        }
                        // IsSearchCondition is tested through its string form. A passing value
                        // puts the option in str, and anything else puts it in strn.
                        if (fun.pnumeric(modelField.IsSearchCondition.ToString())) {
                            // Each option value packs four pipe-separated parts: field ID, field
                            // type, URL-encoded LikeSearch, and then 1 or 0. The last part is 1
                            // only for text, title, author, comefrom and keyword types, and those
                            // types also get the advanced-settings suffix on their label.
                            str.Append("<option value=\"" + modelField.FieldID + "|" + modelField.FieldType + "|" + Server.UrlEncode(modelField.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + modelField.FieldType + "|") ? "1" : "0") + "\">" + modelField.Description + ("|text|title|author|comefrom|keyword|".Contains("|" + modelField.FieldType + "|") ? "--[" + Language.getKeyValue("可高级设置") + "]" : "") + "</option>");
                        }else{
                            strn.Append("<option value=\"" + modelField.FieldID + "|" + modelField.FieldType + "|" + Server.UrlEncode(modelField.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + modelField.FieldType + "|") ? "1" : "0") + "\">" + modelField.Description + ("|text|title|author|comefrom|keyword|".Contains("|" + modelField.FieldType + "|") ? "--[" + Language.getKeyValue("可高级设置") + "]" : "") + "</option>");
                        }
					}
                }
			}


        }
    }
}
