/*
 * Forwards updates, installs, deletions and lookups of Repeat_Url records to one data-layer object
 * held per instance. ReadList filters by class ID and URL, and Update returns the data layer's
 * integer unchanged.
 */
using System.Collections.Generic;
using Web.Model.Admin;
using Web.DAL.Admin;
using System.Data.SqlClient;

namespace Web.BLL.Admin
{
    /// <summary>
    /// Repeat_Url 的摘要说明。
    /// </summary>
    public class Repeat_Url
    {
        private Web.DAL.Admin.Repeat_Url UrlDAL = new Web.DAL.Admin.Repeat_Url();

        public int Update(Web.Model.Admin.Repeat_Url UrlModel)
        {
            return UrlDAL.Update(UrlModel);
        }

        public void Install(Web.Model.Admin.Repeat_Url UrlModel)
        {
            UrlDAL.Install(UrlModel);
        }

        public void Delete(Web.Model.Admin.Repeat_Url UrlModel)
        {
            UrlDAL.Delete(UrlModel);
        }

        public List<Web.Model.Admin.Repeat_Url> ReadList(string ClassID, string Url)
        {
            return UrlDAL.ReadList(ClassID, Url);
        }
    }
}
