/*
 * Forwards site information operations to one DAL.Admin.Tem.WebSiteInfo instance: an IsBeing flag
 * setter, read and clear, plus update, insert and a list read.
 */
using System.Collections.Generic;

namespace Web.BLL.Admin.Tem
{
    public class WebSiteInfo
    {
       DAL.Admin.Tem.WebSiteInfo WSIDAL = new DAL.Admin.Tem.WebSiteInfo();

        public void SetIsBeingValue()
        {
            // Takes no arguments; SetIsBeingValue, ReadIsBeing_ID and Delete_IsBeing pass no key
            // from this layer.
            WSIDAL.SetIsBeingValue();
        }

        public string ReadIsBeing_ID()
        {
            return WSIDAL.ReadIsBeing_ID();
        }

        public int Update(Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            return WSIDAL.Update(WSIModel);
        }

        public Model.Admin.Tem.WebSiteInfo Insert(Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            return WSIDAL.Insert(WSIModel);
        }

        public void Delete_IsBeing()
        {
            WSIDAL.Delete_IsBeing();
        }

        /// <summary>
        /// 获取网站基本信息
        /// </summary>
        public List<Model.Admin.Tem.WebSiteInfo> ReadList()
        {
            return WSIDAL.ReadList();
        }

    }
}
