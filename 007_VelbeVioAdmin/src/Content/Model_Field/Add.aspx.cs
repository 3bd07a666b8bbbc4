/*
 * Adds a field to a content model, or fills the lookup lists for the blank field form. A save
 * request validates the posted maximum length and the field name, then asks CreateField to create
 * the field for the model's table type. Only when CreateField returns no message does it store the
 * field record with Model_Field.Add. Posid and isaudit fields also get a companion posttime field.
 * For model types other than Form and User, the matching Mdb entry is regenerated afterwards, and
 * a modelID failing fun.pnumeric ends the request with a parameter error.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.DataBase;
using Base.Fun;
using Web.Language;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Web.UI.Admin.Plus;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Content.Model_Field
{
    public partial class Add : Permissions
    {
        /// <summary>
        /// Table type of the model, read once per request and used by both branches.
        /// </summary>
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected string action = "";
        protected string regularuser = "";
        protected string modelID;
        protected string fieldName;
        protected string description;
        protected string tips;
        protected string fieldType;
        protected string position;
        protected string parameters;
        protected string longRange;
        protected string regular;
        protected string regularTips;
        protected string isBaseInfo;
        protected string isSearchCondition;
        protected string LikeSearch1 = "";
        protected string LikeSearch2 = "";
        protected string novalue = "";
        protected String ModelName = "";
        protected String FieldCall = "";
        protected string PicFormat = "";
        /// <summary>
        /// Starts as the text "null" and is replaced by ReadVideoJoin only on the form-display
        /// path.
        /// </summary>
        protected string VidelFieldList = "null";
        protected string CustomList = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            action = Fetch.getpost("action");
            if (fun.pnumeric(modelID))
            {
                Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                if (action.Equals("save"))
                {
                    // The second length bound must not exceed 4000. int.Parse throws if the IsZero
                    // result isn't an integer string, and Response.End stops the request on
                    // rejection.
                    if (int.Parse(fun.IsZero(Fetch.post("longRange_2"))) > 4000)
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("最大值不能大于4000。"));
                        Response.End();

                    }

                    fieldName = fun.NoCon(Fetch.post("fieldName"));

                    // Category models get an extra name check on top of the general one below.
                    if (Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Category))
                    {
                        if (Web.UI.Admin.Content.Model_Field.CategorySpecialIsExis(modelID, fieldName))
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：存在！"), fieldName));
                            Response.End();
                        }
                    }
                    // The third argument "0" is passed as given; a name reported as existing stops
                    // the request.
                    if (Web.UI.Admin.Content.Model_Field.IsExist(modelID, fieldName, "0"))
                    {
                        WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("错误：存在！"), fieldName));
                        Response.End();
                    }
                    else
                    {
                        description = fun.NoCon(Fetch.post("description"));
                        position = fun.IsZero(Fetch.post("position"));
                        tips = fun.NoCon(Fetch.post("tips"));
                        fieldType = fun.NoCon(Fetch.post("fieldType"));
                        // Parameters come from GetFieldParameters with the "obj" argument rather
                        // than from a single posted value.
                        parameters = Web.UI.Admin.Content.Model_Field.GetFieldParameters("obj");

                        // Stored as two parts joined by "|"; posted bounds "10" and "255" give
                        // "10|255" when IsZero returns them unchanged.
                        longRange = fun.IsZero(fun.NoCon(Fetch.post("longRange_1"))) + "|" +
                                    fun.IsZero(fun.NoCon(Fetch.post("longRange_2")));
                        regular = fun.NoCon(Fetch.post("regular"));

                        regularTips = fun.NoCon(Fetch.post("regularTips"));
                        // Every field added here is marked as base info and not as a search
                        // condition.
                        isBaseInfo = "1";
                        isSearchCondition = "0";

                        string Groupfield = "";

                        // The record is built before the field is created but saved only after
                        // CreateField succeeds.
                        Web.Model.Admin.Content.Model_Field model_Field = new Web.Model.Admin.Content.Model_Field("0",
                            modelID,
                            position, fieldName, description, tips, fieldType, parameters, longRange,
                            regular, regularTips, int.Parse(isBaseInfo), int.Parse(isSearchCondition), 0, 0, 0, 0, 0,
                            Groupfield);

                        // A non-empty return is an error message; the record isn't added, and the
                        // request ends.
                        string backmsginfo = Web.UI.Admin.Content.Model_Field.CreateField(modelID, fieldName, fieldType,
                            parameters,
                            longRange, description, Type);

                        if (backmsginfo.Length > 0)
                        {
                            WindowsReturn.WindowsReturnAlert(false, backmsginfo, true);
                            Response.End();
                        }
                        else
                        {
                            Web.UI.Admin.Content.Model_Field model_Fieldclass = new Web.UI.Admin.Content.Model_Field();
                            // Add returns the new field ID, which is checked with fun.pnumeric.
                            string back = model_Fieldclass.Add(model_Field);
                            if (fun.pnumeric(back) == false)
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("添加失败！"));
                            }
                            else
                            {

                                // For these types a second field of type posttime is recorded and
                                // created, named Posid_<name>_Time, so "Hot" gives
                                // "Posid_Hot_Time". The first field's ID goes into its record. Its
                                // record is added before its CreateField runs, and backmsginfo
                                // then holds that second call's result.
                                if ((fieldType.ToLower().Equals("posid") || fieldType.ToLower().Equals("isaudit")))
                                {
                                    fieldName = "Posid_" + fieldName + "_Time";
                                    description = description + Language.getKeyValue("时间");
                                    fieldType = "posttime";
                                    model_Field = new Web.Model.Admin.Content.Model_Field("0",
                                        modelID,
                                        position, fieldName, description, tips, fieldType, parameters, longRange,
                                        regular, regularTips, int.Parse(isBaseInfo), 0, 0, 0, 0, 0,
                                        int.Parse(fun.IsZero(back)), "");
                                    model_Fieldclass.Add(model_Field);
                                    backmsginfo = Web.UI.Admin.Content.Model_Field.CreateField(modelID, fieldName,
                                        fieldType,
                                        parameters,
                                        longRange, description, Type);
                                }
                                // Empty means every CreateField call succeeded. By this point the
                                // field records are already saved, so a message here is reported
                                // without removing them.
                                if (string.IsNullOrEmpty(backmsginfo))
                                {
                                    // Form and User models are skipped. For the others, an Mdb ID
                                    // found by table name leads to Mdb.Create and CreateJS.
                                    if (
                                        Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Form) == false &&
                                        Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.User) == false)
                                    {
                                        string modelid = Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(modelID));
                                        if (fun.pnumeric(modelid))
                                        {
                                            Mdb.Create(modelid);
                                            Mdb mdb = new Mdb();
                                            mdb.CreateJS();
                                        }
                                    }
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                                    // The grid reloads at the first field's ID, not the
                                    // companion's.
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", back, true));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(false, backmsginfo, true);
                                }

                            }
                        }
                    }
                    Response.End();
                }
                else
                {
                    // ModelName holds the Module model options and is also passed to NoField
                    // below.
                    ModelName = Web.UI.Admin.Content.Model.GetModelOptions("0", Web.Model.Admin.Content.Model.TypeEnum.Module);
                    FieldCall = Web.UI.Admin.Plus.Management.ReadFieldCallList("");

                    // IsOperate is recomputed for the decoded current URL with the operate
                    // permission type.
                    IsOperate = Users.CheckPermission(Server.UrlDecode(Fetch.CurrentUrl),
                        AdminFileType._btype_operate);

                    novalue = Web.UI.Admin.Content.Model_Field.NoField(modelID, Type, ModelName);
                    Web.Model.Admin.System.SiteInfo siteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();

                    // Format is given the site's upload extension list and fun.ByteSize of the
                    // upload size limit.
                    PicFormat = string.Format(Language.getKeyValue("格式：；大小：；可在“系统设置-网站配置-网站信息设置（图片设置）”里修改。"),
                        siteInfo.UpFileExt, fun.ByteSize(siteInfo.UpFileSize));
                    VidelFieldList = Web.UI.Admin.Content.Model_Field.ReadVideoJoin(modelID);

                    CustomList = Custom.SelectOptionList();
                }

            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
