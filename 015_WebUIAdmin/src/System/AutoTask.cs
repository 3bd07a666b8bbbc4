/*
 * Schedules automatic tasks, both general ones and the generation plans of categories and
 * specials, which are stored with Type offset by 2. SetNextTime parses a task's URL-encoded XML
 * AutoTime and works out the next run as a "yyyy-MM-dd HH:mm:ss" string, or an empty string when
 * no time results. Update, isRun and HtmlCreateHtml store that result through the BLL. isRun
 * decides whether a task is due and, when it is, marks it "1" together with its next time.
 * CategorySpecialAutoTask renders the editor markup, and SaveCategorySpecialAutoTask wraps the
 * editor's posted AutoTime value in a timecontent node and saves it.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using Base;
using static Base.Conn.Json;
using Base.Fun;
using Base.Time;
using Base.Xml;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.Language;
namespace Web.UI.Admin.System
{
    public class AutoTask
    {
        /// <summary>
        /// Each AutoTask object has one BLL instance, which the instance methods Update and Read
        /// share.
        /// </summary>
        private Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();

        /// <summary>
        /// 设置下次执行时间调试使用
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public static string SetNextTime(Web.Model.Admin.System.AutoTask ATModel)
        {
            // The site's real directory is used as the path for the cleanup calls.
            return SetNextTime(ATModel, Base.Fun.Management.RealDirectory());
        }
        /// <summary>
        /// 设置下次执行时间
        /// </summary>
        /// <param name="ATModel">任务</param>
        /// <returns>时间</returns>
        public static string SetNextTime(Web.Model.Admin.System.AutoTask ATModel, string Path)
        {
            // This stays empty unless a rule below yields a time, and Update, isRun and
            // HtmlCreateHtml store an empty result as the run time too.
            string NextTime = "";//下次执行时间
            //判断是不是已执行了

            if (ATModel.Run == "0")
            {
                // Only a task whose Run is "0" gets a new time. A RunTime that is set but is not a
                // date also ends here with an empty result.
                if (!string.IsNullOrEmpty(ATModel.RunTime) && !Base.Fun.fun.IsDate(ATModel.RunTime))
                {
                    return NextTime;
                }
                DateTime now = DateTime.Now;
                if (!string.IsNullOrEmpty(ATModel.AutoTime))
                {
                    // AutoTime is URL-decoded before parsing. Its optional del node holds the
                    // cleanup value and its timecontent node holds the schedule.
                    Base.Xml.XmlHelper xm = new Base.Xml.XmlHelper("", HttpUtility.UrlDecode(ATModel.AutoTime));
                    string delsycms = HttpUtility.UrlDecode(xm.GetValue("del"));
                    // Cleanup happens as a side effect of computing the time: Type "0" calls
                    // DataBase.DelDay and Type "1" calls WebFile.DelDay, each with the del value
                    // and Path. Category and special tasks saved in this class use Type plus 2, so
                    // with a non-negative Type they reach neither branch.
                    switch (ATModel.Type)
                    {
                        case "0":
                            if (!string.IsNullOrEmpty(delsycms))
                            {
                                DataBase.DelDay(delsycms,Path);
                            }
                            break;
                        case "1":
                            if (!string.IsNullOrEmpty(delsycms))
                            {
                                Web.UI.Admin.NoTable.WebFile.DelDay(delsycms, Path);
                            }
                            break;
                    }
                    string timecontent = HttpUtility.UrlDecode(xm.GetValue("timecontent"));
                    if (string.IsNullOrEmpty(timecontent))
                    {
                        // When there is no timecontent node, the whole decoded AutoTime is taken
                        // as the schedule XML.
                        timecontent = HttpUtility.UrlDecode(ATModel.AutoTime);
                    }
                    xm.Dispose();
                    if (!string.IsNullOrEmpty(timecontent))
                    {
                        xm = new Base.Xml.XmlHelper("", timecontent);
                        // In the schedule node, name selects week or day mode. daycontent holds
                        // the allowed weekday numbers in week mode and a day count in day mode.
                        // minute selects loop or time, and minutecontent holds an interval in
                        // minutes or a clock time.
                        string name = HttpUtility.UrlDecode(xm.GetAttributeValue("velbevio", "name"));
                        string day = HttpUtility.UrlDecode(xm.GetAttributeValue("velbevio", "daycontent"));
                        string minute = HttpUtility.UrlDecode(xm.GetAttributeValue("velbevio", "minute"));
                        string minutecontent = HttpUtility.UrlDecode(xm.GetAttributeValue("velbevio", "minutecontent"));
                        switch (name)
                        {
                            case "week":
                                switch (minute)
                                {
                                    case "loop":
                                        int m = 0;
                                        // In loop mode the default interval is minutecontent, or 0
                                        // when that is not a number.
                                        int.TryParse(minutecontent, out m);
                                        int listlen = xm.GetNodeListLength("velbevio/item");
                                        int hh = int.Parse(now.ToString("HH"));
                                        // Each item has an hour range in its value attribute, such
                                        // as "8-18", and a minute count as its text. When the
                                        // current hour falls inside the range, both ends included,
                                        // that count replaces the default. Because the walk runs
                                        // backwards, the first matching item in document order
                                        // wins.
                                        for (int i = listlen - 1; i >= 0; i--)
                                        {
                                            string nn = HttpUtility.UrlDecode(xm.GetAttributeValue("velbevio/item", i, "value"));
                                            string hn = HttpUtility.UrlDecode(xm.GetValue("velbevio/item", i));
                                            if (!string.IsNullOrEmpty(nn) && nn.Contains("-") && fun.pnumeric(hn))
                                            {
                                                string[] nnlist = nn.Split('-');
                                                if (int.Parse(nnlist[0].IsZero()) <= hh && int.Parse(nnlist[1].IsZero()) >= hh)
                                                {
                                                    m = int.Parse(hn);
                                                    // If TimeBad holds between today at the range's end
                                                    // hour (with the current minutes and seconds) and
                                                    // now plus the interval, the interval becomes one
                                                    // more than TimeBad's count from the current minute
                                                    // to the end hour's :59:59.
                                                    if (DateTime.Parse(now.ToString("yyyy-MM-dd " + nnlist[1] + ":mm:ss")).TimeBad(now.AddMinutes(m)))
                                                    {
                                                        m = now.ToString("yyyy-MM-dd HH:mm:00").TimeBad(now.ToString("yyyy-MM-dd") + " " + nnlist[1] + ":59:59") + 1;
                                                    }
                                                }
                                            }
                                        }

                                        // An interval that is not positive gives no next time.
                                        if (m <= 0)
                                        {
                                            break;
                                        }
                                        now = now.AddMinutes(m);
                                        // If the moved time falls on an allowed weekday, it is
                                        // used as it is. The weekday number is matched as a
                                        // substring of daycontent.
                                        if (day.Contains(fun.Week2Int(now).ToString()))
                                        {
                                            NextTime = now.ToString("yyyy-MM-dd HH:mm:ss");
                                            break;
                                        }
                                        int o = 1;
                                        // Otherwise at most nine further days are tried. The first
                                        // allowed day is used at 00:00:01, and if none matches the
                                        // result stays empty.
                                        while (!day.Contains(fun.Week2Int(now).ToString()) && o < 10)
                                        {
                                            now = now.AddDays(1);
                                            o++;
                                        }
                                        if (o >= 10)
                                        {
                                            break;
                                        }
                                        NextTime = now.ToString("yyyy-MM-dd") + " 00:00:01";
                                        break;
                                    case "time":

                                        // In time mode, the search starts from tomorrow when
                                        // TimeBad does not hold between now and today at the
                                        // minutecontent clock time.
                                        if (!now.TimeBad(DateTime.Parse(now.ToString("yyyy-MM-dd") + " " + minutecontent + ":00")))
                                        {
                                            now = now.AddDays(1);
                                        }
                                        if (day.Contains(fun.Week2Int(now).ToString()))
                                        {
                                            NextTime = now.ToString("yyyy-MM-dd") + " " + minutecontent + ":00";
                                            break;
                                        }
                                        int p = 1;
                                        // At most nine further days are tried, and the result
                                        // keeps the minutecontent clock time on the first allowed
                                        // weekday.
                                        while (!day.Contains(fun.Week2Int(now).ToString()) && p < 10)
                                        {
                                            now = now.AddDays(1);
                                            p++;
                                        }
                                        if (p >= 10)
                                        {
                                            break;
                                        }
                                        NextTime = now.ToString("yyyy-MM-dd") + " " + minutecontent + ":00";
                                        break;
                                }
                                break;
                            case "day":
                                // Day mode moves ahead by daycontent days, and int.Parse throws if
                                // that is not a whole number. Only minute "time" gives a result,
                                // at minutecontent on that date.
                                now = now.AddDays(int.Parse(day));
                                switch (minute)
                                {
                                    case "time":
                                        NextTime = now.ToString("yyyy-MM-dd") + " " + minutecontent + ":00";
                                        break;
                                }
                                break;
                        }
                        xm.Dispose();
                    }
                    xm = null;

                }
            }
            return NextTime;
        }

        public void Update(Web.Model.Admin.System.AutoTask ATModel)
        {
            // A non-empty AutoTime saves the task, inserting it when Update changed no row, and
            // then stores a freshly computed next run time.
            if (ATModel.AutoTime.Length > 0)
            {
                if (ATBLL.Update(ATModel) == 0)
                {
                    ATBLL.Insert(ATModel);
                }

                // This overload uses the site's real directory and yields a time only when the
                // model's Run is "0".
                ATModel.RunTime = SetNextTime(ATModel);
                ATBLL.UpdateRunTime(ATModel, ATModel.RunTime);
            }
            else
            {
                // An empty AutoTime removes the task: by ID when the ID is numeric, otherwise by
                // Type and ClassID.
                if (fun.pnumeric(ATModel.ID))
                {
                    ATBLL.Delete(ATModel.ID);
                }
                else
                {
                    // Delete(Type, ClassID) 删除的是 Type+2 的行（栏目、专题的偏移），这里传 Type-2 删除本类型
                    ATBLL.Delete(int.Parse(ATModel.Type) - 2, ATModel.ClassID);
                }
            }
        }

        public Web.Model.Admin.System.AutoTask Read(Web.Model.Admin.System.AutoTask ATModel)
        {
            // ReadRunTime, HtmlCreateHtml and CategorySpecialAutoTask call this with a model that
            // carries only Type and ClassID.
            return ATBLL.Read(ATModel);
        }

        public static Web.Model.Admin.System.AutoTask Read(string ID)
        {
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            return bll.Read(ID);
        }

        public static string ReadRunTime(string Type, string ClassID, string str)
        {
            // Appends the next run time in brackets to str. str comes back unchanged when there is
            // no task or its RunTime is not a date.
            string st = str;
            AutoTask at = new AutoTask();
            Web.Model.Admin.System.AutoTask Model = at.Read(new Web.Model.Admin.System.AutoTask("", Type, ClassID, "", ""));
            if (Model != null && !string.IsNullOrEmpty(Model.RunTime) && fun.IsDate(Model.RunTime))
            {
                DateTime now = DateTime.Now;
                DateTime run = DateTime.Parse(Model.RunTime);
                st += "【";
                // Year, month and day each appear only when they differ from now, so a run later
                // today shows just the time.
                if (now.Year != run.Year)
                {
                    st += run.Year.ToString() + Web.Language.Language.getKeyValue("年");
                }
                if (now.Month != run.Month)
                {
                    st += run.Month.ToString() + Web.Language.Language.getKeyValue("月");
                }
                if (now.Day != run.Day)
                {
                    st += run.Day.ToString() + Web.Language.Language.getKeyValue("日");
                }
                // The time pattern comes from the language table, and the minutes are left out on
                // the hour.
                if (run.Minute != 0)
                {
                    st += run.ToString(Web.Language.Language.getKeyValue("HH点mm分"));
                }
                else
                {
                    st += run.ToString(Web.Language.Language.getKeyValue("HH点"));
                }
                st += "】";
            }
            return st;
        }

        /// <summary>
        /// 是否运行任务，返回值是是否运行，若运行则生成下次计划任务时间
        /// </summary>
        /// <param name="at"></param>
        /// <returns></returns>
        public static bool isRun(Web.Model.Admin.System.AutoTask at,string webPath)
        {
            bool flag = false;
            // A task whose Run is "2" is never due.
            if (at.Run != "2")
            {
                // A task with no RunTime is due at once.
                if (string.IsNullOrEmpty(at.RunTime))
                {
                    flag = true;
                }
                else
                {
                    if (at.Run == "0")
                    {
                        if (DateTime.Parse(at.RunTime).TimeBad(DateTime.Now))
                        {
                            flag = true;
                        }
                    }
                    else if (at.Run == "1")
                    {
                        // A task already marked "1" is due again only when TimeBad, in hours,
                        // between its RunTime and now exceeds 12.
                        if (at.RunTime.TimeBad(DateTime.Now.ToString(), "时") > 12)
                        {
                            flag = true;
                        }
                    }
                }
                if (flag)
                {
                    // The next time is computed before Run is set to "1", because SetNextTime
                    // returns an empty string for any Run other than "0". The new state and time
                    // are then saved through SetRun.
                    string RunTime = SetNextTime(at, webPath);
                    at.Run = "1";
                    at.RunTime = RunTime;
                    Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
                    bll.SetRun(at.ID, 1, at.RunTime);
                }
            }
            return flag;
        }

        public static void HtmlCreateHtml(int Type, string ClassID)
        {
            Web.Model.Admin.System.AutoTask atmodel = new Web.Model.Admin.System.AutoTask();
            if (!string.IsNullOrEmpty(ClassID))
            {
                // ClassID may list several ids separated by commas, and empty entries are skipped.
                string[] str = ClassID.Split(',');
                foreach (string sr in str)
                {
                    if (!string.IsNullOrEmpty(sr))
                    {
                        // One model is reused as the lookup key for every id, with only Type
                        // (offset by 2) and ClassID changing.
                        atmodel.Type = (Type + 2).ToString();
                        atmodel.ClassID = sr;
                        // The stored task supplies its own Run and AutoTime values. A running or
                        // stopped task keeps the time that Web.Task gave it.
                        Web.Model.Admin.System.AutoTask stored = new AutoTask().Read(atmodel);
                        if (stored.Run != "0")
                        {
                            continue;
                        }
                        // The next time is computed from the stored task using the site's real
                        // directory and written back.
                        string RunTime = SetNextTime(stored);
                        Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
                        bll.UpdateRunTime(stored, RunTime);
                    }
                }
            }
        }

        /// <summary>
        /// 删除栏目、专题的定时任务
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void DelCategorySpecialAutoTask(int Type, string ClassID)
        {
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            // Type is passed without the +2 offset because this BLL overload applies the offset
            // itself.
            bll.Delete(Type, ClassID);
        }

        /// <summary>
        /// 栏目、专题自动生成管理
        /// </summary>
        /// <returns></returns>
        public static string CategorySpecialAutoTask(int Type, string ClassID)
        {
            AutoTask at = new AutoTask();
            string timecontent = "";
            Web.Model.Admin.System.AutoTask atmodel = new Web.Model.Admin.System.AutoTask();
            // The task is read using the same Type plus 2 key under which
            // SaveCategorySpecialAutoTask stores it.
            atmodel.Type = (Type + 2).ToString();
            atmodel.ClassID = ClassID;
            atmodel = at.Read(atmodel);
            // Only the timecontent node is taken from the stored AutoTime and URL-decoded, so the
            // editor gets the raw schedule XML.
            if (!string.IsNullOrEmpty(atmodel.AutoTime))
            {
                Base.Xml.XmlHelper xm = new Base.Xml.XmlHelper("", atmodel.AutoTime);
                timecontent = HttpUtility.UrlDecode(xm.GetValue("timecontent"));
                xm.Dispose();
            }
            StringBuilder strb = new StringBuilder();
            // The hidden textarea holds the HTML-encoded schedule. The page scripts read and write
            // it, and its posted value is what SaveCategorySpecialAutoTask saves.
            strb.Append("<textarea style=\"display:none;\" id=\"AutoTime\" name=\"AutoTime\">" + HttpUtility.HtmlEncode(timecontent) + "</textarea>");
            // A warning is shown when the AutoTimePlay app setting is not numeric.
            if (!fun.pnumeric(fun.getapp("AutoTimePlay")))
            {
                strb.Append("<div style=\"color:red;text-align:left;\">" + Web.Language.Language.getKeyValue("注：请开启“设置-自动任务-定时任务”中的功能。") + "</div>");
            }

            // AutoTaskFun receives the AutoTimePlay value (or "1" when it is not numeric) and 600.
            // The cancel button starts disabled when no schedule is stored.
            strb.Append("<div><input type=\"button\" value=\""+Web.Language.Language.getKeyValue("设置自动生成计划")+"\" icon=\"icon-time\" onclick=\"AutoTaskFun($id('AutoTime')," + (fun.pnumeric(fun.getapp("AutoTimePlay")) ? fun.getapp("AutoTimePlay") : "1") + ",600);\" /><input type=\"button\" value=\""+Web.Language.Language.getKeyValue("取消自动生成计划")+"\" id=\"AutoTime_Button\" icon=\"icon-time_delete\"" + (string.IsNullOrEmpty(timecontent) ? " disabled=\"disabled\"" : "") + " onclick=\"DelAutoTaskFun('AutoTime');\" /></div>");
            strb.Append("<div id=\"AutoTime_View\" style=\"height:" + (fun.pnumeric(fun.getapp("AutoTimePlay")) ? "100" : "90") + "px;overflow-x:none;overflow-y:auto;clear:both;text-align:left;padding:10px;\"></div>");
            // ViewTaskTime renders the schedule held in the textarea when the page parses this
            // script.
            strb.Append("<script type=\"text/javascript\">ViewTaskTime($id(\"AutoTime\"));</script>");
            return strb.ToString();
        }

        /// <summary>
        /// 保存栏目、专题的自动生成管理
        /// </summary>
        public static void SaveCategorySpecialAutoTask(int Type, string ClassID)
        {
            // An empty posted schedule deletes the task instead of saving it.
            string timecontent = Fetch.getpost("AutoTime");
            if (!string.IsNullOrEmpty(timecontent))
            {
                // The schedule is URL-encoded inside a timecontent node, the form that SetNextTime
                // and CategorySpecialAutoTask read back with URL decoding. Since AutoTime is then
                // non-empty, Update takes its save path.
                Web.Model.Admin.System.AutoTask atmodel = new Web.Model.Admin.System.AutoTask("", (Type + 2).ToString(), ClassID, "", "<timecontent>" + HttpUtility.UrlEncode(timecontent) + "</timecontent>");
                AutoTask at = new AutoTask();
                at.Update(atmodel);
            }
            else
            {
                DelCategorySpecialAutoTask(Type, ClassID);
            }
        }

        /// <summary>
        /// 复制的时候用到
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="ToClassID"></param>
        public static void CopyCategorySpecialAutoTask(int Type, string ClassID, string ToClassID)
        {
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            bll.CopyCategorySpecialAutoTask(Type, ClassID, ToClassID);
        }

        /// <summary>
        /// 显示自动任务列表
        /// </summary>
        /// <returns></returns>
        public static string View(int pageIndex)
        {
            Web.BLL.Admin.System.AutoTask bll = new Web.BLL.Admin.System.AutoTask();
            // Each cell passes through ShowPageListsColumns before it is output.
            return bll.View(SiteInfo.GetPageSize(), pageIndex, new ColumnsType(ShowPageListsColumns));
        }

        private static string ShowPageListsColumns(int index, DataRow dr, string ColumnName, string ColumnValue, Base.Conn.Database db, params object[] obj)
        {
            string ReturnStr = ColumnValue;
            // Column names are compared in lower case, and only classid is rewritten: as the
            // category banner for Type 2 rows and as the special banner for Type 3 rows. Every
            // other value passes through unchanged.
            switch (ColumnName.ToLower())
            {
                case "classid":
                    if (dr["Type"].ToString().Equals("2"))
                    {
                        ReturnStr = Category.GetClassBanner(dr["ClassID"].ToString());
                    }
                    else if (dr["Type"].ToString().Equals("3"))
                    {
                        ReturnStr = Special.GetSpecialBannerNoa(dr["ClassID"].ToString());
                    }
                    break;
            }
            return ReturnStr;
        }



    }
}
