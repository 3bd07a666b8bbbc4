/*
 * Manages full-text indexing for a model's table. Without action=save it renders one checkbox per
 * column from FullText.ListColumn, ticked when that column is already indexed. With save it
 * matches the posted columns against the indexed ones, then adds new columns through the
 * enable/create/activate/populate steps and drops columns no longer wanted. The same changes are
 * then repeated on the table name with _Special appended. An empty selection drops the index on
 * both tables.
 */
namespace VelbeVio.Admin.Content.Model_Field
{
    using Base.DataBase;
    using Base.Fun;
    using VelbeVio.Admin.Content;
    using VelbeVio.Window;
    using System;
    using System.Data;
    using System.Text;
    using Web.Language;
    using Web.UI;

    public class Operate_FullText : Permissions
    {
        protected StringBuilder str = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(modelID))
            {
                DataTable table = new DataTable();
                FullText text = new FullText {
                    TableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID)
                };
                table = text.ListColumn();
                if (action.Equals("save"))
                {
                    string str2 = Fetch.getpost("columnsId");
                    if (str2.Length > 0)
                    {
                        string[] strArray = str2.Split(new char[] { ',' });
                        // Only columns that are indexed now take part in the matching.
                        DataRow[] rowArray = table.Select("IsFullTextIndexed=1");
                        int num = 0;
                        // Pairs each indexed column with a posted name case-insensitively, blanks
                        // both on a match and counts the match in num. Afterwards, non-empty
                        // posted names are additions and non-empty row names are removals. For
                        // example, indexed Title and Content with columnsId title,Author leave
                        // Author to add and Content to drop, with num at 1.
                        for (int i = 0; i < rowArray.Length; i++)
                        {
                            for (int j = 0; j < strArray.Length; j++)
                            {
                                if (rowArray[i]["Name"].ToString().ToLower().Equals(strArray[j].ToLower().Trim()))
                                {
                                    // Writing through name reaches the Name column because
                                    // DataTable column lookup falls back to a case-insensitive
                                    // match; the blanked value keeps the row out of the drop
                                    // loops.
                                    rowArray[i]["name"] = "";
                                    strArray[j] = "";
                                    num++;
                                    // break makes one indexed column consume at most one posted
                                    // name.
                                    break;
                                }
                            }
                        }
                        // The creation sequence runs only when some posted entry was left
                        // unmatched; it keeps the order Enable, Create, TableCreate, column adds,
                        // TableActivate, Start_Full.
                        if (strArray.Length > num)
                        {
                            text.Enable();
                            text.Create();
                            text.TableCreate();
                            for (int k = 0; k < strArray.Length; k++)
                            {
                                if (strArray[k].Length > 0)
                                {
                                    text.ColumnName = strArray[k];
                                    text.TableAddColumn();
                                }
                            }
                            text.TableActivate();
                            text.Start_Full();
                        }
                        // Drops each indexed column whose name was not blanked during matching.
                        for (int m = 0; m < rowArray.Length; m++)
                        {
                            if (rowArray[m]["Name"].ToString().Length > 0)
                            {
                                text.ColumnName = rowArray[m]["Name"].ToString();
                                text.TableDropColumn();
                            }
                        }
                        // The _Special table gets the same additions and removals, reusing
                        // strArray, rowArray and num unchanged.
                        text.TableName = text.TableName + "_Special";
                        if (strArray.Length > num)
                        {
                            text.TableCreate();
                            for (int n = 0; n < strArray.Length; n++)
                            {
                                if (strArray[n].Length > 0)
                                {
                                    text.ColumnName = strArray[n];
                                    text.TableAddColumn();
                                }
                            }
                            text.TableActivate();
                            text.Start_Full();
                        }
                        for (int num5 = 0; num5 < rowArray.Length; num5++)
                        {
                            if (rowArray[num5]["Name"].ToString().Length > 0)
                            {
                                text.ColumnName = rowArray[num5]["Name"].ToString();
                                text.TableDropColumn();
                            }
                        }
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("生成全文检索成功（如生成静态，请设置相应模板参数）。"));
                    }
                    else
                    {
                        // An empty columnsId drops the index on the base table first and then on
                        // the _Special table.
                        text.TableDrop();
                        text.TableName = text.TableName + "_Special";
                        text.TableDrop();
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("删除全文检索成功（如生成静态，请设置相应模板参数）。"));
                    }
                    // Response.End ends the request, so the Dispose after the branch runs only on
                    // the listing path.
                    table.Dispose();
                    base.Response.End();
                }
                else
                {
                    int num2 = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        num2++;
                        this.str.Append("<tr>");
                        this.str.Append("<td align=\"left\">");
                        // num2 numbers the ids columnsId_1, columnsId_2 and so on, so each label's
                        // for attribute targets its own checkbox.
                        this.str.Append("<input type=\"checkbox\" name=\"columnsId\" id=\"columnsId_" + num2.ToString() + "\"" + this.Checked(row["IsFullTextIndexed"].ToString()) + " value=\"" + row["Name"].ToString() + "\" />&nbsp;<label for=\"columnsId_" + num2.ToString() + "\">" + row["Name"].ToString() + "</label>");
                        this.str.Append("</td>");
                        this.str.Append("</tr>");
                    }
                }
                table.Dispose();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                base.Response.End();
            }
        }

        /// <summary>
        /// Returns the checked attribute for 1 (an integer flag turned to text) or True (a boolean
        /// turned to text), and an empty string for anything else.
        /// </summary>
        public string Checked(string Value)
        {
            if (Value.Equals("1") | Value.Equals("True"))
            {
                return " checked";
            }
            return "";
        }
    }
}
