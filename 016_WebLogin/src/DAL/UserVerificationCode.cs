/*
 * Stores and looks up verification-code records in the All_UserVerificationCode table. It uses the
 * generic insert, update, selectWhere and selectListWhere helpers of Database, passing them the
 * private tableName field. Each method creates and disposes its own Database object. Both lookups
 * filter on code type and target and sort newest first by id.
 */
using System;
using System.Collections.Generic;
using Base.Conn;
using Base.Fun;
using WebLogin.Model;

namespace WebLogin.DAL
{
    /// <summary>
    /// 有关[UserVerificationCode]的数据库操作脚本
    /// </summary>
    public class UserVerificationCode
    {
        /// <summary>
        /// 添加一条数据
        /// </summary>
        /// <param name="uvcModel">会员验证码实体类</param>
        /// <returns>返回添加成功后生成的ID编号</returns>
        public string insert(WebLogin.Model.UserVerificationCode uvcModel)
        {
            Database dataBase = new Database();
            // The new key is written back into the model's id as a string and is also returned.
            uvcModel.id = dataBase.insert<WebLogin.Model.UserVerificationCode>(this.tableName, uvcModel).ToString();
            dataBase.Dispose();
            return uvcModel.id;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="uvcModel">会员验证码实体类</param>
        /// <returns>返回更新所引影响的条数</returns>
        public int update(WebLogin.Model.UserVerificationCode uvcModel)
        {
            Database dataBase = new Database();
            // The generic helper decides which row the model matches; in the model, only id
            // carries FieldAttribute(IsIndex = true).
            int updateCount = dataBase.update<WebLogin.Model.UserVerificationCode>(this.tableName, uvcModel);
            dataBase.Dispose();
            return updateCount;
        }

        /// <summary>
        /// 读取最新一条数据
        /// </summary>
        /// <param name="type">对应的参数：1邮箱验证码；2短信验证码；3其他语音、邮件</param>
        /// <param name="isLogin">对应的参数：1是登陆信息；0注册信息</param>
        /// <param name="target">邮箱或者手机</param>
        /// <returns>返回</returns>
        public WebLogin.Model.UserVerificationCode select(string type, string isLogin, string target)
        {
            Database dataBase = new Database();
            // Filters on all three values and sorts by id descending, so when several codes were
            // sent to the same target, the most recent one is returned. The type and isLogin
            // strings are bound as Int32 parameters.
            WebLogin.Model.UserVerificationCode result = dataBase.selectWhere<WebLogin.Model.UserVerificationCode>(this.tableName,
                "[type]=@type and [isLogin]=@isLogin and [target]=@target", "order by [id] desc",
                dataBase.CreateParameter("@type", type, System.Data.DbType.Int32),
                dataBase.CreateParameter("@isLogin", isLogin, System.Data.DbType.Int32),
                dataBase.CreateParameter("@target", target, System.Data.DbType.String)
                );
            dataBase.Dispose();
            return result;
        }

        /// <summary>
        /// 查询在一定时间内的数据列表
        /// </summary>
        /// <param name="type">对应的参数：1邮箱验证码；2短信验证码；3其他语音、邮件</param>
        /// <param name="target">邮箱或者手机</param>
        /// <param name="dateTime">查询时间(该数据插入到数据库的时间)</param>
        /// <returns></returns>
        public System.Collections.Generic.List<WebLogin.Model.UserVerificationCode> selectList0nDay(string type, string target, System.DateTime dateTime)
        {
            Database dataBase = new Database();
            // The middle condition comes from Time_GetDatediff, called with the minute unit, the
            // quoted server time from DateTime.Now.ToString(), and the @dateTime parameter. Unlike
            // select, this method does not filter on isLogin, so login and registration codes of
            // the same type and target are returned together.
            System.Collections.Generic.List<WebLogin.Model.UserVerificationCode> result =
                dataBase.selectListWhere<WebLogin.Model.UserVerificationCode>(this.tableName,
                "[type]=@type and " + Base.DataBase.Difference.Time_GetDatediff("", Base.DataBase.Difference.Time_DateDiffParameter.minute, "'" + DateTime.Now.ToString() + "'", "@dateTime")
                + " and [target]=@target", "order by [id] desc",
                dataBase.CreateParameter("@type", type, System.Data.DbType.Int32),
                dataBase.CreateParameter("@dateTime", dateTime
                , System.Data.DbType.DateTime),
                dataBase.CreateParameter("@target", target, System.Data.DbType.String)
                );
            dataBase.Dispose();
            return result;
        }

        /// <summary>
        /// The single table name shared by all four methods.
        /// </summary>
        private String tableName = "All_UserVerificationCode";
    }
}
