using System;
using System.Collections.Generic;
using Web.Model.Admin;
using Web.DAL.Admin;
using Web.Model.Admin.Content;
using Base.Conn;

namespace Web.BLL.Admin
{
    /// <summary>
    /// Configuration logic; the write methods take the caller's Database so the caller chooses the
    /// connection or scope they run in.
    /// </summary>
    public class Config
    {
        private Web.DAL.Admin.Config ConfigDAL = new Web.DAL.Admin.Config();
        /// <summary>
        /// 更新配置参数
        /// </summary>
        /// <param name="ConfigModel">配置参数实体</param>
        public int Update(Web.Model.Admin.Config ConfigModel, Database db)
        {
            return ConfigDAL.Update(ConfigModel, db);
        }

        /// <summary>
        /// 插入配置参数
        /// </summary>
        /// <param name="ConfigModel">配置参数实体</param>
        public void Insert(Web.Model.Admin.Config ConfigModel, Database db)
        {
            ConfigDAL.Insert(ConfigModel, db);
        }

        /// <summary>
        /// 删除配置参数
        /// </summary>
        /// <param name="ConfigModel">配置参数实体</param>
        public void Delete(Web.Model.Admin.Config ConfigModel, Database db)
        {
            ConfigDAL.Delete(ConfigModel, db);
        }

        /// <summary>
        /// 读取配置参数
        /// </summary>
        /// <param name="ConfigModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Config Read(Web.Model.Admin.Config ConfigModel)
        {
            // Reads go through the data layer without taking a Database, unlike the writes.
            return ConfigDAL.Read(ConfigModel);
        }

        /// <summary>
        /// 读取配置参数
        /// </summary>
        /// <param name="Type">类型 1：栏目，2：专题</param>
        /// <param name="ClassId">栏目ID或专题ID</param>
        public List<Web.Model.Admin.Config> ReadList(string Type, string ClassId)
        {
            return ConfigDAL.ReadList(Type, ClassId);
        }

       /// <summary>
        /// 读取配置参数
        /// </summary>
        /// <param name="Type">类型 1：栏目，2：专题,3：添加文章</param>
        /// <param name="ClassID">栏目ID或专题ID</param>
        /// <param name="IsClose">0使用中，1禁用，NULL全部</param>
        public List<Model_Name> ReadList(string Type, string ClassID, string IsClose)
        {
            // IsClose is 0 for in use and 1 for disabled; null returns all.
            return ConfigDAL.ReadList(Type, ClassID, IsClose);
        }

        /// <summary>
        /// 复制 专题
        /// </summary>
        /// <param name="SourceClassID">源专题</param>
        /// <param name="TargetClassID">目标专题</param>
        public void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            // Copies config from the source section or topic to the target; Type selects which
            // kind.
            ConfigDAL.CopyAdd(SourceClassID, TargetClassID, Type);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">类型0发布文章、栏目，1信息中心，2专题</param>
        public void Delete(string Type, string ClassID, string FieldID)
        {
            // Type codes here differ from ReadList: 0 for article or section, 1 for info center, 2
            // for topic.
            ConfigDAL.Delete(Type, ClassID, FieldID);
        }
    }
}
