/*
 * Adds an index definition (Model_Sort) for a model. The display path fills FieldList with a
 * key-column checkbox and asc/desc radios per model field, and FieldList2 with included-column
 * checkboxes. With action=save the name and both column lists are checked, and key ids are joined
 * with their chosen order into Column1 while the included list goes to Column2. The record is then
 * stored through Model_Sort.Add before the flex1 grid reloads.
 */
namespace VelbeVio.Admin.Content.Model_Sort
{
    using Base.Fun;
    using VelbeVio.Window;
    using VelbeVio.Window.List.Grid;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Web.Language;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Content;

    public class Add : Permissions
    {
        protected string action = "";
        protected string modelID;
        protected StringBuilder FieldList = new StringBuilder();
        protected StringBuilder FieldList2 = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // modelID is read only from the query string, not from posted data.
            this.modelID = fun.IsZero(base.Request.QueryString["modelID"]);
            if (fun.pnumeric(this.modelID))
            {
                this.action = fun.NoSql(Fetch.getpost("action"));
                if (this.action.Equals("save"))
                {
                    string str = fun.NoSql(Fetch.getpost("Name"));
                    if (str.Length > 0)
                    {
                        string str2 = Fetch.getpost("Field1");
                        // Removing the commas lets fun.pnumeric check the whole id list as one
                        // string; for example, 3,7 is checked as 37.
                        if (fun.pnumeric(str2.Replace(",", "")))
                        {
                            string str3 = Fetch.getpost("Field2");
                            if (fun.pnumeric(str3.Replace(",", "")))
                            {
                                string[] strArray = str2.Split(new char[] { ',' });
                                str2 = "";
                                // Each key id is paired with its Order_ value, and anything other
                                // than desc, in any letter case, becomes asc. For example, Field1
                                // 3,7 with Order_3=DESC and no Order_7 builds 3 desc,7 asc, and
                                // the comma left at the end is trimmed just below.
                                for (int i = 0; i < strArray.Length; i++)
                                {
                                    string order = Fetch.getpost("Order_" + strArray[i]);
                                    order = "desc".Equals(order, StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
                                    str2 = str2 + strArray[i] + " " + order + ",";
                                }
                                if (str2.Length > 0)
                                {
                                    str2 = str2.Substring(0, str2.Length - 1);
                                }
                                Web.Model.Admin.Content.Model_Sort model = new Web.Model.Admin.Content.Model_Sort {
                                    ModelID = this.modelID,
                                    Name = str,
                                    Column1 = str2,
                                    Column2 = str3
                                };
                                Web.UI.Admin.Content.Model_Sort sort = new Web.UI.Admin.Content.Model_Sort();
                                // The grid reload uses model.ID after Add. Besides ModelID, only
                                // Name, Column1 and Column2 are set here.
                                if (sort.Add(model))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：添加索引成功。"));
                                    base.Response.Write(GridReload.flexReload("flex1", model.ID, true));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：包含性列必须选择。"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：索引键列必须选择。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：索引名称必须填写。"));
                    }
                    // Ends every save outcome, so the field lists below are built only when the
                    // request is not a save.
                    base.Response.End();
                    return;
                }
                List<Web.Model.Admin.Content.Model_Field> modelFileID = Web.UI.Admin.Content.Model_Field.GetModelFileID(this.modelID);
                foreach (Web.Model.Admin.Content.Model_Field field in modelFileID)
                {
                    // Key rows default to asc, and the Order_ radio group named after each field
                    // id is what the save path reads for that id.
                    this.FieldList.Append("<tr id=\"" + field.FieldID + "\"><td><input type=\"checkbox\" value=\"" + field.FieldID + "\" onclick=\"SelectFieldSort('" + field.FieldID + "',this,'2')\" class=\"validate[minCheckbox[1]]\" name=\"Field1\" id=\"Field1_" + field.FieldID + "\" /><label for=\"Field1_" + field.FieldID + "\">" + field.FieldName + "&nbsp;&nbsp;" + field.Description + "</label></td><td><input type=\"radio\" value=\"asc\" checked=\"checked\" name=\"Order_" + field.FieldID + "\" />" + Language.getKeyValue("升序") + "&nbsp;<input type=\"radio\" value=\"desc\" name=\"Order_" + field.FieldID + "\"/>" + Language.getKeyValue("降序") + "</td></tr>");
                    // Included-column rows use ids prefixed View2_ and the same
                    // validate[minCheckbox[1]] class as the key rows.
                    this.FieldList2.Append("<tr id=\"View2_" + field.FieldID + "\"><td><input type=\"checkbox\" value=\"" + field.FieldID + "\" onclick=\"SelectFieldSort('" + field.FieldID + "',this,'1')\" class=\"validate[minCheckbox[1]]\" name=\"Field2\" id=\"Field2_" + field.FieldID + "\" /><label for=\"Field2_" + field.FieldID + "\">" + field.FieldName + "&nbsp;&nbsp;" + field.Description + "</label></td></tr>");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                base.Response.End();
            }
        }
    }
}
