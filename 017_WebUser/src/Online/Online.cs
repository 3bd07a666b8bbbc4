/*
 * Keeps one row per visitor in the All_UserOnline table with the current page, IP, session ID and
 * last-seen time, and purges rows that have gone stale. OnLine first checks a Session helper. It
 * then finds the visitor's row, by numeric user ID for members or by IP plus session ID with
 * userid 0 for guests, and inserts a row if none exists or updates it otherwise. The time of the
 * last purge is kept in the application-wide "deleteusertime" entry, which all requests share. A
 * purge runs only after that time plus the timeout has passed, and the entry is then reset.
 */
using System;
using System.Web;
using Base.DataBase;
using Base.Fun;

namespace WebUser.Online
{
    public class Online
    {
        /// <summary>
        /// 记录在线时长
        /// </summary>
        /// <param name="useronlinetime">在线离线时长</param>
        public static void OnLine(int useronlinetime)
        {
            // Tracking continues only when PreventRefresh returns true; a false result skips both
            // the row update and the purge for this call.
            if (Session.PreventRefresh(60, "iis_online_users_count"))
            {
            }
            else
            {
                return;
            }
            // Any timeout below 60 seconds, including zero or a negative value, is raised to 60,
            // so rows survive at least one minute after their last update.
            if (useronlinetime < 60)
            {
                useronlinetime = 60;
            }
            string UserID = WebLogin.Login.UserLogin().UserID;

            string sqstr;
            // A non-numeric ID means no logged-in user, so the visitor is stored as guest 0 and
            // matched by IP and session ID instead.
            if (!fun.pnumeric(UserID))
            {
                UserID = "0";
                sqstr =
               "Select top 1 userid from [All_UserOnline] where (IP=N'" + fun.NoCon(fun.GetRealIP()) + "' and sessionid='" +
               HttpContext.Current.Session.SessionID + "') and userid=0";
            }
            else
            {
                sqstr = "Select top 1 userid from [All_UserOnline] where userid=" + UserID;
            }
            var conn = new Base.Conn.Database();

            // A non-numeric result means no matching row was found, which selects the insert
            // branch below.
            string onlineuserid = conn.GetValue(sqstr).ToString();
            string Systemurl = "";
            Systemurl = fun.NoCon(Fetch.CurrentPath);
            // Caps the stored URL at 500 characters.
            if (Systemurl.Length > 500)
            {
                Systemurl = Systemurl.Substring(0, 500);
            }
            if (!fun.pnumeric(onlineuserid))
            {
                conn.ExeSql(
                    "insert into [All_UserOnline](acturl,lasttime,ComeTime,IP,Userid,sessionid) values('" + Systemurl + "'," +
                    Difference.Time_GetTimeFormat("") + "," + Difference.Time_GetTimeFormat("") + ",N'" +
                    fun.NoCon(fun.GetRealIP()) + "'," + UserID + ",'" + HttpContext.Current.Session.SessionID + "')");
            }
            else
            {
                if (fun.pnumeric(UserID))
                {
                    conn.ExeSql("update [All_UserOnline] set acturl='" + Systemurl + "',lasttime=" +
                                Difference.Time_GetTimeFormat("") + ",IP=N'" + fun.NoCon(fun.GetRealIP()) + "',Userid=" + UserID
                                + ",sessionid='" + HttpContext.Current.Session.SessionID + "' where userid=" + UserID);
                }
                else
                {
                    conn.ExeSql("update [All_UserOnline] set acturl='" + Systemurl + "',lasttime=" +
                                Difference.Time_GetTimeFormat("") + ",Userid=" + UserID +
                                " where (IP=N'" + fun.NoCon(fun.GetRealIP()) + "' and sessionid='" +
                                HttpContext.Current.Session.SessionID + "') and userid=0");
                }
            }
            string DeleteTime = Application.GetApplication("deleteusertime");
            if (fun.IsDate(DeleteTime))
            {
                DateTime Time = DateTime.Now;
                // Example: with the last purge at 10:00:00 and a timeout of 300, this gives
                // 10:05:00; earlier requests skip the purge, and the first later one deletes rows
                // whose lasttime is more than 300 seconds old.
                DateTime time = DateTime.Parse(DeleteTime).AddSeconds(useronlinetime);
                if (time < Time)
                {
                    conn.ExeSql("Delete from [All_UserOnline] where " +
                        Difference.Time_GetDatediff("", Difference.Time_DateDiffParameter.DateSecond,
                                                    "lasttime", Difference.Time_GetTimeFormat("")) + ">" +
                        useronlinetime
                        );

                    // Locking keeps concurrent requests from interleaving writes to the shared
                    // entry.
                    HttpContext.Current.Application.Lock();
                    HttpContext.Current.Application["deleteusertime"] = DateTime.Now.ToString();
                    HttpContext.Current.Application.UnLock();
                }
            }
            else
            {
                // If the entry is missing or is not a date, as on the first call, it is set to now
                // and no purge happens on this call.
                HttpContext.Current.Application.Lock();
                HttpContext.Current.Application["deleteusertime"] = DateTime.Now.ToString();
                HttpContext.Current.Application.UnLock();
            }
            conn.Dispose();

        }


    }
}
