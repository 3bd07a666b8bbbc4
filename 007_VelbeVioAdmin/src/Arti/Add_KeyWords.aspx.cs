/*
 * Regenerates the keyword field for the records of one category, or of one special when Type is
 * not "0", working through them 500 rows per request. It resolves the model and its table, then
 * reads the keyword field's comma-separated parameters for the source field, the maximum keyword
 * count and the restriction type. For each row it joins the source fields' stripped text, passes
 * it to ContentKeyword.GetKeyWord and writes the result back with a parameterised UPDATE. After
 * each page it writes a progressWinAlert script carrying the next page's query, so the client
 * issues the next request; the last page closes the progress display instead. A failed lookup at
 * any step shows an error alert, and Response.End always ends the output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base;
using Base.Fun;
using Base.Page;
using System.Web.UI.HtmlControls;
using Web.Model.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Language;
using Web.Model.Admin;
using VelbeVio.Window;
using System.Data.Common;
using Base.Conn;

namespace VelbeVio.Admin.Arti
{
    public class Add_KeyWords:Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string Type = Fetch.getpost("Type");
			string ClassId = Fetch.getpost("ClassID");
			if (fun.pnumeric(ClassId))
			{
				string ID = Fetch.getpost("ID");
                int Page = Int32.Parse(fun.IsZero(Fetch.getpost("Page")));
				string ModelID = "";
				if (Type.Equals("0"))
				{
					ModelID = Web.UI.Admin.Category.GetModelId(ClassId);
				}
				else
				{
					ModelID = Web.UI.Admin.Special.GetModelId(ClassId);
				}
				if (fun.pnumeric(ModelID))
				{
					string ModelTablename = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
					if (ModelTablename.Length > 0)
					{
						if (Type.Equals("1")) ModelTablename += "_Special";
						string FieldParameter = Web.UI.Admin.Content.Model_Field.GetFieldParameters(ModelID, "keyword", "");
						//解析数据库配置
						string[] FieldSet = FieldParameter.Split(new char[] { ',' });
						int nRestrictType = 2;	//限制类型
						int nMaxNum = 10;		//关键词最大个数
						string nSourceField = "";//限制字段源
						//取得限制字段
						if (FieldSet.Length > 2) nSourceField = FieldSet[2];
						//取得关键词个数
						if (FieldSet.Length > 5)
						{
							nMaxNum = Int32.Parse(fun.IsZero(FieldSet[5]));
							// A value of zero or below falls back to 10, the same default used
							// when the list is too short.
							nMaxNum = nMaxNum <= 0 ? 10 : nMaxNum;
						}
						//取限制方式 并转换成一维数组
						if (FieldSet.Length > 6)
						{
							nRestrictType = Int32.Parse(fun.IsZero(FieldSet[6]));
							nRestrictType = nRestrictType <= 0 ? 2 : nRestrictType;
						}
						List<string> nField = new List<string>();
						List<Web.Model.Admin.Content.Model_Field> modelField = Web.UI.Admin.System.ContentKeyword.SourceFields(ModelID, nSourceField);
						foreach (Web.Model.Admin.Content.Model_Field ee in modelField)
						{
							nField.Add(string.Format("[{0}]", ee.FieldName));
						}

						string KeywordField = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "keyword", "");
						string CategoryField = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "catid", "");
						// Work runs only when there is at least one source field and both the
						// keyword and category fields exist; otherwise the else branch shows an
						// error.
						if (nField.Count > 0 && KeywordField.Length > 0 && CategoryField.Length > 0)
						{
							if (Page < 1) Page = 1;
							Dividepage dvp = new Dividepage();
							dvp.Field = "[ID]," + string.Join(",", nField.ToArray());
							dvp.Filter = "[" + CategoryField + "]=" + ClassId;
							// When ID passes the check, only the listed IDs within the category
							// are processed.
							if (fun.pnumericArray(ID)) dvp.Filter += " and [ID] in (" + ID + ")";
							dvp.Index = "[ID]";
							dvp.Page = Page;
							dvp.PageSize = 500;
							dvp.TableName = "[" + ModelTablename + "]";
							// A page can issue up to 500 separate UPDATE statements, so the script
							// timeout is raised.
							Server.ScriptTimeout = 9000000;
							DataTable dt = dvp.getrows();
							int MaxPage = dvp.MaxPage;
							dvp.Dispose();
							string keyword = "";
							StringBuilder con = new StringBuilder();
							Database data = new Database();
							foreach (DataRow dr in dt.Rows)
							{
								// The builder is emptied per row, and each source field is
								// appended on its own line.
								con.Remove(0, con.Length);
								foreach (string remove in nField)
								{
                                    con.Append(fun.FNoSql(fun.StripHtml(dr[remove.TrimStart('[').TrimEnd(']')].ToString())) + "\r\n");
								}
								keyword = Web.UI.Admin.System.ContentKeyword.GetKeyWord(con.ToString(), nMaxNum, nRestrictType);
								// Parameter names come from the keyword field's own name, and only
								// this row's ID is updated.
								data.ExeSql("Update [" + ModelTablename + "] Set [" + KeywordField + "]=@" + KeywordField + " Where [ID]=@ID", data.CreateParameter("@" + KeywordField, keyword, DbType.String), data.CreateParameter("@ID", dr["ID"].ToString(), DbType.Int32));
							}
							dt.Dispose();
							data.Dispose();
							// For example, on Page 2 of MaxPage 3 the script requests Page=3,
							// while Page 3 takes the finishing branch.
							if (Page + 1 <= MaxPage)
							{
								// Type and ID are escaped with ' replaced by %27 because they sit
								// inside a single-quoted JavaScript string.
								Response.Write("<script type=\"text/javascript\">progressWinAlert('Arti/Add_KeyWords.aspx','Type=" + Uri.EscapeDataString(Type).Replace("'", "%27") + "&ClassID=" + ClassId + "&ID=" + Uri.EscapeDataString(ID).Replace("'", "%27") + "&Page=" + (Page + 1) + "',null," + (Page + 1) + "," + MaxPage + ");</script>");
							}
							else
							{
								Response.Write("<script type=\"text/javascript\">progressWinAlert('','',null,-1);</script>");
								WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("关键词提取完成。"));
							}
						}
						else
						{
							WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
						}
					}
					else
					{
						WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
					}
				}
				else
				{
					WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
				}
			}
			else
			{
				WindowsReturn.WindowsReturnAlert(Language.getKeyValue("执行错误"));
			}
			Response.End();
		}
	}
}
