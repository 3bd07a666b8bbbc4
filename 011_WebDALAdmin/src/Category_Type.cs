/*
 * Wraps create, read, update, delete and paging for the category-type table through the generic
 * Database helpers. The constructor resolves the table name once, and every call reuses it. Each
 * method opens its own Database and disposes it before returning. View instead pages through
 * Dividepage and returns the page as JSON.
 */
using System;
using System.Data;
using Base.Conn;
using Web.Model.Admin;
using Base.Page;

namespace Web.DAL.Admin
{
    public class Category_Type
    {
        /// <summary>
        /// Holds the resolved table name and is set only by the constructor.
        /// </summary>
        private string tableName = "";

        public Category_Type()
        {
            tableName = TablePrefix.GetTableName("Category_Type");
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="ctModel">Category_Type的Model实体类</param>
        public string insert(Web.Model.Admin.Category_Type ctModel)
        {
            Database database = new Database();
            // The value returned by the insert helper is written back into ctModel.Id, so the
            // caller's model is changed as well as returned.
            ctModel.Id = database.insert<Web.Model.Admin.Category_Type>(tableName, ctModel).ToString();
            database.Dispose();

            return ctModel.Id;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="ctModel">Category_Type的Model实体类</param>
        public int update(Web.Model.Admin.Category_Type ctModel)
        {
            Database database = new Database();

            int returnVal = database.update<Web.Model.Admin.Category_Type>(tableName, ctModel);
            database.Dispose();

            return returnVal;
        }

        /// <summary>
        /// 根据Id查询，返回一个model
        /// </summary>
        /// <param name="id">主编号</param>
        /// <returns>返回一个Model实体类</returns>
        public Web.Model.Admin.Category_Type select(string id)
        {
            Database database = new Database();
            
            // Looks up by id through the generic select. The overload taking an int queries the
            // type column instead, so the argument's C# type decides which column is searched.
            Web.Model.Admin.Category_Type returnVal = database.select<Web.Model.Admin.Category_Type>(tableName, id);
            database.Dispose();

            return returnVal;
        }

        /// <summary>
        /// 根据type查询，返回一个model
        /// </summary>
        /// <param name="type">模型类型</param>
        /// <returns>返回一个Model实体类</returns>
        public Web.Model.Admin.Category_Type select(int type)
        {
            Database database = new Database();
            Web.Model.Admin.Category_Type returnVal = database.selectWhere<Web.Model.Admin.Category_Type>(tableName, "[type]=@type", database.CreateParameter("@type", type, DbType.Int32));

            database.Dispose();

            return returnVal;
        }

        /// <summary>
        /// 根据Id删除
        /// </summary>
        /// <param name="id">主编号</param>
        public int delete(string id)
        {
            Database database = new Database();
            
            int returnVal = database.delete(tableName, "[Id]=@Id", database.CreateParameter("@Id", id, DbType.Int32));
            database.Dispose();

            return returnVal;
        }

        /// <summary>
        /// Returns one page as JSON, newest id first. On any exception the error is logged and an
        /// empty string is returned.
        /// </summary>
        public string View(int PageSize, int pageIndex)
        {
            string result = "";
            DataTable returnVal = new DataTable();

            Dividepage dividepage = new Dividepage();

            try
            {
                // A non-positive size falls back to 15, so View(0, 2) asks for the second page of
                // 15 rows.
                if (PageSize <= 0) { PageSize = 15; }
                dividepage.Page = pageIndex;
                dividepage.PageSize = PageSize;
                dividepage.TableName = "[" + tableName + "]";
                dividepage.OrderBy = "order by [id] desc";
                dividepage.Index = "[id]";
                dividepage.Field = "[Id],[type],[title],[IsArti],[TypeStr],[KeyName],[ViewContent]";

                returnVal = dividepage.getrows();

                result = Base.Conn.Json.DataTable2Json(dividepage.Page, dividepage.TotalRow, returnVal);
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
            finally
            {
                // Both objects are disposed whether or not the query threw. returnVal starts as an
                // empty DataTable, so Dispose always has an object to work on.
                returnVal.Dispose();
                dividepage.Dispose();
            }

            return result;
        }
    }
}
