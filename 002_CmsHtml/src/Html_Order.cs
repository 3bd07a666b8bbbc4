/*
 * Turns a semicolon-separated list of column:direction entries into an SQL ORDER BY clause, adding
 * joins for related tables as it goes. OrderFun reads table and field metadata through
 * ReadWordList, ReadRowsValue_Mdb and the given relation list. When a sort column belongs to
 * another related table, it records that table in YmdbCon and rewrites FromString through
 * FromValue. The caller's FROM text and joined-table list therefore change along with the returned
 * clause, so both ref arguments must be the ones later used to build the query.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Mdb = Web.Model.Admin.Tem.Mdb;
using Relation = Web.Model.Admin.Tem.Relation;
using Word = Web.Model.Admin.Tem.Word;
using System.Data.SqlClient;
using System.Web;
using Base.Fun;
using Base.DataBase;
namespace CmsHtml
{
    /// <summary>
    /// 生成静态文件
    /// </summary>
    public partial class Html : System.Web.UI.Page, IDisposable
    {
        #region 排序处理
        /// <summary>
        /// 排序处理功能
        /// </summary>
        /// <param name="Order">排序字符串</param>
        /// <param name="SqlLink">数据库连接对象</param>
        /// <param name="MdbModel">数据库表对象</param>
        /// <param name="YmdbCon">友情关系</param>
        /// <param name="FromString">FROM后的字符串</param>
        /// <param name="Relation_dt3">关系表数据集</param>
        /// <param name="Word_dt4">字段表数据集</param>
        /// <returns>排序字符串处理后</returns>
        private string OrderFun(string Order, string SqlLink, Mdb MdbModel, ref List<string> YmdbCon, ref string FromString, List<Relation> Relation_dt3, List<Word> Word_dt4)
        {
            // Each accepted entry is appended with a trailing comma, which is cut off before
            // returning.
            StringBuilder newOrder = new StringBuilder();
            // Entries are separated by ';' and each is read as column:direction; empty entries
            // from doubled or trailing separators are skipped below.
            string[] mOrder = Order.Split(';');
            List<Word> mWord_List = new List<Word>();
            List<Relation> mRelation_List = new List<Relation>();
            Word mWord = new Word();
            for (int i = 0; i < mOrder.Length; i++)
            {
                if (mOrder[i].Length > 0)
                {
                    string[] mConOrder = mOrder[i].Split(':');
                    // For a random-order entry, Difference.RanDowID builds the expression from the
                    // connection string. On MSSQL it also gets a bracketed column of the current
                    // table, taken from a field whose Iscolstat is "1"; otherwise an empty name is
                    // passed.
                    if (mConOrder[0].Equals("newid()"))
                    {
                        string mMdbName = "";
                        if (DataBaseType.GetDataBaseType(MdbModel.SqlLink) == DataBaseType.SqlDataBaseType.MSSQL)
                        {
                            mWord_List.Clear();
                            mWord_List = ReadWordList(MdbModel.Id);
                            mWord = ReadRowsValue_Word(mWord_List, W => (W.Mdbid == MdbModel.Id && W.Iscolstat == "1"));
                            if (mWord != null)
                            {
                                mMdbName = MdbModel.Shortname + ".[" + mWord.Wordname + "]";
                            }
                        }
                        newOrder.Append(" " + Difference.RanDowID(SqlLink, mMdbName) + " " + mConOrder[1] + ",");
                    }
                    else
                    {
                        // An entry is not added when its column text, preceded by a comma and
                        // followed by a space, already appears in the clause built so far.
                        if (("," + newOrder.ToString()).Contains("," + mConOrder[0].Trim() + " ") == false)
                        {
                            #region 判断是否包括了关联对象
                            // Only Table.Field names are handled here; a column with no dot adds
                            // nothing to the clause.
                            if (mConOrder[0].Split('.').Length > 1)
                            {
                                string[] ForString = mConOrder[0].Split('.');
                                // The prefix is matched against table short names to find that
                                // table's id.
                                string mm_mdbid = ReadRowsValue_Mdb(M => (M.Shortname == ForString[0])).Id;
                                if (fun.pnumeric(MdbModel.Id))
                                {
                                    mWord_List.Clear();
                                    mWord_List = ReadWordList(mm_mdbid);
                                    // The field must exist in the named table's field list,
                                    // otherwise the entry is dropped.
                                    if (ReadRowsBool_Word(mWord_List, W => (W.Wordname == ForString[1])))
                                    {
                                        // A join is added at most once per table, and never for
                                        // the table being queried itself.
                                        if (YmdbCon.IndexOf(ForString[0]) == -1 && MdbModel.Id != mm_mdbid)
                                        {
                                            mRelation_List.Clear();
                                            // A relation in either direction between the two
                                            // tables qualifies; with none, the entry is skipped,
                                            // so the clause never names a table that has no join.
                                            mRelation_List = ReadRows_Relation(Relation_dt3, R => ((R.Mdbid == MdbModel.Id && R.Relationid == mm_mdbid) || (R.Mdbid == mm_mdbid && R.Relationid == MdbModel.Id)));
                                            if (mRelation_List.Count <= 0)
                                            {
                                                continue;
                                            }
                                            YmdbCon.Add(ForString[0]);
                                            // FromValue returns the FROM text extended with the
                                            // join to the related table.
                                            FromString = FromValue(MdbModel.Shortname, FromString, mRelation_List, mm_mdbid, ForString[0], Word_dt4, mWord_List);
                                        }
                                        // For example, "news.title:desc" yields [news].[title]
                                        // desc, with the direction text copied as given.
                                        newOrder.Append("[" + ForString[0] + "].[" + ForString[1] + "] " + mConOrder[1] + ",");
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            mRelation_List.Clear();
            mWord_List.Clear();
            mOrder = null;
            if (newOrder.Length > 0)
            {
                // Drops the last comma, so "a.x:asc;b.y:desc" ends as " Order By [a].[x]
                // asc,[b].[y] desc".
                newOrder = newOrder.Remove(newOrder.Length - 1, 1);
                return " Order By " + newOrder.ToString();
            }
            // With no usable entries an empty string is returned, so no ordering is added.
            return "";
        }
        #endregion
    }
}
