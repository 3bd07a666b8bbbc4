/*
 * Data access for the All_UserRank table. Each method opens its own Database, runs one
 * parameterised statement, disposes the connection and maps the result to WebLogin.Model.UserRank,
 * with IDs carried as strings. Reads return an empty model, not null, when no row matches. The
 * default rank is kept in the IsDef column: UpdateAllDefToZree clears it on every row and
 * UpdateDef then sets it on one, so calling them in that order leaves only the chosen row flagged,
 * and ReadOnDef later finds that row. View returns one page of ranks as JSON through Dividepage.
 */
using System;
using WebLogin.Model;
using Base.Fun;
using Base.Conn;
using System.Data;
using System.Data.Common;
using Base.Error;
using Base.Page;

namespace WebLogin.DAL
{
    public class UserRank
    {
        /// <summary>
        /// 添加
        /// </summary>
        public string Insert(WebLogin.Model.UserRank urModel)
        {
            Database Data = new Database();
            DbParameter[] sqlParams = 
                {
                    Data.CreateParameter("@RankName",urModel.rankName,DbType.String),
                    Data.CreateParameter("@RankPic",urModel.rankPic,DbType.String),
                    Data.CreateParameter("@IsDef",urModel.isDef,DbType.Int32)
                };
            // The value from GetNewID becomes a string by appending an empty string. It is stored
            // on the passed model as well as returned, so the caller's object carries the new ID
            // afterwards.
            urModel.id = Data.GetNewID(@"INSERT INTO [All_UserRank]([RankName],[RankPic],[IsDef])VALUES(@RankName,@RankPic,@IsDef)", sqlParams) + "";
            Data.Dispose();
            return urModel.id;
        }
        /// <summary>
        /// 修改会员等级
        /// </summary>
        public bool Update(WebLogin.Model.UserRank urModel)
        {
            Database Data = new Database();
            DbParameter[] sqlParams = 
                {
                   Data.CreateParameter("@RankName",urModel.rankName,DbType.String),
                    Data.CreateParameter("@RankPic",urModel.rankPic,DbType.String),
                    Data.CreateParameter("@ID",urModel.id,DbType.Int32)
                };
            // IsDef is not part of this update, so the default flag changes only through
            // UpdateAllDefToZree and UpdateDef. The method returns false when no row has the given
            // ID.
            int Flag = Data.GetRowCount(@"UPDATE [All_UserRank] SET [RankName] = @RankName,[RankPic] = @RankPic WHERE [ID]=@ID", sqlParams);
            Data.Dispose();
            return Flag > 0;
        }
        /// <summary>
        /// 删除会员等级
        /// </summary>
        public bool Delete(string ID)
        {
            Database Data = new Database();
            bool Flag = Data.ExeSql(@"DELETE FROM [All_UserRank] WHERE [ID]=@ID",
            Data.CreateParameter("@ID", ID, DbType.Int32)
            );
            Data.Dispose();

            return Flag;
        }
        /// <summary>
        /// 读取会员等级
        /// </summary>
        public WebLogin.Model.UserRank Read(string ID)
        {
            Database Data = new Database();
            // The DataTable is already filled, so disposing Data on the next line does not lose
            // the rows read here.
            DataTable DT = Data.GetData(@"SELECT [ID],[RankName],[RankPic],[IsDef] FROM [All_UserRank] Where [ID]=@ID", Data.CreateParameter("@ID", ID, DbType.Int32));
            Data.Dispose();
            WebLogin.Model.UserRank urModel = new WebLogin.Model.UserRank();
            // With no matching row the model keeps its default field values. Appending an empty
            // string turns a DBNull column into an empty string.
            if (DT.Rows.Count > 0)
            {
                urModel.id = DT.Rows[0]["ID"] + "";
                urModel.rankName = DT.Rows[0]["RankName"] + "";
                urModel.rankPic = DT.Rows[0]["RankPic"] + "";
                urModel.isDef = DT.Rows[0]["IsDef"] + "";
            }
            DT.Dispose();
            return urModel;
        }
        /// <summary>
        /// 读取默认会员等级
        /// </summary>
        public WebLogin.Model.UserRank ReadOnDef()
        {
            Database Data = new Database();
            // Because of top 1, a single row comes back even if several ranks are flagged as
            // default.
            DataTable DT = Data.GetData(@"SELECT top 1 [ID],[RankName],[RankPic],[IsDef] FROM [All_UserRank] Where [IsDef]=1");
            Data.Dispose();
            WebLogin.Model.UserRank urModel = new WebLogin.Model.UserRank();
            if (DT.Rows.Count > 0)
            {
                urModel.id = DT.Rows[0]["ID"] + "";
                urModel.rankName = DT.Rows[0]["RankName"] + "";
                urModel.rankPic = DT.Rows[0]["RankPic"] + "";
                urModel.isDef = DT.Rows[0]["IsDef"] + "";
            }
            DT.Dispose();
            return urModel;
        }
        /// <summary>
        /// 修改全部恢复为0
        /// </summary>
        public bool UpdateAllDefToZree()
        {
            Database Data = new Database();
            // With no WHERE clause this clears the flag on every rank. Call it before UpdateDef so
            // that only one default remains.
            int Flag = Data.GetRowCount(@"UPDATE [All_UserRank] SET [IsDef] = 0");
            Data.Dispose();
            return Flag > 0;
        }
        /// <summary>
        /// 修改为默认会员等级
        /// </summary>
        public bool UpdateDef(string ID)
        {
            Database Data = new Database();
            int Flag = Data.GetRowCount(@"UPDATE [All_UserRank] SET [IsDef] = 1 Where [ID]=@ID", new DbParameter[] { Data.CreateParameter("@ID", ID, DbType.Int32) });
            Data.Dispose();
            return Flag > 0;
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        public string View(int PageSize)
        {
            string strjson = "";
            DataTable DT = new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                // A zero or negative page size falls back to 15 rows, so View(0) behaves like
                // View(15).
                if (PageSize <= 0)
                    PageSize = 15;
                dp.PageSize = PageSize;
                dp.TableName = "[All_UserRank]";
                dp.OrderBy = "order by [ID] Desc";
                dp.Index = "[ID]";
                dp.Field = "[ID],[RankName],[RankPic],[IsDef]";
                DT = dp.getrows();
                // On any exception the error is logged and strjson stays empty, so callers get ""
                // instead of an exception. The finally block still disposes DT, which is the empty
                // table created above if getrows failed.
                strjson = Json.DataTable2Json(dp.Page, dp.TotalRow, DT, null);
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                DT.Dispose();
                dp.Dispose();
            }
            return strjson;
        }
    }
}
