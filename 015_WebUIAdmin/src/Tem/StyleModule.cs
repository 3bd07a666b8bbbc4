/*
 * Keeps style-module records in step with per-ID .yq template files under
 * /Template/Velbevio_StyleModule/, passing models to the business-layer StyleModule. Add, Modiy
 * and ViewCreate write those files only after the database call succeeds. Del, MdbDel and the
 * private DelFile read the affected rows first, delete them, then remove their files, folders and
 * list data. CssModiTime compares a stored record with an edited one to decide whether its CSS
 * modification time is refreshed. The online-library region pages a downloaded XML catalog into
 * grid JSON and imports one entry by fetching its files, rewriting [$Path$]/ placeholders and
 * saving through Add.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Collections.Generic;
using Web.BLL;
using Web.UI.Admin.System;
using Base.Fun;
using Web.Language;
using Web.BLL.Admin.Tem;
using Base.Log;
using Base.IO;
using VelbeVio.Window.List.Grid;
using Base.Network;

namespace Web.UI.Admin.Tem
{
    public class StyleModule
    {
        /// <summary>
        /// Shared by all instance methods; the static methods below create their own business-layer
        /// object, so they work without a UI instance.
        /// </summary>
        Web.BLL.Admin.Tem.StyleModule SMBLL = new Web.BLL.Admin.Tem.StyleModule();
        /// <summary>
        /// 添加预先检测
        /// </summary>
        /// <param name="SMModel">标签对象</param>
        /// <returns></returns>
        public bool AddTrue(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            bool f = true;
            if (fun.pnumeric(SMModel.Id))
            {
                f = SMBLL.ExistID(SMModel) > 0;
            }
            else
            {
                f = SMBLL.ExistID(SMModel) > 0;
            }

            // The result is true when ExistID reports a count above zero for this model, whichever
            // branch ran.
            return f;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="SMModel">标签对象</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Tem.StyleModule SMModel)
        {
        
            bool f = true;
            // Insert's return value replaces the caller's model through ref; a non-numeric Id on
            // it counts as a failed insert, and then no files are written and nothing is logged.
            SMModel = SMBLL.Insert(SMModel);
            if (!fun.pnumeric(SMModel.Id))
            {
                f = false;
            }
            else
            {
                // Files are named by the new Id, e.g. Id 12 gives Item_12.yq; an empty field
                // leaves no file for that Id.
                if (SMModel.Item.Length > 0)
                {
                    File.createfile(SMModel.Item, "/Template/Velbevio_StyleModule/Item_" + SMModel.Id + ".yq");
                }
               
                if (SMModel.NoItem.Length > 0)
                {
                    File.createfile(SMModel.NoItem, "/Template/Velbevio_StyleModule/NoItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.HeaderItem.Length > 0)
                {
                    File.createfile(SMModel.HeaderItem, "/Template/Velbevio_StyleModule/HeaderItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.FooterItem.Length > 0)
                {
                    File.createfile(SMModel.FooterItem, "/Template/Velbevio_StyleModule/FooterItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.SeparItem.Length > 0)
                {
                    File.createfile(SMModel.SeparItem, "/Template/Velbevio_StyleModule/SeparItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.AlterItem.Length > 0)
                {
                    File.createfile(SMModel.AlterItem, "/Template/Velbevio_StyleModule/AlterItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.Css.Length > 0)
                {
                    File.createfile(SMModel.Css, "/Template/Velbevio_StyleModule/Css_" + SMModel.Id + ".yq");
                }
                // Unlike the other fields, PathFile is written even when empty, so
                // PathFile_{Id}.yq exists after every successful insert.
                File.createfile(SMModel.PathFile, "/Template/Velbevio_StyleModule/PathFile_" + SMModel.Id + ".yq");
                // Logged only after the record and its files exist, keyed by the prefixed table
                // name and the new ID.
                Log.Add(LogType.添加, TablePrefix.GetTableName("Tem_Tem_StyleModule"), "ID=" + SMModel.Id);

            }
            return f;

        }
        /// <summary>
        /// Css修改时间更新
        /// </summary>
        /// <param name="ID">样式控件ID</param>
        /// <param name="NewSMModel">修改后的模块内容</param>
        public static void CssModiTime(string ID, Web.Model.Admin.Tem.StyleModule NewSMModel)
        {
            // Stays false unless one of the checks below finds a change; only then is
            // SetCssModiTime called for ID at the end.
            bool UpCssModiTime = false;
            Web.BLL.Admin.Tem.StyleModule sm = new Web.BLL.Admin.Tem.StyleModule();
            if (NewSMModel != null)
            {
                //修改前的内容
                string OldContent = "";
                string OldCss = "";
                string OldCssModiTime = "";
                //查看站点属性站点是否修改 
                if (fun.pnumeric(ID))
                {
                    Web.Model.Admin.Tem.StyleModule OldSMModel = null;
                    OldSMModel = sm.Read(ID);
                    if (OldSMModel != null)
                    {
                        // The six template fields are joined in a fixed order, and the new content
                        // is joined in the same order, so only real text differences make the two
                        // strings unequal.
                        OldContent = OldSMModel.AlterItem + OldSMModel.FooterItem + OldSMModel.HeaderItem + OldSMModel.Item + OldSMModel.NoItem + OldSMModel.SeparItem;
                        OldCss = OldSMModel.Css;
                        OldCssModiTime = OldSMModel.CssModiTime;
                    }
                }

                // First test is the Css text, compared case-insensitively: old "a{}" and new "A{}"
                // count as equal, while old "" and new "a{}" set the flag. A non-numeric ID or a
                // missing row leaves OldCss empty, so any non-empty new Css counts as changed.
                if (!OldCss.Equals(NewSMModel.Css, StringComparison.CurrentCultureIgnoreCase))
                {
                    UpCssModiTime = true;
                }
                else
                {
                    //查找模块中的Css文件
                    string NewContent = NewSMModel.AlterItem + NewSMModel.FooterItem + NewSMModel.HeaderItem + NewSMModel.Item + NewSMModel.NoItem + NewSMModel.SeparItem;
                    // When Css matches, referenced stylesheets are examined only if the joined
                    // template text changed at all.
                    if (!OldContent.Equals(NewContent, StringComparison.CurrentCultureIgnoreCase))
                    {
                        List<string> NewCssList = new List<string>();
                        List<string[]> NewCssPath = new List<string[]>();
                        List<string> OldCssList = new List<string>();
                        List<string[]> OldCssPath = new List<string[]>();
                       
                        CmsHtml.Html CH = new CmsHtml.Html();
                        // Both contents are parsed the same way, each filling a list of strings
                        // and a list of string arrays; elements 0 and 1 of an array later form the
                        // Plus/{0}/Css/{1}/Style.Css path.
                        CH.GetRealPlusCssAndPage(NewContent, ref NewCssList, ref NewCssPath);
                        CH.GetRealPlusCssAndPage(OldContent, ref OldCssList, ref OldCssPath);
                        //查看引用Css路径与引用Css文件是否有改变
                        if (NewCssList.Count != 0 || OldCssList.Count != 0 || NewCssPath.Count != 0 || OldCssPath.Count != 0)
                        {
                            // Differing counts in either list mean a reference was added or
                            // dropped; e.g. one entry before and two now sets the flag with no
                            // further checks.
                            if (NewCssList.Count != OldCssList.Count || NewCssPath.Count != OldCssPath.Count)
                            {
                                UpCssModiTime = true;
                            }
                            else
                            {
                                // Counts are equal here, so a new string that is missing from the
                                // old list marks a change; the loop stops at the first one.
                                foreach (string str in NewCssList)
                                {
                                    if (OldCssList.Find(s => s == str) == null)
                                    {
                                        UpCssModiTime = true;
                                        break;
                                    }
                                }
                                if (UpCssModiTime == false)
                                {
                                    foreach (string[] str in NewCssPath)
                                    {
                                        // Path entries are matched on element 1 only; element 0 is
                                        // not compared.
                                        if (OldCssPath.Find(s => s[1] == str[1]) == null)
                                        {
                                            UpCssModiTime = true;
                                            break;
                                        }
                                    }
                                }

                                if (UpCssModiTime == false)
                                {
                                    // With references unchanged, the Style.Css files themselves
                                    // can still set the flag: given a valid stored time, each
                                    // file's date is read and passed with that time to TimeBad,
                                    // and the first true result sets the flag.
                                    if (fun.IsDate(OldCssModiTime))
                                    {
                                        string CreateTime = "";
                                        string RealWebDir = Management.RealDirectory();
                                        foreach (string[] str in NewCssPath)
                                        {
                                            // The path joins the site root with elements 0 and 1
                                            // of the entry; e.g. entry {"x","y"} reads
                                            // Plus/x/Css/y/Style.Css under the root.
                                            CreateTime = Base.IO.File.ReadFileDate(RealWebDir + "Plus/" + str[0] + "/Css/" + str[1] + "/Style.Css");
                                            if (Base.Time.Time.TimeBad(DateTime.Parse(OldCssModiTime), DateTime.Parse(CreateTime)))
                                            {
                                                UpCssModiTime = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a valid stored time, any referenced stylesheet
                                        // path is enough to refresh it.
                                        if (NewCssPath.Count > 0)
                                        {
                                            UpCssModiTime = true;
                                        }
                                    }
                                }

                            }
                        }

                             
                        // Disposed after both parses and every comparison, inside the branch that
                        // created it.
                        CH.Dispose();
                    }
                }
            }
            if (UpCssModiTime)
            {
                // Called with the original ID string, even when that string was not numeric.
                sm.SetCssModiTime(ID);
            }
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="SMModel">标签对象</param>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Tem.StyleModule SMModel)
        {
          
            bool f = true;
           

            // Update returning 0 means failure; files and the log are then left untouched.
            if (SMBLL.Update(SMModel) == 0)
            {
                f = false;
            }
            else
            {
                // Item is written when non-empty but, unlike the fields below, is not deleted when
                // empty, so an existing Item_{Id}.yq stays in place.
                if (SMModel.Item.Length > 0)
                {
                    File.createfile(SMModel.Item, "/Template/Velbevio_StyleModule/Item_" + SMModel.Id + ".yq");
                }
                
                // For the remaining fields an empty value deletes the file, keeping the folder in
                // step with the record; e.g. clearing NoItem on Id 7 removes NoItem_7.yq.
                if (SMModel.NoItem.Length > 0)
                {
                    File.createfile(SMModel.NoItem, "/Template/Velbevio_StyleModule/NoItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/NoItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.HeaderItem.Length > 0)
                {
                    File.createfile(SMModel.HeaderItem, "/Template/Velbevio_StyleModule/HeaderItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/HeaderItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.FooterItem.Length > 0)
                {
                    File.createfile(SMModel.FooterItem, "/Template/Velbevio_StyleModule/FooterItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/FooterItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.SeparItem.Length > 0)
                {
                    File.createfile(SMModel.SeparItem, "/Template/Velbevio_StyleModule/SeparItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/SeparItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.AlterItem.Length > 0)
                {
                    File.createfile(SMModel.AlterItem, "/Template/Velbevio_StyleModule/AlterItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/AlterItem_" + SMModel.Id + ".yq");
                }

                if (SMModel.Css.Length > 0)
                {
                    File.createfile(SMModel.Css, "/Template/Velbevio_StyleModule/Css_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/Css_" + SMModel.Id + ".yq");
                }
                // Logged with the record ID only when Update changed a row.
                Log.Add(LogType.修改, TablePrefix.GetTableName("Tem_Tem_StyleModule"), "ID=" + SMModel.Id);
            }
          
            return f;
        }
        /// <summary>
        /// 模块元素删除
        /// </summary>
        /// <param name="mdbid">模块元素ID</param>
        public bool MdbDel(string mdbid)
        {
            bool f = true;
            // Rows are read before Delete_Mdb because their Ids and Paths are still needed for
            // file cleanup once the rows are gone.
            List<Web.Model.Admin.Tem.StyleModule> SML = SMBLL.Read_Mdb(mdbid);
            // A zero count from Delete_Mdb returns false and touches no files, list data or log.
            if (SMBLL.Delete_Mdb(mdbid) == 0)
            {
                f = false;
            }
            else
            {
                // Starts with "0" so the list is never empty; e.g. rows 5 and 7 give "0,5,7",
                // which goes to ListSpread.DelStyleModule in one call.
                string Ids = "0";
                foreach (Web.Model.Admin.Tem.StyleModule SMModel in SML)
                {
                    Ids += "," + SMModel.Id;
                    DelFile(SMModel.Id, SMModel.Path);
                }
                ListSpread list = new ListSpread();
                list.DelStyleModule(Ids);
                Log.Add(LogType.删除, TablePrefix.GetTableName("Tem_Tem_StyleModule"));
            }
            return f;
        }


        /// <summary>
        ///删除静态文件
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Path"></param>
        private void DelFile(string id,string Path)
        {
            //删除样式中引用的文件
            if (Path.Length > 0)
            {
                // Path must not be null; an empty Path skips this step. The image and script
                // folders named by Path are removed only when SelectPathNoID returns 0 for this id
                // and Path; otherwise they are kept.
                if (SMBLL.SelectPathNoID(id, Path) == 0)
                {
                    Dir.DelDir("/Template/Images/StyleModule/" + Path + "/");
                    Dir.DelDir("/Template/Js/StyleModule/" + Path + "/");
                }
            }
            // The per-Id .yq files, including the Word_ variants and Css, are deleted whatever the
            // folder check decided.
            File.DelFile("/Template/Velbevio_StyleModule/Item_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/NoItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/HeaderItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/FooterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/SeparItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/AlterItem_" + id + ".yq");

            File.DelFile("/Template/Velbevio_StyleModule/Word_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_Item_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_HeaderItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_FooterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_SeparItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_AlterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Css_" + id + ".yq");
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="action">删除类型</param>
        /// <param name="id">删除ID</param>
        /// <returns></returns>
        public string Del(string action, string id)
        {
            string str = "";
            // Any action other than "del" first asks Relationship.DelStyleModuleView for a
            // message; a non-empty message blocks the deletion and is returned as the result.
            if (!action.Equals("del"))
            {
                //检查关联
                str = Relationship.DelStyleModuleView(id);
            }
            if (action.Equals("del") || str.Length == 0)
            {

                // Read before Delete so that the deleted rows' Id and Path values are still
                // available for DelFile.
                List<Web.Model.Admin.Tem.StyleModule> SML = SMBLL.ReadList(id);
                //如果有关联即删除
                if (SMBLL.Delete(id) > 0)
                {
                    // The result is a bracketed two-item string, '1' or '0' followed by the
                    // localized message; for action "del" the grid reload script for flex1 is
                    // appended.
                    str = "['1','" + Web.Language.Language.getKeyValue("删除成功！") + "']" + (action.Equals("del") ? GridReload.flexReload("flex1", true) : "");
                    //关联删除
                    Relationship.DelStyleModule(id);
                    //静态文件删除
                    ListSpread list = new ListSpread();
                    // Here the raw id argument goes to ListSpread, whereas MdbDel passes a comma
                    // list that starts with 0.
                    list.DelStyleModule(id);
                    foreach (Web.Model.Admin.Tem.StyleModule SMModel in SML)
                    {
                        DelFile(SMModel.Id,SMModel.Path);
                    }
                    Log.Add(LogType.删除, TablePrefix.GetTableName("Tem_Tem_StyleModule"));
                }
                else
                {
                    str = "['0','" + Web.Language.Language.getKeyValue("删除失败！") + "']";
                }
               
            }
            return str;
        }

        /// <summary>
        /// 标签静态文件生成
        /// </summary>
        /// <param name="id"></param>
        public void ViewCreate(string id)
        {
            // Rebuilds the .yq files from the stored record; it only writes and never deletes, so
            // files for fields that are now empty stay as they were.
            Web.Model.Admin.Tem.StyleModule SMModel = SMBLL.Read(id);
            if (SMModel != null)
            {
                if (SMModel.Item.Length > 0)
                {
                    File.createfile(SMModel.Item, "/Template/Velbevio_StyleModule/Item_" + id + ".yq");
                }
                if (SMModel.NoItem.Length > 0)
                {
                    File.createfile(SMModel.NoItem, "/Template/Velbevio_StyleModule/NoItem_" + id + ".yq");
                }
                if (SMModel.HeaderItem.Length > 0)
                {
                    File.createfile(SMModel.HeaderItem, "/Template/Velbevio_StyleModule/HeaderItem_" + id + ".yq");
                }
                if (SMModel.FooterItem.Length > 0)
                {
                    File.createfile(SMModel.FooterItem, "/Template/Velbevio_StyleModule/FooterItem_" + id + ".yq");
                }
                if (SMModel.SeparItem.Length > 0)
                {
                    File.createfile(SMModel.SeparItem, "/Template/Velbevio_StyleModule/SeparItem_" + id + ".yq");
                }
                if (SMModel.AlterItem.Length > 0)
                {
                    File.createfile(SMModel.AlterItem, "/Template/Velbevio_StyleModule/AlterItem_" + id + ".yq");
                }
                if (SMModel.Css.Length > 0)
                {
                    File.createfile(SMModel.Css, "/Template/Velbevio_StyleModule/Css_" + id + ".yq");
                }
            }
        }


        /// <summary>
        /// 读取单条
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.StyleModule View(string id)
        {
            return SMBLL.Read(id);
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <returns></returns>
        public string ViewList(string MdbId)
        {
            // The page size comes from site settings, and the returned string is built by the
            // business layer.
            return SMBLL.View(MdbId, SiteInfo.GetPageSize());
        }
        /// <summary>
        /// 读取列表
        /// </summary>
        /// <returns></returns>
        public string ViewOption(string id, string mdbid,string istem)
        {
            StringBuilder ReadView = new StringBuilder();
            string IsTemstr = "";
            List<Web.Model.Admin.Tem.StyleModule> SMModelList = new List<Web.Model.Admin.Tem.StyleModule>();
            // A numeric istem filters the element's rows by that value; otherwise all rows for
            // mdbid are read.
            if (fun.IsNumeric(istem))
            {
                SMModelList=SMBLL.ReadList_Mdb(mdbid, istem);
            }
            else
            {
                SMModelList=SMBLL.ReadList_Mdb(mdbid);
            }

            int SMCount = SMModelList.Count;
            if (SMCount > 0)
            {
               
                foreach (Web.Model.Admin.Tem.StyleModule SMModel in SMModelList)
                {
                    // A new optgroup opens whenever IsTem differs from the previous row, closing
                    // the open one first, so rows must be adjacent to share a group; e.g. IsTem
                    // 0,1,0 yields three groups. "1" gets the 模块 label and any other value gets
                    // 基础.
                    if (IsTemstr != SMModel.IsTem)
                    {
                        if (IsTemstr.Length > 0)
                        {
                            ReadView.Append("</optgroup>");
                        }
                        IsTemstr = SMModel.IsTem;
                        ReadView.Append("<optgroup label=\"" + (IsTemstr.Equals("1") ? Web.Language.Language.getKeyValue("模块") : Web.Language.Language.getKeyValue("基础")) + "\">");
                       
                    }

                    // The option whose Id equals id exactly gets the selected attribute.
                    ReadView.Append("<option value=\"" + SMModel.Id + "\" " + (id.Equals(SMModel.Id) ? "selected" : "") + ">" + SMModel.Title + "</option>");

                }
                // Closes the last open group; it is reached only when at least one row exists, so
                // an empty list returns an empty string.
                ReadView.Append("</optgroup>");
            }
            return ReadView.ToString();
        }

        /// <summary>
        /// 读取修改模块数据
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.StyleModule> ViewData()
        {
            return SMBLL.ReadList_IDTitle();
        }

        #region 在线模块库
          /// <summary>
          /// 判断我们同意目录名称是否已经存在
          /// </summary>
          /// <param name="path">我们统一名称</param>
          /// <returns>成功true||失败false</returns>
          public static bool WwwDowhStyleIsexit(string path)
          {
              // True when the business-layer count for path is above zero.
              bool ReadStr = false;
              BLL.Admin.Tem.StyleModule sm = new BLL.Admin.Tem.StyleModule();
              if (sm.WwwDowhStyleIsexit(path) > 0)
              {
                  ReadStr = true;
              }
              return ReadStr;
          }
          /// <summary>
          /// 在线模块元素下载
          /// </summary>
          /// <param name="MdbID">模块ID</param>
          /// <param name="action">在线模块元素ID</param>
          /// <param name="Dir">在线模块元素目录名称</param>
          /// <param name="newcreate">是否重新生成目录</param>
          /// <param name="Errstr">错误</param>
          /// <param name="StyleID">成功后返回样式ID</param>
          /// <returns></returns>
          public static bool WwwDowhStyle(string MdbID, string action, string Dir, string newcreate, ref string Errstr, ref string StyleID)
          {
              // Returns true except on the early exit for a rejected folder; other failures are
              // reported through Errstr, with StyleID left unchanged.
              bool JsonStr = true;
              StyleModule sm = new StyleModule();
              // The catalog entry for Dir is fetched as XML; an empty download sets the not-found
              // message.
              string WwwurlStrTemplate = Down.DownloadContent("http://stylemodule.example/lib/?action=" + Dir);
              if (WwwurlStrTemplate.Length > 0)
              {
                  XmlDocument WwwxmlDoc = new XmlDocument();
                  // With no resolver, the parser does not fetch external DTDs or entities named in
                  // the downloaded text.
                  WwwxmlDoc.XmlResolver = null;
                  WwwxmlDoc.LoadXml(WwwurlStrTemplate);
                  // Only the first child of root is used; each field below is optional and stays
                  // an empty string when its node is missing.
                  XmlNodeList WwwnodeList = ((XmlElement)WwwxmlDoc.SelectSingleNode("root")).ChildNodes;
                  if (WwwnodeList.Count > 0)
                  {

                      XmlNode xmlnode = WwwnodeList[0].SelectSingleNode("jsfile");
                      string WwwJsList = "";
                      string WwwJsAffiliatedfileList = "";
                      if (xmlnode != null)
                      {
                          WwwJsList = xmlnode.InnerText;
                          // jsaffiliatedfile is read only when jsfile is present, so affiliated
                          // files without a jsfile node are ignored.
                          xmlnode = WwwnodeList[0].SelectSingleNode("jsaffiliatedfile");
                          if (xmlnode != null)
                          {
                              WwwJsAffiliatedfileList = xmlnode.InnerText;
                          }
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("imgfile");
                      string WwwImgList = "";
                      if (xmlnode != null)
                      {
                          WwwImgList = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("name");
                      string WwwName = "";
                      if (xmlnode != null)
                      {
                          WwwName = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("Item");
                      string WwwItem = "";
                      if (xmlnode != null)
                      {
                          WwwItem = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("NoItem");
                      string WwwNoItem = "";
                      if (xmlnode != null)
                      {
                          WwwNoItem = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("HeaderItem");
                      string WwwHeaderItem = "";
                      if (xmlnode != null)
                      {
                          WwwHeaderItem = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("FooterItem");
                      string WwwFooterItem = "";
                      if (xmlnode != null)
                      {
                          WwwFooterItem = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("SeparItem");
                      string WwwSeparItem = "";
                      if (xmlnode != null)
                      {
                          WwwSeparItem = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("AlterItem");
                      string WwwAlterItem = "";
                      if (xmlnode != null)
                      {
                          WwwAlterItem = xmlnode.InnerText;
                      }
                      xmlnode = WwwnodeList[0].SelectSingleNode("css");
                      string WwwCss = "";
                      if (xmlnode != null)
                      {
                          WwwCss = xmlnode.InnerText;
                      }
                      //模块下载
                      string RealWebSiteDir = Management.RealDirectory();
                      SiteInfo WwwSI = new SiteInfo();
                      Web.Model.Admin.System.SiteInfo wwwSIModel = WwwSI.GetInfo();
                      string WwwDomainUrl = "";
                      // The second-domain URL is used only when IsOpenSecondDomain equals 1, and
                      // only when rewriting downloaded files; template fields always get the
                      // /Template path.
                      if (wwwSIModel.IsOpenSecondDomain.Equals(1))
                      {
                          WwwDomainUrl = wwwSIModel.ModelDomainUrl;
                      }

                      string LocationFile = "";
                      string StyleFile = "";
                      string WwwErorr = "";

                      string WriteFileFiled = "";
                      string WriteFileFiled2 = "";
                      string FileElements = "";
                      string SysId = "0";
                      // action names both the remote folder and the local one; newcreate "1"
                      // appends an underscore and the output of fun.GetGuidRandom(4, "1"), so an
                      // existing local folder named after action is not reused.
                      string StylePath = action;
                      if (newcreate.Equals("1"))
                      {
                          StylePath += "_" + fun.GetGuidRandom(4, "1");
                      }

                      Dictionary<string, string> WwwFileNameList = new Dictionary<string, string>();
                      // The style folder must resolve strictly inside Template/Js/StyleModule/;
                      // otherwise the import stops with false and the not-found message before
                      // anything is downloaded.
                      if (!IsInDir(RealWebSiteDir + "Template/Js/StyleModule/" + StylePath + "/", RealWebSiteDir + "Template/Js/StyleModule/"))
                      {
                          Errstr = Web.Language.Language.getKeyValue("未找到相关信息。");
                          return false;
                      }
                      if (WwwJsList.Length > 0)
                      {
                          // Any listed script or image file marks the record with IsSysid "1";
                          // otherwise it stays "0".
                          SysId = "1";
                          string[] tempWwwListJsFile = WwwJsList.Split(',');
                          Base.IO.Dir.CheckDir(RealWebSiteDir + "/Template/Js/StyleModule/" + StylePath + "/");
                          for (int i = 0; i < tempWwwListJsFile.Length; i++)
                          {
                              FileElements = tempWwwListJsFile[i];
                              LocationFile = RealWebSiteDir + "Template/Js/StyleModule/" + StylePath + "/" + FileElements;
                              // Each comma-separated name is resolved under the style folder, and
                              // names that resolve outside it are skipped without being
                              // downloaded.
                              if (!IsInDir(LocationFile, RealWebSiteDir + "Template/Js/StyleModule/" + StylePath + "/"))
                              {
                                  continue;
                              }
                              // A name containing subfolders, e.g. sub/a.js, gets its directory
                              // created before the download.
                              Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(LocationFile));
                              Down.Download("http://stylemodule.example/lib/" + action + "/" + FileElements, "", LocationFile);
                              // Only .js names (case-insensitive) are recorded in WriteFileFiled,
                              // as site-relative paths each followed by a comma; these later get
                              // placeholder rewriting and become PathFile.
                              if (tempWwwListJsFile[i].ToLower().EndsWith(".js"))
                              {
                                  WriteFileFiled += "/Template/Js/StyleModule/" + StylePath + "/" + FileElements + ",";
                              }
                          }

                          if (WwwJsAffiliatedfileList.Length > 0)
                          {
                              tempWwwListJsFile = WwwJsAffiliatedfileList.Split(',');
                              for (int i = 0; i < tempWwwListJsFile.Length; i++)
                              {
                                  FileElements = tempWwwListJsFile[i];
                                  LocationFile = RealWebSiteDir + "Template/Js/StyleModule/" + StylePath + "/" + FileElements;
                                  if (!IsInDir(LocationFile, RealWebSiteDir + "Template/Js/StyleModule/" + StylePath + "/"))
                                  {
                                      continue;
                                  }
                                  Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(LocationFile));
                                  Down.Download("http://stylemodule.example/lib/" + action + "/" + FileElements, "", LocationFile);
                                  // Affiliated .js and .css names go to WriteFileFiled2; they are
                                  // rewritten but never stored in PathFile.
                                  if (tempWwwListJsFile[i].ToLower().EndsWith(".js") || tempWwwListJsFile[i].ToLower().EndsWith(".css"))
                                  {
                                      WriteFileFiled2 += "/Template/Js/StyleModule/" + StylePath + "/" + FileElements + ",";
                                  }
                              }
                          }
                      }

                      if (WwwImgList.Length > 0)
                      {
                          SysId = "1";
                          string[] tempWwwListImgFile = WwwImgList.Split(',');
                          Base.IO.Dir.CheckDir(RealWebSiteDir + "/Template/Images/StyleModule/" + StylePath + "/");
                          for (int i = 0; i < tempWwwListImgFile.Length; i++)
                          {
                              FileElements = tempWwwListImgFile[i];
                              LocationFile = RealWebSiteDir + "Template/Images/StyleModule/" + StylePath + "/" + FileElements;
                              if (!IsInDir(LocationFile, RealWebSiteDir + "Template/Images/StyleModule/" + StylePath + "/"))
                              {
                                  continue;
                              }
                              Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(LocationFile));
                              Down.Download("http://stylemodule.example/lib/" + action + "/" + tempWwwListImgFile[i], "", LocationFile);
                              // From the image list only .css files are recorded for rewriting,
                              // e.g. style.css is recorded and a.png is not.
                              if (tempWwwListImgFile[i].ToLower().EndsWith(".css"))
                              {
                                  WriteFileFiled += "/Template/Images/StyleModule/" + StylePath + "/" + FileElements + ",";
                              }
                          }
                      }

                      // Rewriting runs only when WriteFileFiled is non-empty, so affiliated files
                      // on their own are never rewritten.
                      if (WriteFileFiled.Length > 0)
                      {
                          WriteFileFiled = WriteFileFiled.TrimEnd(',');
                          WriteFileFiled2 = WriteFileFiled2.TrimEnd(',');
                          // Trailing commas are trimmed before joining; e.g. "/a.js" and "" give
                          // "/a.js,", which Trim(',') reduces to a single entry, so an empty
                          // second list adds no blank path.
                          string[] WriteFileFiledList = (WriteFileFiled + "," + WriteFileFiled2).Trim(',').Split(',');
                          string Content = "";
                          for (int i = 0; i < WriteFileFiledList.Length; i++)
                          {
                              // Recorded paths start with '/', so the root's trailing slash is
                              // trimmed to avoid a double slash.
                              Content = Base.IO.File.ReadFile(RealWebSiteDir.TrimEnd('/') + WriteFileFiledList[i]);
                              // Files without the [$Path$] marker are read but not rewritten.
                              if (Content.Contains("[$Path$]"))
                              {

                                  if (WwwDomainUrl.Length > 0)
                                  {
                                      // "[$Path$]/" becomes the image folder address, e.g.
                                      // /Template/Images/StyleModule/abc/ for StylePath abc, or
                                      // the second-domain URL followed by Images/StyleModule/abc/.
                                      Content = fun.Replace(Content, "[$Path$]/", WwwDomainUrl + "Images/StyleModule/" + StylePath + "/");
                                  }
                                  else
                                  {
                                      Content = fun.Replace(Content, "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/");
                                  }
                                  // Next, each key of the name map is replaced by its value, and
                                  // the file is written back to the same path.
                                  Content = WwwFileContent(Content, WwwFileNameList);

                                  Base.IO.File.createfile(Content, RealWebSiteDir.TrimEnd('/') + WriteFileFiledList[i]);
                              }
                          }
                      }
                      // Called once, after all downloads and rewrites, for this style's image
                      // folder.
                      Web.UI.Dir.UploadDir("", RealWebSiteDir, "/Template/Images/StyleModule/" + StylePath + "/");


                      Web.Model.Admin.Tem.StyleModule SMModel = new Web.Model.Admin.Tem.StyleModule();
                      SMModel.Mdbid = MdbID;
                      SMModel.Title = WwwName;
                      // PathFile holds the trimmed comma-joined .js and image .css paths, or an
                      // empty string; Add writes it to PathFile_{Id}.yq.
                      SMModel.PathFile = WriteFileFiled;
                      // IsUser and IsTem are fixed to "1" for imported entries, which places them
                      // in the 模块 group in ViewOption.
                      SMModel.IsUser = "1";
                      SMModel.IsSysid = SysId;
                      SMModel.IsTem = "1";
                      if (WwwItem.Length > 0)
                      {
                          // Each template field applies the name map, then replaces [$Path$]/ with
                          // the local image path, then passes through fun.NoCon; fields missing
                          // from the XML keep the model's default.
                          SMModel.Item = fun.NoCon(fun.Replace(WwwFileContent(WwwItem, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      if (WwwNoItem.Length > 0)
                      {
                          SMModel.NoItem = fun.NoCon(fun.Replace(WwwFileContent(WwwNoItem, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      if (WwwHeaderItem.Length > 0)
                      {
                          SMModel.HeaderItem = fun.NoCon(fun.Replace(WwwFileContent(WwwHeaderItem, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      if (WwwFooterItem.Length > 0)
                      {
                          SMModel.FooterItem = fun.NoCon(fun.Replace(WwwFileContent(WwwFooterItem, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      if (WwwSeparItem.Length > 0)
                      {
                          SMModel.SeparItem = fun.NoCon(fun.Replace(WwwFileContent(WwwSeparItem, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      if (WwwAlterItem.Length > 0)
                      {
                          SMModel.AlterItem = fun.NoCon(fun.Replace(WwwFileContent(WwwAlterItem, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      if (WwwCss.Length > 0)
                      {
                          SMModel.Css = fun.NoCon(fun.Replace(WwwFileContent(WwwCss, WwwFileNameList), "[$Path$]/", "/Template/Images/StyleModule/" + StylePath + "/"));
                      }
                      // DelFile later uses Path to find the image and script folders to remove.
                      SMModel.Path = StylePath;
                      // Add inserts the row and writes the .yq files; through ref, SMModel then
                      // carries the new Id, which is copied into StyleID.
                      sm.Add(ref SMModel);

                      StyleID = SMModel.Id;
                  }
                  else
                  {
                      Errstr = Web.Language.Language.getKeyValue("未找到相关信息。");
                  }

                  WwwnodeList = null;
                  WwwxmlDoc = null;

              }
              else
              {
                  Errstr = Web.Language.Language.getKeyValue("未找到相关信息。");
              }
              return JsonStr;

          }

          /// <summary>
          /// 判断路径是否位于指定目录内
          /// </summary>
          private static bool IsInDir(string FilePath, string BaseDir)
          {
              // Both paths are normalized before comparing, so segments such as .. are resolved
              // first; e.g. base/a/../../x.js resolves outside base and returns false.
              string full = global::System.IO.Path.GetFullPath(FilePath);
              string root = global::System.IO.Path.GetFullPath(BaseDir);
              // The path must be strictly longer than the folder, so the folder itself returns
              // false; the prefix test ignores case.
              return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
          }

          /// <summary>
          /// 替换文件路径
          /// </summary>
          /// <param name="FileContent"></param>
          /// <param name="FileNameList"></param>
          /// <returns></returns>
          public static string WwwFileContent(string FileContent, Dictionary<string, string> FileNameList)
          {
              // A null or empty map returns FileContent unchanged; otherwise keys are replaced one
              // after another, so text produced by an earlier replacement can be matched by a
              // later key.
              if (FileNameList != null)
              {
                  if (FileNameList.Count > 0)
                  {
                      foreach (string str in FileNameList.Keys)
                      {
                          FileContent = fun.Replace(FileContent, str, FileNameList[str]);
                      }
                  }
              }
              return FileContent;
          }

          /// <summary>
          /// 读取前十条在线模块库
          /// </summary>
          /// <returns></returns>
          public static string WwwReadStyle()
          {
              // The whole catalog is downloaded and one page is returned as JSON with page, total
              // and rows; an empty download returns an empty string.
              string read = Down.DownloadContent("http://stylemodule.example/lib/");
              StringBuilder ReadView = new StringBuilder();
              if (read.Length > 0)
              {
                  // PageSize must be non-zero, because it divides the total below.
                  int PageSize = SiteInfo.GetPageSize();//每页显示
                  XmlDocument xmlDoc = new XmlDocument();
                  xmlDoc.XmlResolver = null;
                  xmlDoc.LoadXml(read);
                  XmlNodeList nodeList = ((XmlElement)xmlDoc.SelectSingleNode("root")).ChildNodes;
                  string dojshttpName;
                  string dojshttplinkinfo;
                  string dojsimg;
                  string dojshttpid;
                  string dir;
                  //分页截当的开始项
                  //重新计算当前页
                  int page = int.Parse(fun.IsZero(Fetch.getpost("page")));
                  int pageTotal = nodeList.Count;
                  int pageCount = 0;
                  // This is ceiling division: 23 entries with PageSize 10 give 3 pages, and 20
                  // entries give 2.
                  if (pageTotal % PageSize == 0)
                  {
                      pageCount = pageTotal / PageSize;
                  }
                  else
                  {
                      pageCount = (pageTotal / PageSize) + 1;
                  }
                  // The requested page is clamped to 1..pageCount, e.g. page 5 of 3 becomes 3;
                  // with no entries pageCount is 0, so both clamps leave page at 1.
                  if (page > pageCount)
                  {
                      page = pageCount;
                  }
                  if (page < 1)
                  {
                      page = 1;
                  }
                  //重新计算当前页结束

                  int i = (page - 1) * PageSize;
                  // Rows run from i up to pageEnd, cut at the total; e.g. page 3 of 23 entries
                  // shows indexes 20 to 22.
                  int pageEnd = page * PageSize;
                  if (pageEnd > pageTotal)
                  {
                      pageEnd = pageTotal;
                  }

                  ReadView.Append("{");
                  ReadView.Append("\"page\":" + page.ToString() + ",");
                  ReadView.Append("\"total\":" + pageTotal.ToString());
                 
                  // rows is left out entirely when the catalog is empty.
                  if (pageTotal > 0)
                  {
                      ReadView.Append(",\"rows\": [");
                      for (i = i; i < pageEnd; i++)
                      {
                          // Row ids are 1-based positions in the whole catalog, not within the
                          // page.
                          ReadView.Append("{\"id\":\"" + (i + 1).ToString() + "\", \"cell\":[");
                          // Every entry needs name, summary, pic and id nodes; dir is optional and
                          // falls back to id.
                          dojshttpName = nodeList[i].SelectSingleNode("name").InnerText;
                          dojshttplinkinfo = nodeList[i].SelectSingleNode("summary").InnerText;
                          dojsimg = nodeList[i].SelectSingleNode("pic").InnerText;
                          dojshttpid = nodeList[i].SelectSingleNode("id").InnerText;
                          XmlNode _xmlNode = nodeList[i].SelectSingleNode("dir");
                          dir = "";
                          if (_xmlNode != null)
                          {
                              dir = _xmlNode.InnerText;
                          }
                          else
                          {
                              dir = dojshttpid;
                          }
                          ReadView.Append("\"" + (i + 1) + "\",");

                          // Cell 2 joins the image address and the escaped name with a fixed
                          // separator; cell 4 joins id and dir with "||||".
                          ReadView.Append("\"http://stylemodule.example/lib/" + dojsimg + "|$|||||$|" + JScript.htmltojavascriptNoD(dojshttpName) + "\",");
                          ReadView.Append("\"" + JScript.htmltojavascriptNoD(dojshttplinkinfo) + "\",");
                          ReadView.Append("\"" + JScript.htmltojavascriptNoD(dojshttpid) + "||||" + JScript.htmltojavascriptNoD(dir) + "\"");
                          // A comma follows every row except the last one on the page.
                          ReadView.Append("]}" + ((i + 1) < pageEnd ? "," : ""));
                      }
                      ReadView.Append("]");
                  }
                  ReadView.Append("}");
                  nodeList = null;
                  xmlDoc = null;
              }
              return ReadView.ToString();
          }
        #endregion
    }
}
