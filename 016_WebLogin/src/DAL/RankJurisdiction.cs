/*
 * Reads and writes rows of All_RankJurisdiction, which link a user rank to menu IDs. Each method
 * opens its own Database object, runs one parameterized statement and disposes it before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;

namespace WebLogin.DAL
{
    /// <summary>
    /// 会员等级对应菜单权限[All_RankJurisdiction]
    /// </summary>
    public class RankJurisdiction
    {
        /// <summary>
        /// 添加一条权限
        /// </summary>
        public string Insert(WebLogin.Model.RankJurisdiction rjModel)
        {
            Database dataBase = new Database();
            // Both IDs arrive as strings and are bound as Int32 parameters.
            DbParameter[] parameters = new DbParameter[] { dataBase.CreateParameter("@UserRankID", rjModel.userRankID, DbType.Int32), dataBase.CreateParameter("@MenuID", rjModel.menuID, DbType.Int32) };
            // The new key from GetNewID is written back into the model as well as returned.
            rjModel.id = dataBase.GetNewID("INSERT INTO [All_RankJurisdiction] ([UserRankID],[MenuID]) VALUES (@UserRankID,@MenuID)", parameters).ToString();
            dataBase.Dispose();
            return rjModel.id;
        }

        /// <summary>
        /// 删除等级的全部权限
        /// </summary>
        public bool DeleteOnRank(string UserRankID)
        {
            Database dataBase = new Database();
            // Returns whatever ExeSql reports for the delete.
            bool isDeleted = dataBase.ExeSql("DELETE FROM [All_RankJurisdiction] WHERE [UserRankID]=@UserRankID", new DbParameter[] { dataBase.CreateParameter("@UserRankID", UserRankID, DbType.Int32) });
            dataBase.Dispose();
            return isDeleted;
        }

        /// <summary>
        /// 删除菜单对应的权限
        /// </summary>
        public bool DeleteOnMenuID(string MenuID)
        {
            Database dataBase = new Database();
            bool isDeleted = dataBase.ExeSql("DELETE FROM [All_RankJurisdiction] WHERE [MenuID]=@MenuID", new DbParameter[] { dataBase.CreateParameter("@MenuID", MenuID, DbType.Int32) });
            dataBase.Dispose();
            return isDeleted;
        }

        /// <summary>
        /// 读取等级的权限，带菜单地址与用户类型
        /// </summary>
        public List<WebLogin.Model.RankJurisdiction> ReadList(string UserRankID)
        {
            Database dataBase = new Database();
            // The inner join leaves out rows whose menu is no longer in All_UserMenu. Results are
            // ordered by menu ID, and each row carries the menu's Url and UserType.
            DataTable data = dataBase.GetData("SELECT a.[ID],a.[UserRankID],a.[MenuID],b.[Url],b.[UserType] FROM [All_RankJurisdiction] as a inner join [All_UserMenu] as b on a.[MenuID]=b.[ID] Where a.[UserRankID]=@UserRankID Order by a.[MenuID] asc", new DbParameter[] { dataBase.CreateParameter("@UserRankID", UserRankID, DbType.Int32) });
            dataBase.Dispose();
            List<WebLogin.Model.RankJurisdiction> list = new List<WebLogin.Model.RankJurisdiction>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(new WebLogin.Model.RankJurisdiction
                {
                    id = row["ID"].ToString(),
                    userRankID = row["UserRankID"].ToString(),
                    menuID = row["MenuID"].ToString(),
                    url = row["Url"].ToString(),
                    UserType = row["UserType"].ToString()
                });
            }
            // The table is disposed only after every row has been copied into the list.
            data.Dispose();
            return list;
        }
    }
}
