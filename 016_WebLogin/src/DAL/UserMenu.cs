/*
 * Reads and writes rows of the All_UserMenu table for the menu model. Each method creates its own
 * Database object and disposes it before returning. Writes bind model values as typed parameters.
 * The read methods turn their string key into an int with int.TryParse, place it in the SQL text,
 * and map each returned row through DataRowToModel, so every field of the returned models is a
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;
using WebLogin.Model;

namespace WebLogin.DAL
{
    /// <summary>
    /// 有关[UserMenu]的数据库操作的脚本
    /// </summary>
    public class UserMenu
    {
        /// <summary>
        /// Binds six model fields as parameters and stores the value from GetNewID, as a string, in
        /// the model's id. The caller's object is changed as well as the id being returned. Depth
        /// and ParentID are written only here, because Update leaves both columns untouched.
        /// </summary>
        public string Insert(WebLogin.Model.UserMenu umModel)
        {
            Database dataBase = new Database();
            DbParameter[] parameters = new DbParameter[6] { dataBase.CreateParameter("@Title", umModel.title, DbType.String), dataBase.CreateParameter("@Depth", umModel.depth, DbType.Int32), dataBase.CreateParameter("@ParentID", umModel.parentID, DbType.Int32), dataBase.CreateParameter("@Url", umModel.url, DbType.String), dataBase.CreateParameter("@UserType", umModel.UserType, DbType.String), dataBase.CreateParameter("@IsFrame", umModel.isframe, DbType.Int32) };
            umModel.id = dataBase.GetNewID("INSERT INTO [All_UserMenu] ([Title],[Depth],[ParentID],[Url],[UserType],[IsFrame]) VALUES (@Title,@Depth,@ParentID,@Url,@UserType,@IsFrame)", parameters).ToString();
            dataBase.Dispose();
            return umModel.id;
        }

        public bool Update(WebLogin.Model.UserMenu umModel)
        {
            Database dataBase = new Database();
            DbParameter[] parameters = new DbParameter[5]
            {
                dataBase.CreateParameter("@Title", umModel.title, DbType.String),
                dataBase.CreateParameter("@Url", umModel.url, DbType.String),
                dataBase.CreateParameter("@IsFrame", umModel.isframe, DbType.Int32),
                dataBase.CreateParameter("@UserType", umModel.UserType, DbType.String),
                dataBase.CreateParameter("@ID", umModel.id, DbType.Int32)
            };
            // Rewrites Title, Url, IsFrame and UserType for the row with this ID. The result is
            // true only when at least one row changed, so an id with no matching row gives false.
            int rowCount = dataBase.GetRowCount("UPDATE [All_UserMenu] SET [Title] = @Title,[Url] = @Url,[IsFrame] = @IsFrame,[UserType]=@UserType WHERE [ID]=@ID", parameters);
            dataBase.Dispose();
            return rowCount > 0;
        }

        public bool Delete(string id)
        {
            Database dataBase = new Database();
            // Removes one row by ID; the boolean is whatever ExeSql reports.
            bool isDeleted = dataBase.ExeSql("DELETE FROM [All_UserMenu] WHERE [ID]=@ID", new DbParameter[] { dataBase.CreateParameter("@ID", id, DbType.Int32) });
            dataBase.Dispose();
            return isDeleted;
        }

        public bool DeleteOnParentID(string ParentID)
        {
            Database dataBase = new Database();
            // Removes only the direct children of this parent. Rows whose ParentID points at one
            // of those children are not touched and remain in the table.
            bool isDeleted = dataBase.ExeSql("DELETE FROM [All_UserMenu] WHERE [ParentID]=@ParentID", new DbParameter[] { dataBase.CreateParameter("@ParentID", ParentID, DbType.Int32) });
            dataBase.Dispose();
            return isDeleted;
        }

        public WebLogin.Model.UserMenu Read(string id)
        {
            Database dataBase = new Database();
            int idValue;
            // If id is not a number, TryParse leaves idValue at 0. For example, "abc" produces the
            // condition [ID]=0.
            int.TryParse(id, out idValue);
            DataTable data = dataBase.GetData("SELECT [ID],[Title],[Depth],[ParentID],[Url],[UserType],[IsFrame] FROM [All_UserMenu] Where [ID]=" + idValue);
            dataBase.Dispose();
            WebLogin.Model.UserMenu result = new WebLogin.Model.UserMenu();
            // When no row matches, the caller gets a new model with default values (empty id,
            // depth "0", parentID "0") rather than null.
            if (data.Rows.Count > 0)
            {
                result = DataRowToModel(data.Rows[0]);
            }
            data.Dispose();
            return result;
        }

        public List<WebLogin.Model.UserMenu> ReadList(string Depth)
        {
            Database dataBase = new Database();
            int depthValue;
            int.TryParse(Depth, out depthValue);
            // Returns all rows of one depth, sorted by ParentID and then by ascending ID, so the
            // children of the same parent come out next to each other.
            DataTable data = dataBase.GetData("SELECT [ID],[Title],[Depth],[ParentID],[Url],[UserType],[IsFrame] FROM [All_UserMenu] Where [Depth]=" + depthValue + " Order by [ParentID],[ID] asc");
            dataBase.Dispose();
            List<WebLogin.Model.UserMenu> list = new List<WebLogin.Model.UserMenu>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(DataRowToModel(row));
            }
            data.Dispose();
            return list;
        }

        public List<WebLogin.Model.UserMenu> ReadListOnParent(string ParentID)
        {
            Database dataBase = new Database();
            int parentIDValue;
            int.TryParse(ParentID, out parentIDValue);
            // Returns only direct children, in ascending ID order. A non-numeric ParentID becomes
            // 0, which is also the default parentID of a new menu model.
            DataTable data = dataBase.GetData("SELECT [ID],[Title],[Depth],[ParentID],[Url],[UserType],[IsFrame] FROM [All_UserMenu] Where [ParentID]=" + parentIDValue + " Order by [ID] asc");
            dataBase.Dispose();
            List<WebLogin.Model.UserMenu> list = new List<WebLogin.Model.UserMenu>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(DataRowToModel(row));
            }
            data.Dispose();
            return list;
        }

        private WebLogin.Model.UserMenu DataRowToModel(DataRow dr)
        {
            // Each column is converted with ToString, so a DBNull value becomes an empty string.
            // The row must contain all seven named columns, or the indexer throws.
            return new WebLogin.Model.UserMenu
            {
                id = dr["ID"].ToString(),
                title = dr["Title"].ToString(),
                depth = dr["Depth"].ToString(),
                parentID = dr["ParentID"].ToString(),
                url = dr["Url"].ToString(),
                UserType = dr["UserType"].ToString(),
                isframe = dr["IsFrame"].ToString()
            };
        }
    }
}
