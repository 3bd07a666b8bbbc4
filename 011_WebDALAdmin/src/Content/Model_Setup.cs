/*
 * Stores one settings row per Type (0 class, 1 topic) and ClassID, whose Content packs the window
 * width, height and move value into one pipe-separated string. Insert and Update build that string
 * from the model. Delete and Update match rows on Type and ClassID. ReadContent returns the packed
 * text unsplit.
 */
using System;
using System.Data;
using Base.Conn;
using Base.Fun;
using System.Data.Common;
using Base.DataBase;
using Base;
using Base.Cache;
using Web.Model.Admin.Content;

namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 模型设置
    /// </summary>
    public class Model_Setup
    {
        #region "修改模型分类参数"
        /// <summary>
        /// 删除栏目参数
        /// </summary>
        /// <param name="SetupModel">参数模型</param>
        /// <returns></returns>
        public int Delete(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            Database data = new Database();
            // Only the model's Type and ClassID are used, and every matching row is removed.
            DbParameter[] para = {
                                     data.CreateParameter("@Type", SetupModel.Type, DbType.Int32),
                                     data.CreateParameter("@ClassID", SetupModel.ClassID, DbType.Int32)
                                 };
            int i= data.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_Setup") + "] Where [Type]=@Type and [ClassID]=@ClassID", para);
            data.Dispose();
            return i;
        }

        /// <summary>
        /// 更新栏目参数
        /// </summary>
        /// <param name="SetupModel">参数模型</param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            Database data = new Database();
            // Content is packed width first: WinWidth 800, WinHeight 600 and WinMove 1 give
            // "800|600|1", and anything reading it must split in that order.
            DbParameter[] para = {
                                     data.CreateParameter("@Content", SetupModel.WinWidth+"|"+ SetupModel.WinHeight+"|"+ SetupModel.WinMove, DbType.String),
                                     data.CreateParameter("@Type", SetupModel.Type, DbType.Int32),
                                     data.CreateParameter("@ClassID", SetupModel.ClassID, DbType.Int32)
                                 };
            // Only an existing row is changed; when no row matches Type and ClassID nothing is
            // written, and Insert is what creates the row.
            int i = data.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Setup") + "] SET [Content] = @Content WHERE [Type]=@Type and [ClassID]=@ClassID", para);
            data.Dispose();
            return i;
        }

        /// <summary>
        /// 新增栏目参数
        /// </summary>
        /// <param name="SetupModel">参数模型</param>
        /// <returns></returns>
        public int Insert(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            Database data = new Database();
            // Same packing as Update, so a row created here reads back through ReadContent in the
            // same width|height|move form.
            DbParameter[] para = {
                                     data.CreateParameter("@Type", SetupModel.Type, DbType.Int32),
                                     data.CreateParameter("@ClassID", SetupModel.ClassID, DbType.Int32),
                                     data.CreateParameter("@Content", SetupModel.WinWidth + "|" + SetupModel.WinHeight + "|" + SetupModel.WinMove, DbType.String)
                                 };
            int i = data.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Setup") + "]([Type],[ClassID],[Content]) VALUES (@Type,@ClassID,@Content)", para);
            data.Dispose();
            return i;
        }
        #endregion

        #region "读取模型参数"
        /// <summary>
        /// 读取栏目、专题参数
        /// </summary>
        /// <param name="Type">0：栏目参数；1：专题参数</param>
        /// <param name="ClassID">栏目ID</param>
        /// <returns></returns>
        public string ReadContent(string Type,string ClassID)
        {
            Database data = new Database();
            DbParameter[] para = {
                                     data.CreateParameter("@Type", Type, DbType.Int32),
                                     data.CreateParameter("@ClassID", ClassID, DbType.Int32)
                                 };
            // Returns the packed string as stored, for example "800|600|1", and leaves the split
            // to the caller.
            string bl = data.GetValue("Select [Content] From [" + TablePrefix.GetTableName("Content_Model_Setup") + "] Where [Type]=@Type and [ClassID]=@ClassID", para).ToString();
            data.Dispose();
            return bl;
        }
        #endregion
    }
}
