/*
 * Serves the admin page that adds a content record to a category (Type "0") or special (other
 * Type), or adds a field sub-record when FieldID is numeric. Page_Load checks classid and the
 * category permission, then either writes the add form or, when action is "save", calls
 * Web.UI.Admin.Arti.Add. After a successful save, main content can be copied into other categories
 * and specials, unused images are deleted, content-model hooks run, and one client script is
 * built. That script reloads the list grid and queues static page generation. Every path ends the
 * response itself, so no page markup is rendered after this output.
 */
using System;
using System.Text;
using Base;
using Base.Fun;
using System.Web.UI.HtmlControls;
using Web.UI.Admin.Manager;
using Web.Language;
using Web.Model.Admin;
using VelbeVio.Window;
using Web.Model.Admin.Content;


namespace VelbeVio.Admin.Arti
{
    public class Add : Web.UI.Permissions
    {
        /// <summary>
        /// Posted action; only "save" stores data, and any other value (including empty) writes the
        /// add form.
        /// </summary>
        protected string action;
        /// <summary>
        /// ID returned by Arti.Add; a value that fails fun.pnumeric is treated as a failed save.
        /// </summary>
        protected string newid = "";
        /// <summary>
        /// "category" selects the category-style result script; the value also travels into the
        /// form as a hidden input so it comes back on save.
        /// </summary>
        protected string AddType = "";
        //存储类型
        protected string Type = "0";
        //栏目ID
        protected string classID = "0";
        //其他栏目ID
        protected string otherClassid = "";
        /// <summary>
        /// Comma-separated special IDs; each numeric entry gets its own copy of the new record.
        /// </summary>
        protected string otherSpecialid = "";
        //字段id
        protected string FieldID = "";
        // 存在的ArtiID
        protected string ArtiID = "";

        /// <summary>
        /// Ends with Response.End on every branch, so only what is written here reaches the client.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // classid must pass fun.pnumeric before anything else; otherwise only a
            // parameter-error alert is shown.
            this.classID = Fetch.getpost("classid");
            if (fun.pnumeric(classID))
            {
                Type = fun.IsZero(Fetch.getpost("Type"));
                // The permission is checked per category and Type; on failure a no-permission
                // alert replaces both the form and the save.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true))
                {
                    action = fun.NoCon(Fetch.getpost("action"));
                    AddType = fun.NoCon(Fetch.getpost("AddType"));
                    FieldID = Fetch.getpost("FieldID");
                    // Passed to Arti.Add alongside FieldID, after normalisation through
                    // fun.IsZero.
                    ArtiID = fun.IsZero(Fetch.getpost("ArtiID"));
                    switch (action)
                    {
                        case "save":
                            StringBuilder build = new StringBuilder();
                            string ErrMessage = string.Empty;
                            Web.Model.Admin.Arti model = new Web.Model.Admin.Arti();
                            // The main add passes "0" as the third argument, while the copies
                            // below pass "1". The returned model supplies IsCreate, TemPlate, Url,
                            // IsAudit, IsStatus and IsDel, which decide which scripts are emitted
                            // later.
                            newid = Web.UI.Admin.Arti.Add(classID, Type, "0", out ErrMessage, FieldID, ArtiID, out model);
                            #region 添加
                            if (!fun.pnumeric(newid))
                            {
                                // A specific error from Add is written raw; otherwise a generic
                                // failure alert is shown. Nothing after this runs for a failed
                                // save.
                                if (ErrMessage.Length > 0) Response.Write(ErrMessage);
                                else Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                            }
                            else
                            {
                                // Copies to other categories and specials, and the queued
                                // CreateHtml calls, apply only to main content, not to field
                                // sub-records.
                                if (!fun.pnumeric(FieldID))
                                {
                                    string otherId = "0";

                                    //发布到其他栏目
                                    if (model.IsCreate && model.TemPlate.Length > 0 && model.Url.Length > 0)
                                        build.Append("CreateHtml({action:'contentone',classid:'" + classID + "',specialid:'" + classID + "',id:'" + newid + "',ClassType:'" + Type + "'},1);");
                                    // Example: OtherClassid "3,x,7" splits into three entries; 3
                                    // and 7 each get a copy, and "x" fails fun.pnumeric and is
                                    // skipped.
                                    otherClassid = Fetch.getpost("OtherClassid");
                                    otherSpecialid = Fetch.getpost("OtherSpecialid");
                                    if (otherClassid.Length > 0)
                                    {
                                        string[] ClassID2 = otherClassid.Split(new char[] { ',' });
                                        Web.Model.Admin.Arti otherModel = new Web.Model.Admin.Arti();
                                        for (int i = 0; i < ClassID2.Length; i++)
                                        {
                                            if (fun.pnumeric(ClassID2[i]))
                                            {
                                                // Each copy is added as Type "0" with empty FieldID
                                                // and ArtiID; ErrMessage and otherModel are
                                                // overwritten on every pass.
                                                otherId = Web.UI.Admin.Arti.Add(ClassID2[i], "0", "1", out ErrMessage, "", "", out otherModel);
                                                if (fun.pnumeric(otherId))
                                                {
                                                    //插入添加模型运行代码
                                                    string contentModelId = Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID);
                                                    // The model hook ID comes from the main record's
                                                    // Type and classID, but the hook runs against the
                                                    // target category and the copy's ID.
                                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(contentModelId, "0", "add", ClassID2[i], otherId, "", FieldID, "", ""));
                                                    // Queues static generation for the copy only when
                                                    // its own model has IsCreate set, tagged with
                                                    // ClassType '0'.
                                                    if (otherModel.IsCreate) build.Append("CreateHtml({action:'contentone',classid:'" + ClassID2[i] + "',specialid:'" + ClassID2[i] + "',id:'" + otherId + "',ClassType:'0'},1);");
                                                }
                                            }
                                        }
                                    }
                                    if (otherSpecialid.Length > 0)
                                    {
                                        // Same loop as the category copies, except entries are
                                        // added as Type "1" and tagged ClassType '1'.
                                        string[] ClassID2 = otherSpecialid.Split(new char[] { ',' });
                                        Web.Model.Admin.Arti otherModel = new Web.Model.Admin.Arti();
                                        for (int i = 0; i < ClassID2.Length; i++)
                                        {
                                            if (fun.pnumeric(ClassID2[i]))
                                            {
                                                otherId = Web.UI.Admin.Arti.Add(ClassID2[i], "1", "1", out ErrMessage, "", "", out otherModel);
                                                if (fun.pnumeric(otherId))
                                                {
                                                    //插入添加模型运行代码
                                                    string contentModelId = Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID);
                                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(contentModelId, "1", "add", ClassID2[i], otherId, "", FieldID, "", ""));
                                                    if (otherModel.IsCreate) build.Append("CreateHtml({action:'contentone',classid:'" + ClassID2[i] + "',specialid:'" + ClassID2[i] + "',id:'" + otherId + "',ClassType:'1'},1);");
                                                }
                                            }
                                        }
                                    }

                                }

