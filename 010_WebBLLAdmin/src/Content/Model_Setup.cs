/*
 * Business-layer front for setup records. Delete, update and insert take a whole model object, and
 * ReadContent looks up by type and class ID; each is forwarded to one data-access object created
 * with this instance, and its result is returned unchanged.
 */
using System;
namespace Web.BLL.Admin.Content
{
    public class Model_Setup
    {
        Web.DAL.Admin.Content.Model_Setup SetupDAL = new Web.DAL.Admin.Content.Model_Setup();
        public int Delete(Web.Model.Admin.Content.Model_Setup  SetupModel)
        {
            return SetupDAL.Delete(SetupModel);
        }
        public int Update(Web.Model.Admin.Content.Model_Setup  SetupModel)
        {
            return SetupDAL.Update(SetupModel);
        }
        public int Insert(Web.Model.Admin.Content.Model_Setup  SetupModel)
        {
            return SetupDAL.Insert(SetupModel);
        }
        public string ReadContent(string Type, string ClassID)
        {
            return SetupDAL.ReadContent(Type, ClassID);
        }
    }
}
