/*
 * Saves web server setup settings as an upsert through one business object per instance, and reads
 * the current settings back.
 */
using System;
using Web.Model.Admin.WebIIS;
using Web.BLL.Admin.WebIIS;

namespace Web.UI.Admin.WebIIS
{
    public class Setup
    {
        Web.BLL.Admin.WebIIS.Setup bll = new Web.BLL.Admin.WebIIS.Setup();

        /// <summary>
        /// 添加与修改
        /// </summary>
        /// <param name="SetupModel"></param>
        /// <returns></returns>
        public bool Add(Web.Model.Admin.WebIIS.Setup SetupModel)
        {
            Boolean result = true;
            // Update returns 0 when no row matched, and only then is the model inserted.
            var resultStri = bll.Update(SetupModel);//修改配置
            //返回0。表示为添加
            if (resultStri == 0)
            {
                bll.Insert(SetupModel);
            }
            // Always true; neither the update count nor the insert changes it.
            return result;

        }

        /// <summary>
        /// 查看当前的配置装填
        /// </summary>
        /// <returns></returns>
        public Web.Model.Admin.WebIIS.Setup view() {

            return bll.Read();
        }
    }
}
