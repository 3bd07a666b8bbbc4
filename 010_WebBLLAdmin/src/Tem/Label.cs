/*
 * Exposes only reads over DAL.Admin.Tem.Label: the full list, or one label by id, both returned
 * unchanged from the data layer.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class Label
    {
        DAL.Admin.Tem.Label LabelDAL = new DAL.Admin.Tem.Label();

        public List<Model.Admin.Tem.Label> ReadList()
        {
            return LabelDAL.ReadList();
        }

        public Model.Admin.Tem.Label Read(string id)
        {
            return LabelDAL.Read(id);
        }
    }
}
