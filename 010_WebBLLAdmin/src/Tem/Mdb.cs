/*
 * Forwards model (Mdb) management to one DAL.Admin.Tem.Mdb instance. The operations are existence
 * checks, insert, Udate, table name and title changes, deletes, a visibility setter, and reads
 * that include installed, enabled and first-installed lists. No call is checked, combined or
 * altered here. GetMdbID has two overloads, one taking only TableName and one also taking SqlLink,
 * and the argument count alone decides which data-layer overload runs.
 */
using System.Collections.Generic;
namespace Web.BLL.Admin.Tem
{
    public class Mdb
    {
        /// <summary>
        /// One data-access object per wrapper, created by the field initializer.
        /// </summary>
        DAL.Admin.Tem.Mdb MDAL = new DAL.Admin.Tem.Mdb();

        /// <summary>
        /// 输入ID判断是否存在
        /// </summary>
        public int ExistID(Model.Admin.Tem.Mdb MdbModel)
        {
            return MDAL.ExistID(MdbModel);
        }

        /// <summary>
        /// 输入中文名判断是否存在
        /// </summary>
        public int Exist(Model.Admin.Tem.Mdb MdbModel)
        {
            return MDAL.Exist(MdbModel);
        }

        public Model.Admin.Tem.Mdb Insert(Model.Admin.Tem.Mdb MdbModel)
        {
            return MDAL.Insert(MdbModel);
        }

        public int Udate(Model.Admin.Tem.Mdb MdbModel)
        {
            // Forwards to the data layer's method of the same name and returns its int unchanged.
            return MDAL.Udate(MdbModel);
        }

        public int UpdateTableName(string OldName, string Title, string NewName)
        {
            // Takes OldName, Title and NewName and forwards them in that same order. Swapping
            // OldName and NewName at a call site would compile and would not be caught here, since
            // all three are strings.
            return MDAL.UpdateTableName(OldName, Title, NewName);
        }

        public int UpdateTitle(string ID, string Title)
        {
            return MDAL.UpdateTitle(ID, Title);
        }
        public int Delete(string ids)
        {
            return MDAL.Delete(ids);
        }

        public Model.Admin.Tem.Mdb Read(string id)
        {
            return MDAL.Read(id);
        }

        public List<Model.Admin.Tem.Mdb> ReadlistAll()
        {
            return MDAL.ReadlistAll();
        }

        public string View(int PageSize, string issetup)
        {
            return MDAL.View(PageSize,issetup); 
        }

        public List<Model.Admin.Tem.Mdb> ReadList_NotRelation(string id, string sqllink)
        {
            // sqllink is handed through untouched together with id.
            return MDAL.ReadList_NotRelation(id, sqllink);
        }

        /// <summary>
        /// 读取已安装模型
        /// </summary>
        public List<Model.Admin.Tem.Mdb> Readlist_IsSetup()
        {
            return MDAL.Readlist_IsSetup();
        }

        /// <summary>
        /// 读取已安装模型森第一条数据
        /// </summary>
        public List<Model.Admin.Tem.Mdb> Readlist_IsSetupOne()
        {
            return MDAL.Readlist_IsSetupOne();
        }

        /// <summary>
        /// 读取已启用的模型
        /// </summary>
        public List<Model.Admin.Tem.Mdb> ReadList_IsView()
        {
            return MDAL.ReadList_IsView();
        }

        public string ReadMdbMessage(string Mdbname, string ShortName)
        {
            // Mdbname and ShortName are forwarded in order, and the data layer's string is
            // returned as is.
            return MDAL.ReadMdbMessage(Mdbname,ShortName);
        }

        public string GetMdbID(string TableName)
        { 
            return MDAL.GetMdbID(TableName);
        }

        public string GetShortName(string MdbID)
        {
            return MDAL.GetShortName(MdbID);
        }

        public string GetTableName(string ModelID)
        {
            return MDAL.GetTableName(ModelID);
        }

        public string GetMdbID(string TableName, string SqlLink)
        {
            return MDAL.GetMdbID(TableName,SqlLink);
        }

        public int SetIsView(string id, string IsView)
        {
            // IsView is a string, not a bool, so whatever text the caller gives reaches the data
            // layer unchanged.
            return MDAL.SetIsView(id, IsView);
        }

        public List<Model.Admin.Tem.Mdb> DataTableFileToModel(string FileNameSchema, string FileName)
        {
            // Takes the same FileNameSchema and FileName pair as the ReadTableFileNameToModel
            // methods on the other wrappers, though this one is named DataTableFileToModel.
            return MDAL.DataTableFileToModel(FileNameSchema, FileName);
        }
    }
}
