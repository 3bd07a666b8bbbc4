/*
 * Reads and writes rows of the table that TablePrefix.GetTableName("Special") names, for the admin
 * side of the site. The rows form a tree held in three columns: ParentId, Depth, and ParentPath, a
 * comma-separated list of ancestor IDs. Each method opens its own Database (or Cache or
 * Dividepage), runs one or a few SQL statements, disposes it and copies row values into model
 * objects as strings. Subtree operations such as Delete, Update_AllParentPath and
 * Update_ChildAllDepth find descendants by matching an ID token inside ParentPath wrapped in
 * commas. The Read_* methods that take a CacheTime read a single column through Cache and return
 * "" on any error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.DataBase;
using Base.Cache;
using Base.Conn;
using Base.Error;
using Base.Fun;
using Base.Page;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.ArtiFun;
using System.Data.Common;

namespace Web.DAL.Admin
{
    /// <summary>
    /// Each public method is self-contained and holds no state between calls, so methods can be
    /// called in any order. A single instance can be reused freely.
    /// </summary>
    public class Special
    {
        /// <summary>
        /// Sets the sort position of one special. Both arguments are spliced into the SQL without
        /// quotes, so each must be numeric text.
        /// </summary>
        public void SetOrder(string OrderID, string SpecialId)
        {
            // The Database object is created and disposed inside this call. The caller never
            // shares a connection or transaction with it.
            Database db = new Database(); //建立数据库访问对象
            db.ExeSql("UPDATE [" + TablePrefix.GetTableName("Special") + "] SET [OrderID]=" +
            OrderID + " WHERE [SpecialId]=" + SpecialId);
            db.Dispose();
        }
        /// <summary>
        /// 以专题ID不存在的中专题列表
        /// </summary>
        /// <param name="SpecialIDs">专题ID集合</param>
        public List<CategorySpecialClassID> ReadNoSpecialIDList(string SpecialIDs)
        {
            Database db = new Database();
            // SpecialIDs is spliced straight into the NOT IN list, so it must be a non-empty comma
            // list such as "3,7". With "3,7", every special except 3 and 7 comes back, and only
            // ClassID is filled on each item.
            DataTable dt = db.GetData("Select [SpecialID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID] not in(" + SpecialIDs + ")");
            db.Dispose();
            // ClassName and Depth are left unset on these items because the query selects only
            // SpecialID.
            List<CategorySpecialClassID> List = new List<CategorySpecialClassID>();
            foreach(DataRow dr in dt.Rows)
            {
                CategorySpecialClassID model=new CategorySpecialClassID ();
                model.ClassID =dr["SpecialID"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 以专题ID存在的专题列表
        /// </summary>
        /// <param name="SpecialIDs">专题ID集合</param>
        public List<CategorySpecialClassID> ReadSpecialIDList(string SpecialIDs)
        {
            Database db = new Database();
            // This is the opposite filter to ReadNoSpecialIDList: only the listed IDs come back,
            // with names. SpecialIDs again has to be a non-empty comma list, or the IN clause is
            // invalid SQL.
            DataTable dt = db.GetData("Select [SpecialID],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID] in(" + SpecialIDs + ")");
            db.Dispose();
            List<CategorySpecialClassID> List = new List<CategorySpecialClassID>();
            foreach(DataRow dr in dt.Rows)
            {
                CategorySpecialClassID model=new CategorySpecialClassID ();
                model.ClassID =dr["SpecialID"].ToString();
                model.ClassName =dr["SpecialName"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 不显示的专题列表
        /// </summary>
        /// <param name="Type">是否锁定(0为不显示的,1为显示的)</param>
        /// <param name="FieldID">字段ID</param>
        public List<Web.Model.Admin.Special> ReadSpecialListOnConfig(string Type, string FieldID)
        {
            Database db = new Database();
            // Returns specials that have no Category_Config row with this FieldID and Type and
            // IsClose=1. A special closed for the field is hidden, and one with no config row is
            // shown. Sorting by Depth ascending puts shallower nodes first, then OrderId, then
            // higher SpecialId first within ties.
            DataTable dt = db.GetData("Select [SpecialID],[SpecialName],[ParentId],[ParentPath],[Depth] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialId] not in(Select [Classid] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [FieldID] =" + FieldID + " and [Type]=" + Type + " and [IsClose]=1) order by [Depth] asc,[OrderId] asc,[SpecialId] desc");
            db.Dispose();
            List<Web.Model.Admin.Special> List = new List<Web.Model.Admin.Special>();
            // Each row becomes a model with only the five selected tree and name columns filled.
            // An empty result gives an empty list, never null.
            foreach(DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.SpecialId = dr["SpecialID"].ToString();
                model.SpecialName = dr["SpecialName"].ToString();
                model.ParentId = dr["ParentId"].ToString();
                model.ParentPath = dr["ParentPath"].ToString();
                model.Depth = dr["Depth"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 获取专题列表
        /// </summary>
        /// <param name="DepthNum">深度</param>
        /// <param name="ParentID">父专题ID逗号区分开</param>
        /// <param name="ClassID">专题ID以逗号区分开</param>
        /// <param name="ClassName">专题名称</param>
        /// <param name="InClass">专题条件(0为不在专题中，1为全部，2为在专题中)</param>
        /// <param name="FieldClassID">字段专题ID集合</param>
        public List<Web.Model.Admin.Special> ReadSpecialList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
        {
            // Sql collects optional filter clauses, each starting with " and ". For the final
            // WHERE, Substring(5) strips the first five characters, " and ". Example: only
            // DepthNum "2" gives " and [Depth]=2", which becomes "where [Depth]=2". If no clause
            // is added, Sql stays "" and the query has no WHERE at all.
            string Sql = "";

            //建立数据库对象
            Database db = new Database();
            // Only the two LIKE name filters are parameterized. The numeric ID lists are validated
            // with fun.pnumeric and spliced into the SQL text.
            List<DbParameter> ps = new List<DbParameter>();

            // The depth filter is added only when DepthNum passes fun.IsNumeric. Any other value
            // silently drops the filter instead of failing.
            if (fun.IsNumeric(DepthNum))
            {
                Sql += " and [Depth]=" + DepthNum;
            }
            if (!string.IsNullOrEmpty(ParentID))
            {
                // Commas are removed before the check, so "3,7" is tested as "37". A list that
                // passes is used as a literal ID list for ParentID.
                if (fun.pnumeric(ParentID.Replace(",","")))
                {
                    Sql += " and [ParentID] in(" + ParentID + ")";
                }
                else
                {
                    // When ParentID is not a pure ID list, it is treated as a name fragment.
                    // Parents are then found by a subquery over specials whose name matches
                    // %fragment%, and the value goes in as @PSpecialName.
                    ps.Add(db.CreateParameter("@PSpecialName", ParentID, DbType.String));

                    Sql += " and [ParentID] in(select [SpecialID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialName] like " + Difference.SplitJointString("", "'%'", "@PSpecialName", "'%'") + ")";
                }
            }
            // ClassID must not be null, because Replace is called on it before any check. A value
            // that fails fun.pnumeric adds no filter.
            if (fun.pnumeric(ClassID.Replace(",", "")))
            {
                Sql += " and [SpecialID] in(" + ClassID + ")";
            }
            // The name filter is a contains match. The pattern is assembled from '%', @SpecialName
            // and '%' pieces by Difference.SplitJointString.
            if (!string.IsNullOrEmpty(ClassName))
            {
                ps.Add(db.CreateParameter("@SpecialName", ClassName, DbType.String));
                Sql += " and [SpecialName] Like " + Difference.SplitJointString("", "'%'", "@SpecialName", "'%'");
            }
            // InClass selects how FieldClassID applies: "0" excludes those IDs, "2" restricts to
            // them, and any other value (such as "1") ignores FieldClassID. InClass must not be
            // null, since Equals is called on it.
            if (InClass.Equals("0"))//不包含在专题中
            {
                // FieldClassID is only used when it passes fun.pnumeric after comma removal. An
                // empty or malformed list means no restriction for either "0" or "2".
                if (fun.pnumeric(FieldClassID.Replace(",","")))
                {
                    Sql += " and [SpecialID] not in(" + FieldClassID + ")";
                }
            }
            else if (InClass.Equals("2"))//包含在专题中
            {
                if (fun.pnumeric(FieldClassID.Replace(",","")))
                {
                    Sql += " and [SpecialID] in(" + FieldClassID + ")";
                }
            }
            //读取记录
            DataTable dt = db.GetData_List("Select [SpecialID],[SpecialName],[ParentId],[ParentPath],[Depth] From [" + TablePrefix.GetTableName("Special") + "]" + (Sql == "" ? "" : " where " + Sql.Substring(5)) + " order by [Depth] asc,[orderid] asc,[specialID] desc", ps);
            //关闭数据库对象
            db.Dispose();
            //专题列表
            List<Web.Model.Admin.Special> SpecialList = new List<Web.Model.Admin.Special>();
            //循环专题列表
            foreach (DataRow dr in dt.Rows)
            {
                // Each row maps to the same five columns that ReadSpecialListOnConfig fills, so
                // callers can treat both lists alike.
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.SpecialId = dr["SpecialID"].ToString();
                model.SpecialName = dr["SpecialName"].ToString();
                model.ParentId = dr["ParentId"].ToString();
                model.ParentPath = dr["ParentPath"].ToString();
                model.Depth = dr["Depth"].ToString();
                SpecialList.Add(model);
            }
            dt.Dispose();
            return SpecialList;
        }

        /// <summary>
        /// 获取专用基本专题列表
        /// </summary>
        /// <param name="TjSql">条件</param>
        public List<Web.Model.Admin.Special> ReadAllBasicList(string TjSql)
        {
            Database db = new Database();
            // TjSql is a raw WHERE body supplied by the caller. Null or empty returns every
            // special. The order (Depth, then OrderId, then SpecialId descending) keeps parents
            // ahead of their children.
            DataTable dt = db.GetData("Select [SpecialID],[SpecialName],[Type],[SpecialUrl],[Index_Tem],[ListUrl],[List_Tem],[Content_Url],[Content_Tem],[ModelId],[Depth],[ChildNum],[OrderId],[DoMainID],[Parentid],[ParentPath] From [" + TablePrefix.GetTableName("Special") + "]" + (string.IsNullOrEmpty(TjSql) ? "" : " where " + TjSql) + " order by [Depth] asc,[OrderId] asc,[SpecialId] desc");
            db.Dispose();
            //分类列表
            List<Web.Model.Admin.Special> List = new List<Web.Model.Admin.Special>();
            foreach (DataRow dr in dt.Rows)
            {
                // Unlike the other list readers, this one fills the URL and template columns,
                // ModelId, ChildNum, OrderId and DoMainId as well. Callers use it when building or
                // rewriting pages.
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.SpecialId = dr["SpecialID"].ToString();
                model.SpecialName = dr["SpecialName"].ToString();
                model.Type = dr["Type"].ToString();
                model.SpecialUrl = dr["SpecialUrl"].ToString();
                model.Index_Tem = dr["Index_Tem"].ToString();
                model.ListUrl = dr["ListUrl"].ToString();
                model.List_Tem = dr["List_Tem"].ToString();
                model.Content_Url = dr["Content_Url"].ToString();
                model.Content_Tem = dr["Content_Tem"].ToString();
                model.ModelId = dr["ModelId"].ToString();
                model.Depth = dr["Depth"].ToString();
                model.ChildNum = dr["ChildNum"].ToString();
                model.OrderId = dr["OrderId"].ToString();
                model.DoMainId = dr["DoMainID"].ToString();
                model.ParentId = dr["Parentid"].ToString();
                model.ParentPath = dr["ParentPath"].ToString();

                List.Add(model);
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 读取专题最大深度
        /// </summary>
        /// <returns>专题最大深度</returns>
        public int GetMaxDepth()
        {
            Database db = new Database();
            // Takes the single deepest Depth value using the dialect-specific top-1 form that
            // Difference.SelectTop produces. The result is passed through fun.IsZero and must then
            // parse as an int, or int.Parse throws.
            int m = int.Parse(fun.IsZero(db.GetValue(Difference.SelectTop("", "select top 1 [Depth] From [" + TablePrefix.GetTableName("Special") + "] Order by [Depth] desc")).ToString()));
            db.Dispose();
            return m;
        }
        /// <summary>
        /// 读取专题列表的ID和深度
        /// </summary>
        /// <param name="ParentPath">父路径</param>
        public List<CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            Database db = new Database();
            // ParentPath is used directly as an ID list, so a path such as "0,3,7" returns those
            // nodes ordered from shallowest to deepest. This gives the ancestor chain in order for
            // breadcrumb-style display. An empty path makes the IN list invalid.
            DataTable dt = db.GetData("Select [SpecialID],[Depth],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID] in (" + ParentPath + ") Order by [depth]");
            db.Dispose();
            List<CategorySpecialClassID> List = new List<CategorySpecialClassID>();
            foreach (DataRow dr in dt.Rows)
            {
                CategorySpecialClassID model = new CategorySpecialClassID();
                model.ClassID = dr["SpecialID"].ToString();
                model.Depth = dr["Depth"].ToString();
                model.ClassName = dr["SpecialName"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 读取专题的内容URL
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <param name="CacheTime">缓存时间</param>
        public string Read_Content_Url(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // The cache key combines a column prefix and the ID, so every column and special
                // has its own entry and readers never collide. No method in this class clears
                // these keys, so a value can stay as cached for up to CacheTime after an update
                // here.
                strValue = cache.GetValue("Spe_Content_Url_" + SpecialId, "Select [Content_Url] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed. The caller then gets the initial "" and
                // cannot tell a failure apart from an empty column.
                Error.WriteError(e);
            }
            finally
            {
                // Dispose runs in finally, so the Cache is released on both the success path and
                // the error path.
                cache.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// 读取专题的深度
        /// </summary>
        public string Read_Depth(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Cached counterpart of Read_Depth(string): it uses key prefix "Spe_Depth_" and
                // returns "" on error instead of throwing.
                strValue = cache.GetValue("Spe_Depth_" + SpecialId, "Select [Depth] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }

        /// <summary>
        /// 读取专题的工作流
        /// </summary>
        public string Read_WorkFlowID(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // The same cached single-column pattern as Read_Content_Url, applied to WorkFlowID
                // under its own key prefix.
                strValue = cache.GetValue("Spe_WorkFlowID_" + SpecialId, "Select [WorkFlowID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }

        /// <summary>
        /// 读取专题的父路径
        /// </summary>
        public string Read_ParentPath(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Cached form of Read_ParentPath(string). The returned text is the comma list of
                // ancestor IDs that ReadList_Depth and Read_InfoSetupCategory accept.
                strValue = cache.GetValue("Spe_ParentPath_" + SpecialId, "Select [ParentPath] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// 读取专题的名称
        /// </summary>
        public string Read_SpecialName(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Cached name lookup. A missing special and a lookup error both end up as "" for
                // the caller, provided Cache.GetValue returns that for no row.
                strValue = cache.GetValue("Spe_SpecialName_" + SpecialId, "Select [SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// 读取专题的模型
        /// </summary>
        public string Read_ModelID(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Cached read of the ModelID column. Read_Special_Model reads the separate
                // Special_Model column under a different key.
                strValue = cache.GetValue("Spe_ModelID_" + SpecialId, "Select [ModelID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// 读取专题的权限
        /// </summary>
        public string Read_IsPrivileges(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Cached read of IsPrivileges. Insert stores this column through fun.IsZero.
                strValue = cache.GetValue("Spe_IsPrivileges_" + SpecialId, "Select [IsPrivileges] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// 读取专题的内容模板
        /// </summary>
        public string Read_Content_Tem(string SpecialId, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Cached read of Content_Tem. Update_AllContentTemUrl rewrites this column across
                // a subtree without touching this cache entry.
                strValue = cache.GetValue("Spe_Content_Tem_" + SpecialId, "Select [Content_Tem] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialId, CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }

        /// <summary>
        /// 批量替换专题URL
        /// </summary>
        /// <param name="TjSql">条件</param>
        /// <param name="NewWebDomain">新的域名</param>
        /// <param name="OldWebDomain">旧的域名</param>
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            Database db = new Database();
            // Rewrites the domain prefix of SpecialUrl for rows matching TjSql whose URL starts
            // with OldWebDomain. replace removes every occurrence of the old domain, and then
            // NewWebDomain is joined in front. Example with old "A" and new "B": "A/list/" becomes
            // "/list/" and then "B/list/". TjSql must be a non-empty condition, because " and "
            // follows it directly.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [SpecialUrl]=" + Difference.SplitJointString("", "'" + NewWebDomain + "'", "replace([SpecialUrl],'" + OldWebDomain + "','')") + " Where " + TjSql + " and [SpecialUrl] Like '" + OldWebDomain + "%'");
            // The same rewrite for ListUrl. Each column has its own LIKE test, so a row may change
            // in one column and not another.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [ListUrl]=" + Difference.SplitJointString("", "'" + NewWebDomain + "'", "replace([ListUrl],'" + OldWebDomain + "','')") + " Where " + TjSql + " and [ListUrl] Like '" + OldWebDomain + "%'");
            // The third pass for Content_Url. The three statements run separately, with no shared
            // transaction in this code.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [Content_Url]=" + Difference.SplitJointString("", "'" + NewWebDomain + "'", "replace([Content_Url],'" + OldWebDomain + "','')") + " Where " + TjSql + " and [Content_Url] Like '" + OldWebDomain + "%'");
            db.Dispose();
        }
        /// <summary>
        /// 根据条件批量替换专题URL
        /// </summary>
        /// <param name="TjSql">条件</param>
        /// <param name="NewWebDomain">新的域名</param>
        public void Update_Url(string TjSql, string NewWebDomain)
        {
            Database db = new Database();
            // Prepends NewWebDomain to SpecialUrl only where both Index_Tem and SpecialUrl are
            // non-empty. There is no check for an existing prefix, so each call prepends again:
            // running it twice with "B" turns "/s/" into "BB/s/".
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [SpecialUrl]=" + Difference.SplitJointString("", "'" + NewWebDomain + "'", "[SpecialUrl]") + " Where " + TjSql + " and [Index_Tem]<>'' and [SpecialUrl]<>''");
            // For ListUrl, the guard is on List_Tem, so a special without a list template keeps a
            // relative list URL.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [ListUrl]=" + Difference.SplitJointString("", "'" + NewWebDomain + "'", "[ListUrl]") + " Where " + TjSql + " and [List_Tem]<>'' and [ListUrl]<>''");
            // For Content_Url, the guard is on Content_Tem. Each URL column is paired with its own
            // template column.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [Content_Url]=" + Difference.SplitJointString("", "'" + NewWebDomain + "'", "[Content_Url]") + " Where " + TjSql + " and [Content_Tem]<>'' and [Content_Url]<>''");
            db.Dispose();
        }
        /// <summary>
        /// 批量替换专题URL
        /// </summary>
        /// <param name="TjSql">条件</param>
        /// <param name="OldWebDomain">旧的域名</param>
        public void Update_UrlReplace(string TjSql, string OldWebDomain)
        {
            Database db = new Database();
            // Strips OldWebDomain from SpecialUrl for matching rows, leaving the remainder. This
            // is the first half of the three-argument Update_Url with no new prefix added:
            // "A/list/" becomes "/list/".
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [SpecialUrl]=replace([SpecialUrl],'" + OldWebDomain + "','') Where " + TjSql + " and [SpecialUrl] Like '" + OldWebDomain + "%'");
            // Applies the same strip to ListUrl, only where that column starts with OldWebDomain.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [ListUrl]=replace([ListUrl],'" + OldWebDomain + "','') Where " + TjSql + " and [ListUrl] Like '" + OldWebDomain + "%'");
            // Applies the same strip to Content_Url. TjSql is required here too, because " and "
            // follows it.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [Content_Url]=replace([Content_Url],'" + OldWebDomain + "','') Where " + TjSql + " and [Content_Url] Like '" + OldWebDomain + "%'");
            db.Dispose();
        }
        /// <summary>
        /// 批量设置多域名
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <param name="DoMainID">多域名ID</param>
        public void Update_DoMainID(string SpecialID, string DoMainID)
        {
            Database db = new Database();
            // Assigns one special to a domain. Both values are spliced unquoted, so each must be
            // numeric text.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [DoMainID]=" + DoMainID + " Where [specialid]=" + SpecialID);
            db.Dispose();
        }
        /// <summary>
        /// 根据多域名ID将相应的专题的多域名ID替换为目标域名ID
        /// </summary>
        /// <param name="OldDoMainID">旧的域名ID</param>
        /// <param name="NewDoMainID">新的域名ID</param>
        public void Update_DoMainIDonDoMainID(string OldDoMainID, string NewDoMainID)
        {
            Database db = new Database();
            // Moves every special on OldDoMainID to NewDoMainID in one statement, for example when
            // a domain entry is being replaced. Specials on other domains are untouched.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [DoMainID]=" + NewDoMainID + " Where [DoMainId]=" + OldDoMainID);
            db.Dispose();
        }
        /// <summary>
        /// 读取父专题的深度
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>父专题的深度</returns>
        public string Read_Depth(string SpecialID)
        {
            Database db = new Database();
            // Uncached read that returns the value as text. Any failure inside GetValue propagates
            // to the caller, unlike the cached overload, which logs and returns "".
            string m = db.GetValue("Select [Depth] From [" + TablePrefix.GetTableName("Special") + "] where [Specialid]=" + SpecialID).ToString();
            db.Dispose();
            return m;
        }
        /// <summary>
        /// 读取父专题的ParentPath
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>父专题的ParentPath</returns>
        public string Read_ParentPath(string SpecialID)
        {
            Database db = new Database();
            // Uncached ParentPath read. It is useful right after a write, when the cached
            // Read_ParentPath could still return the old path.
            string m = db.GetValue("Select [parentpath] From [" + TablePrefix.GetTableName("Special") + "] where [Specialid]=" + SpecialID).ToString();
            db.Dispose();
            return m;
        }
        /// <summary>
        /// 更新专题下的子专题数量
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        public void Update_ChildNum(string SpecialID)
        {
            Database db = new Database();
            // Recomputes ChildNum as the count of direct children (rows whose Parentid equals this
            // ID), not all descendants. Run it on both the old and the new parent after a move, or
            // after Insert and Delete, to keep ChildNum accurate.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] Set [Childnum]=(Select count([Specialid]) From [" + TablePrefix.GetTableName("Special") + "] Where [Parentid]=" + SpecialID + ") where [Specialid]=" + SpecialID);
            db.Dispose();
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="SpecialModel">专题模型</param>
        public Web.Model.Admin.Special Insert(Web.Model.Admin.Special SpecialModel, List<DbParameter> ps, string SqlFieldName, string SqlFieldValue, bool IsOperate)
        {
            Database db = new Database();
            // The 27 fixed parameters are inserted at indices 0 to 26 in front of whatever the
            // caller already put in ps. Their order matches both the column list and the VALUES
            // placeholders, so positional parameter binding stays aligned. The caller's list is
            // modified in place.
            ps.Insert(0, db.CreateParameter("@SpecialName", SpecialModel.SpecialName, DbType.String));
            ps.Insert(1, db.CreateParameter("@ModelId", SpecialModel.ModelId, DbType.Int32));
            ps.Insert(2, db.CreateParameter("@Property", SpecialModel.Property, DbType.String));
            ps.Insert(3, db.CreateParameter("@ChildNum", SpecialModel.ChildNum, DbType.Int32));
            ps.Insert(4, db.CreateParameter("@Depth", SpecialModel.Depth, DbType.Int32));
            ps.Insert(5, db.CreateParameter("@ParentId", SpecialModel.ParentId, DbType.Int32));
            ps.Insert(6, db.CreateParameter("@ParentPath", SpecialModel.ParentPath, DbType.String));
            ps.Insert(7, db.CreateParameter("@OrderId", SpecialModel.OrderId, DbType.Int32));
            ps.Insert(8, db.CreateParameter("@Type", SpecialModel.Type, DbType.Int32));
            ps.Insert(9, db.CreateParameter("@SpecialUrl", SpecialModel.SpecialUrl, DbType.String));
            ps.Insert(10, db.CreateParameter("@ListUrl", SpecialModel.ListUrl, DbType.String));
            ps.Insert(11, db.CreateParameter("@Content", SpecialModel.Content, DbType.String));
            ps.Insert(12, db.CreateParameter("@Summary", SpecialModel.Summary, DbType.String));
            ps.Insert(13, db.CreateParameter("@PicUrl", SpecialModel.PicUrl, DbType.String));
            ps.Insert(14, db.CreateParameter("@SpecialPic", SpecialModel.SpecialPic, DbType.String));
            // When IsOperate is false, IsNavi is stored as "0" regardless of the model value. The
            // caller's IsOperate flag therefore decides whether the navigation setting is
            // honoured.
            ps.Insert(15, db.CreateParameter("@IsNavi", IsOperate ? SpecialModel.IsNavi : "0", DbType.Int32));
            ps.Insert(16, db.CreateParameter("@PageTitle", SpecialModel.PageTitle, DbType.String));
            ps.Insert(17, db.CreateParameter("@PageKeyWord", SpecialModel.PageKeyWord, DbType.String));
            ps.Insert(18, db.CreateParameter("@PageDescription", SpecialModel.PageDescription, DbType.String));
            ps.Insert(19, db.CreateParameter("@Index_Tem", SpecialModel.Index_Tem, DbType.String));
            ps.Insert(20, db.CreateParameter("@List_Tem", SpecialModel.List_Tem, DbType.String));
            ps.Insert(21, db.CreateParameter("@Content_Tem", SpecialModel.Content_Tem, DbType.String));
            ps.Insert(22, db.CreateParameter("@Content_Url", SpecialModel.Content_Url, DbType.String));
            ps.Insert(23, db.CreateParameter("@Special_Model", SpecialModel.Special_Model, DbType.String));
            ps.Insert(24, db.CreateParameter("@DoMainId", SpecialModel.DoMainId, DbType.Int32));
            // IsPrivileges and WorkFlowID pass through fun.IsZero before binding as Int32. Their
            // model values are not bound as given.
            ps.Insert(25, db.CreateParameter("@IsPrivileges", fun.IsZero(SpecialModel.IsPrivileges), DbType.Int32));
            ps.Insert(26, db.CreateParameter("@WorkFlowID", fun.IsZero(SpecialModel.WorkFlowID), DbType.Int32));
            // SqlFieldName and SqlFieldValue are appended right after [WorkFlowID] and
            // @WorkFlowID. Each must begin with its own comma when non-empty, and their parameters
            // must already be in ps after position 26.
            string Sql = "INSERT INTO [" + TablePrefix.GetTableName("Special") + "]([SpecialName],[ModelId],[Property],[ChildNum],[Depth],[ParentId],[ParentPath],[OrderId],[Type],[SpecialUrl],[ListUrl],[Content],[Summary],[PicUrl],[SpecialPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Special_Model],[DoMainId],[IsPrivileges],[WorkFlowID]" + SqlFieldName + ") VALUES(@SpecialName,@ModelId,@Property,@ChildNum,@Depth,@ParentId,@ParentPath,@OrderId,@Type,@SpecialUrl,@ListUrl,@Content,@Summary,@PicUrl,@SpecialPic,@IsNavi,@PageTitle,@PageKeyWord,@PageDescription,@Index_Tem,@List_Tem,@Content_Tem,@Content_Url,@Special_Model,@DoMainId,@IsPrivileges,@WorkFlowID" + SqlFieldValue + ")";
            // The new ID from GetNewID_List is written onto the same model object that was passed
            // in. That object is returned, so the caller's instance gains the SpecialId.
            SpecialModel.SpecialId = fun.IsZero(db.GetNewID_List(Sql,ps).ToString());
            db.Dispose();
            return SpecialModel;
        }

        /// <summary>
        /// 读取专题模型
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>专题模型</returns>
        public Web.Model.Admin.Special Read(string SpecialID)
        {

            // Stays null when no row matches SpecialID, so callers must check for null before use.
            Web.Model.Admin.Special SpecialModel = null;
            Database db = new Database();
            DataTable dt = new DataTable();
            dt = db.GetData("SELECT [SpecialName],[ModelId],[Property],[Type],[SpecialUrl],[ListUrl],[Content],[Summary],[PicUrl],[SpecialPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Special_Model],[Parentid],[Depth],[OrderId],[Childnum],[ParentPath],[DoMainid],[IsPrivileges],[WorkFlowID] FROM [" + TablePrefix.GetTableName("Special") + "] Where Specialid=" + SpecialID);
            db.Dispose();
            // Fields 0 to 25 are read by column position and must stay in step with the SELECT
            // list. Inserting a column earlier in that list would shift every later assignment,
            // while WorkFlowID is read by name.
            if (dt.Rows.Count > 0)
            {
                SpecialModel = new Web.Model.Admin.Special();
                // SpecialId is taken from the argument rather than the row, since the query does
                // not select it.
                SpecialModel.SpecialId = SpecialID;
                SpecialModel.SpecialName = dt.Rows[0][0].ToString();
                SpecialModel.ModelId = dt.Rows[0][1].ToString();
                SpecialModel.Property = dt.Rows[0][2].ToString();
                SpecialModel.Type = dt.Rows[0][3].ToString();
                SpecialModel.SpecialUrl = dt.Rows[0][4].ToString();
                SpecialModel.ListUrl = dt.Rows[0][5].ToString();
                SpecialModel.Content = dt.Rows[0][6].ToString();
                SpecialModel.Summary = dt.Rows[0][7].ToString();
                SpecialModel.PicUrl = dt.Rows[0][8].ToString();
                SpecialModel.SpecialPic = dt.Rows[0][9].ToString();
                SpecialModel.IsNavi = dt.Rows[0][10].ToString();
                SpecialModel.PageTitle = dt.Rows[0][11].ToString();
                SpecialModel.PageKeyWord = dt.Rows[0][12].ToString();
                SpecialModel.PageDescription = dt.Rows[0][13].ToString();
                SpecialModel.Index_Tem = dt.Rows[0][14].ToString();
                SpecialModel.List_Tem = dt.Rows[0][15].ToString();
                SpecialModel.Content_Tem = dt.Rows[0][16].ToString();
                SpecialModel.Content_Url = dt.Rows[0][17].ToString();
                SpecialModel.Special_Model = dt.Rows[0][18].ToString();
                SpecialModel.ParentId = dt.Rows[0][19].ToString();
                SpecialModel.Depth = dt.Rows[0][20].ToString();
                SpecialModel.OrderId = dt.Rows[0][21].ToString();
                SpecialModel.ChildNum = dt.Rows[0][22].ToString();
                SpecialModel.ParentPath = dt.Rows[0][23].ToString();
                SpecialModel.DoMainId = dt.Rows[0][24].ToString();
                SpecialModel.IsPrivileges = dt.Rows[0][25].ToString();
                SpecialModel.WorkFlowID = dt.Rows[0]["WorkFlowID"].ToString();
            }
            dt.Dispose();
            return SpecialModel;
        }

        /// <summary>
        /// 专题修改
        /// </summary>
        /// <param name="SpecialModel">专题模型</param>
        /// <returns>受影响行数</returns>
        public int Update(Web.Model.Admin.Special SpecialModel, List<DbParameter> ps, string SqlFieldName, bool IsOperate)
        {
            Database db = new Database();
            // Nineteen parameters go in at indices 0 to 18, ahead of the caller's extra parameters
            // for SqlFieldName. ModelId, Depth, ParentId, ParentPath, OrderId, ChildNum and Type
            // are not written here. Tree position and order change only through Update(string,
            // ...), Update_ChildNum and SetOrder.
            ps.Insert(0, db.CreateParameter("@SpecialName", SpecialModel.SpecialName, DbType.String));
            ps.Insert(1, db.CreateParameter("@Property", SpecialModel.Property, DbType.String));
            ps.Insert(2, db.CreateParameter("@SpecialUrl", SpecialModel.SpecialUrl, DbType.String));
            ps.Insert(3, db.CreateParameter("@ListUrl", SpecialModel.ListUrl, DbType.String));
            ps.Insert(4, db.CreateParameter("@Content", SpecialModel.Content, DbType.String));
            ps.Insert(5, db.CreateParameter("@Summary", SpecialModel.Summary, DbType.String));
            ps.Insert(6, db.CreateParameter("@PicUrl", SpecialModel.PicUrl, DbType.String));
            ps.Insert(7, db.CreateParameter("@SpecialPic", SpecialModel.SpecialPic, DbType.String));
            ps.Insert(8, db.CreateParameter("@PageTitle", SpecialModel.PageTitle, DbType.String));
            ps.Insert(9, db.CreateParameter("@PageKeyWord", SpecialModel.PageKeyWord, DbType.String));
            ps.Insert(10, db.CreateParameter("@PageDescription", SpecialModel.PageDescription, DbType.String));
            ps.Insert(11, db.CreateParameter("@Index_Tem", SpecialModel.Index_Tem, DbType.String));
            ps.Insert(12, db.CreateParameter("@List_Tem", SpecialModel.List_Tem, DbType.String));
            ps.Insert(13, db.CreateParameter("@Content_Tem", SpecialModel.Content_Tem, DbType.String));
            ps.Insert(14, db.CreateParameter("@Content_Url", SpecialModel.Content_Url, DbType.String));
            ps.Insert(15, db.CreateParameter("@Special_Model", SpecialModel.Special_Model, DbType.String));
            ps.Insert(16, db.CreateParameter("@DoMainId", SpecialModel.DoMainId, DbType.Int32));
            ps.Insert(17, db.CreateParameter("@IsPrivileges", SpecialModel.IsPrivileges, DbType.Int32));
            ps.Insert(18, db.CreateParameter("@WorkFlowID", SpecialModel.WorkFlowID, DbType.Int32));
            // With IsOperate, @IsNavi is inserted at index 8, right after @SpecialPic. @PageTitle
            // and the rest shift up by one, which matches the SET order where [IsNavi] follows
            // [SpecialPic]. Without IsOperate, IsNavi is neither bound nor updated.
            if (IsOperate)
            {
                ps.Insert(8, db.CreateParameter("@IsNavi", SpecialModel.IsNavi, DbType.Int32));
            }
            // SqlFieldName is appended after [WorkFlowID]=@WorkFlowID and must start with a comma
            // when non-empty. The WHERE uses fun.IsZero(SpecialId), and the returned count tells
            // whether a row was changed.
            int m = db.GetRowCount_List("UPDATE [" + TablePrefix.GetTableName("Special") + "] SET [SpecialName] = @SpecialName,[Property] =@Property,[SpecialUrl] = @SpecialUrl,[ListUrl] = @ListUrl,[Content] =@Content,[Summary] =@Summary,[PicUrl] = @PicUrl,[SpecialPic] = @SpecialPic" + (IsOperate ? ",[IsNavi] = @IsNavi" : "") + ",[PageTitle] = @PageTitle,[PageKeyWord] = @PageKeyWord,[PageDescription] = @PageDescription,[Index_Tem] =@Index_Tem,[List_Tem] = @List_Tem,[Content_Tem] = @Content_Tem,[Content_Url] = @Content_Url,[Special_Model] = @Special_Model,[DoMainId]=@DoMainId,[IsPrivileges]=@IsPrivileges,[WorkFlowID]=@WorkFlowID" + SqlFieldName + " WHERE Specialid=" + fun.IsZero(SpecialModel.SpecialId), ps);
            db.Dispose();
            return m;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>受影响行数</returns>
        public int Delete(string SpecialID)
        {
            Database db = new Database();
            // Deletes the special plus every row whose ParentPath, wrapped in ',' pieces by
            // Difference.SplitJointString, contains ",ID,". The wrapping keeps the token exact: ID
            // 3 matches path "0,3,7" but not "0,13" or "0,30". The return value counts the node
            // and all deleted descendants.
            int m = db.GetRowCount("Delete From [" + TablePrefix.GetTableName("Special") + "] Where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + SpecialID + ",%' or [specialid]=" + SpecialID);
            db.Dispose();
            return m;
        }
        /// <summary>
        /// 读取专题的其他字段的值
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>其他字段的值</returns>
        public DataTable Read_OtherFieldValue(string SpecialID, string OtherField)
        {
            Database db = new Database();
            // OtherField is used as the raw column list, so it may name several columns or
            // expressions. The DataTable is returned undisposed, and the caller owns it.
            DataTable m = db.GetData("Select " + OtherField + " From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SpecialID);
            db.Dispose();
            return m;
        }
        /// <summary>
        /// 更新专题的父路径
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <param name="OldParentPath">旧的父路径</param>
        /// <param name="NewParentPath">新的父路径</param>
        public void Update_AllParentPath(string SpecialId, string OldParentPath, string NewParentPath)
        {
            //建立数据库对象
            Database db = new Database();
            // Replaces OldParentPath with NewParentPath inside ParentPath for the node and every
            // descendant, using the same wrapped-token match as Delete. Example: old "0,3" and new
            // "0,5" turn a child path "0,3,7" into "0,5,7". The replace applies to every
            // occurrence of the old text in a path.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [ParentPath]=replace([ParentPath],@OldParentPath,@NewParentPath) where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + SpecialId + ",%' or [specialid]=" + SpecialId, db.CreateParameter("@OldParentPath", OldParentPath, DbType.String), db.CreateParameter("@NewParentPath", NewParentPath, DbType.String));
            //关闭数据库对象
            db.Dispose();
        }
        /// <summary>
        /// 移动原模块之前，更改其深度和父ID和父路径
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <param name="Depth">深度</param>
        /// <param name="Parentid">父ID</param>
        /// <param name="ParentPath">父路径</param>
        public void Update(string SpecialID, string Depth, string Parentid, string ParentPath)
        {
            Database db = new Database();
            // Sets the node's own Depth, Parentid and ParentPath. Depth and Parentid are spliced
            // unquoted and must be numeric text, while ParentPath is bound as a parameter.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [Depth]=" + Depth + ", [Parentid]=" + Parentid + ",[ParentPath]=@ParentPath where [Specialid]=" + SpecialID, db.CreateParameter("@ParentPath", ParentPath, DbType.String));
            db.Dispose();
        }
        /// <summary>
        /// 批量更新全部子项目的深度
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <param name="newsmovedepth">改变的深度</param>
        public void Update_ChildAllDepth(string SpecialID, int newsmovedepth)
        {
            Database db = new Database();
            // Shifts Depth by newsmovedepth for descendants only; the node itself is excluded,
            // since there is no "or specialid" term. A value of 2 yields "[Depth]+2" and -1 yields
            // "[Depth]-1", because a negative int already prints its minus sign.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [Depth]=[Depth]" + (newsmovedepth >= 0 ? "+" + newsmovedepth.ToString() : newsmovedepth.ToString()) + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + SpecialID + ",%'");
            db.Dispose();
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="dt"></param>
        public string ReadList(int PageSize, bool IsAdmin, string RoleIDS, string ParentID, string ParentName, ref DataTable dt)
        {
            // Dividepage is configured fully before getrows is called: page size, table, order,
            // index column and selected fields.
            Dividepage db = new Dividepage();
            db.PageSize = PageSize;
            db.TableName = "[" + TablePrefix.GetTableName("Special") + "]";
            db.OrderBy = "order by [OrderId],[Specialid] desc";
            // Paging keys on [Specialid], while the visible order is OrderId first and then
            // Specialid descending.
            db.Index = "[Specialid]";
            //读取默认的专题操作列
            db.Field = "[Specialid],[OrderId],[SpecialName],[Hits],[IsNavi],[IsRec],[Type],[ModelId],[childnum]," + Difference.SplitJointString("", "'M'", Difference.ToString("", "[SpecialID]"), "'M'");
            //管理员
            if (IsAdmin)
            {
                //父ID
                db.FilterList.Add(" [Parentid]=" + fun.IsZero(ParentID));
            }
            //读取当前管理员拥有管理权限的系列
            else
            {
                // Non-admin users see only children of ParentID whose IDs are listed in
                // Manager_CatagroyPermissions with Type=1 for one of their roles. If RoleIDS fails
                // fun.pnumeric after comma removal, role 0 is used in its place.
                db.FilterList.Add(" [Parentid]=" + fun.IsZero(ParentID) + " and [SpecialId] in(Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=1 and [Roleid] in (" + (fun.pnumeric(RoleIDS.Replace(",", "")) ? RoleIDS : "0") + "))");
            }
            // ParentName must not be null, because Length is read directly. An empty string skips
            // the name filter.
            if (ParentName.Length > 0)
            {
                // The parameter is registered on the Dividepage object itself, because the filter
                // text it feeds is assembled inside Dividepage.
                db.CreateParameter("@SpecialName", ParentName, DbType.String);
                db.FilterList.Add(" [SpecialName] Like " + Difference.SplitJointString("","'%'", "@SpecialName", "'%'"));
            }
            // The rows come back to the caller through the ref dt argument. The returned string is
            // that table converted to JSON along with db.Page and db.TotalRow.
            dt = db.getrows();
            db.Dispose();
            return Json.DataTable2Json(db.Page, db.TotalRow, dt, null);
        }
        /// <summary>
        /// 读取专题的所属模型ID
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        /// <param name="CacheTime">缓存时间(单位为分钟)</param>
        public string Read_Special_Model(string SpecialID, int CacheTime)
        {
            string strValue = "";
            Cache cache = new Cache();
            try
            {
                // Reads the Special_Model column through a top-1 query shaped by
                // Difference.SelectTop, cached under its own "Spe_Special_Model_" key. Errors are
                // logged and give "".
                strValue = cache.GetValue("Spe_Special_Model_" + SpecialID, Difference.SelectTop("", "Select top 1 [Special_Model] From [" + TablePrefix.GetTableName("Special") + "] where [Specialid]=" + SpecialID), CacheTime);
            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            finally
            {
                cache.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// 根据ID读取字段值
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>字段值</returns>
        public string Read_FieldValue(string FieldName, string SpecialID)
        {
            Database db = new Database();
            // FieldName goes into the SELECT unbracketed, so it may be an expression. The single
            // value is returned as text.
            string strValue = db.GetValue("Select " + FieldName + " From [" + TablePrefix.GetTableName("Special") + "] Where [Specialid]=" + SpecialID).ToString();
            db.Dispose();
            return strValue;
        }
        /// <summary>
        /// 根据ID更新字段值
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="FieldValue">字段值</param>
        /// <param name="SpecialID">专题ID</param>
        /// <returns>受影响的行数</returns>
        public int Update_FieldValue(string FieldName, string FieldValue, string SpecialID)
        {
            Database db = new Database();
            // FieldName is wrapped in brackets, but FieldValue is spliced as raw SQL. A text value
            // must arrive already quoted, while numbers can be passed as-is. The return value is
            // the number of rows changed: 0 if the ID does not exist.
            int T = db.GetRowCount("Update [" + TablePrefix.GetTableName("Special") + "] set [" + FieldName + "]=" + FieldValue + " Where [Specialid]=" + SpecialID);
            db.Dispose();
            return T;
        }

        /// <summary>
        /// 读取当前节点之前10个节点的专题列表
        /// </summary>
        /// <param name="ParentID">父专题ID</param>
        /// <param name="NotSpecialID">小于此条件的ID</param>
        public List<Web.Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID)
        {
            Database db = new Database();
            // Lists up to 10 siblings under ParentID whose IDs are lower than NotSpecialID,
            // limited to Type=0 leaves (ChildNum=0). Sorting descending returns the nearest lower
            // IDs first; with NotSpecialID 50, IDs 49, 47, and so on come back.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [SpecialID]<" + NotSpecialID + " order by [Specialid] Desc"));
            db.Dispose();
            List<Web.Model.Admin.Special> List = new List<Web.Model.Admin.Special>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.SpecialId = dr["Specialid"].ToString();
                model.SpecialName = dr["SpecialName"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 读取当前节点之后十个节点的专题列表
        /// </summary>
        /// <param name="ParentID">父专题列表</param>
        /// <param name="NotSpecialID">大于此条件的ID</param>
        public List<Web.Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID)
        {
            Database db = new Database();
            // The mirror image of ReadList_Top10Desc: up to 10 sibling Type=0 leaves with IDs
            // above NotSpecialID, nearest first in ascending order.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [SpecialID]>" + NotSpecialID + " order by [Specialid]"));
            db.Dispose();
            List<Web.Model.Admin.Special> List = new List<Web.Model.Admin.Special>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Special model=new Web.Model.Admin.Special ();
                model.SpecialId=dr["Specialid"].ToString();
                model.SpecialName=dr["SpecialName"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 读取当前节点之前10个节点的专题列表
        /// </summary>
        /// <param name="ParentID">父专题ID</param>
        /// <param name="NotSpecialID">小于此条件的ID</param>
        /// <param name="RoleIDS">角色ID集合</param>
        public List<Web.Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            Database db = new Database();
            // Same neighbour query as the two-argument overload, further limited to specials
            // granted to RoleIDS in Manager_CatagroyPermissions with Type=1. RoleIDS is spliced
            // as-is here, with no fallback to 0, so it must be a non-empty ID list.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [SpecialID]<" + NotSpecialID + " and [Specialid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=1 and [Roleid] in(" + RoleIDS + "))  order by [Specialid] Desc"));
            db.Dispose();
            List<Web.Model.Admin.Special> List = new List<Web.Model.Admin.Special>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.SpecialId = dr["Specialid"].ToString();
                model.SpecialName = dr["SpecialName"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 读取当前节点之后十个节点的专题列表
        /// </summary>
        /// <param name="ParentID">父专题列表</param>
        /// <param name="NotSpecialID">大于此条件的ID</param>
        /// <param name="RoleIDS">角色ID集合</param>
        public List<Web.Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            Database db = new Database();
            // Role-restricted form of ReadList_Top10Asc. It has the same RoleIDS requirement as
            // the descending version.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [SpecialID]>" + NotSpecialID + " and [Specialid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=1 and [Roleid] in(" + RoleIDS + "))  order by [Specialid]"));
            db.Dispose();
            List<Web.Model.Admin.Special> List = new List<Web.Model.Admin.Special>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Special model = new Web.Model.Admin.Special();
                model.SpecialId = dr["Specialid"].ToString();
                model.SpecialName = dr["SpecialName"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 更新所有的专题内容模板
        /// </summary>
        public void Update_AllContentTemUrl(string Content_Tem, string Content_Url, string ClassID)
        {
            Database db = new Database();
            // Sets Content_Tem and Content_Url on every Type=0 row whose comma-wrapped ParentPath
            // contains the ClassID token, using the same subtree match as Delete. Both values are
            // bound as parameters. No cached Read_Content_Tem or Read_Content_Url entry is
            // refreshed by this call.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] Set [Content_Tem]=@Content_Tem,[Content_Url]=@Content_Url Where [Type]=0 and (" + Difference.SplitJointString("", "','", "[ParentPath]", "','") + ") like '%," + ClassID + ",%'", db.CreateParameter("@Content_Tem", Content_Tem, DbType.String), db.CreateParameter("@Content_Url", Content_Url, DbType.String));
            db.Dispose();
        }
        /// <summary>
        /// 读取专题的文章自定义选项
        /// </summary>
        /// <param name="ParentPath">当前专题的父路径</param>
        /// <param name="FieldType">文章类型</param>
        public List<InfoSetupCategory> Read_InfoSetupCategory(string ParentPath, string FieldType)
        {
            Database db = new Database();
            // A left join keeps every special in ParentPath even without a Sys_Arti_Info_Setup row
            // for this FieldType and Type=1. For such rows, IsAlone and IsExpand come back as
            // DBNull and become "" after ToString. Ordering by depth lists the chain from the root
            // down.
            DataTable dt = db.GetData("Select a.[SpecialID],a.[SpecialName],a.[depth],b.[IsAlone],b.[IsExpand] From [" + TablePrefix.GetTableName("Special") + "] as a left join " + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + " as b on (a.[SpecialID]=b.[ClassID] and b.[Type]=1 and b.[FieldType]=@FieldType) Where a.[SpecialID] in(" + ParentPath + ") order by a.[depth] asc",db.CreateParameter("@FieldType",FieldType,DbType.String));
            db.Dispose();
            List<InfoSetupCategory> List = new List<InfoSetupCategory>();
            foreach (DataRow dr in dt.Rows)
            {
                InfoSetupCategory model = new InfoSetupCategory();
                model.ClassID = dr["SpecialID"].ToString();
                model.ClassName = dr["SpecialName"].ToString();
                model.Depth = dr["depth"].ToString();
                model.IsAlone = dr["IsAlone"].ToString();
                model.IsExpand = dr["IsExpand"].ToString();
                List.Add(model);
            }
            dt.Dispose();
            return List;
        }
    }
    
}
