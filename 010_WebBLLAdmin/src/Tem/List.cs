/*
 * Forwards template list operations to one DAL.Admin.Tem.List instance owned by each wrapper. The
 * operations are existence checks, insert, path and class updates, deletes by id or by class, link
 * refreshes, flag setters, CSS time stamps and many reads. Nothing is validated, combined or
 * cached here, so each result is exactly what the data layer returns. Most reads return typed
 * model lists, while ReadClassList_DataTable returns a System.Data.DataTable for the same ClassID
 * input. There are two ReadList overloads: one takes a single id, the other takes ClassID, ListID
 * and ID together.
 */
using System.Collections.Generic;
using System.Data;
namespace Web.BLL.Admin.Tem
{
    public class List
    {
        /// <summary>
        /// Built by the field initializer, so each List wrapper has its own data-access object.
        /// </summary>
        DAL.Admin.Tem.List LDAL = new DAL.Admin.Tem.List();
        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.Tem.List LModel)
        {
            return LDAL.ExistID(LModel);
        }

        /// <summary>
        /// 输入中文名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.Tem.List LModel)
        {
            return LDAL.Exist(LModel);
        }

        public Model.Admin.Tem.List Insert(Model.Admin.Tem.List LModel)
        {
            return LDAL.Insert(LModel);
        }

        public void UpdatePath(string id, string path)
        {
            // Returns nothing, so this layer gives the caller no sign of whether a row changed.
            LDAL.UpdatePath(id, path);
        }

        public int UpdateClassID(Model.Admin.Tem.List LModel)
        {
            // UpdateClassID and UpdateNoClassID both take the whole model and return the data
            // layer's int as is.
            return LDAL.UpdateClassID(LModel);
        }

        public int UpdateNoClassID(Model.Admin.Tem.List LModel)
        {
            return LDAL.UpdateNoClassID(LModel);
        }

        public int Delete(string ids)
        {
            // The ids parameter is passed on as a single string, without splitting or checking.
            return LDAL.Delete(ids);
        }

        public int DeleteOnClass(string ClassID)
        {
            return LDAL.DeleteOnClass(ClassID);
        }

        public void UpdateListLink(string listid)
        {
            // UpdateListLink works on one list id, and UpdateListLinkOnClass works on a class id;
            // neither returns a result.
            LDAL.UpdateListLink(listid);
        }

        public void UpdateListLinkOnClass(string ClassID)
        {
            LDAL.UpdateListLinkOnClass(ClassID);
        }

        /// <summary>
         /// 设置特殊列表
         /// </summary>
        public int SetIsSys(string ID, string IsSys)
        {
            return LDAL.SetIsSys(ID, IsSys);
        }

        /// <summary>
        /// 判断是否无栏目列表
        /// </summary>
        public int SetNoClassCss(string ID, string IsNoClassCss)
        {
            return LDAL.SetNoClassCss(ID, IsNoClassCss);
        }
        /// <param name="id">判断是否有值，有为返回一条</param>
        public List<Model.Admin.Tem.List> ReadList(string id)
        {
            return LDAL.ReadList(id);
        }

        /// <param name="ClassID">栏目ID</param>
        public List<Model.Admin.Tem.List> ReadClassList(string ClassID)
        {
            return LDAL.ReadClassList(ClassID);
        }

        public DataTable ReadClassList_DataTable(string ClassID)
        {
            return LDAL.ReadClassList_DataTable(ClassID);
        }

        /// <summary>
        /// 管理中，栏目或列表内容编辑中调用
        /// </summary>
        public List<Model.Admin.Tem.List> ReadList(string ClassID, string ListID, string ID)
        {
            // All three strings go to the data layer in the order received. ReadListNoID below
            // takes the same ClassID and ID but no ListID.
            return LDAL.ReadList(ClassID, ListID,ID);
        }

        /// <summary>
        /// 管理中，栏目或列表内容编辑中调用
        /// </summary>
        public List<Model.Admin.Tem.List> ReadListNoID(string ClassID, string ID)
        {
            return LDAL.ReadListNoID(ClassID, ID);
        }


        public string View(int PageSize, string ClassID)
        {
            return LDAL.View(PageSize, ClassID);
        }

        public Model.Admin.Tem.List ReadListTopOne(string ClassID)
        {
            return LDAL.ReadListTopOne(ClassID);
        }

        public Model.Admin.Tem.List Read(string id)
        {
            return LDAL.Read(id);
        }

        public List<Model.Admin.Tem.List> ReadOnListID(string ListID)
        {
            return LDAL.ReadOnListID(ListID); 
        }

        /// <summary>
        /// 读取不是无栏目列表
        /// </summary>
        public List<Model.Admin.Tem.List> ReadOnIsNoClssList(string Classid)
        {
            return LDAL.ReadOnIsNoClssList(Classid); 
        }

        public void SetCssTime(string ID)
        {
            // SetCssTime, SetCssModiTime and GetCssTime all key on the same ID. The two setters
            // return nothing, and GetCssTime returns the stored value as a string.
            LDAL.SetCssTime(ID);
        }

        public void SetCssModiTime(string ID)
        {
            LDAL.SetCssModiTime(ID);
        }

        public string GetCssTime(string ID)
        {
            return LDAL.GetCssTime(ID);
        }

        public List<Model.Admin.Tem.List> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return LDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public string ReadID(string Path, string ClassID)
        {
            // The argument order is Path first, then ClassID, and both are forwarded in that
            // order.
            return LDAL.ReadID(Path, ClassID);
        }

        public List<Model.Admin.Tem.List> ReadRelationList(string ListId)
        {
            return LDAL.ReadRelationList(ListId);
        }
    }
}
