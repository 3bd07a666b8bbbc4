/*
 * Forwards a model's field relations to one DAL.Admin.Tem.Relation instance. The operations are a
 * delete by model and field, Exit, insert, update, IsBeing flag handling, deletes by model id and
 * several reads. Reads come either as typed lists or as a DataTable. DataRowToModel converts a
 * single row, so a caller holding the table from ReadListAll_DataTable can turn its rows into
 * models one at a time. This class does nothing beyond forwarding.
 */
using System.Collections.Generic;
using System.Data;
namespace Web.BLL.Admin.Tem
{
    public class Relation
    {
        /// <summary>
        /// Each Relation wrapper owns its own data-access object.
        /// </summary>
        DAL.Admin.Tem.Relation ReDAL = new DAL.Admin.Tem.Relation();

        /// <summary>
        /// 删除栏目模型已关联字段
        /// </summary>
        public int Delete_MdbID_FieldID(string MdbID, string FieldID)
        {
            return ReDAL.Delete_MdbID_FieldID(MdbID, FieldID);
        }

        public int Exit(Model.Admin.Tem.Relation ReModel)
        {
            return ReDAL.Exit(ReModel);
        }

        public Model.Admin.Tem.Relation Insert(Model.Admin.Tem.Relation ReModel)
        {
            return ReDAL.Insert(ReModel);
        }

        public int Update(Model.Admin.Tem.Relation ReModel)
        {
            return ReDAL.Update(ReModel);
        }

        public void SetIsBeing(string mdbid, string IsBeing)
        {
            // SetIsBeing, ReadIsBeingTrueValue and DeleteIsBeingTrue all key on mdbid, and only
            // the read returns anything.
            ReDAL.SetIsBeing(mdbid, IsBeing);
        }

        public string ReadIsBeingTrueValue(string mdbid)
        {
            return ReDAL.ReadIsBeingTrueValue(mdbid);
        }

        public void DeleteIsBeingTrue(string mdbid)
        {
            ReDAL.DeleteIsBeingTrue(mdbid);
        }

        public List<Model.Admin.Tem.Relation> ReadList(string mdbid)
        {
            return ReDAL.ReadList(mdbid);
        }

        public DataTable ReadListAll_DataTable(string MdbId)
        {
            return ReDAL.ReadListAll_DataTable(MdbId);
        }

        public List<Model.Admin.Tem.Relation> ReadListAll(string MdbId)
        {
            // ReadListAll has two overloads: this one filters by MdbId, while the parameterless
            // one below passes no key.
            return ReDAL.ReadListAll(MdbId);
        }

        public List<Model.Admin.Tem.Relation> ReadListAll()
        {
            return ReDAL.ReadListAll();
        }

        public void DeleteMdbID(string mdbid)
        {
            ReDAL.DeleteMdbID(mdbid);
        }

        public List<Model.Admin.Tem.RelationMdb> ReadRelationListNameWord(string mdbid)
        {
            return ReDAL.ReadRelationListNameWord(mdbid);
        }

        public Model.Admin.Tem.Relation DataRowToModel(DataRow dr)
        {
            return ReDAL.DataRowToModel(dr);
        }

        public List<Model.Admin.Tem.Relation> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return ReDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

    }
}
