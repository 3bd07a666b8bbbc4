/*
 * Edits one column record (a Special) in the admin area. Page_Load checks the id and the caller's
 * permissions, reads site settings and loads the record into ms. On a save post it reads the form
 * fields, packs the template ids and the style values into short key strings, validates and
 * normalises URLs, and writes ms back. It then runs the follow-up permission, task and template
 * updates and ends the response. On any other request it fills the protected fields from the
 * stored record, parsing those packed strings back, so the page markup can show them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Special
{
    /// <summary>
    ///栏目修改页
    /// </summary>
    public class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// 栏目ID
        /// </summary>
        protected string SpecialId = "";

        /// <summary>
        /// 模型id
        /// </summary>
        protected string Modelid = "";

        /// <summary>
        /// 父栏目ID
        /// </summary>
        protected string ParentID = "";

        /// <summary>
        ///频道列表
        /// </summary> 
        protected Web.UI.Admin.Tem.Class clist = new Web.UI.Admin.Tem.Class();

        /// <summary>
        ///文章列表
        /// </summary> 
        protected Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();

        /// <summary>
        /// 栏目名称
        /// </summary>
        protected string classname = "";

        /// <summary>
        /// 域名ID
        /// </summary>
        protected string domainid = "";

        /// <summary>
        /// 终端属性
        /// </summary>
        protected string property = "";

        /// <summary>
        ///栏目类型
        /// </summary> 
        protected string Type = "";        

        /// <summary>
        /// 栏目地址
        /// </summary>
        protected string classurl = "";

        /// <summary>
        /// 列表地址
        /// </summary>
        protected string listurl = "";

        /// <summary>
        /// 栏目介绍
        /// </summary>
        protected string content = "";

        /// <summary>
        /// 栏目摘要
        /// </summary>
        protected string summary = "";

        /// <summary>
        /// 栏目头图
        /// </summary>
        protected string picurl = "";

        /// <summary>
        /// 栏目图片
        /// </summary>
        protected string classpic = "";

        /// <summary>
        /// 菜单导航
        /// </summary>
        protected string isnavi = ""; 

        /// <summary>
        /// 栏目标题
        /// </summary>
        protected string pagetitle = "";

        /// <summary>
        /// 栏目关键词
        /// </summary>
        protected string pagekeyword = "";

        /// <summary>
        /// 栏目描述
        /// </summary>
        protected string pagedescription = "";

        /// <summary>
        /// 栏目首页模板ID
        /// </summary>
        protected string index_tem = "";

        /// <summary>
        /// 栏目列表模板ID
        /// </summary>
        protected string list_tem = "";

        /// <summary>
        /// 栏目内容模板ID   
        /// </summary>
        protected string content_tem = "";

        /// <summary>
        /// 栏目流程状态
        /// </summary>
        protected string WorkFlowID = "";

        /// <summary>
        /// 栏目内容页地址
        /// </summary>
        protected string content_url = "";

        /// <summary>
        /// 栏目模型参数
        /// </summary>
        protected string class_model = "";

        /// <summary>
        /// 栏目首页模板栏目ID
        /// </summary>
        protected string index_tem_class = "";

        /// <summary>
        /// 栏目首页模板列表ID
        /// </summary>
        protected string index_tem_list = "";

        /// <summary>
        /// 栏目列表模板栏目ID
        /// </summary>
        protected string list_tem_class = "";

        /// <summary>
        /// 栏目列表模板列表ID
        /// </summary>
        protected string list_tem_list = "";

        /// <summary>
        /// 栏目内容模板栏目ID
        /// </summary>
        protected string content_tem_class = "";

        /// <summary>
        /// 栏目内容模板列表ID
        /// </summary>
        protected string content_tem_list = "";

        /// <summary>
        /// Posted colour value. On display it is parsed back out of the stored property string
        /// under the key "Color".
        /// </summary>
        protected string property_color = "";

        /// <summary>
        /// Posted font weight. It is stored inside property under the key "font-weight" and read
        /// back with that same key.
        /// </summary>
        protected string property_bold = "";

        /// <summary>
        /// Attribute text for the domain selector. It is cleared when the domain id is taken from
        /// the parent column, so the id/name attributes are then not emitted.
        /// </summary>
        protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";

        /// <summary>
        /// Child count copied from the loaded record for display only; nothing here writes it.
        /// </summary>
        protected string childnum = "";

        /// <summary>
        /// Stays empty unless the site's IsCreateHtml is 0. In that case it holds a disabled
        /// attribute plus grey styling for markup controls.
        /// </summary>
        protected string IsCreateString = "";
        /// <summary>
        /// Privilege flag. It is taken from the post on save and from the record otherwise. It is
        /// also passed to ParentAdd when a group is chosen.
        /// </summary>
        protected string IsPrivileges = "";

        /// <summary>
        /// Defaults to 1 but is always overwritten from site info once permission passes. Value 0
        /// disables controls through IsCreateString. Mode 2 on the site info makes the content URL
        /// rule require "[SystemCreateID]".
        /// </summary>
        protected int IsCreateHtml = 1;

        /// <summary>
        /// 目录
        /// </summary>
        protected string UploadWebUrl = "";
        /// <summary>
        /// Set together with UploadWebUrl only when the site's IsOpenSecondDomain equals 1.
        /// Otherwise both stay empty.
        /// </summary>
        protected string UploadUrl = "";

        /// <summary>
        /// 是否是Word
        /// </summary>
        protected string IsOpenWord = "";

        /// <summary>
        /// WinWidth, WinHeight and WinMove default to "0". getSetup overwrites them through ref on
        /// display. On save the posted values go straight to setSetup instead.
        /// </summary>
        protected string WinWidth = "0";
        protected string WinHeight = "0";
        protected string WinMove = "0";


        /// <summary>
        /// File extension for generated pages, copied from the site's HtmlExt.
        /// </summary>
        protected string CreateFileExt = "";

        /// <summary>
        /// Replaced by getCateType("0", 1) after the record loads, so this initial instance is only
        /// seen when loading fails.
        /// </summary>
        protected Web.Model.Admin.Category_Type ctModel = new Web.Model.Admin.Category_Type();

        /// <summary>
        /// Every branch that must not render the edit form ends with Response.End. In ASP.NET that
        /// stops the request, so code after those calls never runs for that request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id goes through IsZero first; the pnumeric check below then decides whether the
            // page continues at all.
            SpecialId = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("SpecialId"));
            // The action decides the path: "save" runs the update block and always ends the
            // response; any other value falls through to the display code.
            string action = Base.Fun.Fetch.getpost("action");

            //判断栏目id格式
            if (Base.Fun.fun.pnumeric(SpecialId))
            {
                //判断管理员操作权限
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(SpecialId,"1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    // Site settings are read once here and reused for upload limits and the
                    // static-rule check during save.
                    Web.Model.Admin.System.SiteInfo mf = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    IsOpenWord = mf.IsOpenWord;
                    CreateFileExt = mf.HtmlExt;

                    //独立域名始终开启生成
                    int zdyn = mf.IsOpenSecondDomain;
                    // The upload path and picture domain are filled only when the second-domain
                    // switch is exactly 1.
                    if (zdyn.Equals(1)) 
                    {
                        UploadUrl = mf.UpFilePath;
                        UploadWebUrl = mf.PicDomainUrl;
                    }
                    // Kept as a field because the markup and the save validation both depend on
                    // the generation mode.
                    IsCreateHtml = mf.IsCreateHtml;

                    //动态生成编辑不可用
                    if (IsCreateHtml.Equals(0)) 
                    {
                        // A mode of 0 turns every control that uses IsCreateString into a
                        // disabled, grey element.
                        IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
                    }

                    // spe performs the reads and writes; ms is filled by ViewOne through ref and
                    // then reused as the object that gets saved.
                    Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
                    Web.Model.Admin.Special ms = new Web.Model.Admin.Special();

                    //判断读取栏目成功
                    if (spe.ViewOne(ref ms, SpecialId))
                    {
                        //取文章模型
                        ctModel = Web.UI.Admin.CategoryType.getCateType("0", 1);

                        //判断修改栏目
                        if (action.Equals("save"))
                        {
                            // Type is read first because the content and summary field names carry
                            // it as a suffix. For example, Type "2" reads the "Content2" and
                            // "Summary2" fields.
                            Type = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Type"));
                            domainid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("domainid"));
                            classname = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ClassName"));
                            property_color = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Property_Color"));
                            property_bold = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Property_Bold"));

                            classurl = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ClassUrl"));
                            listurl = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ListUrl"));
                            // Content and summary are URL-decoded before NoCon, since the post
                            // sends them encoded.
                            content = Base.Fun.fun.NoCon(Server.UrlDecode(Base.Fun.Fetch.post("Content" + Type)));
                            summary = Base.Fun.fun.NoCon(Server.UrlDecode(Base.Fun.Fetch.post("Summary" + Type)));

                            // Navigation flag, passed through IsZero like the other numeric-style
                            // fields.
                            isnavi = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("IsNavi"));


                            // SEO title, keywords and description go through NoCon. On display
                            // they are read back through FNoCon and HtmlEncode.
                            pagetitle = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PageTitle"));
                            pagekeyword = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PageKeyWord"));
                            pagedescription = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PageDescription"));
                            index_tem_class = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Index_Tem_Classid"));
                            index_tem_list = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Index_Tem_Listid"));

                            // Group id. Only when it passes pnumeric does the save run the group
                            // permission step after a successful update.
                            string ClassCompetence = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("ClassCompetence"));
                            // The index template is packed only when a list id passes pnumeric.
                            // For example, class 5 and list 12 give "Class:5;List:12;". Otherwise
                            // index_tem stays empty, which also skips the classurl normalisation
                            // below.
                            if (Base.Fun.fun.pnumeric(index_tem_list))
                            {
                                index_tem = "Class:" + index_tem_class + ";" + "List:" + index_tem_list + ";";
                            }

                            // Same packing for the list template. The display code splits it again
                            // with RegExpValue on the keys "Class" and "List".
                            list_tem_class = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("List_Tem_Classid"));
                            list_tem_list = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("List_Tem_Listid"));
                            if (Base.Fun.fun.pnumeric(list_tem_list))
                            {
                                list_tem = "Class:" + list_tem_class + ";" + "List:" + list_tem_list + ";";
                            }

                            // Same packing for the content template. This value also gates content
                            // URL validation and is passed to the batch child and article updates.
                            content_tem_class = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Content_Tem_Classid"));
                            content_tem_list = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Content_Tem_Listid"));
                            if (Base.Fun.fun.pnumeric(content_tem_list))
                            {
                                content_tem = "Class:" + content_tem_class + ";" + "List:" + content_tem_list + ";";
                            }

                            // Content page URL rule. It is checked and normalised only when
                            // content_tem is non-empty.
                            content_url = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Content_Url"));
                            // Model parameter list. It must be empty or contain only what pnumeric
                            // accepts once commas are removed (see the check below).
                            class_model = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("FieldID"));

                            // IsPrivileges and WorkFlowID are copied onto ms unchanged after
                            // IsZero.
                            IsPrivileges = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("IsPrivileges"));

                            WorkFlowID = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("WorkFlowID"));

                            // Builds the style string from whichever parts are present. Colour
                            // "#f00" with bold "bold" gives "Color:#f00;font-weight:bold;". Bold
                            // alone gives "font-weight:bold;". Neither leaves it empty.
                            if (property_color.Length > 0)
                            {
                                property = "Color:" + property_color + ";";
                            }

                            if (property_bold.Length > 0)
                            {
                                property = property + "font-weight:" + property_bold + ";";
                            }

                            // sz only supplies the field label that is inserted into the error
                            // messages below.
                            Web.UI.Admin.Config sz = new Web.UI.Admin.Config();

                            //必须验证
                            if (classname.Length == 0)
                            {
                                // A missing name stops the request after the alert, so nothing is
                                // written.
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：必须填写！"), sz.ViewName(null, "-1", "栏目名称"))
                                    , "ClassName");
                                Response.End();
                            }
                            // Type "2" is the only type that requires a column address.
                            if (Type.Equals("2") && classurl.Length == 0)
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：必须填写！"), sz.ViewName(null, "-6", "栏目地址"))
                                    , "ClassUrl");
                                Response.End();
                            }

                            //检测模型ID
                            if (class_model.Length > 0 && !Base.Fun.fun.pnumeric(class_model.Replace(",", "")))
                            {
                                // Commas are stripped before the check. For example, "3,7" becomes
                                // "37" and passes, while "3,a" becomes "3a" and fails; an empty
                                // value skips the check.
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：{模型参数}相关参数不正确。"));
                                Response.End();
                            }

                            //栏目首页开启自定义页面.补充"/"
                            if (index_tem.Length > 0 && classurl.Length > 0)
                            {
                                //转换目录分隔符
                                classurl = classurl.Replace("\\", "/");
                                // Backslashes were already turned into "/". Relative paths get a
                                // leading slash, so "a\b.html" ends up as "/a/b.html". Values
                                // containing "://" or starting with "//" or "/" are kept as they
                                // are.
                                if (!classurl.Contains("://") && !classurl.StartsWith("//") && !classurl.StartsWith("/"))
                                {
                                    classurl = "/" + classurl;
                                }
                            }

                            //栏目列表开启自定义页面.补充"/"
                            if (list_tem.Length > 0 && listurl.Length > 0)
                            {
                                // Same rule for the list address, applied only when a list
                                // template was packed.
                                listurl = listurl.Replace("\\", "/");
                                if (!listurl.Contains("://") && !listurl.StartsWith("//") && !listurl.StartsWith("/"))
                                {
                                    listurl = "/" + listurl;
                                }
                            }

                            //内容页开启自定义页面.验证地址 补充"/"
                            if (content_tem.Length > 0 && content_url.Length > 0)
                            {
                                // Separators are converted before both the token test and the
                                // slash check that follow.
                                content_url = content_url.Replace("\\", "/");
                                //如果是静态规则必须有规则
                                if (mf.IsCreateHtml.Equals(2) && Base.Fun.fun.Replace(content_url, "[SystemCreateID]", "").Equals(content_url))
                                {
                                    // Reached when the site's IsCreateHtml is 2 and removing
                                    // "[SystemCreateID]" leaves the string unchanged, meaning the
                                    // token is absent. The request ends without saving.
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：中必须存在“[SystemCreateID]”。"), sz.ViewName(null, "-37", "内容页规则")), "Content_Url");
                                    Response.End();
                                }
                                // Same leading-slash rule as the column and list addresses.
                                if (!content_url.Contains("://") && !content_url.StartsWith("//") && !content_url.StartsWith("/"))
                                {
                                    content_url = "/" + content_url;
                                }
                            }

                            //内容模型变更
                            string ModiContentModel = Base.Fun.Fetch.post("ModiContentModel");
                            //子类模型变更
                            string ModiChildModel = Base.Fun.Fetch.post("ModiChildModel");

                            //存内容修改前域名_q
                            spe.ModiyDomainUrl(ms, domainid, index_tem, classurl, list_tem, listurl);

                            // ms still held the values loaded by ViewOne when it was passed to
                            // ModiyDomainUrl above. Moving these assignments before that call
                            // would hand it the new values instead of the stored ones.
                            ms.DoMainId = domainid;
                            ms.SpecialName = classname;
                            ms.Property = property;
                            ms.SpecialUrl = classurl;
                            ms.ListUrl = listurl;
                            ms.Content = content;
                            ms.Summary = summary;
                            ms.IsNavi = isnavi;
                            ms.PageTitle = pagetitle;
                            ms.PageKeyWord = pagekeyword;
                            ms.PageDescription = pagedescription;
                            ms.Index_Tem = index_tem;
                            ms.List_Tem = list_tem;
                            ms.Content_Tem = content_tem;
                            ms.Special_Model = class_model;
                            ms.Content_Url = content_url;
                            ms.IsPrivileges = IsPrivileges;
                            ms.WorkFlowID = WorkFlowID;

                            // Isexist returns an empty string when the record may be saved. Any
                            // other text is written to the response as-is, and the request then
                            // ends.
                            string isrt = spe.Isexist(ref ms);
                            if (isrt.Length == 0)
                            {
                                // err is filled through ref by each upload. A non-empty value ends
                                // the request, so the second upload always starts with it empty.
                                string err = "";
                                //手机客户端
                                if (Web.UI.Admin.System.SiteInfo.isH5())
                                {
                                    // In the H5 client the images arrive as uploaded files in the
                                    // "PicUrl" and "ClassPic" fields. They are checked against the
                                    // site path, extension list and size setting.
                                    ms.PicUrl = Web.UI.Admin.UpFile.upFile("PicUrl", mf.UpFilePath, mf.UpFileExt, (int.Parse(mf.UpFileSize)), false, "", "", "", ref err);
                                    if (err.Length > 0)
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：:"), sz.ViewName(null, "-2", "栏目配图"), err));
                                        Response.End();
                                    }
                                    // Second upload; its error message names the picture field
                                    // instead of the header image.
                                    ms.SpecialPic = Web.UI.Admin.UpFile.upFile("ClassPic", mf.UpFilePath, mf.UpFileExt, (int.Parse(mf.UpFileSize)), false, "", "", "", ref err);
                                    if (err.Length > 0)
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：:"), sz.ViewName(null, "-3", "栏目图片"), err));
                                        Response.End();
                                    }
                                }
                                else
                                {
                                    // Outside the H5 client the image paths arrive as plain posted
                                    // strings. Note that the second one is read from "SpecialPic",
                                    // not "ClassPic".
                                    ms.PicUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PicUrl"));
                                    ms.SpecialPic = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("SpecialPic"));
                                }

                                // IsOperate was set by the permission call at the start and is
                                // passed along to the update.
                                if (spe.Modiy(ms, IsOperate))
                                {
                                    //修改成功更新权限
                                    Web.UI.Admin.Manager.CatagroyPermissions.Add(SpecialId,"1");

                                    // Only super administrators run the file-name attribute and
                                    // default view updates. The int.Parse uses the loaded ms.Type,
                                    // because the posted Type is never copied onto ms.
                                    if ((base.SuperAdmin))
                                    {
                                        //添加文件名时间属性
                                        Web.UI.Admin.Config.Add((Web.Model.Admin.Category_Type)null, int.Parse(ms.Type), "1", SpecialId);

                                        //默认视图更新
                                        Web.UI.Admin.CategorySpecial_ViewScheme.Update("1", SpecialId);
                                    }

                                    //批量更新子栏目
                                    if (ModiChildModel.Equals("1"))
                                    {
                                        // The template and URL are pushed to child columns only
                                        // when the form posts ModiChildModel as exactly "1".
                                        Web.UI.Admin.Special.ModiyModelChild(SpecialId, content_tem, content_url);
                                    }
                                    //批量跟新文章模板ID
                                    if (ModiContentModel.Equals("1"))
                                    {
                                        // The content template id is pushed to existing articles
                                        // only when ModiContentModel is "1".
                                        Web.UI.Admin.Arti.ModiyModelContent(SpecialId, "1", content_tem);
                                    }
                                    //有分组
                                    if (Base.Fun.fun.pnumeric(ClassCompetence))
                                    {
                                        //分组权限
                                        Web.UI.Admin.Manager.CatagroyPermissions.ParentAdd(SpecialId,"1", ClassCompetence, IsPrivileges);
                                    }

                                    // The steps from here on run after every successful update,
                                    // whatever the batch and group choices were. The last step
                                    // stores the window size values taken straight from the post.
                                    Web.UI.Admin.System.AutoTask.SaveCategorySpecialAutoTask(1, SpecialId);
                                    Web.UI.Admin.CategorySpecial_AssociateCreate.Save(SpecialId, "1");

                                    Web.UI.Admin.Content.Model_Name.Upadate(SpecialId, "1");

                                    Web.UI.Admin.Content.Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("1", SpecialId, Base.Fun.Fetch.post("WinWidth"), Base.Fun.Fetch.post("WinHeight"), Base.Fun.Fetch.post("WinMove")));

                                    //成功
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("修改成功！"));
                                    // The success alert is followed by one script block. It
                                    // reloads the grid row, then appends the related regeneration
                                    // script and the model's modi script.
                                    Response.Write("<script type=\"text/javascript\">"
                                        + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", SpecialId, false)
                                        //重载相关更新
                                        + Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(SpecialId, "1", "0", "", new Web.Model.BasicEnum.ManageType[0])
                                        + Web.UI.Admin.Content.Model.RunFileName("Special", "1", "modi", SpecialId)
                                        + "</script>");
                                    //删除垃圾文件
                                    Web.UI.Admin.Arti_Pic.DelDarbage(Base.Fun.Fetch.getpost("ImgListInput"), true);
                                }
                                else { VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("修改失败！")); }
                            }
                            else { Response.Write(isrt); }
                            // Every save outcome reaches this line, so the display code below
                            // never runs for a save request.
                            Response.End();
                        }

                        //修改默认读取值   
                        Modelid = ms.ModelId;

                        //无模型状态下的检测
                        if ("0".Equals(ms.Type) && string.IsNullOrEmpty(Web.UI.Admin.Content.Model.GetModelName(Modelid)))
                        {
                            // A type "0" column whose model name lookup comes back empty cannot be
                            // edited. The request ends after the alert.
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：模型已经被删除，请删除此栏目。"));
                            Response.End();
                        }

                        ParentID = ms.ParentId;
                        // The name and the SEO fields are HTML-encoded after FNoCon for output
                        // into the markup. Content, summary and the URLs are copied without
                        // encoding.
                        classname = System.Web.HttpContext.Current.Server.HtmlEncode(Base.Fun.fun.FNoCon(ms.SpecialName));
                        property = ms.Property;
                        // Splits the stored style string back into its parts.
                        // "Color:#f00;font-weight:bold;" yields "#f00" and "bold".
                        property_color = Base.Fun.Regxp.RegExpValue(property, "Color");
                        property_bold = Base.Fun.Regxp.RegExpValue(property, "font-weight");
                        Type = ms.Type;

                        classurl = ms.SpecialUrl;
                        listurl = ms.ListUrl;
                        content = ms.Content;
                        summary = ms.Summary;
                        picurl = ms.PicUrl;
                        classpic = ms.SpecialPic;
                        isnavi = ms.IsNavi;

                        pagetitle = System.Web.HttpContext.Current.Server.HtmlEncode(Base.Fun.fun.FNoCon(ms.PageTitle));
                        pagekeyword = System.Web.HttpContext.Current.Server.HtmlEncode(Base.Fun.fun.FNoCon(ms.PageKeyWord));
                        pagedescription = System.Web.HttpContext.Current.Server.HtmlEncode(Base.Fun.fun.FNoCon(ms.PageDescription));
                        index_tem = ms.Index_Tem;
                        list_tem = ms.List_Tem;
                        content_tem = ms.Content_Tem;
                        // Recovers the class and list ids from the packed template strings. An
                        // empty template string gives empty ids for both.
                        index_tem_class = Base.Fun.Regxp.RegExpValue(index_tem, "Class");
                        index_tem_list  = Base.Fun.Regxp.RegExpValue(index_tem, "List");
                        list_tem_class  = Base.Fun.Regxp.RegExpValue(list_tem, "Class");
                        list_tem_list   = Base.Fun.Regxp.RegExpValue(list_tem, "List");
                        content_tem_class = Base.Fun.Regxp.RegExpValue(content_tem, "Class");
                        content_tem_list = Base.Fun.Regxp.RegExpValue(content_tem, "List");
                        childnum = ms.ChildNum;
                        content_url = ms.Content_Url;

                        class_model = ms.Special_Model;

                        // The stored domain may be replaced by the parent's domain just below.
                        domainid = ms.DoMainId;
                        IsPrivileges = ms.IsPrivileges;
                        WorkFlowID = ms.WorkFlowID;

                        //新增加存在父级时按父级获取域名组 
                        if (!Base.Fun.fun.pnumeric(domainid) && Base.Fun.fun.pnumeric(ms.ParentId))
                        {
                            // When the column has no usable domain id but its parent id passes
                            // pnumeric, the parent's domain is used. domainstring is then cleared.
                            string pareatid = Web.UI.Admin.Special.DoMain(ms.ParentId);
                            if (Base.Fun.fun.pnumeric(pareatid))
                            {
                                domainid = pareatid;
                                domainstring = "";
                            }
                        }

                        //转换真实地址
                        if (Base.Fun.fun.pnumeric(domainid))
                        {
                            // With a domain web path available, the three URLs are rewritten
                            // through UrlDoMain before display.
                            string _dopath = Web.UI.Admin.WebIIS.DoMain.getDoMainWebPath(domainid);
                            if (_dopath.Length > 0)
                            {
                                content_url = Web.UI.Admin.Arti.UrlDoMain(content_url, _dopath);
                                classurl = Web.UI.Admin.Arti.UrlDoMain(classurl, _dopath);
                                listurl = Web.UI.Admin.Arti.UrlDoMain(listurl, _dopath);

                            }
                        }
                        //判断是否外链地址。有效性改变后设置地为空
                        if (classurl.Contains("://") || classurl.StartsWith("//")) { 
                            // Addresses that contain "://" or start with "//" pass through
                            // FilePath only when the matching template list id passes pnumeric.
                            // Otherwise they are shown unchanged.
                            if (Base.Fun.fun.pnumeric(index_tem_list)){ 
                            classurl = Web.UI.File.FilePath(classurl); 
                            } 
                        }
                        //判断是否外链地址。有效性改变后设置地为空
                        if (listurl.Contains("://") || listurl.StartsWith("//")) { 
                            if (Base.Fun.fun.pnumeric(list_tem_list)){ 
                            listurl = Web.UI.File.FilePath(listurl); 
                            } 
                        }
                        //判断是否外链地址。有效性改变后设置地为空
                        if (content_url.Contains("://") || content_url.StartsWith("//"))
                        {
                            if (Base.Fun.fun.pnumeric(content_tem_list))
                            {
                                content_url = Web.UI.File.FilePath(content_url);
                            }
                        }

                       // Reads the window settings with the same "1" and SpecialId keys that
                       // setSetup writes on save.
                       Web.UI.Admin.Content.Model_Setup.getSetup("1",SpecialId, ref WinWidth,ref WinHeight,ref WinMove);
                    }
                    else
                    {
                        // This branch shows the alert without ending the response, so the page
                        // still renders with the default field values.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("未找到相关信息。"));
                    }
                }
                else
                {
                    // A failed permission check also ends the request before any record is read.
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此操作权限。"));
                    Response.End();
                }
            }
            else
            {
                // Reached when SpecialId fails pnumeric; no permission check or record load
                // happens.
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }

    }
}
