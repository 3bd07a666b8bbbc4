/*
 * Forwards plug-in management calls to one data-layer object that is created with each Management
 * instance. Arguments and results pass through unchanged, except that ExistPlusID turns a count
 * into a bool.
 */
using System.Collections.Generic;
using Web.Model.Admin.Plus;
using Web.DAL.Admin.Plus;
using System.Data.SqlClient;

namespace Web.BLL.Admin.Plus
{
    /// <summary>
    /// Management 的摘要说明。
    /// </summary>
    public class Management
    {
        private Web.DAL.Admin.Plus.Management MDAL = new Web.DAL.Admin.Plus.Management();

        /// <summary>
        /// PlusModel is passed by ref, so the data layer can write a changed or new model back into
        /// the caller's variable.
        /// </summary>
        public void Add(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            MDAL.Add(ref PlusModel);
        }

        public void UpdateVerSion(Web.Model.Admin.Plus.Management PlusModel)
        {
            MDAL.UpdateVerSion(PlusModel);
        }

        public string View(int PageSize, string Title)
        {
            return MDAL.View(PageSize, Title);
        }

        public bool ExistPlusID(string PlusID)
        {
            // Returns true only when the reported count is above zero, so zero or a negative count
            // both mean absent.
            return MDAL.ExistPlusID(PlusID) > 0;
        }

        public string GetFileCall(string id)
        {
            return MDAL.GetFileCall(id);
        }

        public List<Web.Model.Admin.Plus.Management> ReadList()
        {
            return MDAL.ReadList();
        }

        /// <summary>
        /// The ref model lets the data layer update the caller's object while it answers the
        /// existence check.
        /// </summary>
        public bool isexist(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            return MDAL.isexist(ref PlusModel);
        }

        public Web.Model.Admin.Plus.Management View(string ID)
        {
            return MDAL.View(ID);
        }

        public void Del(string ID)
        {
            MDAL.Del(ID);
        }
    }
}
