/*
 * Handles the edit page for one index definition of a content model: a name, key columns and
 * included columns. With action "save", it checks the posted name and the two comma-separated
 * field ID lists. It adds each key field's posted Order_ value to the key list, saves through
 * Web.UI.Admin.Content.Model_Sort.Modi, and writes an alert plus a grid reload script. Any other
 * action loads the record with ViewOne and builds FieldList and FieldList2 as HTML table rows, one
 * per field of the record's model, for the page markup. Each failed check writes an alert and ends
 * the response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Web.Language;
using Web.Model.Admin.Content;
using Base.Fun;
using Base.IO;
using Base.Xml;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.Manager;
using VelbeVio.Window.List.Grid;
namespace VelbeVio.Admin.Content.Model_Sort
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// Raw id from the request; every branch below needs it to pass fun.pnumeric first.
        /// </summary>
        protected string ID;
        protected string action = "";
        protected string name = "";
        /// <summary>
        /// On save, Field1 becomes "fieldId order" pairs joined by commas; on load, it holds the
        /// stored Column1.
        /// </summary>
        protected string Field1 = "";
        protected string Field2 = "";
        /// <summary>
        /// FieldList and FieldList2 collect rows for the key-column and included-column pickers;
        /// they stay empty on the save and error paths.
        /// </summary>
        protected StringBuilder FieldList = new StringBuilder();
        protected StringBuilder FieldList2 = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            ID = Fetch.getpost("id");
            if (fun.pnumeric(ID))
            {
                action = fun.NoSql(Fetch.getpost("action"));
                if (action.Equals("save"))
                {
                    name = fun.NoSql(Fetch.getpost("Name"));
                    if (name.Length > 0)
                    {
                        Field1 = Fetch.getpost("Field1");
                        // Commas are removed only for the check, so "3,7" is tested as "37";
                        // Field1 keeps its commas for the split below.
                        if (fun.pnumeric(Field1.Replace(",", "")))
                        {
                            Field2 = Fetch.getpost("Field2");
                            if (fun.pnumeric(Field2.Replace(",", "")))
                            {
                                string[] templist = Field1.Split(new char[] { ',' });
                                Field1 = "";
                                for (int k = 0; k < templist.Length; k++)
                                {
                                    // Each selected field ID is paired with its posted Order_<id>
                                    // radio value. For example, "3,7" with Order_3=asc and
                                    // Order_7=desc becomes "3 asc,7 desc,".
                                    Field1 = Field1 + templist[k] + " " + Base.Fun.Fetch.getpost("Order_" + templist[k]) + ",";
                                }
                                // Drops the trailing comma the loop leaves; the guard keeps
                                // Substring from failing on an empty string.
                                if (Field1.Length > 0)
                                {
                                    Field1 = Field1.Substring(0, Field1.Length - 1);
                                }

                                Web.Model.Admin.Content.Model_Sort ms = new Web.Model.Admin.Content.Model_Sort();
                                ms.ID = ID;
                                ms.Name = name;
                                ms.Column1 = Field1;
                                ms.Column2 = Field2;
                                Web.UI.Admin.Content.Model_Sort ds = new Web.UI.Admin.Content.Model_Sort();
                                if (ds.Modi(ms))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("成功：修改索引成功。"));
                                    // On success, grid flex1 is told to reload, keyed by this
                                    // record's ID.
                                    Response.Write(GridReload.flexReload("flex1", ID, true));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                }
                                // Ending here stops the page markup from being written after the
                                // alert script.
                                Response.End();
                                return;
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：包含性列必须选择。"));
                                Response.End();
                                return;
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：索引键列必须选择。"));
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：索引名称必须填写。"));
                        Response.End();
                        return;
                    }
                }
                else
                {
                    Web.UI.Admin.Content.Model_Sort ds = new Web.UI.Admin.Content.Model_Sort();
                    Web.Model.Admin.Content.Model_Sort ms = ds.ViewOne(ID);
                    if (ms != null)
                    {
                        name = ms.Name;
                        Field1 = ms.Column1;
                        Field2 = ms.Column2;
                        // Rows are built for every field of the owning model, not only the
                        // selected ones. The inline SelectEDSort1 and SelectEDSort2 calls get each
                        // field ID together with the stored column list.
                        List<Web.Model.Admin.Content.Model_Field> model_Field = Web.UI.Admin.Content.Model_Field.GetModelFileID(ms.ModelID);
                        foreach (Web.Model.Admin.Content.Model_Field m in model_Field)
                        {
                            // Each key row pairs a checkbox named Field1 with asc/desc radios
                            // named Order_<FieldID>, the same names the save branch reads back;
                            // asc is checked by default.
                            FieldList.Append("<tr id=\"View1_" + m.FieldID + "\"><td><input type=\"checkbox\" value=\"" + m.FieldID + "\" onclick=\"SelectFieldSort('" + m.FieldID + "',this,'2')\" class=\"validate[minCheckbox[1]]\" name=\"Field1\" id=\"Field1_" + m.FieldID + "\" /><label for=\"Field1_" + m.FieldID + "\">" + m.FieldName + "&nbsp;&nbsp;" + m.Description + "</label><script type=\"text/javascript\">SelectEDSort1(" + m.FieldID + ", '" + ms.Column1 + "');</script></td><td><input type=\"radio\" value=\"asc\" checked=\"checked\" name=\"Order_" + m.FieldID + "\" />" + Language.getKeyValue("升序") + "&nbsp;<input type=\"radio\" value=\"desc\" name=\"Order_" + m.FieldID + "\"/>" + Language.getKeyValue("降序") + "</td></tr>");
                            // Included-column rows have no order radios, so Column2 is saved as a
                            // plain comma-separated ID list.
                            FieldList2.Append("<tr id=\"View2_" + m.FieldID + "\"><td><input type=\"checkbox\" value=\"" + m.FieldID + "\" onclick=\"SelectFieldSort('" + m.FieldID + "',this,'1')\" class=\"validate[minCheckbox[1]]\" name=\"Field2\" id=\"Field2_" + m.FieldID + "\" /><label for=\"Field2_" + m.FieldID + "\">" + m.FieldName + "&nbsp;&nbsp;" + m.Description + "</label><script type=\"text/javascript\">SelectEDSort2(" + m.FieldID + ", '" + ms.Column2 + "');</script></td></tr>");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                        return;
                    }
                }
            }
            else
            {
                // Reached when id is missing or fails fun.pnumeric.
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
        }
    }
}
