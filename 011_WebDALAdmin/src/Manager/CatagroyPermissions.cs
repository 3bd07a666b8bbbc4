/*
 * Reads and writes rows of the prefixed Manager_CatagroyPermissions table, where each row ties a
 * role, a type and a class ID to two permission values, Pvalue and PArtiValue. Every public method
 * opens its own Database, runs one statement and disposes it before returning, so calls share no
 * connection or state. Single values go in as Database parameters, while ID lists and some single
 * IDs are written into the SQL text after ToIntList has reparsed them as integers. Result rows
 * become model objects through DataRowToModel, or through DataRowToModelAndRole for the
 * role-joined query in ReadCate.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using Web.Model;
using Base.Fun;
using Base.Conn;
using Base.DataBase;
using System.Data;
using System.Globalization;
using Web.Model.Admin.Manager;
namespace Web.DAL.Admin.Manager
{
    public class CatagroyPermissions
    {
        /// <summary>
        /// 根据ClassID删除
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public int Delete(string Type,string ClassID)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@Type",Type,DbType.Int32),
                Da.CreateParameter("@ClassID",ClassID,DbType.Int32)
            };
            // Removes the rows of every role for this class and type, and passes the value from
            // GetRowCount straight back to the caller.
            int Count = Da.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=@Type and [Classid]=@ClassID", Parameters);
            Da.Dispose();
            return Count; 
        }

        /// <summary>
        /// 根据Role删除
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public int DeleteRole(string Type, string RoleID)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@Type",Type,DbType.Int32),
                Da.CreateParameter("@RoleID",RoleID,DbType.Int32)
            };
            // The counterpart of Delete by class: it clears every class of one role under the
            // given type.
            int Count = Da.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=@Type and [RoleId]=@RoleID", Parameters);
            Da.Dispose();
            return Count;
        }

        /// <summary>
        /// 根据ClassID,RoleIDs删除
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public int Delete(string Type,string ClassID,string RoleID)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@Type",Type,DbType.Int32),
                Da.CreateParameter("@ClassID",ClassID,DbType.Int32)
            };
            // RoleID may be a comma list such as "2, 5", which ToIntList turns into "2,5", giving
            // in(2,5). Only the listed roles lose their row for this class. A non-numeric entry
            // makes ToIntList throw before any SQL runs.
            int Count=Da.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=@Type and [Classid]=@ClassID and [RoleID] in(" +ToIntList(RoleID)+ ")", Parameters);
            Da.Dispose();
            return Count;
        }

        /// <summary>
        /// 复制ClassID的权限到同级ClassID
        /// </summary>
        /// <param name="SourceClassID">源ClassID</param>
        /// <param name="TargetClassID">目标ClassID</param>
        /// <param name="Type">类型0－栏目,1－信息CLASSID</param>
        /// <returns>影响行数</returns>
        public int CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            Database Da = new Database();
            DbParameter[] Parameters = new DbParameter[]
            {
                Da.CreateParameter("@TargetClassID",TargetClassID,DbType.Int32),
                Da.CreateParameter("@SourceClassID",SourceClassID,DbType.Int32),
                Da.CreateParameter("@Type",Type,DbType.Int32)
            };
            // INSERT ... SELECT copies every row of the source class and type, keeping role and
            // permission values and replacing ClassID with the target. For example, if source 5
            // has rows for roles 2 and 3, this adds two rows for class 9 and returns 2. Rows the
            // target already has are kept, and the copies are added beside them.
            int Count = Da.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "]([RoleID],[Type],[ClassID],[Pvalue],[PArtiValue]) SELECT [RoleID],[Type],@TargetClassID,[Pvalue],[PArtiValue] FROM [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Classid]=@SourceClassID and [Type]=@Type", Parameters);
            Da.Dispose();
            return Count;
        }

        /// <summary>
        /// 根据角色ID列表得到对应的栏目ID列表
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="RoleIDS">角色组格式：Roleids1,Roleids2,Roleids3...</param>
        /// <returns>栏目ID列表</returns>
        public List<UserPermissionsCatagroy> ReadListClassID(string Type, string RoleIDS)
        {
            List<UserPermissionsCatagroy> CPModelList = new List<UserPermissionsCatagroy>();
            Database Da = new Database();
            // Type and RoleIDS both pass through ToIntList and are written into the text, Type as
            // one number and RoleIDS as the IN list. Only Classid is selected, so each model gets
            // ClassID and nothing else. A class granted to two of the listed roles appears twice.
            DataTable Table = Da.GetData("Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + ToIntList(Type) + " and [Roleid] in (" + ToIntList(RoleIDS) + ")");
            Da.Dispose();
            foreach (DataRow dr in Table.Rows)
            {
                UserPermissionsCatagroy CPModel = new UserPermissionsCatagroy();
                // dr["ClassID"] finds the column selected as [Classid] because DataRow column
                // lookup falls back to a case-insensitive match.
                CPModel.ClassID = dr["ClassID"].ToString();
                CPModelList.Add(CPModel);
            }
            Table.Dispose();
            return CPModelList;
        }
       /// <summary>
       /// Adds one row from the model's five fields, all sent as Int32 parameters, whether or not a
       /// row already exists for that role, type and class.
       /// </summary>
       public int Insert(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
           {
               Da.CreateParameter("@RoleID",CPModel.RoleID,DbType.Int32),
               Da.CreateParameter("@Type",CPModel.Type,DbType.Int32),
               Da.CreateParameter("@ClassID",CPModel.ClassID,DbType.Int32),
               Da.CreateParameter("@Pvalue",CPModel.Pvalue,DbType.Int32),
               Da.CreateParameter("@PArtiValue",CPModel.PArtiValue,DbType.Int32)
           };
           int Count = Da.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "]([RoleID],[Type],[ClassID],[Pvalue],[PArtiValue]) VALUES(@RoleID,@Type ,@ClassID,@Pvalue,@PArtiValue)", Parameters);
           Da.Dispose();
           return Count;
       }

       public int Update(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
       {
           Database Da = new Database();
           DbParameter[] Parameters = new DbParameter[]
           {
               Da.CreateParameter("@Pvalue",CPModel.Pvalue,DbType.Int32),
               Da.CreateParameter("@PArtiValue",CPModel.PArtiValue,DbType.Int32),
               Da.CreateParameter("@RoleID",CPModel.RoleID,DbType.Int32),
               Da.CreateParameter("@Type",CPModel.Type,DbType.Int32),
               Da.CreateParameter("@ClassID",CPModel.ClassID,DbType.Int32)
           };
           // The model's RoleID, Type and ClassID pick the row, and only Pvalue and PArtiValue
           // change. A model with no matching row gives 0.
           int Count = Da.GetRowCount("Update [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] set [Pvalue]=@Pvalue,[PArtiValue]=@PArtiValue Where [RoleID]=@RoleID and [Type]=@Type and [ClassID]=@ClassID", Parameters);
           Da.Dispose();
           return Count;
       }

       /// <summary>
       /// 根据Classid Roleid 获得实体
       /// </summary>
       /// <param name="Type"></param>
       /// <param name="ClassID"></param>
       /// <param name="RoleID"></param>
       /// <returns></returns>
       public Web.Model.Admin.Manager.CatagroyPermissions Read(string Type,string ClassID, string RoleID)
       {
           Web.Model.Admin.Manager.CatagroyPermissions CPModel = null;
           Database Da = new Database();
           // Each argument must be one integer string, because ToIntList throws on empty or
           // non-numeric input before the query runs.
           DataTable Table = Da.GetData("select [Type],[Classid],[RoleID],[Pvalue],[PartiValue] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [RoleID]="+ToIntList(RoleID)+" and [Type]="+ToIntList(Type)+" and [ClassID]="+ToIntList(ClassID));
           Da.Dispose();
           // Only the first row is mapped. Null is returned when nothing matches, so callers must
           // check for it.
           if(Table.Rows.Count>0)
               {
               CPModel= DataRowToModel(Table.Rows[0]);
               }
           return CPModel;
       }

       public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type,string ClassID, string RoleIDs)
       {
           List<Web.Model.Admin.Manager.CatagroyPermissions> CPModelList = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
           Database Da = new Database();
           // ClassID passes through fun.IsZero before ToIntList, and RoleIDs becomes the IN list.
           // The result is an empty list when no row matches.
           DataTable Table = Da.GetData("Select [Type],[Classid],[RoleID],[Pvalue],[PartiValue] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Classid]=" + ToIntList(fun.IsZero(ClassID)) + " and [Type]=" + ToIntList(Type) + " and [Roleid] in (" + ToIntList(RoleIDs) + ")");
           Da.Dispose();
           foreach (DataRow dr in Table.Rows)
           {
               CPModelList.Add(DataRowToModel(dr));
           }
           Table.Dispose();
           return CPModelList;
       }

       /// <summary>
       /// Works like the three-argument overload but across all classes, so one row comes back for
       /// each role-and-class pair of the given type.
       /// </summary>
       public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type,string RoleIDs)
       {
           List<Web.Model.Admin.Manager.CatagroyPermissions> CPModelList = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
           Database Da = new Database();
           DataTable Table = Da.GetData("Select [Type],[Classid],[RoleID],[Pvalue],[PartiValue] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + ToIntList(Type) + " and [Roleid] in (" + ToIntList(RoleIDs) + ")");
           Da.Dispose();
           foreach (DataRow dr in Table.Rows)
           {
               CPModelList.Add(DataRowToModel(dr));
           }
           Table.Dispose();
           return CPModelList;
       }

       public List<CategoryPermissionsAndRoleName> ReadCate(string Type, string ClassID,string Url)
       {
           List<CategoryPermissionsAndRoleName> CPRoleNameModelList = new List<CategoryPermissionsAndRoleName>();
           Database Da = new Database();
           // Url goes into the SQL as a quoted literal, so each single quote is doubled. A null
           // Url becomes an empty string and matches only menu files whose AllUrl is empty.
           string UrlLiteral = (Url ?? string.Empty).Replace("'", "''");
           // Starts from the roles table and left-joins this class's permission row, so a role
           // with no row still appears, with empty ClassID, Pvalue and PArtiValue. Role ID 1 is
           // left out. Only roles holding a file permission on the Url page or on the fixed
           // article-list view page are included. Fpvalue and FArtipvalue are scalar subqueries
           // that give the role's file-permission Pvalue on each of those two pages.
           DataTable Table = Da.GetData("SELECT a.[ID],a.[RoleName],b.[Classid],b.[Pvalue],b.[PArtiValue],a.[RoleDescription],(select [Pvalue] FROM [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] as c where c.[roleid]=a.[id] and [FileID] in(SELECT [ID] FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] where [AllUrl]='" + UrlLiteral + "')) as Fpvalue,(select [Pvalue] FROM [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] as c where c.[roleid]=a.[id] and [FileID] in(SELECT [ID] FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] where [AllUrl]='/Arti/Lists.aspx?action=view')) as FArtipvalue FROM [" + TablePrefix.GetTableName("Manager_Roles") + "] as a left join [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] as b on (b.[roleid]=a.[id] and b.[Classid]=" + ToIntList(ClassID) + " and b.[Type]=" + ToIntList(Type) + ") Where a.[id]<>1 and a.[id] in(SELECT [RoleID] FROM [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] where [FileID] in(SELECT [ID] FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] where [AllUrl]='" + UrlLiteral + "' or [AllUrl]='/Arti/Lists.aspx?action=view'))");
           Da.Dispose();
           foreach (DataRow dr in Table.Rows)
           {
               CPRoleNameModelList.Add(DataRowToModelAndRole(dr));
           }
           Table.Dispose();
           return CPRoleNameModelList;
       }

       /// <summary>
       /// Splits on commas, trims each piece, parses it as a 64-bit integer with invariant culture
       /// and writes it back, so " 3, 07,12" becomes "3,7,12". Empty pieces, non-numeric text and
       /// values beyond the range of long throw FormatException or OverflowException, so null or ""
       /// also throws. The output holds only digits, minus signs and commas.
       /// </summary>
       private static string ToIntList(string Values)
       {
           string[] Items = (Values ?? string.Empty).Split(',');
           for (int i = 0; i < Items.Length; i++)
           {
               Items[i] = long.Parse(Items[i].Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
           }
           return string.Join(",", Items);
       }

       /// <summary>
       /// Maps one ReadCate row. Columns from the left join or the subqueries are DBNull for roles
       /// with no match, and DBNull.ToString() gives "", so those fields come back as empty strings
       /// rather than null.
       /// </summary>
       private CategoryPermissionsAndRoleName DataRowToModelAndRole(DataRow dr)
       {
           CategoryPermissionsAndRoleName CPRoleModel = new CategoryPermissionsAndRoleName();
           CPRoleModel.ID = dr["ID"].ToString(); 
           CPRoleModel.RoleName = dr["RoleName"].ToString();
           CPRoleModel.ClassID = dr["Classid"].ToString();
           CPRoleModel.Pvalue = dr["Pvalue"].ToString();
           CPRoleModel.PArtiValue = dr["PartiValue"].ToString();
           CPRoleModel.Fpvalue = dr["Fpvalue"].ToString();
           CPRoleModel.FArtipvalue = dr["FArtipvalue"].ToString();
           return CPRoleModel;
       }

       /// <summary>
       /// Every field is the column's ToString(), so DBNull becomes "". The keys "Classid" and
       /// "PartiValue" match the selected columns whatever their case.
       /// </summary>
       private Web.Model.Admin.Manager.CatagroyPermissions DataRowToModel(DataRow dr)
       {
           Web.Model.Admin.Manager.CatagroyPermissions CPModel = new Web.Model.Admin.Manager.CatagroyPermissions();
           CPModel.Type = dr["Type"].ToString();
           CPModel.ClassID = dr["Classid"].ToString();
           CPModel.RoleID = dr["RoleID"].ToString();
           CPModel.Pvalue = dr["Pvalue"].ToString();
           CPModel.PArtiValue = dr["PartiValue"].ToString();
           return CPModel;
       }
    }
}
