/*
 * Business layer for Special records. Almost every method forwards to one data-layer object
 * created with each instance, and returns its result either unchanged or as a bool via "> 0".
 * ReadAllBasic is the only method with logic of its own: it checks that the ID is numeric before
 * it builds the filter text for the list query. Many readers exist in two forms, one that takes a
 * CacheTime argument and one that does not. Tree placement is kept through the Depth, ParentPath
 * and ChildNum updaters.
 */
using System;
using System.Collections.Generic;
using Web.Model.Admin;
using Web.DAL.Admin;
using System.Data.SqlClient;
using System.Data;
using Web.Model.Admin.ArtiFun;

namespace Web.BLL.Admin
{
    /// <summary>
    /// Special 的摘要说明。
    /// </summary>
    public class Special
    {
        /// <summary>
        /// Shared by every method of this instance; no method replaces it.
        /// </summary>
        private Web.DAL.Admin.Special SpecialDAL = new Web.DAL.Admin.Special();

        public void SetOrder(string OrderID,string SpecialId)
        {
            SpecialDAL.SetOrder(OrderID,SpecialId);
        }

        public List<CategorySpecialClassID> ReadNoSpecialIDList(string SpecialIDs)
        {
            return SpecialDAL.ReadNoSpecialIDList(SpecialIDs);
        }

        public List<Web.Model.Admin.Special> ReadSpecialListOnConfig(string Type, string FieldID)
        {
            return SpecialDAL.ReadSpecialListOnConfig(Type, FieldID);
        }

        public List<Web.Model.Admin.Special> ReadSpecialList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
        {
            return SpecialDAL.ReadSpecialList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
        }

 
        /// <summary>
        /// Returns null in two cases: when the ID is not a valid long, and when no row matches.
        /// Callers cannot tell these two cases apart.
        /// </summary>
        public Web.Model.Admin.Special ReadAllBasic(string SpecialID)
        {
            long specialIdNumber;
            // Input such as "12a" or null fails TryParse and returns before any query runs, so
            // only a parsed number reaches the filter text.
            if (!long.TryParse(SpecialID, out specialIdNumber))
                return null;
            // The condition is built from the parsed value, not from the raw string. For example,
            // input "012" gives " [SpecialID]=12".
            List<Web.Model.Admin.Special> SpecialList = SpecialDAL.ReadAllBasicList(" [SpecialID]=" + specialIdNumber.ToString());
            // Only the first row is used if more than one comes back.
            if (SpecialList.Count > 0)
                return SpecialList[0];
            else
                return null;
        }

        public List<Web.Model.Admin.Special> ReadAllBasicList()
        {
            // Same list call as the overload below, with an empty condition string.
            return SpecialDAL.ReadAllBasicList("");
        }

        public List<Web.Model.Admin.Special> ReadAllBasicList(string TjSql)
        {
            // TjSql goes to the data layer as condition text, unchanged. ReadAllBasic shows the
            // expected shape, " [SpecialID]=n".
            return SpecialDAL.ReadAllBasicList(TjSql);
        }

        public int GetMaxDepth()
        {
            return SpecialDAL.GetMaxDepth();
        }




        public List<CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            return SpecialDAL.ReadList_Depth(ParentPath);
        }


        /// <summary>
        /// Each CacheTime reader from here to Read_Content_Tem passes the ID and the cache lifetime
        /// straight to its data-layer counterpart.
        /// </summary>
        public string Read_Content_Url(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_Content_Url(SpecialId, CacheTime);
        }


        public string Read_ParentPath(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_ParentPath(SpecialId, CacheTime);
        }



        public string Read_Depth(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_Depth(SpecialId, CacheTime);
        }



        public string Read_WorkFlowID(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_WorkFlowID(SpecialId, CacheTime);
        }


        public string Read_ModelID(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_ModelID(SpecialId, CacheTime);
        }


        public string Read_SpecialName(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_SpecialName(SpecialId, CacheTime);
        }


        public string Read_IsPrivileges(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_IsPrivileges(SpecialId, CacheTime);
        }




        public string Read_Content_Tem(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_Content_Tem(SpecialId, CacheTime);
        }


