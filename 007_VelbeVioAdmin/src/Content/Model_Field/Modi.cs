/*
 * Edits one field of a content model. Without action=save it loads the field and fills the
 * protected strings for display. With action=save it validates the posted values, then applies the
 * change through Model_Field.ModiField and then Model_Field.Modi, rebuilds Mdb data and reloads
 * the flex1 grid row. Both paths need ID and modelID to pass fun.pnumeric. Type is resolved from
 * modelID before the branch because the save path needs it for the category/special name check.
 */
namespace VelbeVio.Admin.Content.Model_Field
{
    using Base.Fun;
    using VelbeVio.Window;
    using VelbeVio.Window.List.Grid;
    using System;
    using System.Web;
    using Web.UI.Admin.Tem;
    using Web.Model.Admin.Content;
    using Web.Model.Admin.System;
    using Web.UI;
    using Web.UI.Admin.Content;
    using Web.UI.Admin.Plus;
    using Web.UI.Admin.System;

    public class Modi : Permissions
    {
        protected string action = "";
        protected string LikeSearch1 = "";
        protected string LikeSearch2 = "";
        protected string ModelName = "";
        protected string FieldCall = "";
        protected string PicFormat = "";
        /// <summary>
        /// Starts as the text null so it holds a value when the display path does not run; the
        /// display path replaces it with the ReadVideoJoin result for the model.
        /// </summary>
        protected string VidelFieldList = "null";
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected string fieldID;
        protected string modelID;
        protected string fieldName;
        protected string fieldName_old;
        protected string position;
        protected string description;
        protected string tips;
        protected string fieldType;
        protected string parameters;
        protected string longRange;
        protected string regular;
        protected string regularuser;
        protected string regularTips;
        protected string isBaseInfo;
        protected string isSearchCondition;
        protected int IsSys;
        protected int IsAuto;
        /// <summary>
        /// Filled on the display path with the NoField list for the model, with the field's own
        /// type removed.
        /// </summary>
        protected string novalue = "";
        protected string CustomList = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            this.fieldID = Fetch.getpost("ID");
            this.modelID = fun.IsZero(Fetch.getpost("modelID"));
            if (fun.pnumeric(this.fieldID) && fun.pnumeric(this.modelID))
            {
                this.action = Fetch.getpost("action");
                this.Type = Web.UI.Admin.Content.Model.GetModelTableType(this.modelID);
                if (this.action.Equals("save"))
                {
                    // The upper length bound is checked before anything else. For example,
                    // longRange_2=5000 only shows the alert and falls through to the Response.End
                    // below, so nothing is saved.
                    if (int.Parse(fun.IsZero(Fetch.post("longRange_2"))) > 4000)
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("最大值不能大于4000。"));
                    }
                    else
                    {
                        this.fieldName = fun.NoCon(Fetch.post("fieldName"));
                        // For model type 1 the name is also checked against category/special
                        // names. Response.End stops the request here, so the general duplicate
                        // check below never runs after this alert.
                        if (this.Type.Equals((Web.Model.Admin.Content.Model.TypeEnum)1) && Web.UI.Admin.Content.Model_Field.CategorySpecialIsExis(this.modelID, this.fieldName))
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：存在！"), this.fieldName));
                            base.Response.End();
                        }
                        // IsExist receives fieldID as well as the name, and a true result blocks
                        // the save.
                        if (Web.UI.Admin.Content.Model_Field.IsExist(this.modelID, this.fieldName, this.fieldID))
                        {
                            WindowsReturn.WindowsReturnAlert(string.Format(Web.Language.Language.getKeyValue("错误：存在！"), this.fieldName));
                        }
                        else
                        {
                            this.IsSys = int.Parse(fun.IsZero(Fetch.post("IsSys")));
                            this.position = fun.IsZero(Fetch.post("position"));
                            this.fieldName_old = fun.NoCon(Fetch.post("fieldName_old"));
                            this.description = fun.NoCon(Fetch.post("description"));
                            this.tips = fun.NoCon(Fetch.post("tips"));
                            this.fieldType = fun.NoCon(Fetch.post("fieldType"));
                            // The raw posted parameters are kept in str only for the openmodel
                            // comparison after saving; the value that is stored is rebuilt by
                            // GetFieldParameters.
                            string str = Fetch.post("parameters");
                            this.parameters = Web.UI.Admin.Content.Model_Field.GetFieldParameters("obj");
                            // Packs both bounds as min|max; for example, longRange_1=0 and
                            // longRange_2=255 give 0|255.
                            this.longRange = fun.IsZero(fun.NoCon(Fetch.post("longRange_1"))) + "|" + fun.IsZero(fun.NoCon(Fetch.post("longRange_2")));
                            this.regular = fun.NoCon(Fetch.post("regular"));
                            this.regularTips = fun.NoCon(Fetch.post("regularTips"));
                            // This page always saves the field with base-info 1, search condition
                            // 0, an empty list flag and zeros for the remaining numeric
                            // constructor arguments.
                            this.isBaseInfo = "1";
                            this.isSearchCondition = "0";
                            string fieldType_Old = fun.NoCon(Fetch.getpost("fieldType_Old"));
                            string isList = "";
                            Web.Model.Admin.Content.Model_Field model = new Web.Model.Admin.Content.Model_Field(this.fieldID, this.modelID, this.position, this.fieldName, this.description, this.tips, this.fieldType, this.parameters, this.longRange, this.regular, this.regularTips, int.Parse(this.isBaseInfo), int.Parse(this.isSearchCondition), 0, this.IsSys, 0, 0, 0, isList);
                            // ModiField gets both the old and new name and type, and it runs
                            // before the record update. A non-empty return is the error text: it
                            // is shown as the failure, and Modi is then not called.
                            string str2 = Web.UI.Admin.Content.Model_Field.ModiField(this.modelID, this.fieldID, this.fieldName, this.fieldName_old, this.fieldType, fieldType_Old, this.parameters, this.longRange, this.description);
                            if (str2.Length > 0)
                            {
                                WindowsReturn.WindowsReturnAlert(false, str2, true);
                            }
                            else
                            {
                                Web.UI.Admin.Content.Model_Field field2 = new Web.UI.Admin.Content.Model_Field();
                                // A false result from Modi only raises the alert; ModiField has
                                // already been called at this point.
                                if (!field2.Modi(model))
                                {
                                    WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("修改失败！"));
                                }
                                else
                                {
                                    // For an openmodel field, the first pipe segment of the posted
                                    // parameters is compared with the first segment of the rebuilt
                                    // parameters. When they differ, as 12|... against 15|...
                                    // would, DelOpenModelField is called for this field.
                                    if (this.fieldType.Equals("openmodel"))
                                    {
                                        string str3 = str.Split(new char[] { '|' })[0];
                                        string str4 = this.parameters.Split(new char[] { '|' })[0];
                                        if (!str4.Equals(str3))
                                        {
                                            Web.UI.Admin.Content.Model.DelOpenModelField(this.modelID, this.fieldID);
                                        }
                                    }
                                    // After a successful update, Mdb.Create is called with the Mdb
                                    // id for the model's table name and then CreateJS runs. Only
                                    // after these come the success alert and the flex1 reload for
                                    // this field id.
                                    Mdb.Create(Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(this.modelID)));
                                    Mdb mdb = new Mdb();
                                    mdb.CreateJS();
                                    WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("修改成功！"));
                                    base.Response.Write(GridReload.flexReload("flex1", this.fieldID, true));
                                }
                            }
                        }
                    }
                    // Ends every save outcome, so the display code is never reached on a save
                    // request.
                    base.Response.End();
                }
                else
                {
                    // The GetInfo result counts as found only when its FieldID passes
                    // fun.pnumeric.
                    Web.Model.Admin.Content.Model_Field info = Web.UI.Admin.Content.Model_Field.GetInfo(this.modelID, this.fieldID);
                    if (fun.pnumeric(info.FieldID))
                    {
                        // The model options for type 3 are loaded here because ModelName is passed
                        // to NoField further down.
                        this.ModelName = Web.UI.Admin.Content.Model.GetModelOptions("0", (Web.Model.Admin.Content.Model.TypeEnum)3);
                        this.FieldCall = Web.UI.Admin.Plus.Management.ReadFieldCallList("");
                        this.modelID = info.ModelID.ToString();
                        this.position = info.Position.ToString();
                        this.fieldName = info.FieldName;
                        this.description = info.Description;
                        this.tips = info.Tips;
                        this.fieldType = info.FieldType;
                        this.parameters = info.Parameters;
                        this.longRange = info.LongRange;
                        this.regular = info.Regular;
                        // A stored rule of the form regex,pattern is split for the form. For
                        // example, regex,abc gives regularuser abc and regular regex, since
                        // Substring(6) skips the six characters of regex and the comma.
                        if (this.regular.StartsWith("regex,"))
                        {
                            this.regularuser = this.regular.Substring(6);
                            this.regular = "regex";
                        }
                        this.regularTips = info.RegularTips;
                        this.isBaseInfo = info.IsBaseInfo.ToString();
                        string source = info.LikeSearch;
                        this.isSearchCondition = info.IsSearchCondition.ToString();
                        // LikeSearch is split into its Left and Right parts only when it is
                        // non-empty; otherwise both parts stay empty.
                        if (source.Length > 0)
                        {
                            this.LikeSearch1 = Regxp.RegExpValue(source, "Left");
                            this.LikeSearch2 = Regxp.RegExpValue(source, "Right");
                        }
                        this.Type = Web.UI.Admin.Content.Model.GetModelTableType(this.modelID);
                        this.IsSys = info.IsSys;
                        Web.Model.Admin.System.SiteInfo siteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // The localized message is formatted with the allowed upload extensions
                        // and the upload size limit as given by fun.ByteSize.
                        this.PicFormat = string.Format(Web.Language.Language.getKeyValue("格式：；大小：；可在“系统设置-网站配置-网站信息设置（图片设置）”里修改。"), siteInfo.UpFileExt, fun.ByteSize(siteInfo.UpFileSize));
                        this.VidelFieldList = Web.UI.Admin.Content.Model_Field.ReadVideoJoin(this.modelID);
                        this.Type = Web.UI.Admin.Content.Model.GetModelTableType(this.modelID);
                        this.novalue = Web.UI.Admin.Content.Model_Field.NoField(this.modelID, this.Type, this.ModelName);
                        // Removes the field's own type from the list. The leading comma lets the
                        // first item match too: NoField text,title, with fieldType text becomes
                        // ,text,title, and then ,title,.
                        this.novalue = ("," + this.novalue).Replace("," + this.fieldType + ",", ",");
                        this.CustomList = Web.UI.Admin.System.Custom.SelectOptionList();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("未找到相关信息。"));
                        base.Response.End();
                    }
                }
            }
            else
            {
                // Reached when ID or modelID fails fun.pnumeric.
                WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：参数传递错误。"));
                base.Response.End();
            }
        }
    }
}
