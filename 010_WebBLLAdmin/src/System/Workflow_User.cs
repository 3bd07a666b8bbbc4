/*
 * Passes inserts, deletes and two list reads, each keyed by WFID, straight to one
 * DAL.Admin.System.Workflow_User instance created with this object.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.System
{
    public class Workflow_User
    {
        DAL.Admin.System.Workflow_User WFUDAL = new DAL.Admin.System.Workflow_User();

        public Model.Admin.System.Workflow_User Insert(Model.Admin.System.Workflow_User WFUModel)
        {
            // Returns the model the data layer hands back from the insert, unchanged.
            return WFUDAL.Insert(WFUModel);
        }

        public bool Delete(string WFID)
        {
            return WFUDAL.Delete(WFID);
        }

        public List<Model.Admin.System.Workflow_User> ReadList_User(string WFID)
        {
            return WFUDAL.ReadList_User(WFID);
        }

        public List<Model.Admin.System.Workflow_User> ReadList_Role(string WFID)
        {
            // Takes the same WFID key as ReadList_User; the two methods differ only in which
            // data-layer method they call.
            return WFUDAL.ReadList_Role(WFID);
        }
    }
}