        /// <summary>
        /// The three URL updaters all select rows with TjSql. This one takes both the new and the
        /// old domain, the next takes only the new one, and Update_UrlReplace takes only the old
        /// one.
        /// </summary>
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            SpecialDAL.Update_Url(TjSql, NewWebDomain, OldWebDomain);
        }


        public void Update_Url(string TjSql, string NewWebDomain)
        {
            SpecialDAL.Update_Url(TjSql, NewWebDomain);
        }

        public void Update_UrlReplace(string TjSql, string OldWebDomain)
        {
            SpecialDAL.Update_UrlReplace(TjSql, OldWebDomain);
        }

        public void Update_DoMainID(string SpecialID, string DoMainID)
        {
            SpecialDAL.Update_DoMainID(SpecialID, DoMainID);
        }


        /// <summary>
        /// Changes the domain ID on every row that has OldDoMainID. Update_DoMainID above changes
        /// it for a single special.
        /// </summary>
        public void Update_DoMainIDonDoMainID(string OldDoMainID, string NewDoMainID)
        {
            SpecialDAL.Update_DoMainIDonDoMainID(OldDoMainID, NewDoMainID);
        }



        /// <summary>
        /// Uses no cache argument and calls different data-layer methods from the CacheTime
        /// overloads of the same name.
        /// </summary>
        public string Read_Depth(string SpecialID)
        {
            return SpecialDAL.Read_Depth(SpecialID);
        }

        public string Read_ParentPath(string SpecialID)
        {
            return SpecialDAL.Read_ParentPath(SpecialID);
        }

        public void Update_ChildNum(string SpecialID)
        {
            SpecialDAL.Update_ChildNum(SpecialID);
        }

        /// <summary>
        /// Sends the parameter list and the SQL field-name and field-value fragments along with the
        /// model and IsOperate, and returns the model the data layer gives back.
        /// </summary>
        public Web.Model.Admin.Special Insert(Web.Model.Admin.Special SpecialModel, List<global::System.Data.Common.DbParameter> ps, string SqlFieldName, string SqlFieldValue, bool IsOperate)
        {
            return SpecialDAL.Insert(SpecialModel, ps, SqlFieldName, SqlFieldValue, IsOperate);
        }


        public bool Update(Web.Model.Admin.Special SpecialModel, List<global::System.Data.Common.DbParameter> ps, string SqlFieldName, bool IsOperate)
        {
            // Returns true when at least one row was affected; zero or a negative count gives
            // false. Delete and Update_FieldValue follow the same rule.
            return SpecialDAL.Update(SpecialModel, ps, SqlFieldName, IsOperate) > 0;
        }



        public Web.Model.Admin.Special Read(string SpecialID)
        {
            return SpecialDAL.Read(SpecialID);
        }


        public bool Delete(string SpecialID)
        {
            return SpecialDAL.Delete(SpecialID) > 0;
        }


        public DataTable Read_OtherFieldValue(string SpecialID, string OtherField)
        {
            return SpecialDAL.Read_OtherFieldValue(SpecialID, OtherField);
        }


        /// <summary>
        /// Replaces OldParentPath with NewParentPath for the given special; how far the change
        /// reaches is decided by the data layer.
        /// </summary>
        public void Update_AllParentPath(string SpecialId, string OldParentPath, string NewParentPath)
        {
            SpecialDAL.Update_AllParentPath(SpecialId, OldParentPath, NewParentPath);
        }


        /// <summary>
        /// Sets depth, parent ID and parent path for a single special. Update_AllParentPath and
        /// Update_ChildAllDepth cover the descendants.
        /// </summary>
        public void Update(string SpecialID, string Depth, string Parentid, string ParentPath)
        {
            SpecialDAL.Update(SpecialID, Depth, Parentid, ParentPath);
        }




        /// <summary>
        /// newsmovedepth is handed on as an integer together with the special ID.
        /// </summary>
        public void Update_ChildAllDepth(string SpecialID, int newsmovedepth)
        {
            SpecialDAL.Update_ChildAllDepth(SpecialID, newsmovedepth);
        }


        /// <summary>
        /// dt is passed by ref, so the data layer can fill or replace the caller's DataTable as
        /// well as return the string.
        /// </summary>
        public string ReadList(int PageSize, bool IsAdmin, string RoleIDS, string ParentID, string ParentName, ref DataTable dt)
        {
            return SpecialDAL.ReadList(PageSize, IsAdmin, RoleIDS, ParentID, ParentName, ref dt);
        }



        public string Read_Special_Model(string SpecialID, int CacheTime)
        {
            return SpecialDAL.Read_Special_Model(SpecialID, CacheTime);
        }


        public string Read_FieldValue(string FieldName, string SpecialID)
        {
            return SpecialDAL.Read_FieldValue(FieldName, SpecialID);
        }



        public bool Update_FieldValue(string FieldName, string FieldValue, string SpecialID)
        {
            return SpecialDAL.Update_FieldValue(FieldName, FieldValue, SpecialID) > 0;
        }


        /// <summary>
        /// Each Desc/Asc pair differs only in the data-layer method it calls. The overloads that
        /// take RoleIDS pass it on as a third argument.
        /// </summary>
        public List<Web.Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID)
        {
            return SpecialDAL.ReadList_Top10Desc(ParentID, NotSpecialID);
        }


        public List<Web.Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID)
        {
            return SpecialDAL.ReadList_Top10Asc(ParentID, NotSpecialID);
        }

        public List<Web.Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            return SpecialDAL.ReadList_Top10Desc(ParentID, NotSpecialID, RoleIDS);
        }


        public List<Web.Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            return SpecialDAL.ReadList_Top10Asc(ParentID, NotSpecialID, RoleIDS);
        }



        #region   ///// 文档表 相关 >>>



        /// <summary>
        /// Sends the template and URL values together with the class ID in a single data-layer
        /// call.
        /// </summary>
        public void Update_AllContentTemUrl(string Content_Tem, string Content_Url, string ClassID)
        {
            SpecialDAL.Update_AllContentTemUrl(Content_Tem, Content_Url, ClassID);
        }

        #endregion

        #region



        /// <summary>
        /// Returns a list filtered by parent path and field type, exactly as the data layer builds
        /// it.
        /// </summary>
        public List<InfoSetupCategory> Read_InfoSetupCategory(string ParentPath, string FieldType)
        {
            return SpecialDAL.Read_InfoSetupCategory(ParentPath, FieldType);
        }





        #endregion
 
    }
}
