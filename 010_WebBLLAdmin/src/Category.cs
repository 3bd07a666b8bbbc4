using System;
using System.Collections.Generic;
using System.Data;
using Web.Model.Admin;
using Web.Model.Admin.ArtiFun;
using Web.DAL.Admin;
using System.Data.Common;

namespace Web.BLL.Admin
{
    /// <summary>
    /// Section business logic. Most methods pass straight to the data layer; the Read_ helpers look
    /// up a section in the cached list from Category_List.
    /// </summary>
    public class Category
    {
        private Web.DAL.Admin.Category CategoryDAL = new Web.DAL.Admin.Category();
        /// <summary>
        /// 读取指定ClassIDs栏目实体
        /// </summary>
        /// <param name="ClassIDs">栏目集</param>
        /// <returns>栏目实体</returns>
        public List<CategorySpecialClassID> ReadNoClassIDList(string ClassIDs)
        {
            return CategoryDAL.ReadNoClassIDList(ClassIDs);
        }

        /// <summary>
        /// 读取栏目数据  Api时使用
        /// </summary>
        /// <returns>栏目列表</returns>
        public List<Web.Model.Admin.Category> ReadCategoryListOnConfig(string Type, string FieldID)
        {
            // The list is used when building the Api; Type and FieldID pass through unchecked.
            return CategoryDAL.ReadCategoryListOnConfig(Type, FieldID);
        }
  
        /// <summary>
        /// 读取栏目数据
        /// </summary>
        /// <param name="DepthNum"> 栏目深度0,1,2...N</param>
        /// <param name="ParentID">父类ID</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="InClass">栏目ID</param>
        /// <returns>栏目列表</returns>
        public List<Web.Model.Admin.Category> ReadCategoryList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
        {
            return CategoryDAL.ReadCategoryList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
        }

        /// <summary>
        /// 读取栏目列表
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> ReadAllBasicList(string TjSql)
        {
            // TjSql is a raw condition fragment placed into the query, so it must never hold user
            // text that has not been checked.
            return CategoryDAL.ReadAllBasicList(TjSql);
        }

        /// <summary>
        /// 读取栏目列表 缓存N秒
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> ReadAllBasicList(int CacheTime)
        {
            // CacheTime is a count of seconds; this overload maps to Category_List, not to the
            // TjSql overload above.
            return CategoryDAL.Category_List(CacheTime);
        }

        /// <summary>
        /// 读取栏目基本信息
        /// </summary>
        /// <param name="classid"></param>
        /// <returns></returns>
        public Web.Model.Admin.Category ReadAllBasic(string ClassID)
        {
            // The ID is parsed as a number first because it is joined straight into a SQL
            // condition; only a parsed long is put into the text.
            long NumericClassID;
            // Non-numeric, empty or null input returns null without querying the database.
            if (!long.TryParse(ClassID, out NumericClassID))
            { return null; }
            // Builds the condition, for example "[ClassID]=42", from the parsed value rather than
            // the raw string.
            List<Web.Model.Admin.Category> ClassList = CategoryDAL.ReadAllBasicList(" [ClassID]=" + NumericClassID);
            // Only the first match is returned; any further rows are ignored.
            if (ClassList.Count > 0)
            { return ClassList[0]; }
            else
            { return null; }
        }

        /// <summary>
        /// 读取频道最大深度
        /// </summary>
        /// <returns></returns>
        public int GetMaxDepth()
        {
            return CategoryDAL.GetMaxDepth();
        }

        /// <summary>
        /// 读取栏目列表(栏目管理使用)
        /// </summary>
        /// <returns></returns> 
        public List<CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            return CategoryDAL.ReadList_Depth(ParentPath);
        }

