using System;
using System.Collections.Generic;
using static Base.Conn.Json;

namespace Web.BLL.Admin.System
{
    /// <summary>
  /// AutoTask 的摘要说明。
  /// 2014-06-09 10:52:40
    /// </summary>
    public class AutoTask
    {
        /// <summary>
        /// Task operations forward to this one data-layer instance.
        /// </summary>
        private Web.DAL.Admin.System.AutoTask ATDAL = new Web.DAL.Admin.System.AutoTask();

        /// <summary>
        /// 更新执行数和执行时间
        /// </summary>
        /// <param name="ATModel"></param>
        /// <param name="saved"></param>
        public void UpdateRunTime(Web.Model.Admin.System.AutoTask ATModel, string saved)
        {
            // saved is passed through with the model to record run count and run time.
            ATDAL.UpdateRunTime(ATModel, saved);
        }

        /// <summary>
        /// 添加一条信息
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public string Insert(Web.Model.Admin.System.AutoTask ATModel)
        {
            return ATDAL.Insert(ATModel);
        }

        /// <summary>
        /// 更新一条信息
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.System.AutoTask ATModel)
        {
            int t = ATDAL.Update(ATModel);            
            return t;
        }

        /// <summary>
        /// 查询一条信息
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.AutoTask Read(Web.Model.Admin.System.AutoTask ATModel)
        {
            return ATDAL.Read(ATModel);
        }

      
       

      
        /// <summary>
        /// 读取一条zt的信息
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.AutoTask ReadOnDllContent(string ClassID)
        {
            return ATDAL.ReadOnDllContent(ClassID);
        }



        /// <summary>
        /// 读取一条数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.AutoTask Read(string ID)
        {
            // Builds a model with only ID set so it can reuse the model-based Read.
            Web.Model.Admin.System.AutoTask atModel=new Web.Model.Admin.System.AutoTask();
            atModel.ID = ID;
            return ATDAL.Read(atModel);
        }

        /// <summary>
        /// 读取正在运行的自动任务
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.System.AutoTask> ReadRun()
        {
            return ATDAL.ReadRun();
        }



        /// <summary>
        /// 设置自动任务开启/关闭
        /// </summary>
        /// <returns></returns>
        public int SetRun(string ID, int Run,string RunTime)
        {
            // This overload also stores RunTime along with the on or off state.
            return ATDAL.SetRun(ID, Run, RunTime);
        }

        /// <summary>
        /// 设置自动任务开启/关闭
        /// </summary>
        /// <returns></returns>
        public int SetRun(string ID, int Run)
        {
            return ATDAL.SetRun(ID, Run);
        }

        /// <summary>
        /// 删除一条自动任务及其相关的
        /// </summary>
        /// <returns></returns>
        public int Delete(int Type, string ClassID)
        {
            // Type picks what kind of item ClassID refers to; related task rows are removed with
            // it.
            int t = ATDAL.Delete(Type,ClassID);
            return t;
        }




        /// <summary>
        /// 删除一条资讯自动任务及其相关的
        /// </summary>
        /// <returns></returns>
        public int Delete(string ID)
        {
            int t = ATDAL.Delete(ID);
            return t;
        }
        /// <summary>
        /// 复制自动任务(主要用于栏目、专题、文章复制到新栏目、专题、文章 时需要复制自动任务)
        /// </summary>
        /// <param name="Type">要复制栏目、专题、文章</param>
        /// <param name="ClassID">栏目、专题、文章编号</param>
        /// <param name="ToClassID">新复制的编号</param>
        public void CopyCategorySpecialAutoTask(int Type, string ClassID, string ToClassID)
        {
            // Copies tasks from ClassID to ToClassID when a category, special or article is
            // copied.
            ATDAL.CopyCategorySpecialAutoTask(Type,ClassID, ToClassID);
        }

      


        /// <summary>
        /// 查询自动任务
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="ViewColumnsType"></param>
        /// <returns></returns>
        public string View(int PageSize,int pageIndex,ColumnsType ViewColumnsType)
        {
            // ViewColumnsType chooses which columns appear in the Json list.
            return ATDAL.View(PageSize, pageIndex, ViewColumnsType);
        }
    }
}
