/*
 * Forwards domain records to one DAL.Admin.WebIIS.DoMain instance. The operations are existence
 * checks by id or by domain, update, insert, read, delete, a status setter, a paged view and three
 * list reads. Every return value comes from the data layer unchanged.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.WebIIS
{
    public class DoMain
    {
        /// <summary>
        /// Created once per wrapper by the field initializer.
        /// </summary>
        DAL.Admin.WebIIS.DoMain DMDAL = new DAL.Admin.WebIIS.DoMain();

        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.WebIIS.DoMain DModel)
        {
            return DMDAL.ExistID(DModel);
        }

        /// <summary>
        /// 输入域名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.WebIIS.DoMain DModel)
        {
            return DMDAL.Exist(DModel);
        }

        public int Update(Model.Admin.WebIIS.DoMain DModel)
        {
            return DMDAL.Update(DModel);
        }

        public Model.Admin.WebIIS.DoMain Insert(Model.Admin.WebIIS.DoMain DoMainModel)
        {
            return DMDAL.Insert(DoMainModel);
        }

        public Model.Admin.WebIIS.DoMain Read(string id)
        {
            return DMDAL.Read(id);
        }

        public int Delete(string id)
        {
            return DMDAL.Delete(id);
        }
        
        /// <summary>
        /// 设置一级域名
        /// </summary>
        public void SetStatus(string status, string id)
        {
            // status comes before id here, the reverse of setters such as SetIsys or SetIsView.
            DMDAL.SetStatus(status, id);
        }

        public string View(int PageSize,string webname,string domainname,string path)
        {
            // Four inputs are forwarded in order: PageSize, webname, domainname, path.
            return DMDAL.View(PageSize, webname, domainname,path);
        }

        public List<Model.Admin.WebIIS.DoMain> ReadList_Special(string ClassId,string id)
        {
            // ReadList_Special and ReadList_Category take the same ClassId and id pair; only the
            // data-layer method differs.
            return DMDAL.ReadList_Special(ClassId,id);
        }

        public List<Model.Admin.WebIIS.DoMain> ReadList_Category(string ClassId,string id)
        {
            return DMDAL.ReadList_Category(ClassId,id);
        }

        public List<Model.Admin.WebIIS.DoMain> ReadList()
        {
            return DMDAL.ReadList();
        }

    }
}
