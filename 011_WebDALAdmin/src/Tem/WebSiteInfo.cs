/*
 * Stores name and title pairs in the table resolved from "Tem_Tem_WebSiteInfo", where an IsBeing
 * flag marks rows as in use. Insert and Update write the flag as 0, SetIsBeingValue sets it to 1,
 * and ReadIsBeing_ID and Delete_IsBeing act only on rows flagged 1. Each method creates its own
 * Database, runs one statement and disposes it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Web.Model.Admin.Tem;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Error;
using Base.Page;
using Base.Fun;
namespace Web.DAL.Admin.Tem
{
    public class WebSiteInfo
    {

        /// <summary>
        /// 设置为正在使用的
        /// </summary>
        public void SetIsBeingValue()
        {
            Database DB = new Database();
            // There is no WHERE clause, so every row in the table is flagged as in use, including
            // rows just inserted or updated with 0.
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] set [IsBeing]=1");
            DB.Dispose();
        }

        /// <summary>
        /// 读取正在使用的id
        /// </summary>
        public string ReadIsBeing_ID()
        {
            Database DB = new Database();
            // The top-1 query is passed through Difference.SelectTop before it runs. With several
            // flagged rows there is no ORDER BY, so which id comes back is not fixed.
            string I = DB.GetValue(Difference.SelectTop("", "select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] where [IsBeing]=1")).ToString();
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="WSIModel">Model.Admin_Tem数据实体</param>
        /// <returns>返回受影响的行数</returns>
        public int Update(Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@WordName", WSIModel.WordName, DbType.String),
                DB.CreateParameter("@Title", WSIModel.Title, DbType.String),
                DB.CreateParameter("@id", fun.IsZero(WSIModel.Id), DbType.Int32)
            };
            // Besides name and title, this resets IsBeing to 0 for the row, so it no longer counts
            // as in use until SetIsBeingValue runs again. The affected row count is returned.
            int I = DB.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] SET [WordName] = @WordName,[Title] = @Title,[IsBeing]=0 WHERE [id]=@id", parameters);
            DB.Dispose();
            return I;
        }

        /// <summary>
        /// 插入
        /// </summary>
        public Model.Admin.Tem.WebSiteInfo Insert(Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            Database DB = new Database();
            DbParameter[] parameters = new DbParameter[]{
                DB.CreateParameter("@WordName", WSIModel.WordName, DbType.String),
                DB.CreateParameter("@Title", WSIModel.Title, DbType.String)
            };
            // New rows start with IsBeing 0. The value from GetNewID is stored as a string on the
            // passed model, which is also the object returned.
            WSIModel.Id = DB.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "]([WordName],[Title],[IsBeing]) VALUES(@WordName,@Title,0)", parameters).ToString();
            DB.Dispose();
            return WSIModel;
        }

        /// <summary>
        /// 删除正在使用的
        /// </summary>
        public void Delete_IsBeing()
        {
            Database DB = new Database();
            // Deletes every row flagged 1, which after SetIsBeingValue is the whole table.
            DB.ExeSql("Delete From [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] where [IsBeing]=1");
            DB.Dispose();
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        public List<Model.Admin.Tem.WebSiteInfo> ReadList()
        {
            Database DB = new Database();
            // Id and IsBeing are not selected, so the returned models carry only WordName and
            // Title.
            DataTable dt = DB.GetData("Select [WordName],[Title] From [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "]");
            DB.Dispose();
            List<Model.Admin.Tem.WebSiteInfo> List = new List<Model.Admin.Tem.WebSiteInfo>();
            Model.Admin.Tem.WebSiteInfo ModelInfo = null;
            foreach (DataRow dr in dt.Rows)
            {
                ModelInfo = new Model.Admin.Tem.WebSiteInfo();
                ModelInfo.WordName = dr["WordName"].ToString();
                ModelInfo.Title = dr["Title"].ToString();
                List.Add(ModelInfo);
            }
            dt.Dispose();
            return List;
        }
    }
}
