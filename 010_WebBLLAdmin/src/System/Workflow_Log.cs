/*
 * Forwards workflow log inserts, list reads and deletes to one DAL.Admin.System.Workflow_Log
 * instance and adds no checks of its own. The same Type, ClassID and ArtiID triple selects the
 * rows that are read and the rows that are deleted.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.System
{
    public class Workflow_Log
    {
        private DAL.Admin.System.Workflow_Log WFLDAL = new DAL.Admin.System.Workflow_Log();

        public void Insert(Model.Admin.System.Workflow_Log WFLModel)
        {
            WFLDAL.Insert(WFLModel);
        }

        public List<Model.Admin.System.Workflow_Log> ReadList(string Type, string ClassID, string ArtiID)
        {
            return WFLDAL.ReadList(Type,ClassID,ArtiID);
        }

        public void Delete(string Type, string ClassID, string ArtiID)
        {
            WFLDAL.Delete(Type, ClassID, ArtiID);
        }
    }
}
