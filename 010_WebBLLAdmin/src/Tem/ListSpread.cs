/*
 * Forwards list-spread records to one DAL.Admin.Tem.ListSpread instance. The operations are
 * existence checks, insert, update, deletes by id, by style model or by list, a CSS time setter
 * and several reads. ReadIDIsExist is the only member that does work of its own: it turns the data
 * layer's lookup into a bool by comparing the result with the requested id.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class ListSpread
    {
        /// <summary>
        /// Created per wrapper instance and shared by all members.
        /// </summary>
        DAL.Admin.Tem.ListSpread LSDAL = new DAL.Admin.Tem.ListSpread();

        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.Tem.ListSpread LSModel)
        {
            return LSDAL.ExistID(LSModel);
        }

        /// <summary>
        /// 输入中文名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.Tem.ListSpread LSModel)
        {
            return LSDAL.Exist(LSModel);
        }

        public Model.Admin.Tem.ListSpread Insert(Model.Admin.Tem.ListSpread SPModel)
        {
            return LSDAL.Insert(SPModel);
        }

        public int Update(Model.Admin.Tem.ListSpread LSModel)
        {
            return LSDAL.Update(LSModel);
        }

        public int Delete(string ids)
        {
            // There are three delete paths, by ids, by style model id and by list id, and each
            // returns the data layer's int unchanged.
            return LSDAL.Delete(ids);
        }

        public int DeleteOnStyleModel(string stylemodelid)
        {
            return LSDAL.DeleteOnStyleModel(stylemodelid);
        }

        public int DeleteOnList(string listid)
        {
            return LSDAL.DeleteOnList(listid);
        }

        public void SetCssModiTime(string SpID)
        {
            LSDAL.SetCssModiTime(SpID);
        }

        public List<Model.Admin.Tem.ListSpread> ReadStyleModelList(string stylemoduleid)
        {
            return LSDAL.ReadStyleModelList(stylemoduleid);
        }

        public List<Model.Admin.Tem.ListSpread> ReadListIDList(string listid)
        {
            return LSDAL.ReadListIDList(listid);
        }

        public bool ReadIDIsExist(string id)
        {
            // Returns true only when the value from the data layer equals id. For example, asking
            // for "5" gives true if the lookup returns "5" and false for any other value. Equals
            // is called on the lookup result, so that result must not be null.
            return LSDAL.ReadIDIsExist(id).Equals(id);
        }

        /// <param name="id">有值为返回一条数据</param>
        public Model.Admin.Tem.ListSpread Read(string id)
        {
            return LSDAL.Read(id);
        }

        public List<Model.Admin.Tem.ListSpreadOnStyleModel> ReadList_StyleModelMessList(string ListID)
        {
            return LSDAL.ReadList_StyleModelMessList(ListID);
        }

        public string View(int PageSize, string ListID, string NumSql)
        {
            // NumSql is passed on untouched together with PageSize and ListID, and this layer does
            // not inspect it.
            return LSDAL.View(PageSize, ListID, NumSql);
        }

        public List<Model.Admin.Tem.ListSpread> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return LSDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public string ReadID(string ListID, string id)
        {
            return LSDAL.ReadID(ListID, id);
        }

    }
}
