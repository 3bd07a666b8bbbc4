/*
 * Keeps admin notices for users. Each add and delete method reads the whole notice list through
 * ReadList under the key "Velbevio_TaskMess", decides from it what to insert or delete, and calls
 * ClearCache after writing. MessType marks four kinds: "0" plain notices and "1" script notices,
 * both sent to every user; "2" audit requests addressed to users or roles; and "3" rejection
 * notices for one user. GetRead filters the list for one user and role set and renders it as a
 * script call, deleting kinds "0" and "1" as they are shown.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;

using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Web.BLL;
using Base;
using Base.Cache;
using Base.Log;
using Base.Xml;
using Base.Fun;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// 任务消息TaskMess 的摘要说明
    /// </summary>
    public class TaskMess
    {
        #region 缓存
        /// <summary>
        /// 清除对应的缓存

        /// </summary>
        private static void ClearCache()
        {
            // Every add or delete of a notice ends here, so the next ReadList of "Velbevio_TaskMess"
            // reloads from storage.
            Base.Cache.Cache objCache = new Base.Cache.Cache();
            //清除对应的缓存

            objCache.clear("Velbevio_TaskMess");
            objCache.Dispose();

            Web.BLL.Admin.System.TaskMess objBLL = new Web.BLL.Admin.System.TaskMess();
            List<Web.Model.Admin.System.TaskMess> List = new List<Model.Admin.System.TaskMess>();
        }
        #endregion
        public static void Add_Basic(string Content)
        {
            Web.Model.Admin.System.TaskMess Model = new Model.Admin.System.TaskMess();
            Model.MessType = "0";
            Model.Content = Content;

            Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
            //删除过期消息
            List<Web.Model.Admin.System.TaskMess> MList = new List<Model.Admin.System.TaskMess>();
            MList = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
            if (MList.Count > 0)
            {
                MList = MList.FindAll(delegate(Web.Model.Admin.System.TaskMess tm) { return tm.MessType.Equals("0"); });
                if (MList.Count > 0)
                {
                    TimeSpan ts;
                    foreach (Web.Model.Admin.System.TaskMess tm in MList)
                    {
                        ts = DateTime.Now.Subtract(tm.AddTime);
                        // Only kind "0" notices older than 240 hours (ten days) are purged: one
                        // added 11 days ago has TotalHours 264 and is deleted, while one from 9
                        // days ago (216) stays.
                        if (ts.TotalHours > 240)
                        {
                            BLL.Delete(tm.ID);
                        }
                    }
                }
            }

            //给所有用户发送提示
            Web.BLL.Admin.Manager.Users objUsers = new Web.BLL.Admin.Manager.Users();
            List<Web.Model.Admin.Manager.Users> objUserList = objUsers.Readlist();
            // An empty user list inserts nothing, yet ClearCache still runs afterwards.
            foreach (Web.Model.Admin.Manager.Users _user in objUserList)
            {
                // One Model instance is reused; only UserID and a new 32-character ID change per
                // insert, so every user receives an identical copy of the notice.
                Model.UserID = _user.UserID.ToString();
                Model.ID = fun.GetGuidRandom(32, "2");
                BLL.Insert(Model);
            }
            ClearCache();
        }

        public static void Add_Js(string Content)
        {
            // Empty content returns at once, so nothing is purged, inserted or cleared.
            if (Content.Length > 0)
            {
                Web.Model.Admin.System.TaskMess Model = new Model.Admin.System.TaskMess();
                Model.MessType = "1";
                Model.Content = Content;

                Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
                //删除过期消息的同时，找出那些用户已经有此消息了
                List<Web.Model.Admin.System.TaskMess> MList = new List<Model.Admin.System.TaskMess>();
                MList = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
                Dictionary<string, string> UserTMList = new Dictionary<string, string>();
                if (MList.Count > 0)
                {
                    //找出所有Js消息
                    MList = MList.FindAll(delegate(Web.Model.Admin.System.TaskMess tm) { return tm.MessType.Equals("1"); });
                    if (MList.Count > 0)
                    {
                        foreach (Web.Model.Admin.System.TaskMess tm in MList)
                        {
                            //过滤掉相同消息
                            if (tm.Content.Equals(Model.Content))
                            {
                                if (!UserTMList.ContainsKey(tm.UserID))
                                {
                                    UserTMList.Add(tm.UserID, tm.UserID);
                                }
                            }
                            else
                            {
                                TimeSpan ts;
                                ts = DateTime.Now.Subtract(tm.AddTime);
                                if (ts.TotalHours > 240)
                                {
                                    BLL.Delete(tm.ID);
                                }
                            }
                        }
                    }
                }
                //找出那些没有此消息的用户
                Web.BLL.Admin.Manager.Users objUsers = new Web.BLL.Admin.Manager.Users();
                List<Web.Model.Admin.Manager.Users> objUserList = objUsers.Readlist();
                // Keeps users whose UserID string is not in UserTMList, so calling Add_Js twice
                // with the same text adds no second copy for users who still hold the first.
                objUserList = objUserList.FindAll(delegate(Web.Model.Admin.Manager.Users u) { return UserTMList.ContainsKey(u.UserID.ToString()) != true; });

                //给这些用户发送Js消息提示
                foreach (Web.Model.Admin.Manager.Users _user in objUserList)
                {
                    Model.UserID = _user.UserID.ToString();
                    Model.ID = fun.GetGuidRandom(32, "2");
                    BLL.Insert(Model);
                }
                UserTMList.Clear();
                ClearCache();
            }
        }
        /// <summary>
        /// 添加文章审核提示
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        /// <param name="ArtiContent"></param>
        /// <param name="UserID"></param>
        /// <param name="RoleID"></param>
        public static void Add_ArtiAudit(string Type, string ClassID, string ArtiID, string ArtiContent, List<string> UserID, List<string> RoleID)
        {
            Web.Model.Admin.System.TaskMess Model = null;
            Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();

            //删除同类型(审核/驳回)消息,提交审核时，如果以前审核过一次，则不发送提示
            Delete(Type, ClassID, ArtiID);
            // Null or empty lists are skipped. Each user ID and each role ID gets its own record,
            // so an article sent to two users and one role produces three inserts.
            if (UserID != null && UserID.Count > 0)
            {
                foreach (string _userid in UserID)
                {
                    // A new Model per recipient, unlike Add_Basic, so a record for a user never
                    // carries a RoleID and a record for a role never carries a UserID.
                    Model = new Web.Model.Admin.System.TaskMess();
                    Model.ID = fun.GetGuidRandom(32, "2");
                    Model.MessType = "2";
                    Model.Type = Type;
                    Model.ClassID = ClassID;
                    Model.UserID = _userid;
                    Model.ArtiID = ArtiID;
                    Model.Content = ArtiContent;
                    BLL.Insert(Model);
                }
            }
            if (RoleID != null && RoleID.Count > 0)
            {
                foreach (string _roleid in RoleID)
                {
                    Model = new Web.Model.Admin.System.TaskMess();
                    Model.ID = fun.GetGuidRandom(32, "2");
                    Model.MessType = "2";
                    Model.Type = Type;
                    Model.ClassID = ClassID;
                    Model.RoleID = _roleid;
                    Model.ArtiID = ArtiID;
                    Model.Content = ArtiContent;
                    BLL.Insert(Model);
                }
            }
            ClearCache();
        }
        /// <summary>
        /// 添加文章驳回提示

        /// </summary>
        /// <param name="ArtiContent">驳回原因</param>
        /// <param name="UserName">执行初次审核的用户名</param>
        public static void Add_ArtiRebut(string Type, string ClassID, string ArtiID, string ArtiContent, string UserName)
        {
            Web.BLL.Admin.Manager.Users objUsers = new Web.BLL.Admin.Manager.Users();
            List<Web.Model.Admin.Manager.Users> objUserList = objUsers.Readlist();
            // The match is on exact, case-sensitive UserName; if no user has that name, nothing is
            // inserted and the cache is untouched.
            Web.Model.Admin.Manager.Users _user = objUserList.Find(delegate(Web.Model.Admin.Manager.Users u) { return u.UserName.Equals(UserName); });
            if (_user != null)
            {
                string _UserID = _user.UserID.ToString();
                Web.Model.Admin.System.TaskMess Model = new Web.Model.Admin.System.TaskMess();
                Model.ID = fun.GetGuidRandom(32, "2");
                Model.MessType = "3";
                Model.Type = Type;
                Model.ClassID = ClassID;
                Model.ArtiID = ArtiID;
                Model.UserID = _UserID;
                Model.Content = ArtiContent;

                Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
                List<Web.Model.Admin.System.TaskMess> List = new List<Model.Admin.System.TaskMess>();
                List = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
                // The duplicate check ignores UserID: any existing kind "3" notice for the same
                // Type, ClassID and ArtiID blocks the insert, whoever it belongs to.
                Model.Admin.System.TaskMess taskMessModel = List.Find(delegate(Web.Model.Admin.System.TaskMess tm) { return tm.MessType.Equals("3") && tm.Type.Equals(Model.Type) && tm.ClassID.Equals(Model.ClassID) && tm.ArtiID.Equals(ArtiID); });
                if (taskMessModel == null)
                {
                    BLL.Insert(Model);
                    ClearCache();
                }
            }
        }
        /// <summary>
        /// 删除同类型已经审核过的消息
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        public static void Delete(string Type, string ClassID, string ArtiID)
        {
            Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
            List<Web.Model.Admin.System.TaskMess> List = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
            // Checking the cached list first means the business-layer delete and the cache clear
            // run only when at least one matching kind "2" or "3" notice exists.
            List = List.FindAll(delegate(Web.Model.Admin.System.TaskMess tm) { if ((tm.MessType.Equals("3") || tm.MessType.Equals("2")) && tm.Type.Equals(Type) && tm.ClassID.Equals(ClassID) && tm.ArtiID.Equals(ArtiID)) { return true; } else { return false; } });
            if (List.Count > 0)
            {
                BLL.Delete(Type, ClassID, ArtiID);
                ClearCache();
            }
        }

        /// <summary>
        /// 删除同类型已经审核过的消息
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void Delete(string Type, string ClassID)
        {
            Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
            List<Web.Model.Admin.System.TaskMess> List = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
            // Same test as the three-argument overload without ArtiID, so it matches notices for
            // every article under the class.
            List = List.FindAll(delegate(Web.Model.Admin.System.TaskMess tm) { if ((tm.MessType.Equals("3") || tm.MessType.Equals("2")) && tm.Type.Equals(Type) && tm.ClassID.Equals(ClassID)) { return true; } else { return false; } });
            if (List.Count > 0)
            {
                BLL.Delete(Type, ClassID);
                ClearCache();
            }
        }
        /// <summary>
        /// 删除被驳回提示

        /// </summary>
        public static void Del_ArtiRebut(string Type, string ClassID, string ArtiID)
        {
            Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
            List<Web.Model.Admin.System.TaskMess> List = new List<Model.Admin.System.TaskMess>();
            List = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
            // Find returns only the first match, so each call deletes at most one rejection
            // notice.
            Web.Model.Admin.System.TaskMess Model = List.Find(delegate(Web.Model.Admin.System.TaskMess tm) { return tm.MessType.Equals("3") && tm.Type.Equals(Type) && tm.ClassID.Equals(ClassID) && tm.ArtiID.Equals(ArtiID); });
            if (Model != null)
            {
                BLL.Delete(Model.ID);
                ClearCache();
            }
        }

        /// <summary>
        /// 输出对应的消息
        /// </summary>
        public static string GetRead(string UserID, string RoleID)
        {
            string Result = "";
            Web.BLL.Admin.System.TaskMess BLL = new BLL.Admin.System.TaskMess();
            List<Web.Model.Admin.System.TaskMess> List = new List<Model.Admin.System.TaskMess>();
            List = BLL.ReadList("Velbevio_TaskMess", SiteInfo.CacheTime);
            if (List.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                // Keyed by "Type-ClassID-ArtiID", so audit notices for one article that reach this
                // user both by UserID and by role are rendered once.
                Dictionary<string, string> IJsDir = new Dictionary<string, string>();
                foreach (Web.Model.Admin.System.TaskMess tm in List)
                {
                    switch (tm.MessType)
                    {
                        // Case "0" has no statements of its own, so it falls into case "1" and
                        // both kinds are filtered and rendered the same way.
                        case "0"://基础提示

                        case "1"://Js提示，弹出页面

                            //过滤非本人消息
                            if ((tm.UserID.Equals(UserID) || (!string.IsNullOrEmpty(tm.RoleID) && ("," + RoleID + ",").Contains("," + tm.RoleID + ","))) != true)
                            {
                                continue;
                            }
                            // Content is URL-encoded, so a quote in the text is written as %22 and
                            // does not end the quoted value; Type, ClassID and ArtiID are written
                            // as they are.
                            sb.Append("{\"MessType\":\"" + tm.MessType + "\",\"Type\":\"\",\"ClassID\":\"\",\"ArtiID\":\"\",\"Content\":\"" + HttpUtility.UrlEncode(tm.Content) + "\"},");
                            //删除消息
                            BLL.Delete(tm.ID);
                            ClearCache();
                            break;
                        case "2"://审核提示

                            //过滤非本人消息
                            if ((tm.UserID.Equals(UserID) || ("," + RoleID + ",").Contains("," + tm.RoleID + ",")) != true)
                            {
                                continue;
                            }

                            if (IJsDir.ContainsKey(tm.Type + "-" + tm.ClassID + "-" + tm.ArtiID))
                            {
                                continue;
                            }
                            IJsDir.Add(tm.Type + "-" + tm.ClassID + "-" + tm.ArtiID, "");
                            sb.Append("{\"MessType\":\"" + tm.MessType + "\",\"Type\":\"" + tm.Type + "\",\"ClassID\":\"" + tm.ClassID + "\",\"ArtiID\":\"" + tm.ArtiID + "\",\"Content\":\"" + HttpUtility.UrlEncode(tm.Content) + "\"},");

                            break;
                        case "3"://驳回提示

                            // Rejection notices are matched on UserID only; the caller's roles are
                            // not consulted.
                            if (tm.UserID.Equals(UserID) == false)
                            {
                                continue;
                            }
                            sb.Append("{\"MessType\":\"" + tm.MessType + "\",\"Type\":\"" + tm.Type + "\",\"ClassID\":\"" + tm.ClassID + "\",\"ArtiID\":\"" + tm.ArtiID + "\",\"Content\":\"" + HttpUtility.UrlEncode(tm.Content) + "\"},");
                            break;
                    }
                }
                // Each entry ends with a comma, which is trimmed before wrapping, giving a script
                // element that calls AutoTask([{...},{...}]); when nothing matched this user the
                // empty string is returned.
                if (sb.Length > 0)
                {
                    Result = "<script type=\"text\"";
                    Result += "/javascript" + "\">";
                    Result += "AutoTask([" + sb.ToString().TrimEnd(',') + "]);";
                    Result += "<" + "/script>";
                }
                else
                {
                    Result = "";
                }
            }
            return Result;
        }
    }

}
