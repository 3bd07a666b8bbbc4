/*
 * Builds the text of URL rewrite rules for one domain, as XML fragments of Rules, RewriterRule,
 * LookFor and SendTo elements, for each column and special topic whose domain matches the given
 * ID. SystemRewriter does nothing unless the site is set to URL mapping. It then walks categories
 * and then specials, resolves a numeric domain ID to a domain name, and checks the index, list and
 * content template of each item. For each template whose List value is numeric, it takes the
 * stored address, passes it through Arti.UrlDoMain and keeps it only if it is a site-relative
 * path. SystemUpdate turns each kept address into a regular expression and a target on
 * DefaultReWriter.aspx, emitting a plain rule and a paged rule, with a type code 1 to 6 choosing
 * the query flags.
 */
using System;
using System.IO;
using System.Text;
using System.Data.OleDb;
using System.Collections.Generic;
using Base.Fun;
using Base.IO;
using Base.Error;
using Web.Model.Admin;

namespace Web.UI.Admin
{
    public class ReWriter
    {
        /// <summary>
        /// Returns the concatenated rules for every category and special whose domain, as returned
        /// by Category.DoMain or Special.DoMain, equals ReadDoMainID. The comparison uses the raw
        /// value, before any numeric ID is resolved to a name. The output lists categories first,
        /// then specials, each in list order.
        /// </summary>
        public static string SystemRewriter(string ReadDoMainID)
        {
            StringBuilder ConfigBuilder = new StringBuilder();

            Web.Model.Admin.System.SiteInfo model = new System.SiteInfo().GetInfo();
            // Only the value 2 produces rules; any other IsCreateHtml setting skips both loops and
            // returns an empty string.
            if (model.IsCreateHtml.Equals(2))//采用URL映射
            {
                #region 栏目

                Web.BLL.Admin.Category bllCategory = new Web.BLL.Admin.Category();

                // Categories are read with the site's cache time, while specials below are read
                // through a call with no cache time argument.
                List<Web.Model.Admin.Category> categoryLists = bllCategory.ReadAllBasicList(System.SiteInfo.CacheTime);

                string NewDoMain = "";
                string OutPutUrl = "";
                string TemplateType;

                foreach (Web.Model.Admin.Category model2 in categoryLists)
                {
                    NewDoMain = Category.DoMain(model2.ClassId);
                    if (ReadDoMainID.Equals(NewDoMain))
                    {
                        // A numeric domain value is an ID in the domain table; it is replaced by
                        // the stored domain name so Arti.UrlDoMain receives a name, and it stays
                        // as the ID when no record is found.
                        if (fun.pnumeric(NewDoMain))
                        {
                            Web.UI.Admin.WebIIS.DoMain dummyDomainIIs = new WebIIS.DoMain();
                            Web.Model.Admin.WebIIS.DoMain modelDomainiIs = dummyDomainIIs.view(NewDoMain);
                            if (modelDomainiIs != null)
                                NewDoMain = modelDomainiIs.DoMainName;
                        }

                        //栏目
                        TemplateType = Regxp.RegExpValue(model2.Index_Tem, "List");
                        // RegExpValue pulls the List value out of the template setting; a rule is
                        // made only when that value is numeric, so a template without one yields
                        // no index rule.
                        if (fun.pnumeric(TemplateType))
                        {
                            OutPutUrl = model2.ClassUrl;
                            if (string.IsNullOrEmpty(NewDoMain) == false)
                            {
                                OutPutUrl = Arti.UrlDoMain(OutPutUrl, NewDoMain);
                            }

                            if (string.IsNullOrEmpty(OutPutUrl) == false && OutPutUrl.Contains("://") == false && OutPutUrl.StartsWith("//") == false)
                                ConfigBuilder.Append(SystemUpdate("1", model2.ClassId, model2.ClassName, OutPutUrl));
                        }

                        //列表
                        TemplateType = Regxp.RegExpValue(model2.List_Tem, "List");
                        if (fun.pnumeric(TemplateType))
                        {
                            OutPutUrl = model2.ListUrl;
                            if (string.IsNullOrEmpty(NewDoMain) == false)
                            {
                                OutPutUrl = Arti.UrlDoMain(OutPutUrl, NewDoMain);
                            }

                            if (string.IsNullOrEmpty(OutPutUrl) == false && OutPutUrl.Contains("://") == false && OutPutUrl.StartsWith("//") == false)
                                ConfigBuilder.Append(SystemUpdate("2", model2.ClassId, model2.ClassName, OutPutUrl));
                        }

                        //内容
                        TemplateType = Regxp.RegExpValue(model2.Content_Tem, "List");
                        // Content rules need both a numeric List value and a category Type of "0";
                        // categories of any other type get no content rule. Code 3 marks category
                        // content.
                        if (fun.pnumeric(TemplateType) && model2.Type.Equals("0"))
                        {
                            OutPutUrl = model2.Content_Url;
                            if (string.IsNullOrEmpty(NewDoMain) == false)
                            {
                                OutPutUrl = Arti.UrlDoMain(OutPutUrl, NewDoMain);
                            }

                            if (string.IsNullOrEmpty(OutPutUrl) == false && OutPutUrl.Contains("://") == false && OutPutUrl.StartsWith("//") == false)
                                ConfigBuilder.Append(SystemUpdate("3", model2.ClassId, model2.ClassName, OutPutUrl));
                        }
                    }
                }

                #endregion

                #region 专题

                Web.BLL.Admin.Special bllSpecial = new Web.BLL.Admin.Special();

                List<Web.Model.Admin.Special> specialLists = bllSpecial.ReadAllBasicList();

                foreach (Web.Model.Admin.Special model2 in specialLists)
                {
                    // Specials follow the same steps as categories, with codes 4, 5 and 6 for
                    // index, list and content pages. The content rule again requires Type "0". The
                    // special's ID is written to both ClassID and SpecialID of the target.
                    NewDoMain = Special.DoMain(model2.SpecialId);
                    if (ReadDoMainID.Equals(NewDoMain))
                    {
                        if (fun.pnumeric(NewDoMain))
                        {
                            Web.UI.Admin.WebIIS.DoMain dummyDomainIIs = new WebIIS.DoMain();
                            Web.Model.Admin.WebIIS.DoMain modelDomainiIs = dummyDomainIIs.view(NewDoMain);
                            if (modelDomainiIs != null)
                                NewDoMain = modelDomainiIs.DoMainName;
                        }

                        //栏目
                        TemplateType = Regxp.RegExpValue(model2.Index_Tem, "List");
                        if (fun.pnumeric(TemplateType))
                        {
                            OutPutUrl = model2.SpecialUrl;
                            if (string.IsNullOrEmpty(NewDoMain) == false)
                            {
                                OutPutUrl = Arti.UrlDoMain(OutPutUrl, NewDoMain);
                            }

                            if (string.IsNullOrEmpty(OutPutUrl) == false && OutPutUrl.Contains("://") == false && OutPutUrl.StartsWith("//") == false)
                                ConfigBuilder.Append(SystemUpdate("4", model2.SpecialId, model2.SpecialName, OutPutUrl));
                        }

                        //列表
                        TemplateType = Regxp.RegExpValue(model2.List_Tem, "List");
                        if (fun.pnumeric(TemplateType))
                        {
                            OutPutUrl = model2.ListUrl;
                            if (string.IsNullOrEmpty(NewDoMain) == false)
                            {
                                OutPutUrl = Arti.UrlDoMain(OutPutUrl, NewDoMain);
                            }

                            if (string.IsNullOrEmpty(OutPutUrl) == false && OutPutUrl.Contains("://") == false && OutPutUrl.StartsWith("//") == false)
                                ConfigBuilder.Append(SystemUpdate("5", model2.SpecialId, model2.SpecialName, OutPutUrl));
                        }

                        //内容
                        TemplateType = Regxp.RegExpValue(model2.Content_Tem, "List");
                        if (fun.pnumeric(TemplateType) && model2.Type.Equals("0"))
                        {
                            OutPutUrl = model2.Content_Url;
                            if (string.IsNullOrEmpty(NewDoMain) == false)
                            {
                                OutPutUrl = Arti.UrlDoMain(OutPutUrl, NewDoMain);
                            }

                            if (string.IsNullOrEmpty(OutPutUrl) == false && OutPutUrl.Contains("://") == false && OutPutUrl.StartsWith("//") == false)
                                ConfigBuilder.Append(SystemUpdate("6", model2.SpecialId, model2.SpecialName, OutPutUrl));
                        }
                    }
                }

                #endregion
            }

            return ConfigBuilder.ToString();
        }

