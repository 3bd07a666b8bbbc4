/*
 * Manages template list records for the admin side, keeping the database rows, the folders and
 * marker files under /Template, and the generated per-list CSS in step. Add, Modiy, Del and
 * ClassDel call the business layer first, then create or remove files and write a log entry;
 * deletion also clears rows held by ListSpread, Tem and Relationship. Two cache keys,
 * VelbeVioUserClassID and VelbeVioUserClassPath, are filled by ReadUserClassID and cleared by
 * ClearUserClassID after Property changes a list. For CSS, CssCreateTime and CssModiTime stamp
 * times that the private CreateCss case "0" compares. The other CreateCss overloads gather list
 * ids into one deduplicated list, then build a single id inline or hand several to a client-side
 * script.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using Base;
using Base.Fun;
using Base.IO;
using Base.Log;
using Web.Model.Admin.Tem;
using Web.Model;

namespace Web.UI.Admin.Tem
{
  /// <summary>
  /// Instance methods share the LBLL business object, while the static helpers create their own
  /// Web.BLL.Admin.Tem.List each time, so they can be called without an instance.
  /// </summary>
  public class List
    {
      /// <summary>
      /// Created with each instance and used by every instance method for database reads and
      /// writes.
      /// </summary>
      private Web.BLL.Admin.Tem.List LBLL = new Web.BLL.Admin.Tem.List();

      #region 公用方法

      /// <summary>
      /// 验证类别
      /// </summary>
      /// <returns></returns>
      public bool AddTrue(Web.Model.Admin.Tem.List LModel)
      {
          // Returns true when the existence check finds a matching row, and false when it finds
          // none.
          bool tb = true;
          // If the model already has an Id that passes fun.pnumeric, the Id-aware ExistID check is
          // used. A model without such an Id, for example a new one, goes through Exist instead.
          if (Base.Fun.fun.pnumeric(LModel.Id))
          {
              // Any count above zero counts as a match. Zero or a negative count gives false.
              if (LBLL.ExistID(LModel) > 0)
              {
                  tb = true;
              }
              else
              {
                  tb = false;
              }
          }
          else
          {
              if (LBLL.Exist(LModel) > 0)
              {
                  tb = true;
              }
              else
              {
                  tb = false;
              }
          }
          // tb starts as true, but every branch above overwrites it, so the result depends only on
          // the count.
          return tb;
      }

      //清理会员类别缓存
      private static void ClearUserClassID(string ClassID)
      {
          // Clears the cached member-class values only when the class the list belongs to has
          // MdbId "-1", which is the same marker ReadUserClassID searches for.
          Web.UI.Admin.Tem.Class bllClass = new Web.UI.Admin.Tem.Class();
          Web.Model.Admin.Tem.Class mClass = bllClass.View(ClassID);
          // An unknown class id leaves the cache untouched.
          if (mClass != null)
          {
              if (mClass.MdbId.Equals("-1"))
              {
                  //清理一次缓存
                  Base.Cache.Cache cache = new Base.Cache.Cache();
                  // Both keys are cleared together, because ReadUserClassID uses the cached pair
                  // only when both are present.
                  cache.clear("VelbeVioUserClassID");
                  cache.clear("VelbeVioUserClassPath");
                  cache.Dispose();
              }
          }
      }

      /// <summary>
      /// 读取会员中心类别ID
      /// </summary>
      /// <returns></returns>
      public static string ReadUserClassID()
      {
          // Convenience overload for callers that need only the id. The path found is written into
          // a local string and then dropped.
          string Path = "";
          return ReadUserClassID(ref Path);
      }
      /// <param name="Path">会员类别目录</param>
      /// <returns></returns>
      public static string ReadUserClassID(ref string Path)
      {
          // A cache hit needs both keys. If either is missing, or the cached id fails
          // fun.pnumeric, the id and path are looked up again from the class table.
          Base.Cache.Cache cache = new Base.Cache.Cache();
          // A null value with time 0 is how this code reads a key without supplying a new value.
          object objCache = cache.GetObject("VelbeVioUserClassID", null, 0);
          object objPath = cache.GetObject("VelbeVioUserClassPath", null, 0);
          string Tmp = "";
          if (objCache != null && objPath != null)
          {
              Tmp = objCache.ToString();
              // On a cache hit Path is overwritten. On a miss it keeps the caller's value unless a
              // matching class is found below.
              Path = objPath.ToString();
          }
          // Tmp is still "" after a cache miss, so this branch runs for any miss and for any
          // cached id that is not numeric.
          if (!Base.Fun.fun.pnumeric(Tmp))
          {
              Web.BLL.Admin.Tem.Class bll = new Web.BLL.Admin.Tem.Class();
              // Reads every class with MdbId "-1". The first one whose Isyes is "1" is used; if
              // none matches, "" is returned and nothing is cached.
              List<Web.Model.Admin.Tem.Class> list = bll.ReadMdbID("-1");
              if (list.Count > 0)
              {
                  foreach (Web.Model.Admin.Tem.Class m in list)
                  {
                      if (m.Isyes.Equals("1"))
                      {
                          Tmp = m.Id;
                          Path = m.Path;
                          // Calls GetObject again, this time with the found value and
                          // SiteInfo.CacheTime, which fills the two keys checked at the top of the
                          // method for later calls.
                          cache.GetObject("VelbeVioUserClassID", Tmp, Web.UI.Admin.System.SiteInfo.CacheTime);
                          cache.GetObject("VelbeVioUserClassPath", Path, Web.UI.Admin.System.SiteInfo.CacheTime);
                          break;
                      }
                  }
              }
          }
          // The cache object is disposed on every path, whether the value came from the cache or
          // from the database.
          cache.Dispose();
          return Tmp;
      }

      /// <summary>
      /// 创建会员列表
      /// </summary>
      /// <param name="ListID"></param>
      /// <param name="FilePath"></param>
      public static void CreateUserDhtml(string ListID, string FilePath)
      {
          // Builds the output for one list template. Any exception is written to the error log and
          // not rethrown, so callers get no signal that it failed.
          CmsHtml.Html html = new CmsHtml.Html();
          try
          {
              html.TemId = ListID;
              html.IsDemo = 0;//生成
              // The generator is given the site's physical root directory together with the target
              // FileName.
              html.YQTemDepth = Base.Fun.Management.RealDirectory();
              html.FileName = FilePath;
              html.CreateHtml();
              html.Dispose();
          }
          catch (Exception ex)
          {
              Base.Error.Error.WriteError(ex);
          }
          finally
          {
              html.Dispose();
          }
      }

      #endregion

      #region 增、删、读、改

      /// <summary>
      /// 增加
      /// </summary>
      /// <param name="LModel"></param>
      /// <returns></returns>
      public bool Add(ref  Web.Model.Admin.Tem.List LModel)
      {
          // The model is passed by ref because Insert returns a new instance. After the call, the
          // caller's LModel holds the stored Id and Path.
          bool tb = true;
          Web.UI.Admin.Tem.Class UCly = new Web.UI.Admin.Tem.Class();
          // The owning class must exist. Its Path is the parent folder of every file written
          // below, and a missing class returns false before any insert happens.
          Web.Model.Admin.Tem.Class mClass = UCly.View(LModel.Classid);
          if (mClass != null)
          {
              string ClassPath = mClass.Path;
              LModel = LBLL.Insert(LModel);
              // An Id that fails fun.pnumeric after Insert is treated as a failed insert. No
              // folders or marker files are created in that case.
              if (!fun.pnumeric(LModel.Id))
              {
                  tb = false;
              }
              else
              {
                  // When no Path is given, the new Id is used as the folder name and is also saved
                  // back to the row. For example, Id "12" gives Path "12", and the template folder
                  // becomes /Template/{class path}/12/.
                  if (string.IsNullOrEmpty(LModel.Path))
                  {
                      LModel.Path = LModel.Id;
                      // The ParentPath_{id}.yq and Path_{id}.yq marker files below hold the class
                      // path and the class/list path. DelFile removes these same names, so the two
                      // methods must use matching patterns.
                      LBLL.UpdatePath(LModel.Id, LModel.Id);
                  }

                  //创建父级目录文件夹是否存在
                  File.createfile(ClassPath, "/Template/Velbevio_List/ParentPath_" + LModel.Id + ".yq");
                  //建立列表目录文件夹是否存在
                  File.createfile(ClassPath + "/" + LModel.Path, "/Template/Velbevio_List/Path_" + LModel.Id + ".yq");
                  //建立列表模板目录
                  Base.IO.Dir.CheckDir("/Template/" + ClassPath + "/" + LModel.Path + "/");

                  // Logged only after a successful insert. The log names the prefixed Tem_Tem_List
                  // table.
                  Base.Log.Log.Add(Base.Log.LogType.增加, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"));
              }
          }
          else
          {
              tb = false;
          }
          return tb;
      }

      /// <summary>
      /// 修改
      /// </summary>
      /// <param name="LModel"></param>
      /// <returns></returns>
      public bool Modiy(Web.Model.Admin.Tem.List LModel, string ClassID)
      {
          // The ClassID parameter is not read here; the update path is chosen from LModel.Classid
          // alone.
          bool tb = true;
          int Flog = 0;
          // A numeric Classid selects the update that also writes the class id. Otherwise
          // UpdateNoClassID leaves the stored class unchanged.
          if (fun.pnumeric(LModel.Classid))
          {
              Flog = LBLL.UpdateClassID(LModel);
          }
          else
          {
              Flog = LBLL.UpdateNoClassID(LModel);
          }
          // Zero affected rows is reported as failure, and no log entry is written.
          if (Flog == 0)
          {
              tb = false;
          }
          else
          {
              Base.Log.Log.Add(Base.Log.LogType.修改, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + LModel.Id);
          }
          return tb;
      }

      //删除相关文件
      private void DelFile(string Path, string id, string ListPath)
      {
          // Removes every artifact created for list id: both marker files, the list's template
          // folder, its generated CSS file under the class Style folder, and the NoClassCss marker
          // written by SetIsNoClassCss.
          File.DelFile("/Template/Velbevio_List/ParentPath_" + id + ".yq");
          File.DelFile("/Template/Velbevio_List/Path_" + id + ".yq");
          Dir.DelDir("/Template/" + Path + "/" + ListPath + "/");
          // The file name {id}.Css matches the path that CreateCss(string) writes to, so a deleted
          // list leaves no CSS behind.
          File.DelFile("/Template/" + Path + "/Style/" + id + ".Css");                     //删除CSS代码文件
          File.DelFile("/Template/Velbevio_List/NoClassCss_" + id + ".yq");
      }

      /// <summary>
      /// 删除
      /// </summary>
      /// <param name="id"></param>
      /// <returns></returns>
      public string Del(string action, string id)
      {
          //检查是否需要统一删除(Action为空的时候不检查)
          string Tmp = "['1','" + Language.Language.getKeyValue("删除成功！") + "']";
          // The result is a two-element array literal as a string: '1' for success and '0' for
          // failure, followed by a localized message. Any action other than "del" first asks
          // Relationship.DelListView whether the list is still referenced.
          if (!action.Equals("del"))
          {
              // A non-empty reply is returned unchanged as the result, and the delete below is
              // skipped. An empty string means nothing blocks the delete.
              Tmp = Relationship.DelListView(id);
          }
          // The delete runs either because the caller forced it with "del" or because the
          // relationship check returned "".
          if (action.Equals("del") || Tmp.Length == 0)
          {
              //执行删除
              List<Web.Model.Admin.Tem.List> list = LBLL.ReadList(id);
              // The rows are read before deleting, because their Classid and Path are still needed
              // afterwards to locate the folders to remove.
              int i = list.Count;
              if (i > 0)
              {
                  // The spread and attached-template records are removed before the class lookup
                  // below. They are therefore gone even when the method then reports that the
                  // class was not found.
                  ListSpread biListSpread = new ListSpread();                        //列表分布===============================相关信息删除
                  biListSpread.ListDel(id);

                  Tem bTem = new Tem();                                              //附属模板===============================相关信息删除
                  bTem.ListDel(id);

                  // Only list[0].Classid is looked up, and every row in the result is then treated
                  // as belonging to that class's folder.
                  Class b = new Class();
                  Web.Model.Admin.Tem.Class m = b.View(list[0].Classid);
                  if (m != null)
                  {
                      // UpdateListLink runs before Delete, so rows that point to this list are
                      // updated while it still exists.
                      LBLL.UpdateListLink(id);//更新子列表值
                      // A delete that affects zero rows returns the failure message and leaves all
                      // files in place.
                      if (LBLL.Delete(id) == 0)
                      {
                          Tmp = "['0','" + Language.Language.getKeyValue("删除失败！") + "']";
                      }
                      else
                      {
                          // Each row's setting folder and artifacts are removed, using that row's
                          // Path under the shared class Path.
                          foreach (Web.Model.Admin.Tem.List a in list)
                          {
                              //删除设置目录
                              Admin.System.User_CreateDir.UserDeleteLikeRootDir("~/Template/" + m.Path + "/" + a.Path + "/");
                              //删除相关文件
                              DelFile(m.Path, a.Id, a.Path);
                          }
                          //删除标签关系
                          Relationship bllRelationship = new Relationship();
                          // Passing an empty value for this id clears the tag relations that still
                          // name the deleted list.
                          bllRelationship.Update("", id);

                          Base.Log.Log.Add(Base.Log.LogType.删除, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + id);
                      }
                  }
                  else
                  {
                      Tmp = "['0','" + Language.Language.getKeyValue("未找到相关信息。") + "']";
                  }
              }
              else
              {
                  Tmp = "['0','" + Language.Language.getKeyValue("未找到相关信息。") + "']";
              }
          }
          return Tmp;
      }

      /// <summary>
      /// 删除类别索引列表数据
      /// </summary>
      /// <param name="ClassID"></param>
      /// <returns></returns>
      public bool ClassDel(string ClassID)
      {
          // Removes every list of a class. It returns false if the bulk delete affects no rows or
          // if any list's class cannot be found, but cleanup still continues for the remaining
          // lists.
          bool tb = true;
          //执行删除
          List<Web.Model.Admin.Tem.List> list = LBLL.ReadClassList(ClassID);
          // An empty class returns true and changes nothing.
          int i = list.Count;
          if (i > 0)
          {
              // List links are updated before the bulk delete, the same order Del uses for a
              // single list.
              LBLL.UpdateListLinkOnClass(ClassID);
              // The rows are deleted first and the files afterwards, from the list read above. A
              // failed delete therefore leaves the files in place.
              if (LBLL.DeleteOnClass(ClassID) == 0)
              {
                  tb = false;
              }
              else
              {
                  Class b = new Class();
                  ListSpread ls = new ListSpread();
                  Tem bTem;
                  Web.Model.Admin.Tem.Class m;
                  // A new Tem object is created for each list. ListSpread and Class objects are
                  // reused for the whole loop.
                  foreach (Web.Model.Admin.Tem.List a in list)
                  {
                      //列表分布列表
                      ls.ListDel(a.Id);
                      //附属模板
                      bTem = new Tem();
                      bTem.ListDel(a.Id);

                      // Each list's own Classid is looked up, so file paths are correct even if
                      // the rows came back with different class ids.
                      m = b.View(a.Classid);
                      if (m != null)
                      {
                          //删除相关文件
                          DelFile(m.Path, a.Id, a.Path);
                      }
                      else
                      {
                          // A missing class skips the file cleanup for that list only and marks
                          // the whole result as false.
                          tb = false;
                      }
                  }
              }
          }
          return tb;
      }

      #endregion

      #region 配置文件

      /// <summary>
      /// 返回最顶级列表
      /// </summary>
      /// <param name="Listid"></param>
      /// <returns></returns>
      public static string ClassOneList(string Listid)
      {
          // Returns "{class path}/{top list path}" for the class that Listid belongs to, or ""
          // when the list, the top list or the class is missing.
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          string Path = "";
          Web.Model.Admin.Tem.List m = bll.Read(Listid);
          if (m != null)
          {
              // The top list is chosen by class through ReadListTopOne, so the result is the same
              // for every list of that class.
              Web.Model.Admin.Tem.List manm = bll.ReadListTopOne(m.Classid);
              if (manm != null)
              {
                  Web.UI.Admin.Tem.Class bllClass = new Web.UI.Admin.Tem.Class();
                  Web.Model.Admin.Tem.Class ms = bllClass.View(m.Classid);
                  if (ms != null)
                  {
                      Path = ms.Path + "/" + manm.Path;
                  }
              }
          }
          return Path;
      }

      #endregion

      #region 下拉选项

      /// <summary>
      /// 列表下拉选项
      /// </summary>
      /// <param name="ClassID"></param>
      /// <param name="ID"></param>
      /// <returns></returns>
      public string ViewOption(string ClassID, string ID)
      {
          // "0" is passed as ListId. Whatever filtering ReadList does with it is decided in the
          // business layer.
          return ViewOption("0", ClassID, ID);
      }

      /// <summary>
      /// 列表下拉选项
      /// </summary>
      /// <param name="ListId"></param>
      /// <param name="ClassID"></param>
      /// <param name="ID"></param>
      /// <returns></returns>
      public string ViewOption(string ListId, string ClassID, string ID)
      {
          StringBuilder sb = new StringBuilder();
          // All three arguments go to ReadList. ID also marks the matching option as selected.
          List<Web.Model.Admin.Tem.List> list = LBLL.ReadList(ClassID, ListId, ID);
          foreach (Web.Model.Admin.Tem.List m in list)
          {
              // Builds one option per row with the list Id as the value. Only a row whose Id
              // equals ID exactly, as a string, gets the selected attribute.
              sb.Append("<option value=\"" + m.Id + "\" " + (ID.Equals(m.Id) ? "selected" : "") + ">" + m.Title + "</option>");
          }
          return sb.ToString();
      }

      /// <summary>
      /// 列表下拉选项(不含自身)
      /// </summary>
      /// <param name="listid"></param>
      /// <param name="ClassID"></param>
      /// <param name="ID"></param>
      /// <returns></returns>
      public string ListOption(string listid, string ClassID, string ID)
      {
          StringBuilder sb = new StringBuilder();
          // ID is passed to ReadListNoID, while listid decides which option is marked selected.
          // The two parameters have different jobs.
          List<Web.Model.Admin.Tem.List> list = LBLL.ReadListNoID(ClassID, ID);
          foreach (Web.Model.Admin.Tem.List m in list)
          {
              sb.Append("<option value=\"" + m.Id + "\" " + (listid.Equals(m.Id) ? "selected" : "") + ">" + m.Title + "</option>");
          }
          return sb.ToString();
      }

      /// <summary>
      /// 读取
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public Web.Model.Admin.Tem.List View(string ID)
      {
          return LBLL.Read(ID);
      }

      #endregion

      #region 读取会员列表

      /// <summary>
      /// 读取二级列表信息
      /// </summary>
      /// <param name="PageSize"></param>
      /// <param name="Where"></param>
      /// <param name="ListId"></param>
      /// <returns></returns>
      public static string GetPage(int PageSize, string Where, string ListId)
      {
          string Tmp = "";

          // The PageSize parameter is not passed on. The page size comes from
          // SiteInfo.GetPageSize(), and the Tem_Tem_List rows are paged by id, filtered by Where
          // and ordered by id.
          Tmp = Web.BLL.Admin.PageMessage.ReadPage(ListId, Admin.System.SiteInfo.GetPageSize(), "Tem_Tem_List", "id", Where, "order by id");

          return Tmp;
      }
      #endregion

      #region 调用分布列表

      /// <summary>
      /// 读取分布列表
      /// </summary>
      /// <param name="ClassID"></param>
      /// <returns></returns>
      public string ViewList(string ClassID)
      {
          string Tmp = "";
          // The class's list view is built by LBLL.View, using the site-wide page size from
          // SiteInfo.
          Tmp = LBLL.View(Admin.System.SiteInfo.GetPageSize(), ClassID);
          return Tmp;
      }
      #endregion

      #region 配置文件

      /// <summary>
      /// 公用设置
      /// </summary>
      /// <param name="id"></param>
      /// <returns></returns>
      public bool Property(string id)
      {
          bool tb = false;

          // Toggles Issys: a stored "1" becomes "0", and any other value becomes "1". An unknown
          // id returns false.
          Web.Model.Admin.Tem.List l = LBLL.Read(id);
          if (l != null)
          {
              string actionStr = "1";
              if (l.Issys.Equals("1"))
              {
                  actionStr = "0";
              }
              // The cache is cleared and a log entry written only when the update affects at least
              // one row.
              if (LBLL.SetIsSys(id, actionStr) > 0)
              {
                  // After the flag changes, the member-class cache is cleared whenever the list's
                  // class has MdbId "-1", so the next ReadUserClassID reloads it.
                  ClearUserClassID(l.Classid);
                  tb = true;
                  Base.Log.Log.Add(Base.Log.LogType.设置, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"));
              }
          }
          return tb;
      }

      /// <summary>
      /// 设置是否单一CSS文件，不与类别统一
      /// </summary>
      /// <param name="id"></param>
      /// <returns></returns>
      public bool SetIsNoClassCss(string id)
      {
          bool tb = true;

          // Toggles IsNoClassCss in the same way as Property: a stored "1" becomes "0", and
          // anything else becomes "1".
          Web.Model.Admin.Tem.List m = LBLL.Read(id);
          if (m != null)
          {
              if (!m.IsNoClassCss.Equals("1"))
              {
                  m.IsNoClassCss = "1";
              }
              else
              {
                  m.IsNoClassCss = "0";
              }
              // The marker file is touched only after a successful update, so the file and the
              // stored flag change together.
              if (LBLL.SetNoClassCss(id, m.IsNoClassCss) == 0)
              {
                  tb = false;
              }
              else
              {
                  //删除或创建标识文件
                  if (m.IsNoClassCss.Equals("0"))
                  {
                      Base.IO.File.DelFile("/Template/Velbevio_List/NoClassCss_" + id + ".yq");
                  }
                  else
                  {
                      Base.IO.File.createfile("1", "/Template/Velbevio_List/NoClassCss_" + id + ".yq");
                  }

                  Base.Log.Log.Add(Base.Log.LogType.设置, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"));
              }
          }
          return tb;
      }

      /// <summary>
      /// Returns "{class path}/{list path}", the list's own folder under /Template, or "" if the
      /// list or its class is missing. CssModiTime uses it to find Style/All.css.
      /// </summary>
      public string ReadPath(string ID)
      {
          string Tmp = "";
          Web.Model.Admin.Tem.List L = View(ID);
          if (L != null)
          {
              Class TClass = new Class();
              Web.Model.Admin.Tem.Class MC = TClass.View(L.Classid);
              if (MC != null)
              {
                  Tmp = MC.Path + "/" + L.Path;
              }
          }
          return Tmp;
      }

      /// <summary>
      /// Returns only the class path, or "" if the list or its class is missing. CreateCss(string)
      /// writes each list's CSS file into this folder's Style subfolder.
      /// </summary>
      public string ReadParentPath(string ID)
      {
          string Tmp = "";
          Web.Model.Admin.Tem.List L = View(ID);
          if (L != null)
          {
              Class TClass = new Class();
              Web.Model.Admin.Tem.Class MC = TClass.View(L.Classid);
              if (MC != null)
              {
                  Tmp = MC.Path;
              }
          }
          return Tmp;
      }



      /// <summary>
      /// 返回模板下单列表页文件相关URL
      /// </summary>
      /// <param name="Url"></param>栏目+单模型+单页内容，为完整URL，
      /// <param name="FileName"></param>列表模板文件相关,需要替换的字符
      /// <returns></returns>
      public static string TemUrl(string Url, string FileName)
      {
          // Builds the URL of a list page from a base Url and a FileName rule. A rule starting
          // with "_" is a suffix, "(name[,n])" inserts a folder, "~(name[,n])" replaces a folder,
          // and anything else replaces the last segment. A result ending in "/" gets an Index file
          // appended.
          string tempUrl = "";
          // Backslashes become slashes, and runs of slashes collapse to one. For example,
          // "\\news//a.html" becomes "/news/a.html".
          Url = Url.Replace("\\", "/");
          while (Url.Contains("//"))
          {
              Url = Url.Replace("//", "/");
          }
          FileName = FileName.Replace("\\", "/").Trim();
          while (FileName.Contains("//"))
          {
              FileName = FileName.Replace("//", "/");
          }
          // A "_" rule is appended. With Url "/news/list.html" and FileName "_2.html", the part
          // after the last dot is dropped, giving "/news/list_2.html".
          if (FileName.StartsWith("_"))
          {
              //相对路径生成的文件地址
              if (Url.Contains("."))
              {
                  //如果URL包含后缀，则是文件，去掉文件名[伪静态]
                  tempUrl = Url.Substring(0, Url.LastIndexOf(".")) + FileName;
              }
              else
              {
                  //如果没有后缀，则代表生成的是目录
                  if (FileName.Contains("."))
                  {
                      //需要生成文件
                      tempUrl = Url.TrimEnd('/') + FileName;
                  }
                  else
                  {
                      // Both the Url and the suffix lose their trailing slash and a single one is
                      // added back. For example, "/news/" with "_p" gives "/news_p/", which the
                      // final step turns into "/news_p/Index.{HtmlExt}".
                      string utl = Url.TrimEnd('/');
                      tempUrl = utl + FileName.TrimEnd('/') + "/";
                  }
              }
          }
          else if (FileName.StartsWith("(") && FileName.Contains(")"))
          {
              //绝对路径生成的文件地址
              FileName = FileName.TrimStart('(');
              // The text up to ")" is the folder rule, and the rest of FileName is applied
              // afterwards by a recursive call.
              int ValueZhi = FileName.IndexOf(")");
              string ValueStringZhi = FileName.Substring(0, ValueZhi);
              FileName = FileName.Substring(ValueZhi + 1);

              if (!string.IsNullOrEmpty(ValueStringZhi))
              {
                  int LeiMing = 0;
                  // "name,n" supplies n as the level. Without a comma the level stays 0 and the
                  // whole text is the folder name.
                  string[] ttttuuuu = ValueStringZhi.Split(',');
                  if (ttttuuuu.Length > 1)
                  {
                      LeiMing = int.Parse(Base.Fun.fun.IsZero(ttttuuuu[1]));
                      ValueStringZhi = ttttuuuu[0];
                  }

                  if (LeiMing == 0)
                  {
                      // Level 0 puts the folder in front. For example, "(en)" with
                      // "/news/list.html" gives "/en/news/list.html".
                      tempUrl = "/" + ValueStringZhi.TrimStart('/').TrimEnd('/') + "/" + Url.TrimStart('/');
                  }
                  else
                  {
                      //如果以.HTML结尾则是一个文件，否则是一个以/结尾的目录
                      string FileType = "";
                      // A Url containing a dot is treated as a file. Its last segment is saved in
                      // FileType and added back after the folders are rebuilt.
                      if (Url.Contains("."))
                      {
                          FileType = Url.Substring(Url.LastIndexOf("/") + 1);
                          Url = Url.Substring(0, Url.LastIndexOf("/"));

                      }
                      string oldfrom = Url.TrimStart('/').TrimEnd('/');
                      string[] ceng = oldfrom.Split('/');
                      // When the level is lower than the number of folders, the new folder is
                      // inserted after the folder at zero-based index LeiMing. With folders a/b/c
                      // and level 1, it goes after b. Otherwise it is appended after the last
                      // folder.
                      if (LeiMing < ceng.Length)
                      {
                          for (int i = 0; i < ceng.Length; i++)
                          {
                              tempUrl += ceng[i] + "/";
                              if (LeiMing.Equals(i))
                              {
                                  tempUrl += "/" + ValueStringZhi.TrimStart('/').TrimEnd('/') + "/";
                              }
                          }
                          tempUrl = "/" + tempUrl + FileType;
                      }
                      else
                      {
                          //在该层次上新增栏目(类名)
                          tempUrl = Url.TrimEnd('/') + "/" + ValueStringZhi.TrimStart('/').TrimEnd('/') + "/" + FileType;
                      }
                  }
              }
              else
              {
                  tempUrl = Url;
              }

              //需要替换的字符串
              if (!string.IsNullOrEmpty(FileName))
              {
                  tempUrl = TemUrl(tempUrl, FileName);
              }
          }
          else if (FileName.StartsWith("~(") && FileName.Contains(")"))
          {
              // "~(" works like "(" except that the folder at position LeiMing, counting from 1,
              // is replaced. For example, "~(en,2)" with "/a/b/list.html" gives "/a/en/list.html".
              FileName = FileName.Substring(2);
              int ValueZhi = FileName.IndexOf(")");
              string ValueStringZhi = FileName.Substring(0, ValueZhi);
              FileName = FileName.Substring(ValueZhi + 1);

              if (!string.IsNullOrEmpty(ValueStringZhi))
              {
                  int LeiMing = 0;
                  string[] ttttuuuu = ValueStringZhi.Split(',');
                  if (ttttuuuu.Length > 1)
                  {
                      LeiMing = int.Parse(Base.Fun.fun.IsZero(ttttuuuu[1]));
                      ValueStringZhi = ttttuuuu[0];
                  }

                  if (LeiMing == 0)
                  {
                      tempUrl = "/" + ValueStringZhi.TrimStart('/').TrimEnd('/') + "/" + Url.TrimStart('/');
                  }
                  else
                  {
                      //如果以.HTML结尾则是一个文件，否则是一个以/结尾的目录
                      string FileType = "";
                      if (Url.Contains("."))
                      {
                          FileType = Url.Substring(Url.LastIndexOf("/") + 1);
                          Url = Url.Substring(0, Url.LastIndexOf("/"));

                      }
                      string oldfrom = Url.TrimStart('/').TrimEnd('/');
                      string[] ceng = oldfrom.Split('/');
                      // Here the test is <=, because the level counts from 1. A level of 2 still
                      // fits two folders, and a larger level appends the folder instead.
                      if (LeiMing <= ceng.Length)
                      {
                          //替换原路径栏目(类名)
                          for (int i = 0; i < ceng.Length; i++)
                          {
                              if ((LeiMing - 1).Equals(i))
                              {
                                  tempUrl += ValueStringZhi.TrimStart('/').TrimEnd('/') + "/";
                              }
                              else
                              {
                                  tempUrl += ceng[i] + "/";
                              }
                          }
                          tempUrl = "/" + tempUrl + FileType;
                      }
                      else
                      {
                          //在该层次上新增栏目(类名)
                          tempUrl = Url.TrimEnd('/') + "/" + ValueStringZhi.TrimStart('/').TrimEnd('/') + "/" + FileType;
                      }
                  }
              }
              else
              {
                  tempUrl = Url;
              }

              //需要替换的字符串
              if (!string.IsNullOrEmpty(FileName))
              {
                  tempUrl = TemUrl(tempUrl, FileName);
              }
          }
          else
          {
              // Any other rule replaces the last segment. For example, "/news/list.html" with
              // "page.html" gives "/news/page.html". A Url without a slash gives "/page.html".
              if (Url.Contains("/"))
              {
                  tempUrl = Url.Substring(0, Url.LastIndexOf("/"));
              }
              tempUrl = tempUrl + "/" + FileName;
          }

          // A directory result is made into a file by adding "Index." and the site's HtmlExt, read
          // from SiteInfo on each such call.
          if (tempUrl.EndsWith("/"))
          {
              Web.UI.Admin.System.SiteInfo bll = new System.SiteInfo();
              Web.Model.Admin.System.SiteInfo m = bll.GetInfo();
              tempUrl = tempUrl + "Index." + m.HtmlExt;
          }

          return tempUrl;
      }

      /// <summary>
      /// 删除附属页面文件
      /// </summary>
      /// <param name="Url"></param>
      /// <param name="TemId"></param>
      /// <param name="Xdomainid"></param>
      /// <returns></returns>
      public static bool DelTemUrl(string Url, string TemId, string Xdomainid)
      {
          // An empty Url deletes nothing. Otherwise one path is derived from each related list's
          // FileName through TemUrl, and that file is deleted under Xdomainid.
          if (!string.IsNullOrEmpty(Url))
          {
              Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
              List<Web.Model.Admin.Tem.List> list = bll.ReadOnListID(TemId);
              if (list.Count > 0)
              {
                  string urlpath = "";
                  foreach (Web.Model.Admin.Tem.List m in list)
                  {
                      urlpath = TemUrl(Url, m.FileName);
                      if (!string.IsNullOrEmpty(urlpath))
                      {
                          Web.UI.File.DelFile(Xdomainid, urlpath);
                      }
                  }
              }
          }
          // Returns true on every path, including when nothing was found or deleted.
          return true;
      }
      #endregion

      #region 生成列表内容

      /// <summary>
      /// 读取列表模板信息
      /// </summary>
      /// <param name="ListID"></param>
      /// <returns></returns>
      public static List<Web.Model.Admin.Tem.List> TemList(string ListID)
      {
          // Reads the list rows tied to ListID. DelTemUrl uses the same ReadOnListID query.
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          return bll.ReadOnListID(ListID);
      }

      /// <summary>
      /// 内容页生成器-读取列表页数据
      /// </summary>
      /// <param name="ClassID"></param>限于生成内容类别索引下的列表
      /// <returns></returns>
      public static List<Web.Model.Admin.Tem.List> Html_TemList(string ClassID)
      {
          // Both Html_TemList overloads use the same class query, returning either model objects
          // or a DataTable.
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          return bll.ReadClassList(ClassID);
      }

      /// <summary>
      /// 内容页生成器-读取列表页数据
      /// </summary>
      /// <param name="ClassID"></param>限于生成内容类别索引下的列表
      /// <returns></returns>
      public static DataTable Html_TemList_DataTable(string ClassID)
      {
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          return bll.ReadClassList_DataTable(ClassID);
      }
      #endregion

      #region 列表独立CSS

      //创建时间
      public static void CssCreateTime(string ID)
      {
          // The create time stamped here is what case "0" of the private CreateCss compares
          // against the modify times.
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          bll.SetCssTime(ID);
      }

      //读取创建时间
      public static string GetCssCreateTime(string ID)
      {
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          return bll.GetCssTime(ID);
      }

      //修改时间
      public static void CssModiTime(string ID, string CssContent)
      {
          // Reads the stored All.css of the list's own folder, found through ReadPath, to compare
          // it with the new content.
          List bllList = new List();
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();

          // CssContent is passed through CreateFileContent before the comparison, so that result,
          // not the raw input, is compared with the file.
          CssContent = Base.IO.File.CreateFileContent(CssContent);

          string path = bllList.ReadPath(ID);
          string listcontent = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + path + "/Style/All.css"));

          // The modify time is stamped only when the new content differs from the stored All.css,
          // so saving unchanged CSS does not trigger regeneration.
          if (!listcontent.Equals(CssContent))
          {
              bll.SetCssModiTime(ID);
          }
      }

      /// <summary>
      /// 生成单一列表的单一CSS文件
      /// </summary>
      /// <param name="TemListID"></param>
      public static void CreateCss(string TemListID)
      {
          // TemListID may hold several ids separated by commas. Each numeric id gets its CSS
          // generated on its own, and the others are skipped.
          List bllList = new List();

          // The script timeout is raised for the whole request before the loop, because several
          // templates may be generated in one call.
          HttpContext.Current.Server.ScriptTimeout = 9000000;
          string[] StrTemID = TemListID.Split(',');
          string ArticleTemDepth = Base.Fun.Management.RealDirectory("/Template/");//文章模板物理路径       
          CmsHtml.Html Chtml;
          for (int i = 0; i < StrTemID.Length; i++)
          {
              if (Base.Fun.fun.pnumeric(StrTemID[i]))
              {
                  // The create time is stamped before generation starts. A failure below still
                  // leaves the new time recorded.
                  CssCreateTime(StrTemID[i]);
                  Chtml = new CmsHtml.Html();
                  try
                  {
                      Chtml.TemId = StrTemID[i];//模板ID
                      // The generator runs with IsDemo 1 and YQcssCreate "1". The generated page
                      // HTML is kept only to pick the file encoding, and the CSS is read from
                      // Css().
                      Chtml.IsDemo = 1;
                      Chtml.YQcssCreate = "1";
                      string ButHtml = Chtml.CreateHtml();
                      string CssHtml = Chtml.Css();
                      // Empty CSS is replaced by one space, so the written file always has
                      // content.
                      if (string.IsNullOrEmpty(CssHtml))
                      {
                          CssHtml = " ";
                      }

                      // Nothing is written when the list or its class is missing, because
                      // ReadParentPath then returns "".
                      string Cpath = bllList.ReadParentPath(StrTemID[i]);
                      if (Cpath.Length > 0)
                      {
                          // The encoding value comes from the generated HTML through SystemCode
                          // and is passed to createfile with the CSS text.
                          string codeys = Base.IO.File.SystemCode(ButHtml);
                          File.createfile(CssHtml, "/Template/" + Cpath + "/Style/" + StrTemID[i] + ".Css", codeys, 0);
                      }
                  }
                  catch (Exception err)
                  {
                      //创建错误
                      Base.Error.Error.WriteError(err);
                  }
                  finally
                  {
                      // The generator is disposed in finally, whether generation succeeded or
                      // threw. Errors are only logged, and the loop moves on to the next id.
                      Chtml.Dispose();
                  }
              }
          }
      }
      /// <summary>
      /// 生成单一列表的单一CSS文件
      /// </summary>
      /// <param name="Type">0未知1模板附属列表页间关系,2CSS中列表关系，3样式模块关系</param>
      /// <param name="ID"></param>
      public static void CreateCss(string Type, string ID)
      {
          // Collects the affected list ids for one relation type. A single id is built right away,
          // while several are sent to the browser as a CreateTemCss call with 'action=nocreate'.
          List<string> Tem = new List<string>();
          CreateCss(Type, ID, ref Tem);
          if (Tem.Count > 0)
          {
              if (Tem.Count == 1)
              {
                  CreateCss(Tem[0].ToString());
              }
              else
              {
                  HttpContext.Current.Response.Write("<script type=\"text/javascript\">CreateTemCss('" + string.Join(",", Tem.ToArray()) + "','action=nocreate');</script>");
              }
          }
      }

      /// <summary>
      /// 生成多列表CSS文件
      /// </summary>
      /// <param name="SpreadListID"></param>
      /// <param name="StyleModuleListID"></param>
      public static void CreateCss(List<string> SpreadListID, List<string> StyleModuleListID)
      {
          // Same as the four-argument overload with no template id and no plugin string, so only
          // the spread and style-module lists are collected.
          CreateCss(SpreadListID, StyleModuleListID, "", "");
      }

      /// <summary>
      /// 生成多列表CSS文件
      /// </summary>
      /// <param name="SpreadListID"></param>
      /// <param name="StyleModuleListID"></param>
      /// <param name="TemID"></param>
      /// <param name="PlusString"></param>
      public static void CreateCss(List<string> SpreadListID, List<string> StyleModuleListID, string TemID, string PlusString)
      {
          // Ids from the template, then from the spread lists (type "2"), then from the style
          // modules (type "3"), are merged with no duplicates.
          List<string> Tem = new List<string>();

          //============创建模板ID，如果创建CSS属于模板创建
          if (TemID.Length > 0)
          {
              // A non-empty TemID adds every list linked to that template before any relation
              // types are processed.
              List<Web.Model.Admin.Tem.RelationshipLinkList> ml = Web.UI.Admin.Tem.Relationship.TemCreateListData(TemID);
              foreach (Web.Model.Admin.Tem.RelationshipLinkList m in ml)
              {
                  if (!Tem.Contains(m.ListID))
                  {
                      Tem.Add(m.ListID);
                  }
              }
          }
          //============创建的分布列表ID========================================
          if (SpreadListID.Count > 0)
          {
              CreateCss("2", string.Join(",", SpreadListID.ToArray()), ref Tem);
          }
          //============创建的模块列表ID========================================
          if (StyleModuleListID.Count > 0)
          {
              CreateCss("3", string.Join(",", StyleModuleListID.ToArray()), ref Tem);
          }

          // One id is built on the server. Several are handed to the client-side CreateTemCss with
          // 'action=create'.
          if (Tem.Count > 0)
          {
              if (Tem.Count == 1)
              {
                  CreateCss(Tem[0].ToString());
              }
              else
              {
                  // When PlusString is given, the InstallPlus call is passed as an extra argument
                  // to CreateTemCss in the emitted script.
                  HttpContext.Current.Response.Write("<script type=\"text/javascript\">CreateTemCss('" + string.Join(",", Tem.ToArray()) + "','action=create'" + (!string.IsNullOrEmpty(PlusString) ? ",InstallPlus('" + PlusString + "')" : "") + ");</script>");
              }
          }
          else
          {
              if (!string.IsNullOrEmpty(PlusString))
              {
                  // With no lists to build, the plugin install is still triggered on its own.
                  HttpContext.Current.Response.Write("<script type=\"text/javascript\">InstallPlus('" + PlusString + "');</script>");
              }
          }
      }

      /// <summary>
      /// 导出相关列表
      /// </summary>
      /// <param name="ListId"></param>
      /// <returns></returns>
      public static List<Web.Model.Admin.Tem.List> ReadRelationList(string ListId)
      {
          // Reads the lists related to ListId for export, using the business layer's
          // ReadRelationList.
          Web.BLL.Admin.Tem.List bll = new Web.BLL.Admin.Tem.List();
          return bll.ReadRelationList(ListId);
      }

      /// <summary>
      /// 生成单一列表的单一CSS文件
      /// </summary>
      /// <param name="Type">0未知1模板附属列表页间关系,2CSS中列表关系，3样式模块关系</param>
      /// <param name="ID"></param>
      private static void CreateCss(string Type, string ID, ref List<string> TemID)
      {
          // ID may hold several ids joined by commas. The commas are removed before the
          // fun.pnumeric check, so "12,15" is checked as "1215". A failed check, or a Type not
          // handled below, adds nothing.
          if (Base.Fun.fun.pnumeric(ID.Replace(",", "")))
          {
              // Every case appends ids to TemID only when they are not already there, so callers
              // can collect from several types into one list without duplicates.
              switch (Type)
              {
                  // Type "5" adds the ListID of each relationship that ReadPageValue returns for
                  // ID.
                  case "5"://导航列表关联
                      Web.BLL.Admin.Tem.Relationship bLink = new Web.BLL.Admin.Tem.Relationship();
                      List<Web.Model.Admin.Tem.Relationship> li = bLink.ReadPageValue(ID);
                      foreach (Web.Model.Admin.Tem.Relationship ml in li)
                      {
                          if (!TemID.Contains(ml.ListID))
                          {
                              TemID.Add(ml.ListID);
                          }
                      }
                      return;
                  // Type "4" adds the Id of each list returned by ReadOnIsNoClssList for ID.
                  case "4"://栏目关联
                      Web.BLL.Admin.Tem.List miList = new Web.BLL.Admin.Tem.List();
                      List<Web.Model.Admin.Tem.List> LmList = miList.ReadOnIsNoClssList(ID);
                      foreach (Web.Model.Admin.Tem.List LmModel in LmList)
                      {
                          if (!TemID.Contains(LmModel.Id))
                          {
                              TemID.Add(LmModel.Id);
                          }
                      }
                      return;
                  // Type "0" checks one list. It is queued when its CSS has never been created, or
                  // when TimeBad reports true for its create time against its own modify time or
                  // against the class CSS modify time.
                  case "0"://自身修改检查
                      Web.BLL.Admin.Tem.List bllList = new Web.BLL.Admin.Tem.List();
                      Web.Model.Admin.Tem.List m = bllList.Read(ID);
                      if (m != null)
                      {
                          // The class CSS time is read first because both branches below may
                          // compare the list's create time with it.
                          string ClassCssTime = Web.UI.Admin.Tem.Class.GetModiCssTime(m.Classid);
                          // The list has a modify time. A missing create time queues it at once,
                          // and otherwise the list's modify time is checked first and then the
                          // class time.
                          if (Base.Fun.fun.IsDate(m._CssModiTime))
                          {
                              if (Base.Fun.fun.IsDate(m._CssCreateTime))
                              {
                                  if (Base.Time.Time.TimeBad(DateTime.Parse(m._CssCreateTime), DateTime.Parse(m._CssModiTime)))
                                  {
                                      if (!TemID.Contains(ID))
                                          TemID.Add(ID);
                                      return;
                                  }
                                  else
                                  {
                                      // The class time is used only when it parses as a date and
                                      // TimeBad(create, class time) is true.
                                      if (Base.Fun.fun.IsDate(ClassCssTime) && Base.Time.Time.TimeBad(DateTime.Parse(m._CssCreateTime), DateTime.Parse(ClassCssTime)) && (!TemID.Contains(ID)))
                                      {
                                          TemID.Add(ID);
                                      }
                                  }
                              }
                              else
                              {
                                  // A modify time with no create time means the CSS was never
                                  // generated, so the list is queued.
                                  if (!TemID.Contains(ID))
                                      TemID.Add(ID);
                                  return;
                              }
                          }
                          else
                          {
                              // With no list modify time, only the class time can queue the list.
                              // If the class time is not a date either, nothing is added.
                              if (Base.Fun.fun.IsDate(ClassCssTime))
                              {
                                  if (Base.Fun.fun.IsDate(m._CssCreateTime))
                                  {
                                      // Queued when TimeBad(create, class time) is true and the id
                                      // is new.
                                      if (Base.Time.Time.TimeBad(DateTime.Parse(m._CssCreateTime), DateTime.Parse(ClassCssTime)) && (!TemID.Contains(ID)))
                                      {
                                          TemID.Add(ID);
                                      }
                                      else
                                      {
                                          // Leaving the switch here has the same result as the
                                          // returns in the other branches, because nothing follows
                                          // the switch.
                                          break;
                                      }
                                  }
                                  else
                                  {
                                      if (!TemID.Contains(ID))
                                          TemID.Add(ID);
                                      return;
                                  }
                              }
                              else
                              {
                                  // No list modify time and no usable class time means nothing is
                                  // queued for this list.
                                  return;
                              }
                          }
                      }
                      return;
                  // Type "1" adds every list that the template ID links to, the same data the
                  // four-argument overload reads for TemID.
                  case "1"://从属列表
                      List<Web.Model.Admin.Tem.RelationshipLinkList> rList = Relationship.TemCreateListData(ID);
                      foreach (Web.Model.Admin.Tem.RelationshipLinkList m2 in rList)
                      {
                          if (!TemID.Contains(m2.ListID))
                          {
                              TemID.Add(m2.ListID);
                          }
                      }
                      return;
                  // Type "2" adds the lists that Relationship.ListSpreadCreateListData returns for
                  // the given spread ids.
                  case "2"://列表分布
                      List<Web.Model.Admin.Tem.RelationshipLinkList> sList = Relationship.ListSpreadCreateListData(ID);
                      foreach (Web.Model.Admin.Tem.RelationshipLinkList m3 in sList)
                      {
                          if (!TemID.Contains(m3.ListID))
                          {
                              TemID.Add(m3.ListID);
                          }
                      }
                      return;
                  // Type "3" adds the lists that Relationship.StyleModuleCreateListData returns
                  // for the given style-module ids.
                  case "3"://样式模块
                      List<Web.Model.Admin.Tem.RelationshipLinkList> smList = Relationship.StyleModuleCreateListData(ID);
                      foreach (Web.Model.Admin.Tem.RelationshipLinkList m4 in smList)
                      {
                          if (!TemID.Contains(m4.ListID))
                          {
                              TemID.Add(m4.ListID);
                          }
                      }
                      return;
              }
          }
      }
      #endregion
  }
}
