/*
 * Fills the bracketed tags in a URL template for a newly saved record, then writes the result back
 * to that record. [SystemCreateID] becomes ClassID_NewID first. The text is then split on '[' to
 * find the tag names. Four tags (classid, specialid, modelid and id) are replaced directly. Cate.X
 * and Model.X names are gathered into column lists, and each list is resolved with one query.
 * Whenever the template held brackets, the final text is saved into UrlFieldName of the row whose
 * ID is NewID and is also returned; otherwise Url comes back untouched and nothing is written.
 */
using System;
using System.Data;
using Base.Conn;
using Base.IO;

namespace Web.UI
{
    internal class ContentUrl
    {
        /// <summary>
        /// Type "1" selects the Special table keyed by SpecialID; any other value selects Category
        /// keyed by ClassID. For example, "/news/[classid]/[id].html" with ClassID "5" and NewID
        /// "42" becomes "/news/5/42.html".
        /// </summary>
        public static string ContentUrlFormat(Database db, string Type, string Url, string UrlFieldName, string ClassID, string ModelID, string tableName, string NewID)
        {
            if (Url.Length > 0 && Url.Contains("[") && Url.Contains("]"))
            {
                Url = Base.Fun.fun.Replace(Url, "[SystemCreateID]", ClassID + "_" + NewID);
                //分离地址中标签
                if (Url.Contains("[") && Url.Contains("]"))
                {
                    // Each piece after the first begins with a tag name ending at ']', while the
                    // leading piece is text before any tag and matches no case. For "/a/[id].html"
                    // the pieces are "/a/" and "id].html", giving the names "/a/" and "id".
                    string[] sa = Url.Split('[');
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    System.Text.StringBuilder mb = new System.Text.StringBuilder();
                    foreach (string s in sa)
                    {
                        //截取到标签的名称
                        string bq = s.Split(']')[0];
                        if (bq.Trim().Length > 0)
                        {
                            switch (bq.ToLower())
                            {
                                case "classid":
                                    Url = Base.Fun.fun.Replace(Url, "[classid]", ClassID);
                                    break;
                                // specialid is filled from ClassID too, because the same argument
                                // is used as the SpecialID when Type is "1".
                                case "specialid":
                                    Url = Base.Fun.fun.Replace(Url, "[specialid]", ClassID);
                                    break;
                                case "modelid":
                                    Url = Base.Fun.fun.Replace(Url, "[modelid]", ModelID);
                                    break;
                                case "id":
                                    Url = Base.Fun.fun.Replace(Url, "[id]", NewID);
                                    break;
                                // A Cate.Title tag adds "[Title]," to sb and Model.Author adds
                                // "[Author]," to mb; the trailing comma is trimmed before each
                                // list becomes the SELECT columns. Any other name is left in the
                                // URL as it is.
                                default:
                                    #region 处理标签

                                    #region 处理栏目标签
                                    //处理栏目标签
                                    if (bq.StartsWith("Cate.", StringComparison.CurrentCultureIgnoreCase))
                                        sb.Append("[" + bq.Substring(5) + "],");
                                    #endregion

                                    #region 处理模型标签
                                    if (bq.StartsWith("Model.", StringComparison.CurrentCultureIgnoreCase))
                                        mb.Append("[" + bq.Substring(6) + "],");
                                    #endregion

                                    #endregion
                                    break;
                            }

                        }

                    }
                    #region 处理栏目中的标签
                    // The lookup runs only when at least one Cate. tag was found and ClassID
                    // parses as an integer, so an empty or non-numeric ClassID leaves those tags
                    // unresolved.
                    if (sb.Length > 0 && IsRowID(ClassID))
                    {
                        DataTable dt = db.GetData("Select top 1 " + sb.ToString().TrimEnd(',') + " From [" + (Type.Equals("1") ? "Special" : "Category") + "] Where [" + (Type.Equals("1") ? "SpecialID" : "ClassID") + "]=" + ClassID);
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                foreach (DataColumn dc in dt.Columns)
                                {
                                    // Each column value passes through FNoSql and then
                                    // FileNameSpecialNoX before it replaces [Cate.Column], so the
                                    // processed text is inserted rather than the raw field.
                                    Url = Base.Fun.fun.Replace(Url, "[Cate." + dc.ColumnName + "]", Base.IO.File.FileNameSpecialNoX(Base.Fun.fun.FNoSql(dr[dc.ColumnName].ToString())));
                                }
                            }
                        }
                        dt.Dispose();
                    }
                    #endregion

                    #region 处理文章的标签
                    // Model. tags follow the same pattern, reading the record itself from
                    // tableName by its ID.
                    if (mb.Length > 0 && IsRowID(NewID))
                    {
                        DataTable dt = db.GetData("Select top 1 " + mb.ToString().TrimEnd(',') + " From [" + tableName + "] Where [ID]=" + NewID);
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                foreach (DataColumn dc in dt.Columns)
                                {
                                    Url = Base.Fun.fun.Replace(Url, "[Model." + dc.ColumnName + "]", Base.IO.File.FileNameSpecialNoX(Base.Fun.fun.FNoSql(dr[dc.ColumnName].ToString())));
                                }
                            }
                        }
                        dt.Dispose();
                    }
                    #endregion

                }
                // The URL and the row ID go in as parameters, while the table and column names are
                // concatenated into the statement.
                db.ExeSql("Update [" + tableName + "] set [" + UrlFieldName + "]=@" + UrlFieldName + " Where [ID]=@SystemRowID", db.CreateParameter("@" + UrlFieldName, Url, DbType.String), db.CreateParameter("@SystemRowID", NewID, DbType.String));
            }
            return Url;
        }

        /// <summary>
        /// Returns true when the trimmed text parses as a whole number within long range, with an
        /// optional leading sign: "42" and " -3 " pass, while "12a", "" and null fail.
        /// </summary>
        private static bool IsRowID(string value)
        {
            long n;
            return value != null && long.TryParse(value.Trim(), System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out n);
        }
    }
}
