/*
 * Forwards template operations to one DAL.Admin.Tem.Tem instance. The operations are existence
 * checks, insert, label and message setters, update, deletes by id or by list, reads and a CSS
 * time setter. SetLabel, SetTemMessage and SetLabelandHtml take the new value before the ID, and
 * SetLabelandHtml writes the label and the HTML in a single call. Nothing is validated or changed
 * here.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class Tem
    {
        /// <summary>
        /// Created once per wrapper by the field initializer.
        /// </summary>
        DAL.Admin.Tem.Tem TemDAL = new DAL.Admin.Tem.Tem();

        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.ExistID(TemModel);
        }

        /// <summary>
        /// 输入中文名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.Exist(TemModel);
        }

        public Model.Admin.Tem.Tem Insert(Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.Insert(TemModel);
        }

        public void SetLabel(string Label, string ID)
        {
            // The argument order is value first, then ID. Passing them the other way round still
            // compiles, since both are strings.
            TemDAL.SetLabel(Label, ID);
        }

        public void SetTemMessage(string TemMessage, string ID)
        {
            TemDAL.SetTemMessage(TemMessage, ID);
        }

        public void SetLabelandHtml(string Label, string Html, string ID)
        {
            TemDAL.SetLabelandHtml(Label, Html, ID);
        }

        public int Update(Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.Update(TemModel);
        }

        public int Delete(string id)
        {
            return TemDAL.Delete(id);
        }

        /// <summary>
        /// 删除列表下的所有模板
        /// </summary>
        public int Delete_List(string ListID)
        {
            // Forwards ListID to the data layer and passes its int result back unchanged.
            return TemDAL.Delete_List(ListID);
        }

        public List<Model.Admin.Tem.Tem> ReadList_IDTitle(string listid)
        {
            return TemDAL.ReadList_IDTitle(listid);
        }

        public string View(int PageSize, string listid, string UserNumSql)
        {
            // UserNumSql is forwarded untouched together with PageSize and listid.
            return TemDAL.View(PageSize, listid, UserNumSql);
        }

        public string ReadTitle(string id)
        {
            return TemDAL.ReadTitle(id);
        }

        /// <param name="id">有值为返回一条数据</param>
        public Model.Admin.Tem.Tem Read(string id)
        {
            return TemDAL.Read(id);
        }

        public void SetCssModiTime(string ID)
        {
            TemDAL.SetCssModiTime(ID);
        }
        public List<Model.Admin.Tem.Tem> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return TemDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public string ReadID(string listID, string id)
        {
            // Takes listID then id, the same order in which ListSpread.ReadID takes ListID then
            // id.
            return TemDAL.ReadID(listID, id);
        }

    }
}
