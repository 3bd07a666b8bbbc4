/*
 * Fills a content model's keyword column from each row's title, working through the model's table
 * one page at a time. Each request reads up to 1000 rows and writes a generated keyword back to
 * each row by ID. It then redirects to itself with the next page number until the last page is
 * reached, and finally shows a completion alert.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Content;
using Base.Log;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.Conn;
using Base.Page;
using System.Data;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Add_KeyWords : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Fetch.getpost("Type");
            string modelID = Fetch.getpost("ModelID");
            if (fun.pnumeric(modelID))
            {
                string id = Fetch.getpost("ID");
                // The page number has no upper bound here; a value below 1 is raised to 1 before
                // paging.
                int page = Int32.Parse(fun.IsZero(Fetch.getpost("Page")));
                string tabName = Model.GetModelTableName(modelID);
                if (tabName.Length > 0)
                {
                    if (Type.Equals("1"))
                    {
                        // Type "1" targets the companion table instead, so table "News" becomes
                        // "News_Special".
                        tabName += "_Special";
                    }
                    string titlestr = Model_Field.GetModelName(modelID, "title", "");
                    string keywordstr = Model_Field.GetModelName(modelID, "keyword", "");
                    // The title field is read and the keyword field is written, so the work is
                    // skipped when either field name is empty.
                    if (titlestr.Length > 0 && keywordstr.Length > 0)
                    {
                        if (page < 1) page = 1;
                        Dividepage sp = new Dividepage();
                        sp.Field = "[ID],[" + titlestr + "]";
                        if(fun.pnumeric(id))
                        {
                            // Only rows matching a numeric ID are selected; without one, the whole
                            // table is paged.
                            sp.Filter = "[ID] in (" + id + ")";
                        }
                        sp.Index = "[ID]";
                        sp.Page = page;
                        sp.PageSize = 1000;
                        sp.TableName = "[" + tabName + "]";
                        Database db = new Database();
                        // The timeout is raised because each row costs a separate update
                        // statement.
                        Server.ScriptTimeout = 9000000;//设置超时 
                        DataTable dt = sp.getrows();
                        // MaxPage is read before Dispose so that the redirect decision below can
                        // still use it.
                        int maxpage = sp.MaxPage;
                        sp.Dispose();
                        string keyvalue = "";
                        foreach (DataRow dr in dt.Rows)
                        {
                            keyvalue = ContentKeyword.GetKeyWord(dr[titlestr].ToString());
                            // The keyword and ID are passed as parameters, while the table and
                            // column names are concatenated inside brackets.
                            db.ExeSql("Update [" + tabName + "] Set [" + keywordstr + "]=@" + keywordstr + " Where [ID]=@ID",
                                db.CreateParameter("@" + keywordstr, keyvalue, DbType.String), db.CreateParameter("@ID", dr["ID"].ToString(), DbType.Int32));
                        }
                        dt.Dispose();
                        db.Dispose();
                        // Type, ModelID and ID are carried forward and Page is incremented, so
                        // pages 1, 2, 3 and so on run in turn until maxpage.
                        if (page < maxpage)
                        {
                            Response.Redirect("Add_KeyWords.aspx?Type=" + Type + "&ModelID=" + modelID + "&ID=" + id + "&Page=" + (page + 1).ToString());
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("关键词提取完成。"));
                        }
                    }
                }
            }
            // This line also ends requests that failed the ModelID, table or field checks, so they
            // return no output.
            Response.End();
        }
    }
}
