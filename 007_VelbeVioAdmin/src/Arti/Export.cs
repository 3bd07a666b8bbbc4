/*
 * Exports content records of one model to an Excel file and returns it as a download. Without a
 * save action, it instead lists the model's fields as checkboxes for the export form. The model ID
 * comes from the request, then from the class ID (special or category, chosen by type), then from
 * the decoded current URL. On save, the chosen field IDs become a bracketed column list, a filter
 * and a sort order. Rows are read in the mode named by ExportType, stored values are mapped to
 * display text, columns are renamed to field descriptions, and the workbook is written. Every save
 * branch ends the response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using VelbeVio.Window;
using Base.Page;
using Base.Fun;
using Base.Xml;
using Base.IO;
using Base.Office;
using Web.UI;
using Web.UI.Admin.System;
using Web.UI.Admin.ArtiFun;
using Web.Language;
using Web.Model.Admin.Content;
using Base.Conn;

namespace VelbeVio.Admin.Arti
{
    public class Export : Permissions
    {
        /// <summary>
        /// Request values kept on the page instance; a type of "1" sends both the model lookup and
        /// the table name to the special tables instead of the category ones.
        /// </summary>
        protected string action = "", id = "", classID = "", type = "";
        /// <summary>
        /// Checkbox list items for the field picker; this is filled only when the request is not a
        /// save.
        /// </summary>
        protected System.Text.StringBuilder listr = new System.Text.StringBuilder();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
            string modelID = Fetch.getpost("modelID");
            classID = Fetch.getpost("classID");
            type = Fetch.getpost("type");

            // Resolution order for a non-numeric modelID: a numeric classID is looked up as a
            // special when type is "1" and as a category otherwise; with no usable classID the
            // current URL is parsed.
            if (!fun.pnumeric(modelID))
            {
                if (fun.pnumeric(classID))
                {
                    if (type.Equals("1"))
                    {
                        modelID = fun.IsZero(Web.UI.Admin.Special.GetModelId(classID));
                    }
                    else
                    {
                        modelID = fun.IsZero(Web.UI.Admin.Category.GetModelId(classID));
                    }
                }
                else
                {
                    modelID = Web.UI.Admin.Content.Model.GetFormModelID(System.Web.HttpUtility.UrlDecode(Fetch.CurrentUrl));
                }
            }

            // All work below needs a numeric model ID; otherwise the final else shows an error
            // alert and ends the response.
            if (fun.pnumeric(modelID))
            {
                id = Fetch.getpost("id");
                if (action.Equals("save"))
                {
                    // page goes through fun.IsZero because several export modes later pass it to
                    // int.Parse.
                    string ExportType = Fetch.getpost("ExportType"), FormField = Fetch.getpost("FormField"), page = fun.IsZero(Fetch.getpost("page")), num = Fetch.getpost("num");

                    // FormField is a comma-separated list of field IDs; removing the commas and
                    // testing the rest as a number rejects anything else, e.g. "3,7,12" becomes
                    // "3712" and passes.
                    if (fun.pnumeric(FormField.Replace(",","")))
                    {
                        // Mode "1" uses num as the TOP count, so it must be numeric; otherwise the
                        // response ends right after the alert.
                        if (ExportType.Equals("1") && !fun.pnumeric(num))
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：数字不正常。"));
                            Response.End();
                        }

                        string TableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
                        if (TableName.Length > 0)
                        {
                            if (type.Equals("1"))
                            {
                                // Special content lives in a table with a "_Special" suffix, e.g.
                                // "News" becomes "[News_Special]" after bracketing.
                                TableName += "_Special";
                            }
                            TableName = "[" + TableName + "]";

                            // The base search filter is built first, and a numeric classID is then
                            // prepended to it with "and".
                            string Filter = Web.UI.Admin.Arti.SearchSql("", modelID, "");

                            if (fun.pnumeric(classID))
                            {
                                if (!fun.isempty(Filter))
                                {
                                    Filter = "[ClassId]=" + classID + " and " + Filter;
                                }
                                else
                                {
                                    Filter = "[ClassId]=" + classID;
                                }
                            }

                            List<Model_Field> Field = Web.UI.Admin.Content.Model_Field.GetAllModel_Field(modelID, "");
                            // Both sides are wrapped in commas so only whole IDs match: ",1,12,"
                            // contains ",12," but not ",2,". FindAll keeps the model's field
                            // order, not the order posted in FormField, and that order later
                            // drives the column names.
                            List<Model_Field> resultField = Field.FindAll(delegate(Model_Field f) { return ("," + FormField + ",").Contains("," + f.FieldID + ",");});
                            if (resultField.Count > 0)
                            {
                                // The Excel layout for the user's roles may hold an order element.
                                // Its text is a field ID that is mapped to a column name, and its
                                // "by" attribute gives the direction.
                                Model_Layout Item = Web.UI.Admin.Content.Model_Layout.ReadLayoutContent(modelID, this.UserRoles, Model_Layout.TypeLayout.ExcelLayout);
                                string sortname = "", sorttypa = "";
                                Web.UI.Admin.Content.Model_Field.FormReadField(modelID);
                                if (fun.pnumeric(Item.ID))
                                {
                                    XmlHelper xml = new XmlHelper("", Item.Content);
                                    sortname = xml.GetValue("//order");
                                    if (fun.pnumeric(sortname))
                                    {
                                        // An order field ID that no longer exists in the model
                                        // falls back to sorting by id.
                                        Model_Field field = Field.Find(delegate(Model_Field f) { return f.FieldID == sortname; });
                                        if (field != null)
                                        {
                                            sortname = field.FieldName;
                                        }
                                        else
                                        {
                                            sortname = "id";
                                        }
                                    }
                                    else
                                    {
                                        sortname = "id";
                                    }
                                    sorttypa = xml.GetAttributeValue("//order", "by"); xml.Dispose();
                                }

                                // Without a layout, or with empty values, the sort defaults to "id
                                // desc".
                                if (string.IsNullOrEmpty(sortname))
                                {
                                    sortname = "id";
                                }

                                if (string.IsNullOrEmpty(sorttypa))
                                {
                                    sorttypa = "desc";
                                }

                                System.Text.StringBuilder Field_Str = new System.Text.StringBuilder();
                                System.Text.StringBuilder FieldID_Str = new System.Text.StringBuilder();
                                List<string> fieldname = new List<string>();
                                // For each chosen field in model order, this appends "[Name]," to
                                // the column list and its description to fieldname. ReadFieldID
                                // may append to FieldID_Str through ref, and a non-empty result
                                // later triggers the value-mapping pass.
                                foreach (Model_Field f in resultField)
                                {
                                    Field_Str.Append("[" + f.FieldName + "],");
                                    fieldname.Add(f.Description);
                                    Web.UI.Admin.Content.Model_Field.ReadFieldID(f, ref FieldID_Str);
                                }

                                // The timeout is raised because the merge modes below can read
                                // many pages in one request.
                                Server.ScriptTimeout = 9000000;
                                DataTable dt = new DataTable();
                                // ExportType modes: "0" reads one page; "1" reads the top num
                                // rows; "2" reads pages 1 through page; "3" reads page through the
                                // last page; "4" reads the listed IDs; any other value reads every
                                // matching row.
                                switch (ExportType)
                                {
                                    case "0":
                                        Dividepage p = new Dividepage();
                                        p.TableName = TableName;
                                        p.Field = Field_Str.ToString().Trim(',');
                                        p.Filter = Filter;
                                        p.Index = "[ID]";
                                        p.OrderBy = "Order by [" + sortname + "] " + sorttypa;
                                        p.Page = int.Parse(page);
                                        p.PageSize = SiteInfo.GetPageSize();
                                        dt = p.getrows();
                                        p.Dispose();
                                        break;
                                    case "1":
                                        Database data = new Database();
                                        dt = data.GetData(Base.DataBase.Difference.SelectTop("", "Select top " + num + " " + Field_Str.ToString().Trim(',') + " From " + TableName + ((Filter.Length > 0) ? " Where " + Filter : "") + " Order by [" + sortname + "] " + sorttypa));
                                        data.Dispose();
                                        break;
                                    case "2":
                                        Dividepage p2 = new Dividepage();
                                        p2.TableName = TableName;
                                        p2.Field = Field_Str.ToString().Trim(',');
                                        p2.Filter = Filter;
                                        p2.Index = "[ID]";
                                        p2.OrderBy = "Order by [" + sortname + "] " + sorttypa;
                                        p2.PageSize = SiteInfo.GetPageSize();
                                        DataTable ds = new DataTable();
                                        // Example: with page=3, pages 1, 2 and 3 are read in turn
                                        // and merged into dt. dt starts with no columns, so the
                                        // first merge supplies its schema.
                                        for (int p3 = 1; p3 <= int.Parse(page); p3++)
                                        {
                                            p2.Page = p3;
                                            ds = p2.getrows();
                                            dt.Merge(ds);
                                        }
                                        ds.Dispose();
                                        p2.Dispose();
                                        break;
                                    case "3":
                                        Dividepage p4 = new Dividepage();
                                        p4.TableName = TableName;
                                        p4.Field = Field_Str.ToString().Trim(',');
                                        p4.Filter = Filter;
                                        p4.Index = "[ID]";
                                        p4.OrderBy = "Order by [" + sortname + "] " + sorttypa;
                                        p4.PageSize = SiteInfo.GetPageSize();
                                        p4.Page = int.Parse(page);
                                        dt = p4.getrows();
                                        // MaxPage is read after the first getrows call. Example:
                                        // with page=2 and MaxPage=5, page 2 is loaded and then
                                        // pages 3 to 5 are merged.
                                        int maxPage = p4.MaxPage;
                                        DataTable ds2 = new DataTable();
                                        for (int i2 = int.Parse(page) + 1; i2 <= maxPage; i2++)
                                        {
                                            p4.Page = i2;
                                            ds2 = p4.getrows();
                                            dt.Merge(ds2);
                                        }
                                        ds2.Dispose();
                                        p4.Dispose();
                                        break;
                                    case "4":
                                        // id may be a comma-separated list. Anything that is not
                                        // digits and commas becomes "0", so the IN list holds only
                                        // 0.
                                        if (!fun.pnumeric(id.Replace(",", "")))
                                        {
                                            id = "0";
                                        }
                                        Database data2 = new Database();
                                        dt = data2.GetData("Select " + Field_Str.ToString().Trim(',') + " From " + TableName + " Where [ID] in(" + id + ") " + ((Filter.Length > 0) ? " And " + Filter : "") + " Order by [" + sortname + "] " + sorttypa);
                                        data2.Dispose();
                                        break;
                                    default:
                                        Database data3 = new Database();
                                        dt = data3.GetData("Select " + Field_Str.ToString().Trim(',') + " From " + TableName + ((Filter.Length > 0) ? " Where " + Filter : "") + " Order by [" + sortname + "] " + sorttypa);
                                        data3.Dispose();
                                        break;
                                }

                                // An empty result skips the file and shows a no-data alert.
                                if (dt.Rows.Count > 0)
                                {
                                    if (FieldID_Str.Length > 0)
                                    {
                                        // 再取值
                                        List<Model_FieldExcel> MFieldExcel = Web.UI.Admin.Content.Model_Field.ReadFieldValue(FieldID_Str.ToString().Trim(','), Field, "", "");
                                        // Clone copies only the schema. Each column is retyped to
                                        // string, which is allowed while it has no rows, so mapped
                                        // display text can be stored whatever the source type was.
                                        DataTable dt2 = dt.Clone();
                                        for (int ii = 0; ii < dt2.Columns.Count; ii++)
                                        {
                                            dt2.Columns[ii].DataType = typeof(string);
                                        }
                                        for (int i = 0; i < dt.Rows.Count; i++)
                                        {
                                            DataRow Row = dt2.NewRow();
                                            int ic = 0;
                                            foreach (DataColumn item in dt2.Columns)
                                            {
                                                // ic is the column position. It lines up with dt
                                                // because dt2 is a clone of dt, and
                                                // SetRealFieldValue converts the raw value using
                                                // MFieldExcel and the model fields.
                                                Row[item.ColumnName] = Web.UI.Admin.Content.Model_Field.SetRealFieldValue(ic, dt.Rows[i], dt.Columns[ic].ColumnName, dt.Rows[i][item.ColumnName].ToString(),null, MFieldExcel, Field);
                                                ic++;
                                            }
                                            dt2.Rows.Add(Row);
                                            Row = null;
                                        }
                                        // dt is replaced by a copy of the mapped table, and the
                                        // clone is then released.
                                        dt = dt2.Copy();
                                        dt2.Dispose();
                                        dt2 = null;
                                    }

                                    //处理重复列
                                    Dictionary<string, string> Dic = new Dictionary<string, string>();
                                    // Columns are renamed by position from fieldname, so dt must
                                    // keep the order of Field_Str and have no more columns than
                                    // fieldname holds. A repeated description gets "_" and a
                                    // suffix from fun.GetGuidRandom, because DataTable column
                                    // names must be unique.
                                    for (int i2 = 0; i2 < dt.Columns.Count; i2++)
                                    {
                                        if (Dic.ContainsKey(fieldname[i2]))
                                        {
                                            dt.Columns[i2].ColumnName = fieldname[i2] + "_" + fun.GetGuidRandom(3, "2");
                                        }
                                        else
                                        {
                                            Dic.Add(fieldname[i2], "");
                                            dt.Columns[i2].ColumnName = fieldname[i2];
                                        }
                                    }
                                    Dic.Clear();

                                    // The model name plus a localized suffix is passed to
                                    // ExcelHelper.Export together with the table.
                                    string ReturnPath = Web.UI.Admin.Content.Model.GetModelName(modelID) + Web.Language.Language.getKeyValue("数据记录");
                                    Web.Model.Admin.System.SiteInfo siteinfo = new SiteInfo().GetInfo();
                                    // The file name depends only on the model and the mode, e.g.
                                    // model 4 with mode 2 gives "Form_4_2.xls" under the upload
                                    // path, so repeated exports of that kind reuse one name.
                                    string RealPath = Management.RealDirectory(siteinfo.UpFilePath + "Form_" + modelID + "_" + ExportType + ".xls");
                                    ExcelHelper.Export(dt, ReturnPath, RealPath);
                                    System.Web.HttpContext.Current.Response.Write(DownFile.DownFileName( RealPath ));
                                    WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("导出成功。"));
                                    dt.Dispose();
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("无数据导出。"));
                                }
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误"));
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误"));
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误"));
                    }

                    // Every save outcome, whether exported or rejected, ends here, so none of the
                    // page markup is sent after it.
                    Response.End();
                    return;
                }
                else
                {
                    List<Model_Field> Field = Web.UI.Admin.Content.Model_Field.GetAllModel_Field(modelID, "");
                    foreach (Model_Field f in Field)
                    {
                        // Each checkbox posts its field ID as FormField, which is the list parsed
                        // on save. The validate class requires at least one box to be checked.
                        listr.Append("<li style=\"width:160px;float:left;\"><input type=\"checkbox\" class=\"validate[minCheckbox[1]]\" name=\"FormField\" id=\"FormField_" + f.FieldID + "\" value=\"" + f.FieldID + "\"/><label for=\"FormField_" + f.FieldID + "\">" + f.Description + "</label></li>");
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误"));
                Response.End();
            }
        }
    }
}
