/*
 * Lists a model's fields as option elements, split between fields already used as search
 * conditions (str) and the rest (strn). With action=save it instead stores the chosen fields
 * through Model_Field.SetSearch and ends the response. A modelID that fails fun.pnumeric gives no
 * output and no alert.
 */
namespace VelbeVio.Admin.Content.Model_Field
{
    using Base.Fun;
    using VelbeVio.Window;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Web.Language;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Content;

    public class Modi_Search : Permissions
    {
        protected StringBuilder str = new StringBuilder();
        protected StringBuilder strn = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(modelID))
            {
                string ObjSelect;
                if (action.Equals("save"))
                {
                    ObjSelect = Fetch.getpost("ObjSelect");
                    Web.UI.Admin.Content.Model_Field.SetSearch(modelID, ObjSelect);
                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置搜索字段成功。"));
                    base.Response.End();
                }
                else
                {
                    List<Web.Model.Admin.Content.Model_Field> list = Web.UI.Admin.Content.Model_Field.ReadSearchField(modelID, "");
                    foreach (Web.Model.Admin.Content.Model_Field model in list)
                    {
                        // Fields of type openmodel, googlemap or fieldcall never get an option.
                        if (!"|openmodel|googlemap|fieldcall|".Contains("|" + model.FieldType + "|"))
                        {
                            // Both builders use the same option format; only the fun.pnumeric
                            // result on IsSearchCondition decides which one receives the field.
                            if (fun.pnumeric(model.IsSearchCondition.ToString()))
                            {
                                // The value is FieldID|FieldType|URL-encoded LikeSearch|flag. The
                                // flag is 1, and the label gains the advanced-settings suffix,
                                // only for text, title, author, comefrom and keyword. The
                                // pipe-wrapped match keeps textarea from counting as text, and
                                // URL-encoding keeps pipes inside LikeSearch from splitting the
                                // value.
                                this.str.Append("<option value=\"" + model.FieldID + "|" + model.FieldType + "|" + base.Server.UrlEncode(model.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "1" : "0") + "\">" + model.Description + (("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "--[" + Language.getKeyValue("可高级设置") + "]" : "")) + "</option>");
                            }
                            else
                            {
                                this.strn.Append("<option value=\"" + model.FieldID + "|" + model.FieldType + "|" + base.Server.UrlEncode(model.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "1" : "0") + "\">" + model.Description + (("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "--[" + Language.getKeyValue("可高级设置") + "]" : "")) + "</option>");
                            }
                        }
                    }
                }
            }
        }
    }
}