        #region 公用方法

        /// <summary>
        /// 栏目更新
        /// </summary>
        private static string SystemUpdate(string Type, string ClassID, string ClassName, string LoolFor)
        {
            // Type selects the rule shape: 3 and 6 are content pages with IDs in the address, 1
            // and 4 are index pages, and 2 and 5 are list pages. Each call returns two rule
            // blocks, the plain one and its paged version, or an empty string when LoolFor is
            // empty.
            StringBuilder ConfigBuilder = new StringBuilder();

            if (string.IsNullOrEmpty(LoolFor) == false)
            {
                string LoolFor1 = "";
                string SentTo = "";
                string SentTo1 = "";
                if (Type.Equals("3") || Type.Equals("6"))
                {
                    // Content addresses carry the [SystemCreateID] token, which becomes two digit
                    // groups. For example, /news/[SystemCreateID].html becomes
                    // /news/(\d*)_(\d*).html, and the paged pattern becomes
                    // /news/(\d*)_(\d*)_(\d*).html, whose third group feeds Page=$3.
                    LoolFor = LoolFor.Replace("[SystemCreateID]", @"(\d*)_(\d*)");

                    LoolFor1 = LoolFor.Replace(".html", "_(\\d*).html");

                    // $1 fills both ClassID and SpecialID and $2 the item ID; IsCategory is 1 for
                    // code 3 and 0 for code 6.
                    SentTo = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=$1&SpecialID=$1&ID=$2&IsCategory=" + (Type.Equals("3") ? "1" : "0");
                    SentTo1 = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=$1&SpecialID=$1&ID=$2&IsCategory=" + (Type.Equals("3") ? "1" : "0") + "&Page=$3";
                    ClassName += "_" + Language.Language.getKeyValue("内容页");
                }
                else
                {
                    //替换路径中的扩展名
                    int ExtIndex = LoolFor.IndexOf(".");
                    // IndexOf finds a dot anywhere in the path, not only in the last segment. The
                    // paged pattern inserts a page group before the extension, so /news/index.html
                    // becomes /news/index_(\d*).html.
                    if (ExtIndex != -1)
                    {
                        //获取网址的扩展名
                        string LoolExt = Base.IO.File.FileExt(LoolFor);
                        LoolFor1 = LoolFor.Replace("." + LoolExt, "_(\\d*)." + LoolExt);
                    }
                    else
                    {
                        // Without a dot the address is treated as a folder. For example, /news/ is
                        // trimmed to /news and matched as /news(\/?), so the trailing slash is
                        // optional, and the paged form is /news/p(\d*)(\/?).
                        LoolFor = LoolFor.TrimEnd('/');
                        LoolFor1 = LoolFor + "/";

                        LoolFor += @"(\/?)";
                        LoolFor1 += @"p(\d*)(\/?)";
                    }

                    // IsCategory is 1 for codes 1 and 2 (categories) and 0 for specials; IsIndex
                    // is 1 for codes 1 and 4. In both branches the paged target takes the page
                    // number from the first capture group.
                    SentTo = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=" + ClassID + "&SpecialID=" + ClassID + "&IsCategory=" + ((Type.Equals("1") || Type.Equals("2")) ? "1" : "0") + "&IsIndex=" + ((Type.Equals("1") || Type.Equals("4")) ? "1" : "0");
                    SentTo1 = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=" + ClassID + "&SpecialID=" + ClassID + "&IsCategory=" + ((Type.Equals("1") || Type.Equals("2")) ? "1" : "0") + "&IsIndex=" + ((Type.Equals("1") || Type.Equals("4")) ? "1" : "0") + "&Page=$1";

                    // Index codes get the column page label and list codes the list page label,
                    // both read from the language table and appended to the name shown in the XML
                    // comment.
                    if (Type.Equals("1") || Type.Equals("4"))
                    {
                        ClassName += "_" + Language.Language.getKeyValue("栏目页");
                    }
                    else
                    {
                        ClassName += "_" + Language.Language.getKeyValue("列表页");
                    }
                }
                //记录类
                #region 记录类

                ConfigBuilder.Append("    <!--" + ClassName + "-->\r\n");
                ConfigBuilder.Append("    <Rules>\r\n");
                ConfigBuilder.Append("        <RewriterRule>\r\n");
                // Wrapping in CDATA lets the regular expression's characters appear without XML
                // escaping; both pattern and target pass through fun.FNoCon first.
                ConfigBuilder.Append("            <LookFor><![CDATA[" + fun.FNoCon(LoolFor) + "]]></LookFor>\r\n");
                ConfigBuilder.Append("            <SendTo><![CDATA[" + fun.FNoCon(SentTo) + "]]></SendTo>\r\n");
                ConfigBuilder.Append("    </RewriterRule>\r\n");
                ConfigBuilder.Append("    </Rules>\r\n");

                #endregion

                //记录类(分页)
                #region 记录类(分页)

                ConfigBuilder.Append("    <!--" + ClassName + "(分页)-->\r\n");
                ConfigBuilder.Append("    <Rules>\r\n");
                ConfigBuilder.Append("        <RewriterRule>\r\n");
                // The paged block repeats the structure with LoolFor1 and SentTo1, so every
                // address yields two rules in a fixed order, plain first.
                ConfigBuilder.Append("            <LookFor><![CDATA[" + fun.FNoCon(LoolFor1) + "]]></LookFor>\r\n");
                ConfigBuilder.Append("            <SendTo><![CDATA[" + fun.FNoCon(SentTo1) + "]]></SendTo>\r\n");
                ConfigBuilder.Append("    </RewriterRule>\r\n");
                ConfigBuilder.Append("    </Rules>\r\n");

                #endregion
            }

            return ConfigBuilder.ToString();
        }

        #endregion
    }
}
