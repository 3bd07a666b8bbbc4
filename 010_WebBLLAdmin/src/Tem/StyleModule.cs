/*
 * Forwards style module work to one DAL.Admin.Tem.StyleModule instance. The operations are
 * existence checks, insert, update, reads by model, id, title and flags, deletes, CSS time stamps
 * and content updates for individual parts. The six Update_*Item methods each write one piece of
 * content for an ID and return nothing, so a caller updating several parts makes one call per
 * part. ReadIDIsExist is the only member that does more than forward: it converts the lookup into
 * a bool. There are three ReadList overloads taking zero, one or three arguments, and overload
 * resolution alone decides which data-layer method runs.
 */
using System;
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class StyleModule
    {
        /// <summary>
        /// Created per wrapper and shared by all members.
        /// </summary>
        DAL.Admin.Tem.StyleModule SMDAL = new DAL.Admin.Tem.StyleModule();
        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.Tem.StyleModule SMModel)
        {
            return SMDAL.ExistID(SMModel);
        }

        /// <summary>
        /// 输入中文名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.Tem.StyleModule SMModel)
        {
            return SMDAL.Exist(SMModel);
        }

        public Model.Admin.Tem.StyleModule Insert(Model.Admin.Tem.StyleModule SMModel)
        {
            return SMDAL.Insert(SMModel);
        }

        public int Update(Model.Admin.Tem.StyleModule SMModel)
        {
            return SMDAL.Update(SMModel);
        }

        public List<Model.Admin.Tem.StyleModule> Read_Mdb(string mdbid)
        {
            // Read_Mdb and ReadList_Mdb both take mdbid, and ReadList_Mdb also has an overload
            // that adds istem.
            return SMDAL.Read_Mdb(mdbid);
        }

        /// <param name="id">有值为返回一条数据</param>
        public List<Model.Admin.Tem.StyleModule> ReadList(string id)
        {
            return SMDAL.ReadList(id);
        }

        /// <summary>
        /// 作为分页内容显示列表，管理员调用
        /// </summary>
        public List<Model.Admin.Tem.StyleModule> ReadList()
        {
            return SMDAL.ReadList();
        }

        public List<Model.Admin.Tem.StyleModule> ReadList_Mdb(string mdbid, string istem)
        {
            return SMDAL.ReadList_Mdb(mdbid,istem);
        }

        public List<Model.Admin.Tem.StyleModule> ReadList_Mdb(string mdbid)
        {
            return SMDAL.ReadList_Mdb(mdbid);
        }

        public List<Model.Admin.Tem.StyleModule> ReadList_IDTitle()
        {
            return SMDAL.ReadList_IDTitle();
        }

        /// <summary>
        /// 判断是否已添加域名文件
        /// </summary>
        public int WwwDowhStyleIsexit(string Path)
        {
            // Returns the data layer's int for the given Path as is, with no conversion to bool as
            // in ReadIDIsExist.
            return SMDAL.WwwDowhStyleIsexit(Path);
        }

        /// <summary>
        /// 判断ID是否存在
        /// </summary>
        public bool ReadIDIsExist(string id)
        {
            // True only when the data layer's lookup equals id, for example a lookup of "12"
            // returning "12"; any other returned value gives false. Equals is called on the
            // returned value, so it must not be null.
            return SMDAL.ReadIDIsExist(id).Equals(id);
        }


        /// <param name="id">有值为返回一条数据</param>
        public Model.Admin.Tem.StyleModule Read(string id)
        {
            return SMDAL.Read(id);
        }

        public List<Model.Admin.Tem.StyleModule> ReadList(string MdbID, string IsTem, string Title)
        {
            return SMDAL.ReadList(MdbID, IsTem, Title);
        }

        public int SetCssModiTime(string ID)
        {
            // Returns an int here, while the methods of the same name on ListSpread and Tem return
            // nothing.
            return SMDAL.SetCssModiTime(ID);
        }

        public int Delete_Mdb(string mdbid)
        {
            return SMDAL.Delete_Mdb(mdbid);
        }

        /// <summary>
        /// 按ID删除样式模型
        /// </summary>
        public int Delete(string id)
        {
            return SMDAL.Delete(id);
        }

        public int SelectPathNoID(string ID, string Path)
        {
            // ID and Path are forwarded in that order, and the int result is the data layer's,
            // uninterpreted.
            return SMDAL.SelectPathNoID(ID, Path);
        }

        public string View(string MdbId, int PageSize)
        {
            return SMDAL.View(MdbId, PageSize);
        }

        public List<Model.Admin.Tem.StyleModule> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        { 
            return SMDAL.ReadTableFileNameToModel(FileNameSchema,FileName);
        }

        public void Update_Item(string ID, string Content)
        { 
            // Update_Item and the five setters after it share one shape: ID first, then Content,
            // forwarded unchanged with no result returned.
            SMDAL.Update_Item(ID,Content);
        }

        public void Update_NoItem(string ID, string Content)
        {
            SMDAL.Update_NoItem(ID, Content);
        }
        public void Update_HeaderItem(string ID, string Content)
        {
            SMDAL.Update_HeaderItem(ID, Content);
        }
        public void Update_FooterItem(string ID, string Content)
        {
            SMDAL.Update_FooterItem(ID, Content);
        }
        public void Update_SeparItem(string ID, string Content)
        {
            SMDAL.Update_SeparItem(ID, Content);
        }
        public void Update_AlterItem(string ID, string Content)
        {
            SMDAL.Update_AlterItem(ID, Content);
        }
    }
}
