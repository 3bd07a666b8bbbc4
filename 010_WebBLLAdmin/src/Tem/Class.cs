/*
 * Wraps one DAL.Admin.Tem.Class instance and forwards every call to it unchanged. Existence
 * checks, insert, update, deletes, flag and CSS time setters, and the various reads all share that
 * one data-access object for the life of this wrapper. Nothing is validated, cached or converted
 * here, so each return value, including the int results of the Exist and Delete methods, is
 * whatever the data layer produced. Insert does not call Exist or ExistID, so a caller that wants
 * to avoid duplicates has to call one of them first.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class Class
    {
        /// <summary>
        /// Created once per Class wrapper by the field initializer, and used by every method below.
        /// </summary>
        DAL.Admin.Tem.Class CDAL = new DAL.Admin.Tem.Class();

        /// <summary>
        /// 判断栏目模型是否存在
        /// </summary>
        public int ExistMdbID(string MdbID)
        {
            return CDAL.ExistMdbID(MdbID);
        }

        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.Tem.Class CModel)
        {
            return CDAL.ExistID(CModel);
        }

        /// <summary>
        /// 输入中文名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.Tem.Class CModel)
        {
            return CDAL.Exist(CModel);
        }

        public Model.Admin.Tem.Class Insert(Model.Admin.Tem.Class CModel)
        {
            return CDAL.Insert(CModel);
        }

        public int Update(Model.Admin.Tem.Class CModel)
        {
            return CDAL.Update(CModel);
        }

        public int DeleteMdbID(string mdbid)
        {
            return CDAL.DeleteMdbID(mdbid);
        }

        public int Delete(string id)
        {
            // The id arrives as a string and is passed on without any parsing or checking here.
            return CDAL.Delete(id);
        }

        public int SetIsys(string id, string issys)
        {
            return CDAL.SetIsys(id, issys);
        }

        public void UpdateCssTime(string ID)
        {
            // UpdateCssTime and ReadCssTime form a write and read pair on the same ID, and this
            // layer keeps no copy of the time between the two calls.
            CDAL.UpdateCssTime(ID);
        }

        public string ReadCssTime(string ID)
        {
            return CDAL.ReadCssTime(ID);
        }

        /// <param name="id">有值为返回一条数据</param>
        public List<Model.Admin.Tem.Class> Read(string id)
        {
            return CDAL.Read(id);
        }

        public List<Model.Admin.Tem.Class> Read()
        {
            // This parameterless overload of Read differs from Read(id) only in which data-layer
            // method it reaches.
            return CDAL.Read();
        }

        public List<Model.Admin.Tem.ClassAndMdb> ReadMdbList()
        {
            return CDAL.ReadMdbList();
        }

        public List<Model.Admin.Tem.ClassAndMdb> ReadMdbListonSys(string id)
        {
            return CDAL.ReadMdbListonSys(id);
        }

        public List<Model.Admin.Tem.Class> ReadMdbID(string mdbid)
        { 
            return CDAL.ReadMdbID(mdbid);
        }

        public string View(string MdbId, int PageSize)
        {
            return CDAL.View(MdbId,PageSize);
        }

        public List<Model.Admin.Tem.Class> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            // FileNameSchema and FileName go to the data layer in the same order they arrive.
            return CDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public string ReadIDonPath(string TemPath)
        {
            return CDAL.ReadIDonPath(TemPath);
        }

    }
}
