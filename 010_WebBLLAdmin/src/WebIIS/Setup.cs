/*
 * Wraps one data-access object that is created per instance and shared by Read, Insert and Update.
 * Each call forwards the model and passes back the data layer's result, and Read takes no key at
 * all.
 */
namespace Web.BLL.Admin.WebIIS
{
    /// <summary>
    /// Setup 的摘要说明
    /// </summary>
    public class Setup
    {
        DAL.Admin.WebIIS.Setup SetupDAL = new Web.DAL.Admin.WebIIS.Setup();
        public int Update(Web.Model.Admin.WebIIS.Setup SetupModel)
        {
            return SetupDAL.Update(SetupModel);

        }
        public void Insert(Web.Model.Admin.WebIIS.Setup SetupModel)
        {
            SetupDAL.Insert(SetupModel);
        }
        /// <summary>
        /// 获取所有参数
        /// </summary>
        public Web.Model.Admin.WebIIS.Setup Read()
        {
            return SetupDAL.Read();
        }
    }
}
