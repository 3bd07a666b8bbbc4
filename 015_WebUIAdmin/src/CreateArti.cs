/*
 * Drives static page generation for the admin area. ActionName reads the action value from a
 * request string and returns a localized caption. It also sets a type code (0 category, 1 special)
 * and builds an HTML list naming the targeted categories or specials. Create accepts either a
 * query string or a JSON object, flattens the JSON into query-string form and then dispatches on
 * action to category, special or content generation. All of these share one CmsHtml.Html renderer,
 * disposed at the end. Failed checks end their case without output, and exceptions are logged only
 * when no response file name was given.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Collections.Generic;
using Base.Fun;
using Base.IO;
using CmsHtml;
using Web.Language;

namespace Web.UI.Admin
{
    /// <summary>
    /// CreateArti 生成管理类
    /// </summary>
    public class CreateArti
    {
        #region 选择生成类型
        /// <summary>
        /// 选择生成类型
        /// </summary>
        /// <param name="FileContent"></param>
        /// <returns></returns>
        public static string ActionName(string FileContent, ref string Type, ref string IDString)
        {
            // IDString is cleared first, so an unknown action returns an empty list. In that case
            // Type is left untouched and the raw action value is returned as the caption.
            IDString = "";
            string Tname = fun.GetRequest("action", FileContent);
            switch (Tname)
            {
                // class and content both target categories (Type "0") and read classid; special
                // and specialcontent target specials (Type "1") and read specialid.
                case "class":
                    Type = "0";
                    Tname = Web.Language.Language.getKeyValue("生成栏目");
                    IDString = ReadCateName(Type, fun.GetRequest("classid", FileContent));
                    break;
                case "special":
                    Type = "1";
                    Tname =  Web.Language.Language.getKeyValue("生成专题");
                    IDString = ReadCateName(Type, fun.GetRequest("specialid", FileContent));
                    break;
                case "content":
                    Type = "0";
                    Tname = Web.Language.Language.getKeyValue("生成栏目下全部内容");
                    IDString = ReadCateName(Type, fun.GetRequest("classid", FileContent));
                    break;
                case "specialcontent":
                    Type = "1";
                    Tname = Web.Language.Language.getKeyValue("生成专题下栏目及内容");
                    IDString = ReadCateName(Type, fun.GetRequest("specialid", FileContent));
                    break;
                case "contentone":
                    // contentone shows one HTML-encoded item id instead of a name list, and takes
                    // Type directly from the ClassType parameter.
                    IDString = "ID：" + HttpUtility.HtmlEncode(fun.GetRequest("id", FileContent));
                    Type = fun.GetRequest("ClassType", FileContent);
                    Tname = Web.Language.Language.getKeyValue("生成单篇");
                    break;
            }
            return Tname;
        }
        /// <summary>
        /// 读取相应栏目名
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        private static string ReadCateName(string Type, string ClassID)
        {
            // Splits the comma list and emits one list item per id, HTML-encoding the id and
            // appending the looked-up name as returned. Example: Type "0" with "3,8" gives
            // <ol><li>[3]…</li><li>[8]…</li></ol>, each name coming from Category.GetClassName.
            // Split always returns at least one element, so an empty id string still yields one
            // item with an empty id.
            StringBuilder Str = new StringBuilder();
            string[] CateNames = ClassID.Split(new char[] { ',' });
            if (CateNames.Length > 0)
            {
                Str.Append("<ol>");
                foreach (string CateName in CateNames)
                {
                    // Any Type other than "0" is looked up as a special.
                    if (Type.Equals("0"))
                    {
                        Str.Append("<li>[" + HttpUtility.HtmlEncode(CateName) + "]" + Category.GetClassName(CateName) + "</li>");
                    }
                    else
                    {
                        Str.Append("<li>[" + HttpUtility.HtmlEncode(CateName) + "]" + Special.GetSpecialName(CateName) + "</li>");
                    }
                }
                Str.Append("</ol>");
            }
            return Str.ToString();
        }

        #endregion

        #region 文档生成实现
        /// <summary>
        /// 文档生成实现
        /// </summary>
        /// <param name="QueryString"></param>
        /// <param name="ResponseFileName"></param>
        /// <param name="Path"></param>
        public static void Create(string QueryString, string ResponseFileName,string Path)
        {
            // A JSON object is flattened into &key=value pairs, so the rest of the method can read
            // it with fun.GetRequest like a query string. Example:
            // {"action":"class","Classid":"3"} becomes &action=class&Classid=3. Values are
            // concatenated as they are, without URL encoding.
            if (QueryString.StartsWith("{") && QueryString.EndsWith("}"))
            {
                Dictionary<string, object> Json = JsonHelper.JsonToDictionary(QueryString);
                QueryString = "";
                foreach (string Key in Json.Keys)
                {
                    QueryString += "&" + Key + "=" + Json[Key];
                }
            }
            string NameType = fun.GetRequest("action",QueryString) ;
            {
                // These hold the ids read from the request. DomainId, Domain and AdminDomain are
                // also overwritten by lookups in the special and contentone cases.
                string ClassID = "", SpecialID = "", ModelId="", DomainId="", Domain = "", AdminDomain = "";// 生成ID

                ClassID = fun.GetRequest("Classid", QueryString);   //栏目ID
                SpecialID = fun.GetRequest("specialid", QueryString); //专题ID
                ModelId = fun.GetRequest("Modelid", QueryString); //模型ID
                DomainId = fun.GetRequest("ParDomainid", QueryString);//二级域名ID

                {
                    CmsHtml.Html html;
                    // A non-empty Path goes to the renderer's constructor; otherwise the
                    // parameterless constructor is used. The same Path is passed to the error log
                    // below.
                    if (Path.Length > 0)
                    {
                        html = new CmsHtml.Html(Path);
                    }
                    else
                    {
                        html = new CmsHtml.Html();
                    }
                    try
                    {

                        // The action is matched here without regard to case, while ActionName
                        // matches it exactly.
                        switch (NameType.ToLower())
                        {
                            //生成栏目页
                            case "class":
                                // The category id list must pass fun.pnumericArray before
                                // CreateClass renders it. System.AutoTask.HtmlCreateHtml then gets
                                // code 0, the category code also used by ActionName.
                                if (ClassID.Length > 0 && fun.pnumericArray(ClassID))
                                {
                                    Category Cate = new Category();
                                    Cate.CreateClass(html, ClassID, ResponseFileName);
                                    System.AutoTask.HtmlCreateHtml(0, ClassID);

                                }
                                break;
                            //生成专题页
                            case "special":
                                // Commas are removed for the check, then the ids are split with
                                // empty entries dropped, so "4,,9" renders specials 4 and 9. Each
                                // id is checked again on its own and must load through ViewOne to
                                // be rendered.
                                if (SpecialID.Length > 0 && fun.pnumeric(SpecialID.Replace(",", "")))
                                {
                                    string[] SpecialIds = SpecialID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    string Domain_1 = "", Domain_2 = "";
                                    for (int i = 0; i < SpecialIds.Length; i++)
                                    {
                                        Special Spec = new Special();
                                        Web.Model.Admin.Special SpecModel = new Web.Model.Admin.Special();
                                        if (fun.pnumeric(SpecialIds[i]) && Spec.ViewOne(ref SpecModel, SpecialIds[i]))
                                        {
                                            // Domain fallback: if the special's own DoMainId fails
                                            // fun.pnumeric, the parent special's domain is tried.
                                            // If that fails as well, the original value still goes
                                            // to GetDomain.
                                            string Id = SpecModel.DoMainId;
                                            if (!fun.pnumeric(Id))
                                            {
                                                if (fun.pnumeric(SpecModel.ParentId))
                                                {
                                                    DomainId = Special.DoMain(SpecModel.ParentId);
                                                    if (fun.pnumeric(DomainId))
                                                    {
                                                        Id = DomainId;
                                                    }
                                                }
                                            }
                                            // Domain_1 and Domain_2 are declared outside the loop
                                            // and passed by reference to GetDomain for each
                                            // special before CreateSpecial uses them.
                                            NoTable.Domain.GetDomain(Id, ref Domain_1, ref Domain_2);
                                            Special.CreateSpecial(html, SpecialIds[i], SpecModel.SpecialUrl, SpecModel.Index_Tem, SpecModel.ListUrl, SpecModel.List_Tem, Id, Domain_1, Domain_2, ResponseFileName);
                                        }
                                    }
                                    // Called once after the loop with the whole original id
                                    // string, including any empty entries.
                                    System.AutoTask.HtmlCreateHtml(1, SpecialID);
                                }
                                break;
                            //生成内容页
                            case "contentone":
                                string UpdateID = fun.GetRequest("id", QueryString); //ID
                                // Both the class id and the item id must pass fun.pnumeric.
                                // ClassType then decides whether ClassID is looked up as a
                                // category ("0") or as a special (any other value).
                                if (fun.pnumeric(ClassID) && fun.pnumeric(UpdateID))
                                {
                                    string ClassType = fun.IsZero(fun.GetRequest("ClassType", QueryString));
                                    if (ClassType.Equals("0"))
                                    {
                                        // Model and domain ids supplied in the request are kept;
                                        // they are looked up only when they fail fun.pnumeric.
                                        if (!fun.pnumeric(ModelId))
                                        {
                                            ModelId = Category.GetModelId(ClassID);
                                        }

                                        if (!fun.pnumeric(DomainId))
                                        {
                                            DomainId = Category.DoMain(ClassID);
                                        }
                                    }
                                    else
                                    {
                                        if (!fun.pnumeric(ModelId))
                                        {
                                            ModelId = Special.GetModelId(ClassID);
                                        }
                                        if (!fun.pnumeric(DomainId))
                                        {
                                            DomainId = Special.DoMain(ClassID);
                                        }
                                    }
                                    // Without a model id that passes fun.pnumeric, no content is
                                    // generated.
                                    if (!fun.pnumeric(ModelId))
                                    {
                                        break;
                                    }
                                    Domain = "";//域名
                                    AdminDomain = "";//管理域名
                                    NoTable.Domain.GetDomain(DomainId, ref Domain, ref AdminDomain);
                                    // Passes mode "4" with the item id in a two-element array,
                                    // together with the resolved class, domain, model and class
                                    // type.
                                    Arti.CreateContent(html, ResponseFileName, ClassID, DomainId, Domain, AdminDomain, ModelId, "4", new string[] { UpdateID, "0" }, ClassType, 1, 1);
                                }
                                break;
                            //生成内容
                            case "content":
                                // ContentType chooses how the category's items are selected: "1"
                                // by count, "2" by date range, "3" by id range, and any other
                                // value selects all items. Invalid input in the first three cases
                                // ends with nothing generated.
                                if (ClassID.Length > 0 && fun.pnumeric(ClassID.Replace(",", "")))
                                {
                                    string ContentType = fun.GetRequest("ContentType", QueryString);//生成类型
                                    Category Cate = new Category();
                                    switch (ContentType)
                                    {
                                        case "1":
                                            string ContentNum = fun.GetRequest("ContentNum", QueryString);//选中条数
                                            // This break leaves only the inner switch; the outer
                                            // case then ends at its own break.
                                            if (!fun.pnumeric(ContentNum))
                                            {
                                                break;
                                            }
                                            Cate.ModelClass(html, ClassID, ResponseFileName, ContentType, new string[] { ContentNum });
                                            break;
                                        //按时间段选择
                                        case "2":
                                            string ContentTime1 = fun.GetRequest("ContentTime1", QueryString);//选中时间1
                                            string ContentTime2 = fun.GetRequest("ContentTime2", QueryString);//选中时间2
                                            if (!fun.IsDate(ContentTime1) || !fun.IsDate(ContentTime2))
                                            {
                                                break;
                                            }
                                            // Both values must parse as dates, and
                                            // Base.Time.Time.TimeBad must return true for the
                                            // pair, before the range is used.
                                            if (!Base.Time.Time.TimeBad(DateTime.Parse(ContentTime1), DateTime.Parse(ContentTime2)))
                                            {
                                                break;
                                            }
                                            Cate.ModelClass(html, ClassID, ResponseFileName, ContentType, new string[] { ContentTime1, ContentTime2 });
                                            break;
                                        //按编号段选择
                                        case "3":
                                            string ContentID1 = fun.GetRequest("ContentID1", QueryString);//选中编号1
                                            string ContentID2 = fun.GetRequest("ContentID2", QueryString);//选中编号2
                                            if (!fun.pnumeric(ContentID1) || !fun.pnumeric(ContentID2))
                                            {
                                                break;
                                            }
                                            // A reversed range is dropped, not swapped. Example:
                                            // ContentID1 20 and ContentID2 5 generate nothing,
                                            // while 5 and 20 pass.
                                            if (double.Parse(ContentID1) > double.Parse(ContentID2))
                                            {
                                                break;
                                            }
                                            Cate.ModelClass(html, ClassID, ResponseFileName, ContentType, new string[] { ContentID1, ContentID2 });
                                            break;
                                        //全部
                                        default:
                                            // The all-items case passes an empty argument array.
                                            Cate.ModelClass(html, ClassID, ResponseFileName, ContentType, new string[] { });
                                            
                                            break;
                                    }
                                }
                                break;
                            //生成专题内容
                            case "specialcontent":
                                // Special content goes to ModelSpecial with the raw comma list and
                                // an empty last argument. Unlike the special case, HtmlCreateHtml
                                // is not called here.
                                if (SpecialID.Length > 0 && fun.pnumeric(SpecialID.Replace(",", "")))
                                {
                                    Special Spec = new Special();
                                    Spec.ModelSpecial(html, SpecialID, ResponseFileName, "");
                                }
                                break;
                        }
                    }
                    catch (Exception s)
                    {
                        // Exceptions are logged only when ResponseFileName is empty; otherwise
                        // they end the call without a log entry.
                        if (ResponseFileName.Length == 0)
                        {
                            Base.Error.Error.WriteError(s, Path);
                        }
                    }
                    finally
                    {
                        // The renderer is disposed on every path, including the early breaks and
                        // caught exceptions.
                        html.Dispose();
                    }
                }
            }
        }

        #endregion

    }
}
