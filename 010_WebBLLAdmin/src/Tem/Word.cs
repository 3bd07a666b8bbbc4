/*
 * Forwards word operations for models to one DAL.Admin.Tem.Word instance. The operations are a
 * lookup of an id by model and word name, deletes, IsBeing setters, reads, update, insert and list
 * reads. There are two SetIsBeing overloads, one taking only mdbid and one taking an id with an
 * explicit IsBeing value, and two Read overloads, by id or by model. ReadListALL_DataTable and
 * DataRowToModel let a caller read rows as a table and convert them one at a time.
 */
using System.Collections.Generic;
using System.Data;
namespace Web.BLL.Admin.Tem
{
    public class Word
    {
        /// <summary>
        /// Each wrapper builds its own data-access object here.
        /// </summary>
        DAL.Admin.Tem.Word WordDAL = new DAL.Admin.Tem.Word();

        public string Read_ID(string MdbID, string WordName)
        {
            // MdbID is passed before WordName, and the string found is returned unchanged.
            return WordDAL.Read_ID(MdbID, WordName);
        }

        /// <param name="id">ID值</param>
        public int Delete(string id)
        {
            return WordDAL.Delete(id);
        }

        /// <param name="mdbid">为零为删除候选值</param>
        public void DeleteMdb(string mdbid)
        {
            WordDAL.DeleteMdb(mdbid);
        }

        /// <summary>
        /// 设置候选值
        /// </summary>
        public void SetIsBeing(string mdbid)
        {
            WordDAL.SetIsBeing(mdbid);
        }

        /// <summary>
        /// 设置候选值为零
        /// </summary>
        public void SetIsBeing(string id, string IsBeing)
        {
            WordDAL.SetIsBeing(id, IsBeing);
        }

        public Model.Admin.Tem.Word Read(string id)
        {
            return WordDAL.Read(id);
        }

        /// <summary>
        /// 读取一笔数据 根据候选值及数量
        /// </summary>
        public Model.Admin.Tem.Word Read(Model.Admin.Tem.Word WordModel)
        {
            // Takes a whole Word model as the lookup input instead of an id.
            return WordDAL.Read(WordModel);
        }

        public int Update(Model.Admin.Tem.Word WordModel)
        {
            return WordDAL.Update(WordModel);
        }

        /// <summary>
        /// 清空候选值
        /// </summary>
        public void Delete_IsBeing(string mdbid)
        {
            // Keys on mdbid, like SetIsBeing(mdbid) and DeleteMdb.
            WordDAL.Delete_IsBeing(mdbid);
        }

        public Model.Admin.Tem.Word Insert(Model.Admin.Tem.Word WordModel)
        {
            return WordDAL.Insert(WordModel);
        }

        public List<Model.Admin.Tem.Word> ReadList(string mdbid)
        {
            return WordDAL.ReadList(mdbid);
        }

        public List<Model.Admin.Tem.Word> ReadListALL(string MdbId)
        {
            return WordDAL.ReadListALL(MdbId);
        }

        public DataTable ReadListALL_DataTable(string MdbId)
        {
            return WordDAL.ReadListALL_DataTable(MdbId);
        }


        public Model.Admin.Tem.Word DataRowToModel(DataRow dr)
        {
            return WordDAL.DataRowToModel(dr);
        }
        public List<Model.Admin.Tem.Word> ReadList()
        {
            return WordDAL.ReadList();
        }

        public List<Model.Admin.Tem.Word> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return WordDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

    }
}
