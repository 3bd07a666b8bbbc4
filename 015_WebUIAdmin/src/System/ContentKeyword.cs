/*
 * Manages content keywords in the admin area. It keeps per-keyword usage counts in step with an
 * article's keyword changes, and it edits, toggles, orders and deletes keyword rows through the
 * business layer. It also builds the admin list grid, inserts keyword links into article content,
 * and extracts ranked keywords from text with the PanGu tokenizer. Each successful change clears
 * the "ArtiContentKeyWords" cache entry through Dispose, so later reads rebuild it.
 * ArtiContentKeywords drives the bookkeeping: IsExist resolves each formatted title to an ID, then
 * SetAddNum or Add raises the count, and SetDeleteNum lowers it for dropped words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using static Base.Conn.Json;
using Base.Log;
using Base.DataBase;
using Base.Cache;
using System.Data.SqlClient;
using Base.Conn;
using Base.Fun;
using Base.UpFiles;
using Base.IO;
using Web.Language;
using VelbeVio.Window;
using VelbeVio.Window.Model;
using VelbeVio.Window.List;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.List.Model;
using Web.Model.Admin.System;
using Web.Model.Admin.Content;
using Web.BLL.Admin.System;
using Web.BLL.Admin.Content;
using Lucene.Net.Analysis.PanGu;
namespace Web.UI.Admin.System
{
    using Language = global::Web.Language.Language;
    using TablePrefix = global::Web.BLL.TablePrefix;

    /// <summary>
    /// Instance methods share one business-layer object and the table name resolved in the
    /// constructor; the static keyword-extraction and field methods need neither.
    /// </summary>
    public class ContentKeyword
    {
        /// <summary>
        /// Business-layer object behind the keyword row reads and writes of the instance methods.
        /// </summary>
        private Web.BLL.Admin.System.ContentKeyword CKBLL = new Web.BLL.Admin.System.ContentKeyword();
        private string TableName = "";

        public ContentKeyword()
        {
            // The prefixed table name is written to log entries and is the table the list grid
            // queries.
            TableName = TablePrefix.GetTableName("System_ContentKeyword");
        }

        /// <summary>
        /// 判断关键字是否已经存在，检测并获取ID
        /// </summary>
        /// <param name="CKModel">必须包含Title字段，ID存在的话，要检测ID的</param>
        /// <returns>存在返回True，不存在返回False</returns>
        public bool IsExist(ref Web.Model.Admin.System.ContentKeyword CKModel)
        {
            bool Reb = false;
            // With an ID already set, the two-argument lookup only decides the return value and
            // the model's ID is kept. Without one, the ID found for the title is written back into
            // the model, which is why the model is passed by ref. Callers in this class reset ID
            // to "" first, so this branch hands them the row ID for SetAddNum or SetDeleteNum.
            if (fun.pnumeric(CKModel.ID))
            {
                if (fun.pnumeric(CKBLL.ExistTitle(CKModel.Title, CKModel.ID)))
                {
                    Reb = true;
                }
            }
            else
            {
                CKModel.ID = CKBLL.ExistTitle(CKModel.Title);
                if (fun.pnumeric(CKModel.ID))
                {
                    Reb = true;
                }
            }
            return Reb;
        }

        /// <summary>
        /// 添加关键字
        /// </summary>
        /// <param name="CKModel"></param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.System.ContentKeyword CKModel)
        {
            bool Reb = false;
            // Insert is expected to fill CKModel.ID, and success is judged only by whether that ID
            // then passes fun.pnumeric, not by a return value.
            CKBLL.Insert(CKModel);
            if (fun.pnumeric(CKModel.ID))
            {
                //系统自动添加的不用记录
                if (CKModel.IsSys == 0) Log.Add(LogType.添加, TableName);
                // The cache is cleared here only when IsClose is 0, so a keyword added with
                // IsClose 1 leaves the cached list as it was.
                if (CKModel.IsClose == 0) Dispose();
                Reb = true;
            }
            return Reb;
        }

        /// <summary>
        /// 设置增加数量+1(关键字已经存在)
        /// </summary>
        private bool SetAddNum(string ID, string IsClose, string IsSys)
        {
            // Raises the count of a row that already exists and passes IsClose and IsSys on to the
            // business layer; the result is always true.
            CKBLL.SetAddNum(ID, IsClose, IsSys);
            Dispose();
            return true;
        }

        /// <summary>
        /// 设置减少数量-1(关键字已经存在)
        /// </summary>
        private bool SetDeleteNum(string ID)
        {
            CKBLL.SetDeleteNum(ID);
            // DeleteSysNumZero runs after every decrement, so it sees the count that was just
            // lowered.
            CKBLL.DeleteSysNumZero();
            Dispose();
            return true;
        }

        #region 引用
        /// <summary>
        /// 删除链接
        /// </summary>
        public void DelUrl(string Url)
        {
            // The cache is cleared only when the business layer reports that the delete succeeded.
            if (CKBLL.DeleteUrl(Url)) Dispose();
        }

        /// <summary>
        /// 更改启用还是关闭
        /// </summary>
        public void UpdateIsClose(string Url, string IsClose)
        {
            // As with DelUrl, the cache is cleared only when the update reports success.
            if (CKBLL.UpdateIsClose(Url, IsClose)) Dispose();
        }

        /// <summary>
        /// 设置内容中关键字
        /// </summary>
        /// <param name="OldWords">旧关键字</param>
        /// <param name="NewWords">新关键字</param>
        /// <param name="IsKeyWords">是否关键字</param>
        /// <param name="Url">文章地址</param>
        /// <param name="Open">是否启动</param>
        /// <param name="KeyWordFormat">关键词格式</param>
        public void ArtiContentKeywords(string OldWords, string NewWords, bool IsKeyWords, string Url, bool Open, string KeyWordFormat)
        {
            // Nothing happens when the keyword text is unchanged. Otherwise one model object is
            // reused for every add and remove, with ID reset to "" before each IsExist so the
            // title lookup branch runs.
            if (!NewWords.Equals(OldWords))
            {
                Web.Model.Admin.System.ContentKeyword CKModel = new Web.Model.Admin.System.ContentKeyword();
                // Rows added here are marked IsSys 1, so Add does not log them, and Open true is
                // stored as IsClose 1.
                CKModel.IsSys = 1;
                CKModel.Url = Url;
                CKModel.IsClose = Open ? 1 : 0;

                #region 添加关键字
                if (IsKeyWords)
                {
                    //添加多关键字
                    string[] Old = OldWords.Split(new char[] { ',', ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
                    OldWords = string.Join(",", Old);
                    string[] New = NewWords.Split(new char[] { ',', ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < New.Length; i++)
                    {
                        // Wrapping both sides in commas makes the match whole-word. Example: old
                        // "news, sport" and new "sport tech" give OldWords "news,sport". "sport"
                        // is found, so it is cut out and OldWords becomes ",news,". "tech" is not
                        // found, so it is counted up or added. Only "news" is left for the removal
                        // loop. The extra commas do no harm, because the later split drops empty
                        // entries.
                        if (!("," + OldWords + ",").Contains("," + New[i] + ","))
                        {
                            CKModel.ID = "";
                            // The stored title is KeyWordFormat with "(value)" replaced by the
                            // word, so the same format must be used on every call for old words to
                            // find the rows made earlier.
                            CKModel.Title = KeyWordFormat.Replace("(value)", New[i]);
                            //添加
                            if (IsExist(ref CKModel))
                            {
                                SetAddNum(CKModel.ID, CKModel.IsClose.ToString(), CKModel.IsSys.ToString());
                            }
                            else
                            {
                                CKModel.Num = 1;
                                Add(ref CKModel);
                            }
                        }
                        else
                        {
                            OldWords = ("," + OldWords + ",").Replace("," + New[i] + ",", ",");
                        }
                    }
                    //删除不用的
                    Old = OldWords.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < Old.Length; i++)
                    {
                        CKModel.Title = KeyWordFormat.Replace("(value)", Old[i]);
                        CKModel.ID = "";
                        if (IsExist(ref CKModel))
                        {
                            SetDeleteNum(CKModel.ID);
                        }
                    }
                }
                #endregion
                #region 添加关键字
                else
                {
                    // In single-keyword mode, the whole NewWords string is one keyword that is
                    // counted up or added. The whole OldWords string is then counted down, if a
                    // row for it exists.
                    CKModel.Title = KeyWordFormat.Replace("(value)", NewWords);
                    CKModel.ID = "";
                    if (IsExist(ref CKModel))
                    {
                        SetAddNum(CKModel.ID, CKModel.IsClose.ToString(), CKModel.IsSys.ToString());
                    }
                    else
                    {
                        CKModel.Num = 1;
                        Add(ref CKModel);
                    }
                    CKModel.ID = "";
                    CKModel.Title = KeyWordFormat.Replace("(value)", OldWords);
                    if (IsExist(ref CKModel))
                    {
                        SetDeleteNum(CKModel.ID);
                    }
                }
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// 修改关键字
        /// </summary>
        /// <param name="CKModel"></param>
        /// <returns></returns>
        public bool Modi(Web.Model.Admin.System.ContentKeyword CKModel)
        {
            bool Reb = false;
            // Success requires Update to report at least one affected row; only then is the change
            // logged and the cache cleared.
            if (CKBLL.Update(CKModel) > 0)
            {
                Reb = true;
                Log.Add(LogType.修改, TableName);
                Dispose();
            }

            return Reb;
        }

        /// <summary>
        /// Clears the "ArtiContentKeyWords" cache entry with a Cache object that is created and
        /// disposed on each call. Every successful change in this class calls it, so the next read
        /// rebuilds the cached keyword data.
        /// </summary>
        public void Dispose()
        {
            Cache Cache = new Cache();
            Cache.clear("ArtiContentKeyWords");
            Cache.Dispose();
        }
        /// <summary>
        /// 删除关键字
        /// </summary>
        /// <param name="IDs">要删除的ID</param>
        /// <returns></returns>
        public bool Del(string IDs)
        {
            bool Reb = false;
            // Logging and cache clearing happen only when Delete reports at least one row removed.
            if (CKBLL.Delete(IDs) > 0)
            {
                Reb = true;
                Log.Add(LogType.删除, TableName);
                Dispose();
            }

            return Reb;
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        /// <returns></returns>
        public bool SetOrderID()
        {
            bool Reb = true;
            // OrderID is read as flat comma-separated pairs, taken two at a time. Example:
            // "12,3,15,4" leads to SetOrder("12","3") and then SetOrder("15","4").
            string OrderID = Fetch.getpost("OrderID");
            // The whole value, with its commas removed, must pass fun.pnumeric before any pair is
            // applied; otherwise nothing changes and the cache stays. The method returns true in
            // every case.
            if (fun.pnumeric(OrderID.Replace(",", "")))
            {
                string[] Os = OrderID.Split(new char[] { ',' });
                for (int i = 0; i < Os.Length; i += 2)
                {
                    if (fun.pnumeric(Os[i]) && fun.pnumeric(Os[i + 1]))
                    {
                        CKBLL.SetOrder(Os[i], Os[i + 1]);
                    }
                }
                Dispose();
            }
            return Reb;
        }


        /// <summary>
        /// 设置打开还是关闭
        /// </summary>
        /// <param name="ID"></param>
        public string SetIsClose(string ID)
        {
            // Returns the new IsClose value as text. The result is "0" when no row is found or the
            // row is system-added, and "" when opening is refused.
            string ActionValue = "0";
            Web.Model.Admin.System.ContentKeyword Model = View(ID);
            if (Model != null)
            {
                //判断系统的不操作
                if (Model.IsSys == 1)
                {
                    // Rows added by ArtiContentKeywords (IsSys 1) cannot be toggled by hand; an
                    // alert is shown and nothing is written.
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：系统添加的不能手动打开或关闭。"));
                }
                else
                {
                    bool Success = true;
                    #region 判断操作
                    // This flips the current state: IsClose 0 becomes "1" and anything else
                    // becomes "0".
                    if (Model.IsClose == 0)
                    {
                        ActionValue = "1";
                    }
                    else
                    {
                        ActionValue = "0";
                    }
                    #endregion

                    #region 判断类型地址是否正确
                    if (ActionValue.Equals("1"))
                    {
                        // Opening a row whose Type is 0 needs a Url; without one, an alert is
                        // shown, nothing is saved and "" is returned.
                        if (Model.Type.Equals(0) && string.IsNullOrEmpty(Model.Url))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：请填写地址，再打开。"));
                            Success = false;
                            ActionValue = "";
                        }
                    }
                    #endregion

                    if (Success)
                    {
                        CKBLL.SetClose(ActionValue, ID);
                        Log.Add(LogType.开启或关闭, TableName);
                        Dispose();
                    }
                }
            }

            return ActionValue;
        }

        #region 列表

        /// <summary>
        /// 获取列表页面
        /// </summary>
        /// <returns></returns>
        public string View(bool IsAdd, bool IsModi, bool IsOperate,bool IsDel)
        {
            // Builds the admin grid. It sets up the toolbar buttons, the search box and the column
            // definitions, then the query pieces (fields, filter, order, table). It renders them
            // with LGrid.GetList, which passes cells through TypeName.
            ListGrid LGrid = new ListGrid("flex1");
            Navigation Navi = new Navigation();
            Navi._NavigationName = Language.getKeyValue("关键字管理") + "：";
            LGrid._Navi = Navi;
            // The site settings supply the page size for the grid.
            Web.Model.Admin.System.SiteInfo SinModel = new SiteInfo().GetInfo();

            #region 创建添加、保存排序按钮
            M_CreateWindow Add = new M_CreateWindow();
            Add._FormName = "ContentKeywords";
            Add._H = "350";
            Add._W = "400";
            Add._Url = "System/ContentKeywords/Add.aspx";
            Add._ReturnUrl = "System/ContentKeywords/Add.aspx?action=save";
            Add._Title = Language.getKeyValue("添加");

            // The sort button posts the grid's data to Order.aspx and reloads the grid when the
            // call finishes.
            M_AjaxFun Save = new M_AjaxFun();
            Save._Url = "System/ContentKeywords/Order.aspx";
            Save.Data = "#flex1";
            Save.Content = Language.getKeyValue("正在排序中...");
            Save._Function = "function(){" + GridReload.flexReload("flex1", false) + "}";
            #endregion

            #region 搜索
            RibbonSearch Search = new RibbonSearch();
            Search._Html = Language.getKeyValue("关键字名称") + "：<input type=\"text\" size=\"50\" name=\"title\" />";
            LGrid.Search = Search;
            #endregion

            LGrid.Html = Button.CreateButton("", "add", CreateWindow.ReturnFunction(Add, false), Language.getKeyValue("添加")) + Button.CreateButton("", "table_Sort", AjaxFun.ReturnFunction(Save, false), Language.getKeyValue("保存排序"));

            VelbeVio.Window.List.Model.Grid GridModel = new VelbeVio.Window.List.Model.Grid();
            GridModel.PageSize = SinModel.PageSize;
            GridModel.SetPageNum = true;

            #region 列表头
            List<GridHeader> Headers = new List<GridHeader>();
            GridHeader Header = new GridHeader();
            Header._Display = "ID";
            Header._Name = "ID";
            Header._Width = 50;
            Header.Sortable = true;
            Header.Align = "left";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("排序");
            Header._Name = "OrderID";
            Header._Width = 50;
            Header.ColumnOperate = "5";
            Header.Sortable = true;
            Header.Align = "left";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("关键字");
            Header._Name = "Title";
            Header._Width = 620;
            Header.MinWidth = 200;
            Header.Sortable = false;
            Header.IsAutoSize = true;
            Header.Align = "left";
            // With IsModi, the Title column also gets the edit-window settings; without it, the
            // column only displays text.
            if (IsModi)
            {
                Header.ColumnOperate = "3";
                Header.ColumnOperateModiUrl = "System/ContentKeywords/Modi.aspx";
                Header.ColumnOperateModiSaveUrl = "System/ContentKeywords/Modi.aspx?action=save";
                Header.ColumnOperateModiIDName = "ContentKeywords";
                Header.ColumnOperateModiMessage = Language.getKeyValue("修改");
                Header.ColumnOperateModiWinWidth = "400";
                Header.ColumnOperateModiWinHeight = "230";
            }
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("连接地址");
            Header._Name = "Url";
            Header._Width = 200;
            Header.Sortable = false;
            Header.Align = "left";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("使用");
            Header._Name = "IsClose";
            Header._Width = 30;
            Header.Sortable = false;
            Header.Align = "center";
            Header.ColumnOperate = "2";
            Header.ColumnOperateUrl = "System/ContentKeywords/Operate.aspx?action=isclose";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("类型");
            Header._Name = "Type";
            Header._Width = 30;
            Header.Sortable = false;
            Header.Align = "center";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("数量");
            Header._Name = "Num";
            Header._Width = 50;
            Header.Sortable = true;
            Header.Align = "center";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("系统");
            Header._Name = "IsSys";
            Header._Width = 30;
            Header.Sortable = false;
            Header.Align = "center";
            Header.ColumnOperate = "2";
            Headers.Add(Header);

            Header = new GridHeader();
            Header._Display = Language.getKeyValue("管理");
            Header._Name = "";
            Header._Width = 70;
            Header.Sortable = false;
            Header.Align = "left";
            Header.ColumnOperate = "34";
            if (IsModi)
            {
                Header.ColumnOperateModiUrl = "System/ContentKeywords/Modi.aspx";
                Header.ColumnOperateModiSaveUrl = "System/ContentKeywords/Modi.aspx?action=save";
                Header.ColumnOperateModiIDName = "ContentKeywords";
                Header.ColumnOperateModiMessage = Language.getKeyValue("修改");
                Header.ColumnOperateModiWinWidth = "400";
                Header.ColumnOperateModiWinHeight = "230";
            }
            // The delete URL is set only when IsDel is true.
            if (IsDel)
            {
                Header.ColumnOperateDelUrl = "System/ContentKeywords/Del.aspx";
            }
            Headers.Add(Header);
            GridModel._ColModel = Headers;
            #endregion

            #region 查询列表字符串
            // These fields must match the column names in Headers for the grid to fill each
            // column.
            GridModel._Table_Field = "[Id],[OrderID],[TITLE],[Url],[IsClose],[Type],[Num],[IsSys]";
            GridModel._Table_Index = "[ID]";

            string sortname = Fetch.getpost("sortname");
            string sortorder = Fetch.getpost("sortorder");
            // sortorder is kept only when it is asc or desc in any letter case, and is blanked
            // otherwise, so only those words come from the request into the ORDER BY.
            if (!string.Equals(sortorder, "asc", StringComparison.OrdinalIgnoreCase) && !string.Equals(sortorder, "desc", StringComparison.OrdinalIgnoreCase))
            {
                sortorder = "";
            }
            string[] SortFields = new string[] { "OrderID", "Title", "Url", "IsClose", "Type", "Num", "IsSys" };
            // The search text is URL-decoded and passed through fun.NoCon, and its single quotes
            // are doubled inside the LIKE literal.
            string searchFilter = fun.NoCon(HttpUtility.UrlDecode(Fetch.getpost("title")));
            if (!string.IsNullOrEmpty(searchFilter))
            {
                GridModel._Table_Filter = " Title Like " + Difference.BigN("") + "'%" + searchFilter.Replace("'", "''") + "%'";
            }
            #region 排序
            // sortname is used only when it appears in SortFields. ID, empty or unknown names fall
            // back to IsClose desc, OrderID desc, then id in the requested direction. Example:
            // sortname "Num" with sortorder "DESC" gives "order by [Num] DESC".
            if (sortname.Equals("ID") || string.IsNullOrEmpty(sortname) || Array.IndexOf(SortFields, sortname) < 0)
            {
                GridModel._Table_OrderBy = "order by [IsClose] desc,OrderID desc,[id] " + sortorder;
            }
            else
            {
                GridModel._Table_OrderBy = "order by [" + sortname + "] " + sortorder;
            }
            #endregion
            GridModel._Table_TableName = "[" + TableName + "]";
            GridModel._Url = "System/ContentKeywords/Lists.aspx";
            LGrid._Grid = GridModel;
            #endregion

            return LGrid.GetList(new ColumnsType(TypeName), new object[0]);
        }

        /// <summary>
        /// 返回类型名称
        /// </summary>
        public static string TypeName(int Index, DataRow dr, string Name, string Value, Base.Conn.Database db, params object[] obj)
        {
            // The grid calls this cell formatter for each cell. Only the Type column changes: 0
            // and 1 become coloured labels, and any other value or column is returned as given.
            if (Name.Equals("Type"))
            {
                switch (Value)
                {
                    case "0":
                        Value = "<font color=\"blue\">" + Language.getKeyValue("增链") + "</font>";
                        break;
                    case "1":
                        Value = "<font color=\"red\">" + Language.getKeyValue("移除") + "</font>";
                        break;
                    default:
                        break;
                }
            }
            return Value;
        }

        #endregion

        #region 获取数据
        /// <summary>
        /// 获取一个数据实体类
        /// </summary>
        public Web.Model.Admin.System.ContentKeyword View(string ID)
        {
            // Returns whatever CKBLL.Read gives; SetIsClose treats a null result as no row.
            return CKBLL.Read(ID);
        }

        /// <summary>
        /// 文章添加内部链接
        /// </summary>
        /// <param name="Content">内容</param>
        /// <param name="Type">形式</param>
        /// <returns></returns>
        public string ContentAddLink(string Content, string Type)
        {
            // Content is returned unchanged when Type is "2" or the content is empty. Otherwise
            // each keyword from ReadListNotClose is replaced in turn by a link to
            // /Plus/ContentKeywords/?ID=, limited by its ReplaceCount. Later keywords work on text
            // that already holds the earlier links. The last flag is true only when Type is "1"
            // and the keyword's own Type is 0.
            if (!Type.Equals("2") && Content.Length > 0)
            {
                List<Web.Model.Admin.System.ContentKeyword> Models = CKBLL.ReadListNotClose(SiteInfo.CacheTime);
                foreach (Web.Model.Admin.System.ContentKeyword Temp in Models)
                {
                    Content = CmsHtml.Html.Replace(Content, Temp.Title, "/Plus/ContentKeywords/?ID=" + Temp.ID, Temp.Target.Equals("1"), "", Temp.ReplaceCount, Type.Equals("1") ? (Temp.Type.Equals(0)) : false);
                }
            }
            return Content;
        }
        #endregion

        #region 关键字相关
        /// <summary>
        /// 读取关键字
        /// </summary>
        public static List<string> ReadKeyWord(string content)
        {
            // Uses no length limit and a minimum word length of 2.
            return ReadKeyWord(content, 0, 2);
        }
        /// <summary>
        /// 读取关键字
        /// </summary>
        /// <param name="content"></param>
        /// <param name="Len">长度：0为无限制</param>
        /// <param name="minSize">最小长度</param>
        /// <returns></returns>
        public static List<string> ReadKeyWord(string content, int Len, int minSize = 2)
        {
            List<string> words = new List<string>();
            Dictionary<string, double> dic = new Dictionary<string, double>();
            PanGuTokenizer ktTokenizer = new PanGuTokenizer();

            ICollection<PanGu.WordInfo> c = ktTokenizer.SegmentToWordInfos(content);
            foreach (PanGu.WordInfo wf in c)
            {
                // Only tokens of at least minSize characters that fail fun.IsNumeric are scored.
                // The first occurrence gets its Rank plus 0.0001 times Fetch.FontSize of the word,
                // and each repeat adds that small term again. As a result, repeats raise a word
                // slightly above others of equal rank.
                if (wf != null && wf.Word.Length >= minSize && !fun.IsNumeric(wf.Word))
                {
                    if (!dic.ContainsKey(wf.Word))
                    {
                        dic.Add(wf.Word, wf.Rank + 0.0001 * Fetch.FontSize(wf.Word));
                    }
                    else
                    {
                        dic[wf.Word] += 0.0001 * Fetch.FontSize(wf.Word);
                    }
                }
            }
            //调用排序函数
            Sort(ref dic);
            long Count = 0;
            foreach (string Key in dic.Keys)
            {
                // Len caps the total Fetch.FontSize of the words taken, and it is checked before
                // each word is added. Example: Len 4 with sizes 2, 2, 2 stops after two words at
                // total 4. Sizes 3, 3 take both words, since 0 and 3 are under 4, for a total of
                // 6. A Len of 0 takes every word.
                if (Len != 0 && Count >= Len) break;
                Count += Fetch.FontSize(Key);
                words.Add(Key);
            }
            return words;
        }

        /// <summary>
        /// 读取关键字
        /// </summary>
        public static string GetKeyWord(string content)
        {
            return GetKeyWord(content, 0, 2);
        }
        /// <summary>
        /// 读取关键字
        /// </summary>
        /// <param name="content"></param>
        /// <param name="Len">长度：0为无限制</param>
        /// <param name="minSize">最小长度</param>
        /// <returns></returns>
        public static string GetKeyWord(string content, int len, int minSize = 2)
        {
            List<string> words = ReadKeyWord(content, len, minSize);
            // The words are joined with single spaces, in score order.
            return string.Join(" ", words.ToArray());
        }

        /// <summary>
        /// 关键词的来源字段：标题，来源含2时加多行文本，含3时加编辑器
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="SourceField">关键词字段设置的来源</param>
        public static List<Web.Model.Admin.Content.Model_Field> SourceFields(string ModelID, string SourceField)
        {
            // The dictionary serves as a set, and its values are unused. Title fields are always
            // included, any "2" in SourceField adds textarea fields and any "3" adds editor
            // fields. Example: "23" selects title, textarea and editor fields of the model.
            Dictionary<string, string> keyType = new Dictionary<string, string>();
            keyType.Add("title", "");
            if (SourceField.Contains("2")) keyType.Add("textarea", "");
            if (SourceField.Contains("3")) keyType.Add("editor", "");
            return Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(ModelID, f => keyType.ContainsKey(f.FieldType));
        }

        //排序方法，按照值从大到小
        private static void Sort(ref Dictionary<string, double> dic)
        {
            string[] keyArray = new string[dic.Count];
            double[] valueArray = new double[dic.Count];
            dic.Keys.CopyTo(keyArray, 0);
            dic.Values.CopyTo(valueArray, 0);
            //按照值的大小进行排序
            Array.Sort(valueArray, keyArray);
            Array.Reverse(valueArray);
            Array.Reverse(keyArray);
            // A new dictionary is filled in that order and replaces the caller's through ref;
            // ReadKeyWord then takes keys in the order they enumerate.
            Dictionary<string, double> tempdic = new Dictionary<string, double>();
            for (int i = 0; i < keyArray.Length; i++)
            {
                tempdic.Add(keyArray[i], dic[keyArray[i]]);
            }
            dic = tempdic;
        }
        #endregion
    }
}