        #region 读取栏目
        /// <summary>
        /// 读取内容页模版 CacheTime秒数
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Content_Url(string ClassId, int CacheTime)
        {
            // Every Read_ helper below reads from this cached list, so a value changed within the
            // last CacheTime seconds may not show yet.
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            // The match is an exact, case-sensitive string compare on ClassId, so "42" and " 42"
            // are different sections.
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassId; });
            // A missing section returns an empty string, not null; callers cannot tell "not found"
            // from an empty template URL.
            if (CategoryModel != null)
            { return CategoryModel.Content_Url; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取栏目名
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_ClassName(string ClassId, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassId; });
            if (CategoryModel != null)
            { return CategoryModel.ClassName; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取是否终审
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Class_Model(string ClassId, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassId; });
            if (CategoryModel != null)
            { return CategoryModel.Class_Model; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取栏目信息模型
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_ModelID(string ClassId, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassId; });
            if (CategoryModel != null)
            { return CategoryModel.ModelId; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取是否终审
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_IsPrivileges(string ClassID, int CacheTime)
        {
            // Returns IsPrivileges, despite the summary repeating "读取是否终审" from Read_Class_Model.
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassID; });
            if (CategoryModel != null)
            { return CategoryModel.IsPrivileges; }
            else
            { return ""; }
        }

          /// <summary>
        /// 读取内容页模版
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Content_Tem(string ClassId, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassId; });
            if (CategoryModel != null)
            { return CategoryModel.Content_Tem; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取父级路径
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_ParentPath(string ClassID, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassID; });
            if (CategoryModel != null)
            { return CategoryModel.ParentPath; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取栏目类型
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public int Read_CateType(string ClassID, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassID; });
            // A missing section returns 0, which is indistinguishable from a real CateType of 0.
            if (CategoryModel != null)
            { return CategoryModel.CateType; }
            else
            { return 0; }
        }

        /// <summary>
        /// 读取栏目深度
        /// </summary>
        /// <param name="ClassId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Depth(string ClassID, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassID; });
            if (CategoryModel != null)
            { return CategoryModel.Depth; }
            else
            { return ""; }
        }

        /// <summary>
        /// 读取工作流分组
        /// </summary>
        /// <param name="classid"></param>
        /// <param name="cachetime"></param>
        /// <returns></returns>
        public string Read_WorkFlowID(string ClassID, int CacheTime)
        {
            List<Web.Model.Admin.Category> CategoryList = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = CategoryList.Find(delegate(Web.Model.Admin.Category CollectTargetModel) { return CollectTargetModel.ClassId == ClassID; });
            if (CategoryModel != null)
            { return CategoryModel.WorkFlowID; }
            else
            { return ""; }
        }
        #endregion

        #region 发布列表Api

        /// <summary>
        /// 栏目集合：内容模块(cateType=0)
        /// </summary>
        /// <param name="cateType"></param>
        /// <param name="RoleIDS"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> Category_ListOnTypeZero(int cateType,string RoleIDS)
        {
            // RoleIDS is passed as one string; its format is whatever the data layer expects.
            return CategoryDAL.Category_ListOnTypeZero(cateType,RoleIDS);
        }

        /// <summary>
        /// 栏目集合：链接模块(cateType!=2)
        /// </summary>
        /// <param name="cateType"></param>
        /// <param name="RoleIDS"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> Category_ListOnTypeNo2(int cateType, string RoleIDS)
        {
            return CategoryDAL.Category_ListOnTypeNo2(cateType, RoleIDS);
        }

        #endregion

        /// <summary>
        /// 读取栏目(Api分页发布)
        /// </summary>
        /// <param name="OrderID">查询指定OrderID</param>
        /// <returns></returns>
        public Web.Model.Admin.Category Read_OnOrderID(string OrderID)
        {
            return CategoryDAL.Read_OnOrderID(OrderID);
        }
    
        /// <summary>
        /// 更新地址
        /// </summary>
        /// <param name="OldWebDomain">老域名</param>
        /// <param name="NewWebDomain">新域名</param>
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            // Note the order: the new domain comes before the old one, even though the parameter
            // docs list the old one first.
            CategoryDAL.Update_Url(TjSql, NewWebDomain, OldWebDomain);
        }

        /// <summary>
        /// 更新地址
        /// </summary>
        /// <param name="NewWebDomain">新域名</param>
        public void Update_Url(string TjSql, string NewWebDomain)
        {
            CategoryDAL.Update_Url(TjSql, NewWebDomain);
        }

        /// <summary>
        /// 更新随机生成地址
        /// </summary>
        public void Update_UrlReplace(string TjSql,string OldWebDomain)
        {
            CategoryDAL.Update_UrlReplace(TjSql, OldWebDomain);
        }

        /// <summary>
        /// 更新领域ID
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="DoMainID">领域ID</param>
        public void Update_DoMainIDOnClassID(string ClassID, string DoMainID)
        {
            CategoryDAL.Update_DoMainIDOnClassID(ClassID,DoMainID);
        }

        /// <summary>
        /// 更新领域ID
        /// </summary>
        /// <param name="OldDoMainID">老领域ID</param>
        /// <param name="NewDoMainID">新领域ID</param>
        public void Update_DoMainIDOnDoMainID(string OldDoMainID, string NewDoMainID)
        {
            CategoryDAL.Update_DoMainIDOnDoMainID(OldDoMainID, NewDoMainID);
        }

        /// <summary>
        /// 计算父节点下同当前栏目内容类型的栏目总数（判断能否删除父节点）
        /// </summary>
        /// <param name="ParentID">父节ID</param>
        /// <param name="CateType">内容类型</param>
        /// <returns></returns>
        public int ReadOnParentID_ChildNum(string ParentID, int CateType)
        {
            // The summary says this is used to decide whether a parent can be deleted; a nonzero
            // count means children of the same CateType remain.
            return CategoryDAL.ReadOnParentID_ChildNum(ParentID, CateType);
        }

        /// <summary>
        /// 计算子节点数
        /// </summary>
        /// <returns></returns>
        public int Read_ChildNum(string ClassID)
        {
            return CategoryDAL.Read_ChildNum(ClassID);
        }

        /// <summary>
        /// 插入栏目
        /// </summary>
        /// <param name="CategoryModel">栏目实体</param>
        /// <param name="ps">字段集合</param>
        /// <param name="SqlFieldName">集合(过滤字段集)</param>
        /// <param name="SqlFieldValue">字段值集合</param>
        public void Insert(ref Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, string SqlFieldName, string SqlFieldValue)
        {
            // CategoryModel is passed by ref, so the data layer may replace it, for example to
            // fill in the new ID.
            CategoryDAL.Insert(ref CategoryModel, ps, SqlFieldName, SqlFieldValue);
        }

        /// <summary>
        /// 读取某个地区下内容类型的最大排序ID
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="CateType"></param>
        /// <returns>排序</returns>
        public string Read_MaxOrderID(string ClassID, int CateType)
        {
            return CategoryDAL.Read_MaxOrderID(ClassID, CateType);
        }

        /// <summary>
        /// 读取某个地区下内容类型的ParentID最大排序ID
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="CateType"></param>
        /// <returns>排序</returns>
        public string Read_MaxInsideOrderId(string ParentID, int CateType)
        {
            return CategoryDAL.Read_MaxInsideOrderId(ParentID, CateType);
        }

        /// <summary>
        /// 更新所有栏目OrderID  后面所有的都OrderID都加1(起始OrderID+1)
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="classid"></param>
        public void Update_AllOrderIDAddOne(string OrderID, string ClassID)
        {
            // Shifts every following OrderID up by one to open a gap; run it before writing the
            // new section's OrderID, or two sections collide.
            CategoryDAL.Update_AllOrderIDAddOne(OrderID, ClassID);
        }

        /// <summary>
        /// 更新所有栏目内部OrderID  后面所有的都OrderID都加1(起始OrderID+1)
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ClassID"></param>
        public void Update_AllInsideOrderIdAddOne(string OrderID, string ClassID, string ParentID, int CateType)
        {
            // Same shift as above, but only among siblings under ParentID with the same CateType.
            CategoryDAL.Update_AllInsideOrderIdAddOne(OrderID, ClassID, ParentID, CateType);
        }

        /// <summary>
        /// 更新所有栏目内部OrderID  后面所有的都OrderID都加1(起始OrderID+1)
        /// </summary>
        /// <param name="InsideMaxOrderId"></param>
        /// <param name="ParentID"></param>
        /// <param name="CateType"></param>
        public void Update_AllInsideMaxOrderId(string InsideMaxOrderId, string ParentID, int CateType)
        {
            CategoryDAL.Update_AllInsideMaxOrderId(InsideMaxOrderId, ParentID, CateType);
        }

        /// <summary>
        /// 更新栏目子栏目数据
        /// </summary>
        /// <param name="ChildNum">栏目数量</param>
        /// <param name="classid">栏目ID</param>
        public void Update_ChildNum(string ChildNum, string Classid)
        {
            CategoryDAL.Update_ChildNum(ChildNum, Classid);
        }

        /// <summary>
        /// 更新子栏目数据 -1
        /// </summary>
        /// <param name="classid">栏目ID</param>
        public void Update_ChildNumJianOne(string ClassID)
        {
            // Call this when a child is removed or moved away, so ChildNum stays equal to the
            // number of real children.
            CategoryDAL.Update_ChildNumJianOne(ClassID);
        }

        /// <summary>
        /// 更新最大子类排序-1
        /// </summary>
        /// <param name="parentid">父栏目ID</param>
        public void Update_InsideMaxOrderIdJianOne(string ParentId, int CateType)
        {
            CategoryDAL.Update_InsideMaxOrderIdJianOne(ParentId, CateType);
        }

        /// <summary>
        /// 更新最大子类排序-1
        /// </summary>
        /// <param name="ParentID">父类ID</param>
        /// <param name="CateType"></param>
        /// <param name="MaxOrderID">最大子类排序ID</param>
        public void Update_InsideOrderidJianOne(string ParentID, string MaxOrderID, int CateType)
        {
            CategoryDAL.Update_InsideOrderidJianOne(ParentID, MaxOrderID, CateType);
        }

        /// <summary>
        /// 更新InsideOrderid 加1 
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_InsideOrderidAddOne(string ClassID)
        {
            CategoryDAL.Update_InsideOrderidAddOne(ClassID);
        }

        /// <summary>
        /// 更新InsideOrderid 减1 
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_InsideOrderidJianOne(string ClassID)
        {
            CategoryDAL.Update_InsideOrderidJianOne(ClassID);
        }

        /// <summary>
        /// 更新栏目OrderID全部-1
        /// </summary>
        /// <param name="Count">父级栏目OrderID</param>
        public void Update_OrderIDJian(int Count, string MaxOrderID)
        {
            // Count is how many places to shift down, for example 3 after removing a three-node
            // subtree; both values must describe the same block.
            CategoryDAL.Update_OrderIDJian(Count, MaxOrderID);
        }

        /// <summary>
        /// 读取当前栏目，节点的上级节点
        /// </summary>
        /// <param name="MaxOrderID"></param>
        /// <param name="ParentID"></param>
        /// <param name="CateType"></param>
        public string Read_PaveClassID(string MaxOrderID, string ParentID, int CateType)
        {
            return CategoryDAL.Read_PaveClassID(MaxOrderID, ParentID, CateType);
        }

        /// <summary>
        /// 更新栏目OrderID全部+1
        /// </summary>
        /// <param name="maxorderid"></param>
        /// <param name="count"></param>
        /// <param name="parentid"></param>
        public void Update_OrderIDAdd(int Count, int MaxOrderID, string NotClassID)
        {
            // NotClassID is left out of the shift, so the moved section keeps the OrderID already
            // given to it.
            CategoryDAL.Update_OrderIDAdd(Count, MaxOrderID, NotClassID);
        }

        /// <summary>
        /// 更新栏目OrderID全部-1
        /// </summary>
        /// <param name="Count">数量</param>
        /// <param name="ClassID"></param>
        public void Update_OrderIDJianOnClassID(int Count, string ClassID)
        {
            CategoryDAL.Update_OrderIDJianOnClassID(Count, ClassID);
        }

        /// <summary>
        /// 更新栏目OrderID全部+1(ClassID="..." and OrderID+" + Count + "
        /// </summary>
        /// <param name="Count">数量</param>
        /// <param name="ClassID"></param>
        public void Update_OrderIDAdd(int Count, string ClassID)
        {
            CategoryDAL.Update_OrderIDAdd(Count, ClassID);
        }

        /// <summary>
        /// 根据移动的栏目，中间栏目替换父级路径 排序OrderID
        /// </summary>
        /// <param name="ClassID">被移动的栏目ID</param>
        /// <param name="ParentPath">被移动的栏目父级</param>
        /// <param name="NewClassID">移动目标栏目ID</param>
        /// <param name="NewParentPath">移动目标栏目父级</param>
        /// <param name="OrderidStr">重新对栏目的OrderID进行排序</param>
        public void Update_ReplaceParentPathAndOrderID(string ClassID, string ParentPath, string NewClassID, string NewParentPath, string OrderidStr)
        {
            // One of several move steps, together with Update_MoveMessage, Update_ChildDepth and
            // the ChildNum updates; skipping any of them leaves the tree inconsistent.
            CategoryDAL.Update_ReplaceParentPathAndOrderID(ClassID, ParentPath, NewClassID, NewParentPath, OrderidStr);
        }

        /// <summary>
        /// 更新栏目移动信息
        /// </summary>
        /// <param name="Depth">深度</param>
        /// <param name="ParentID">父ID</param>
        /// <param name="InsideOrderid">InsideOrderid</param>
        /// <param name="ParentPath">ParentPath</param>
        /// <param name="ClassID">要移动的目标栏目ClassID</param>
        public void Update_MoveMessage(string Depth, string ParentID, string InsideOrderid, string ParentPath, string ClassID)
        {
            CategoryDAL.Update_MoveMessage(Depth, ParentID, InsideOrderid, ParentPath, ClassID);
        }

        /// <summary>
        /// 更新子栏目后代的Depth值
        /// </summary>
        /// <param name="newsmovedepth">目标栏目深度</param>
        /// <param name="ClassID">串</param>
        public void Update_ChildDepth(int newsmovedepth, string ClassID)
        {
            // newsmovedepth is the target's depth; descendants get their depth recalculated from
            // it, so moving from depth 1 to depth 3 puts each child two levels deeper.
            CategoryDAL.Update_ChildDepth(newsmovedepth, ClassID);
        }

        /// <summary>
        /// 更新栏目子栏目数据
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_ChildNumAddOne(string ClassID)
        {
            CategoryDAL.Update_ChildNumAddOne(ClassID);
        }

        /// <summary>
        /// 设置下级栏目ClassID
        /// </summary>
        /// <param name="MaxOrderID"></param>
        /// <param name="ParentID"></param>
        /// <param name="CateType"></param>
        public string Read_NextClassID(string MaxOrderID, string ParentID, int CateType)
        {
            return CategoryDAL.Read_NextClassID(MaxOrderID, ParentID, CateType);
        }

        /// <summary>
        /// 更新栏目
        /// </summary>
        /// <param name="CategoryModel">栏目实体</param>
        /// <param name="ps">字段集合</param>
        /// <param name="SqlFieldName">集合(过滤字段集)</param>
        /// <param name="IsOperate">True要修改所有字段，False指定主要字段</param>
        public bool Update(Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, string SqlFieldName, bool IsOperate)
        {
            // True only when the data layer reports more than zero rows changed.
            return CategoryDAL.Update(CategoryModel, ps, SqlFieldName, IsOperate)>0;
        }

        /// <summary>
        /// 读取栏目某字段
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns></returns>
        public DataTable ReadOtherField(string OtherField, string ClassID)
        {
            // OtherField names a column directly, so it has to be a known field name.
            return CategoryDAL.ReadOtherField(OtherField,ClassID);
        }

        /// <summary>
        /// 真实删除栏目
        /// </summary>
        /// <param name="ClassID">栏目集合</param>
        public int Delete_All(string ClassID)
        {
            // Deletes rows for good; ClassID may hold a set of section IDs.
            return CategoryDAL.Delete_All(ClassID);
        }

        /// <summary>
        /// 读取栏目列表
        /// </summary>
        public List<Web.Model.Admin.Category> Category_List(int CacheTime)
        {
            return CategoryDAL.Category_List(CacheTime);
        }

        /// <summary>
        /// 读取栏目实体
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <returns></returns>
        public Web.Model.Admin.Category Read(string ClassID)
        {
            return CategoryDAL.Read(ClassID);
        }

        /// <summary>
        /// 栏目移动时，返回下一个栏目
        /// </summary>
        /// <param name="Parentid"></param>
        /// <param name="insideorderid"></param>
        /// <returns></returns>
        public string Read_Move_NextClassID(string Parentid, string insideorderid, int CateType)
        {
            return CategoryDAL.Read_Move_NextClassID(Parentid, insideorderid, CateType);
        }

        /// <summary>
        /// 栏目移动时，返回上一个栏目
        /// </summary>
        /// <param name="Parentid"></param>
        /// <param name="insideorderid"></param>
        /// <returns></returns>
        public string Read_Move_PaveClassID(string Parentid, string insideorderid, int CateType)
        {
            return CategoryDAL.Read_Move_PaveClassID(Parentid, insideorderid, CateType);
        }
        #region 移动调整ID
        /// <summary>
        /// 读取某个地区下内容类型经过的最大inside排序ID
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="OrderID"></param>
        /// <param name="RoleIDS"></param>
        /// <returns>排序</returns>
        public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSDesc(string ParentID, string OrderID, string RoleIDS, int CateType)
        {
            return CategoryDAL.Read_OnParentIDonRoleIDSDesc(ParentID, OrderID, RoleIDS, CateType);
        }

        /// <summary>
        /// 读取某个地区下内容类型的下一个平级ClassID
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="OrderID"></param>
        /// <param name="RoleIDS"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSAsc(string ParentID, string OrderID, string RoleIDS, int CateType)
        {
            return CategoryDAL.Read_OnParentIDonRoleIDSAsc(ParentID, OrderID, RoleIDS, CateType);
        }
        #endregion

        #region 栏目其他参数

        /// <summary>
        /// 读取指定字段值
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public string Read_FieldValue(string ClassID, string FieldName)
        {
            // FieldName picks the column and must be a known name.
            return CategoryDAL.Read_FieldValue(ClassID, FieldName);
        }

        /// <summary>
        /// 更新指定字段值
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldName"></param>
        /// <param name="FieldValue"></param>
        public bool Update_FieldValue(string ClassID, string FieldName, string FieldValue)
        {
            // True only when more than zero rows changed.
            return CategoryDAL.Update_FieldValue(ClassID, FieldName, FieldValue)>0;
        }

        /// <summary>
        /// 更新模版（管理同目录模版）模版更改操作
        /// </summary>
        /// <param name="Content_Tem">模版路径</param>
        /// <param name="Content_Url">模版URL</param>
        /// <param name="ClassID">栏目ID</param>
        public void Update_Content_Tem(string Content_Tem, string Content_Url, string ClassID)
        {
            CategoryDAL.Update_Content_Tem(Content_Tem, Content_Url, ClassID);
        }

        /// <summary>
        /// 读取相同专题下的相同类型的栏目
        /// </summary>
        /// <param name="ParentPath">专题ID</param>
        /// <param name="FieldType">类型名</param>
        /// <returns>信息栏目</returns>
        public List<InfoSetupCategory> Read_Info_Setup(string ParentPath, string FieldType)
        {
            return CategoryDAL.Read_Info_Setup(ParentPath, FieldType);
        }

        /// <summary>
        /// 更新类型表里栏目模型（栏目类型0）
        /// </summary>
        /// <param name="NewType">新模型类型</param>
        /// <param name="NewModelID">新模型ID</param>
        /// <param name="ClassID">栏目集合ClassID</param>
        public void Update_ModiTypeType0(string NewType, string NewModelID, string ClassID)
        {
            CategoryDAL.Update_ModiTypeType0(NewType, NewModelID, ClassID);
        }

        /// <summary>
        /// 更新类型表里栏目模型（栏目类型1）
        /// </summary>
        /// <param name="NewType">新模型类型</param>
        /// <param name="NewModelID">新模型ID</param>
        /// <param name="ClassID">栏目集合ClassID</param>
        public void Update_ModiTypeType1(string NewType, string NewModelID, string ClassID)
        {
            CategoryDAL.Update_ModiTypeType1(NewType, NewModelID, ClassID);
        }

        /// <summary>
        /// 更新类型表里栏目模型（栏目类型2）
        /// </summary>
        /// <param name="NewType">新模型类型</param>
        /// <param name="NewModelID">新模型ID</param>
        /// <param name="ClassID">栏目集合ClassID</param>
        public void Update_ModiTypeType2(string NewType, string NewModelID, string ClassID)
        {
            CategoryDAL.Update_ModiTypeType2(NewType, NewModelID, ClassID);
        }

        /// <summary>
        /// 更新栏目排序相关信息
        /// </summary>
        /// <param name="InsideMaxOrderId">InsideMaxOrderId</param>
        /// <param name="ClassID">栏目ID</param>
        public void Update_CateOrderMess(string OrderID, string InsideOrderId, string InsideMaxOrderId, string ClassID)
        {
            CategoryDAL.Update_CateOrderMess(OrderID, InsideOrderId, InsideMaxOrderId, ClassID);
        }

        #endregion
    }
}