                                //删除垃圾图片
                                Web.UI.Admin.Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                                // Only the exact string "false" triggers the grid reload script,
                                // and only for main content.
                                string CloseWin = Fetch.getpost("CloseWin");
                                string flexret = "";
                                if (CloseWin.Equals("false"))
                                {
                                    if (!fun.pnumeric(FieldID))
                                    {
                                        flexret = Web.UI.Admin.Content.Model_Field.ReloadFlex(classID, Type);
                                    }
                                }
                                // The hook for the main record runs after all copies have been
                                // written.
                                if(!fun.pnumeric(FieldID))
                                {
                                    string modelId = Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID);
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelId, Type, "add", classID, newid, "", "", "", ""));
                                }
                                string result = "";

                                // The category branch appends the queued CreateHtml calls, plus
                                // CreateClass output when the record is audited, creatable, active
                                // and not deleted.
                                if (AddType.Equals("category"))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                                    result = flexret +build.ToString() +(model.IsAudit && model.IsCreate && model.IsStatus && !model.IsDel ?  
                                        Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classID, Type, "123"): "" );
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                                    if(fun.pnumeric(FieldID))
                                    {
                                        // Example: classID 5, Type 0, FieldID 9 reloads
                                        // '#flex5_0_9' and adds newid to the 'FieldName_5_0_9'
                                        // field on the ArtiModi_1_0_Form form.
                                        result = flexret + "$('#flex" + classID + "_" + Type + "_" + FieldID + "').flexReload();"
                                         + "Content_Arti_AddField('FieldName_" + classID + "_" + Type + "_" + FieldID + "'," + newid + "," + FieldID + "," + Type + ",'ArtiModi_1_0_Form');";
                                    }
                                    else
                                    {
                                        // The grid reload selects newid. Unlike the category
                                        // branch, CreateClass here also receives newid and does
                                        // not require IsCreate.
                                        result = flexret + "$('#flex" + classID + "_" + Type + "').flexReload(null,'" + newid + "');" + build.ToString()
                                        + (model.IsAudit && model.IsStatus && !model.IsDel ?
                                        Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classID, Type, "123", newid): "");
                                    }
                                }

                                // The script tag is written only when some script was built.
                                if(result.Length > 0) Response.Write("<script type=\"text/javascript\">" + result + "</script>");
                   
                            }
                            #endregion
                            break;
                        default:
                            // The hidden AddType input keeps the caller's mode so the later save
                            // post can pick the right result script.
                            Response.Write(Web.UI.Admin.Arti.GetAddStr(classID, "0", Type, FieldID, "<input type=\"hidden\" value=\"" + AddType + "\" name=\"AddType\" />", IsOperate, Model_Layout.TypeLayout.ThreeColumns, "", base.UserRoles));
                            break;
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此栏目权限。"));
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
            }
            Response.End();
        }
    }
}
