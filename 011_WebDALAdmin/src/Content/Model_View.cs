/*
 * Stores per-user view settings in the prefixed Content_Model_View table. Each row is keyed by
 * Type, ListType, UserID, ClassID and IsType and carries a Field and a Width. No statement uses
 * parameters. Every key value is first passed through SafeIdList, which lets through only integer
 * or integer-list text and turns anything else into NULL. Width, the only free-text column, is
 * quoted with its single quotes doubled. Each method opens its own Database and disposes it before
 * returning.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Base.Conn;
using Base.Error;
using Web.Model.Admin.Content;

namespace Web.DAL.Admin.Content
{
    public class  Model_View
    {
        public int Insert(Web.Model.Admin.Content.Model_View ViewModel)
        {
            Database db = new Database();
            // Key columns that fail the check are inserted as NULL. A null Width is stored as an
            // empty string. For example, Width "a'b" becomes 'a''b' in the SQL.
            int result = db.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_View") + "]([Type],[ListType],[UserID],[ClassID],[Field],[Width],[IsType]) VALUES (" + SafeIdList(ViewModel.Type) + "," + SafeIdList(ViewModel.ListType) + "," + SafeIdList(ViewModel.UserID) + "," + SafeIdList(ViewModel.ClassID) + "," + SafeIdList(ViewModel.Field) + ",'" + (ViewModel.Width ?? "").Replace("'", "''") + "'," + SafeIdList(ViewModel.IsType) + ")");
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Looks up the Field of a row matching all six values, which lets a caller test whether
        /// that exact field setting is already stored.
        /// </summary>
        public String FieldIDClose(Web.Model.Admin.Content.Model_View ViewModel)
        {
            string result = "";
            Database db = new Database();
            result = db.GetValue("SELECT [Field] FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] where [classid]=" + SafeIdList(ViewModel.ClassID) + " and [Type]=" + SafeIdList(ViewModel.Type) + " and [ListType]=" + SafeIdList(ViewModel.ListType) + " and [Userid]=" + SafeIdList(ViewModel.UserID) + " and [Field]=" + SafeIdList(ViewModel.Field) + " and [istype]=" + SafeIdList(ViewModel.IsType)).ToString();
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Only the first matching row is used. Its Field and Width are written into the passed
        /// object, which is returned; with no match, the object comes back unchanged.
        /// </summary>
        public Web.Model.Admin.Content.Model_View ReadList(Web.Model.Admin.Content.Model_View ViewModel)
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            dt = db.GetData("Select [Field],[Width] From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Type]=" + SafeIdList(ViewModel.Type) + " and [ListType]=" + SafeIdList(ViewModel.ListType) + " and [Userid]=" + SafeIdList(ViewModel.UserID) + " and [ClassID]=" + SafeIdList(ViewModel.ClassID) + " and [IsType]=" + SafeIdList(ViewModel.IsType));
            if (dt.Rows.Count > 0)
            {
                ViewModel.Field = dt.Rows[0][0].ToString();
                ViewModel.Width = dt.Rows[0][1].ToString();
            }
            dt.Dispose();
            db.Dispose();
            return ViewModel;
        }

        /// <summary>
        /// Removes the settings of every user for one ClassID, Type and ListType.
        /// </summary>
        public int Delete(string ClassID, string Type, string ListType)
        {
            Database db = new Database();
            int result = db.GetRowCount("Delete FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [ClassID]=" + SafeIdList(ClassID) + " and [Type]=" + SafeIdList(Type) + " and [ListType]=" + SafeIdList(ListType));
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Field may be a comma-separated list, and every row holding any of those fields is
        /// removed, whoever the user is.
        /// </summary>
        public int Delete(string Field)
        {
            Database db = new Database();
            int result = db.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Field] in(" + SafeIdList(Field) + ")");
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Like the three-key Delete, but limited to one UserID, so other users' settings stay.
        /// </summary>
        public int Delete_User(string ClassID, string Type, string ListType, string UserID)
        {
            Database db = new Database();
            int result = db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIdList(Type) + " and [ClassID]=" + SafeIdList(ClassID) + " and [UserID]=" + SafeIdList(UserID) + " and [ListType]=" + SafeIdList(ListType));
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Narrows Delete_User further by IsType, so only that kind of setting is removed for the
        /// user.
        /// </summary>
        public int Delete_1(Web.Model.Admin.Content.Model_View ViewModel)
        {
            Database db = new Database();
            int result = db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIdList(ViewModel.Type) + " and [ClassID]=" + SafeIdList(ViewModel.ClassID) + " and [UserID]=" + SafeIdList(ViewModel.UserID) + " and [IsType]=" + SafeIdList(ViewModel.IsType) + " and [ListType]=" + SafeIdList(ViewModel.ListType));
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Removes only the listed Field values within one user's Type, ClassID, IsType and
        /// ListType. Field may hold several comma-separated IDs.
        /// </summary>
        public int Delete_2(Web.Model.Admin.Content.Model_View ViewModel)
        {
            Database db = new Database();
            int result = db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIdList(ViewModel.Type) + " and [Field] in (" + SafeIdList(ViewModel.Field) + ") and [ClassID]=" + SafeIdList(ViewModel.ClassID) + " and [UserID]=" + SafeIdList(ViewModel.UserID) + " and [IsType]=" + SafeIdList(ViewModel.IsType) + " and [ListType]=" + SafeIdList(ViewModel.ListType));
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Deletes the listed Field values for the five keys taken from ViewModel. Field may be a
        /// comma-separated list.
        /// </summary>
        public int Delete_3(Web.Model.Admin.Content.Model_View ViewModel)
        {
            Database db = new Database();
            int result = db.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIdList(ViewModel.Type) + " and [Field] in (" + SafeIdList(ViewModel.Field) + ") and [ClassID]=" + SafeIdList(ViewModel.ClassID) + " and [UserID]=" + SafeIdList(ViewModel.UserID) + " and [IsType]=" + SafeIdList(ViewModel.IsType) + " and [ListType]=" + SafeIdList(ViewModel.ListType));
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Uses the same filter as ReadList(ViewModel), so it removes exactly the rows that method
        /// reads from.
        /// </summary>
        public int Delete_4(Web.Model.Admin.Content.Model_View ViewModel)
        {
            Database db = new Database();
            int result = db.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Type]=" + SafeIdList(ViewModel.Type) + " and [ListType]=" + SafeIdList(ViewModel.ListType) + " and [Userid]=" + SafeIdList(ViewModel.UserID) + " and [ClassID]=" + SafeIdList(ViewModel.ClassID) + " and [IsType]=" + SafeIdList(ViewModel.IsType));
            db.Dispose(); 
            return result;
        }

        /// <summary>
        /// Lists each distinct user that has settings for one ClassID, Type and ListType. Each
        /// model is filled only in UserID.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_View> ReadListUserID(string Type, string ClassID, string ListType)
        {
            List<Web.Model.Admin.Content.Model_View> ModelList = new List<Web.Model.Admin.Content.Model_View>();
            Database db = new Database();
            DataTable dt = new DataTable();
            dt = db.GetData("SELECT distinct [UserID] FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [ClassID]=" + SafeIdList(ClassID) + " and [Type]=" + SafeIdList(Type) + " and [ListType]=" + SafeIdList(ListType));
            // The connection can be released before the loop because the DataTable already holds
            // the rows in memory.
            db.Dispose();
            Web.Model.Admin.Content.Model_View Model = null;
            foreach (DataRow dr in dt.Rows)
            {
                Model = new Web.Model.Admin.Content.Model_View();
                Model.UserID = dr["UserID"].ToString() ;
                ModelList.Add(Model);
            }
            dt.Dispose(); 
            return ModelList;
        }

        /// <summary>
        /// Returns each distinct user holding any of the listed Field values.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_View> ReadListUserID(string Field)
        {
            List<Web.Model.Admin.Content.Model_View> ModelList = new List<Web.Model.Admin.Content.Model_View>();
            Database db = new Database();
            DataTable dt = new DataTable();
            dt = db.GetData("Select distinct [UserID] From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Field] in(" + SafeIdList(Field) + ")");
            db.Dispose();
            Web.Model.Admin.Content.Model_View Model = null;
            foreach (DataRow dr in dt.Rows)
            {
                Model = new Web.Model.Admin.Content.Model_View();
                Model.UserID = dr["UserID"].ToString();
                ModelList.Add(Model);
            }
            dt.Dispose(); 
            return ModelList;
        }

        public  List<Web.Model.Admin.Content.Model_View> ReadListOnUserID(string UserID)
        {
            List<Web.Model.Admin.Content.Model_View> ModelList = new List<Web.Model.Admin.Content.Model_View>();
            Database db = new Database();
            // Gives one row per distinct ClassID, ListType and Type combination the user has
            // saved.
            DataTable dt = db.GetData("Select distinct [classid],[ListType],[Type] From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [userid]=" + SafeIdList(UserID));
            db.Dispose();
            Web.Model.Admin.Content.Model_View Model = null;
            foreach (DataRow dr in dt.Rows)
            {
                Model = new Web.Model.Admin.Content.Model_View();
                // The column is selected as classid. DataRow lookup falls back to a
                // case-insensitive match, so "ClassID" finds it.
                Model.ClassID = dr["ClassID"].ToString();
                Model.ListType = dr["ListType"].ToString();
                Model.Type = dr["Type"].ToString();
                ModelList.Add(Model);
            }
            dt.Dispose(); 
            return ModelList;
        }

        /// <summary>
        /// Returns every saved field of one user's view with its Width and IsType, one model per
        /// row. No match gives an empty list.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_View> ReadList(string ListType, string Type, string ClassID, string UserId )
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            dt = db.GetData("SELECT [Field],[Width],[IsType] FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [ListType]=" + SafeIdList(ListType) + " and [Type]=" + SafeIdList(Type) + " and [UserId]=" + SafeIdList(UserId) + " and [ClassID]=" + SafeIdList(ClassID));
            db.Dispose();
            List<Web.Model.Admin.Content.Model_View> ViewModel = new List<Web.Model.Admin.Content.Model_View>();
            Web.Model.Admin.Content.Model_View Model;
            foreach (DataRow dr in dt.Rows)
            {
                Model = new Web.Model.Admin.Content.Model_View();
                Model.Field = dr["Field"].ToString();
                Model.Width = dr["Width"].ToString();
                Model.IsType = dr["IsType"].ToString();
                ViewModel.Add(Model);
            }
            dt.Dispose();
            return ViewModel;
        }

        private static string SafeIdList(string ids)
        {
            // Same check as in the sort access class. For example, "5" or "1, 2" passes, while
            // null, "" or any text with other characters becomes NULL.
            if (ids != null && Regex.IsMatch(ids, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$"))
            {
                return ids;
            }
            return "NULL";
        }
	}
}
