/*
 * Stores, for each category or special, which other categories or specials must be regenerated
 * when its content changes, and turns those stored rules into a client-side CreateHtml script
 * call. Type "0" selects the category lookups in most methods. WriteView and WriteLi render the
 * editing list, and its AssociateID, AssociateConventional_{id}, AssociateProperty_{id} and
 * Order_{id} inputs are exactly the names Save reads back to replace the stored rows. The
 * CreateClass overloads read the stored rows for one or several IDs, keep the rows matching the
 * performed ManageType actions, optionally add the ancestor path, and join the unique IDs into the
 * script argument. No IDs are collected unless the site settings have IsCreateHtml equal to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.Fun;

namespace Web.UI.Admin
{
    /// <summary>
    /// Holds static helpers only; each call creates its own BLL objects, so no state is kept
    /// between calls.
    /// </summary>
    public class CategorySpecial_AssociateCreate
    {
        /// <summary>
        /// 相关联生成-保存
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Type"></param>
        public static void Save(string ClassID, string Type)
        {
            // Delete runs before anything is validated, so the posted form is the complete new
            // set: a post with no valid AssociateID leaves this class with no associations at all.
            Web.BLL.Admin.CategorySpecial_AssociateCreate BLL = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
            BLL.Delete(Type, ClassID);
            string AssociateID = Fetch.getpost("AssociateID");
            // The whole list is tested with commas removed, so "12,15" is tested as "1215". If
            // that test fails nothing is inserted. Each piece is tested again below before it is
            // used.
            if (fun.pnumeric(AssociateID.Replace(",", "")))
            {
                string[] attayID = AssociateID.Split(',');
                string AssociateConventional = "";
                string AssociateProperty = "";
                string Order = "";
                foreach (string ID in attayID)
                {
                    if (fun.pnumeric(ID))
                    {
                        // The checked action values are read with commas removed, so "1,3" is
                        // stored as "13"; CreateClass and WriteLi later test single digits in it
                        // with Contains.
                        AssociateConventional = fun.IsZero(Fetch.getpost("AssociateConventional_" + ID).Replace(",", ""));
                        AssociateProperty = Fetch.getpost("AssociateProperty_" + ID);
                        Order = fun.IsZero(Fetch.getpost("Order_" + ID));
                        // A row is kept only if at least one action or one field is ticked; an ID
                        // with only its order box ticked is not inserted.
                        if (AssociateConventional.Length > 0 || !string.IsNullOrEmpty(AssociateProperty))
                        {
                            BLL.Insert(new Web.Model.Admin.CategorySpecial_AssociateCreate(Type, ClassID, ID, AssociateConventional, Order, AssociateProperty));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 相关联生成-删除
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Type"></param>
        public static void Del(string ClassID, string Type)
        {
            Web.BLL.Admin.CategorySpecial_AssociateCreate BLL = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
            BLL.Delete_OnAssociateID(Type, ClassID);
        }
        /// <summary>
        /// 生成相关联方法
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="NewsID">内容ID</param>
        /// <param name="ManageType">操作方式</param>
        public static string CreateClass(string ClassID, string Type, string NewsID, params Web.Model.BasicEnum.ManageType[] ManageType)
        {
            // Passes an empty PropertyName to the main overload, whose field rule compares it with
            // each field's name.
            return CreateClass(ClassID, Type, "", NewsID, ManageType);
        }
        /// <summary>
        /// 生成相关联方法(栏目或专题本身，不带内容ID)
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">0为栏目,1为专题</param>
        public static string CreateClass(string ClassID, string Type)
        {
            // Three strings bind to the NewsID overload with no ManageType values, so no stored
            // row can match and the result depends only on the ancestor step. For example, with
            // auto-create on and GetParentPath returning "3,5" for class "8", the script lists
            // "3,5,8". With auto-create off, the empty string is returned.
            return CreateClass(ClassID, Type, "");
        }
        /// <summary>
        /// 生成相关联方法
        /// </summary>
        /// <param name="ClassIDArray"></param>
        /// <param name="ManageType"></param>
        /// <returns></returns>
        public static string CreateClass(global::System.Collections.ArrayList ClassIDArray, string Type, params Web.Model.BasicEnum.ManageType[] ManageType)
        {
            // Keys are the numeric text of each action. Passing the same ManageType twice makes
            // Dictionary.Add throw before anything is collected.
            Dictionary<string, Web.Model.BasicEnum.ManageType> cn = new Dictionary<string, Web.Model.BasicEnum.ManageType>();
            foreach (Web.Model.BasicEnum.ManageType M in ManageType)
            {
                cn.Add(((int)M).ToString(), M);
            }
            //Text
            StringBuilder AssociateID = new StringBuilder();
            //去除重复
            Dictionary<string, string> AssociateTC = new Dictionary<string, string>();
            // Site settings are read once for the whole batch. When IsCreateHtml is not 1, nothing
            // is collected, but a script with an empty ID list is still returned.
            Web.Model.Admin.System.SiteInfo infoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
            if (infoModel.IsCreateHtml.Equals(1))
            {
                // The foreach casts each ArrayList entry to string, so a non-string entry throws
                // InvalidCastException.
                foreach (string cid in ClassIDArray)
                {
                    // Stored association rows are consulted only when the actions do not include
                    // 内容页. When it is included, only the ancestor path or the ID itself can be
                    // added below.
                    if (!cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.内容页).ToString()))
                    {
                        //创建内容页
                        Web.BLL.Admin.CategorySpecial_AssociateCreate BLL = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
                        List<Web.Model.Admin.CategorySpecial_AssociateCreate> list = BLL.ReadList(Type, cid);
                        Web.BLL.ModelTable BLL_table = new Web.BLL.ModelTable();
                        // The test below groups as (no Property and a performed add, modify or
                        // delete action found in Conventional) or (sorting was performed and the
                        // row's Order is "1"). The sort rule therefore applies even to rows that
                        // have field properties. This overload has no field-based rule.
                        foreach (Web.Model.Admin.CategorySpecial_AssociateCreate INFO in list)
                        {
                            //条件生成-无字段
                            if (string.IsNullOrEmpty(INFO.Property) && ((cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.添加).ToString()) && INFO.Conventional.Contains(((int)Web.Model.BasicEnum.ManageType.添加).ToString())) || (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.修改).ToString()) && INFO.Conventional.Contains(((int)Web.Model.BasicEnum.ManageType.修改).ToString())) || (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.删除).ToString()) && INFO.Conventional.Contains(((int)Web.Model.BasicEnum.ManageType.删除).ToString()))) || (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.排序).ToString()) && INFO.Order.Equals("1")))
                            {
                                // AssociateTC serves only as a set of IDs already appended, so
                                // each ID appears once in the output across all input IDs and all
                                // rules.
                                if (!AssociateTC.ContainsKey(INFO.AssociateID))
                                {
                                    AssociateTC.Add(INFO.AssociateID, null);
                                    AssociateID.Append(INFO.AssociateID + ",");
                                }
                            }
                        }
                    }
                    // With IsAutoCreate "1", the whole ancestor chain plus the ID itself is added.
                    // Otherwise the ID itself is added only when 栏目 is among the actions.
                    if (infoModel.IsAutoCreate.Equals("1"))
                    {
                        #region 上级栏目生成
                        //上级栏目生成
                        string Path = "";
                        if (Type.Equals("0"))
                        {
                            Path = Web.UI.Admin.Category.GetParentPath(cid);
                        }
                        else
                        {
                            Path = Web.UI.Admin.Special.GetParentPath(cid);
                        }
                        // The ID is appended and stray commas are trimmed. If GetParentPath
                        // returns an empty string, the path becomes ",8" and then "8".
                        Path = Path + "," + cid;
                        Path = Path.Trim(',');
                        string[] PathArray = Path.Split(',');
                        foreach (string ID in PathArray)
                        {
                            if (fun.pnumeric(ID))
                            {
                                if (!AssociateTC.ContainsKey(ID))
                                {
                                    AssociateTC.Add(ID, null);
                                    AssociateID.Append(ID + ",");
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //自生
                        if (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.栏目).ToString()))
                        {
                            if (!AssociateTC.ContainsKey(cid))
                            {
                                AssociateTC.Add(cid, null);
                                AssociateID.Append(cid + ",");
                            }
                        }
                    }
                }
            }
            // Unlike the single-ID overload, the script is returned even when nothing was
            // collected, giving classid:''. For specials, the same ID list is sent as both
            // specialid and Classid.
            if (Type.Equals("0"))
            {
                return "CreateHtml({action:'class',classid:'" + AssociateID.ToString().TrimEnd(',') + "'},1);";
            }
            else
            {
                return "CreateHtml({action:'special',specialid:'" + AssociateID.ToString().TrimEnd(',') + "',Classid:'" + AssociateID.ToString().TrimEnd(',') + "'},1);";
            }
        }
        /// <summary>
        /// 生成相关联方法
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="NewsID"></param>
        /// <param name="ManageType"></param>
        /// <returns></returns>
        public static string CreateClass(string ClassID, string Type, string PropertyName, string NewsID, params Web.Model.BasicEnum.ManageType[] ManageType)
        {
            // A duplicate ManageType throws here, outside the try block, so the exception reaches
            // the caller instead of being logged.
            Dictionary<string, Web.Model.BasicEnum.ManageType> cn = new Dictionary<string, Web.Model.BasicEnum.ManageType>();
            foreach (Web.Model.BasicEnum.ManageType M in ManageType)
            {
                cn.Add(((int)M).ToString(), M);
            }
            //Text
            StringBuilder AssociateID = new StringBuilder();
            //去除重复
            Dictionary<string, string> AssociateTC = new Dictionary<string, string>();
            // Any exception while reading settings or rows is logged below. The IDs gathered
            // before the exception are still returned as a script.
            try
            {
                Web.Model.Admin.System.SiteInfo infoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (infoModel.IsCreateHtml.Equals(1))
                {
                    // As in the batch overload, stored rows are skipped when 内容页 is among the
                    // actions.
                    if (!cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.内容页).ToString()))
                    {
                        //创建内容页
                        Web.BLL.Admin.CategorySpecial_AssociateCreate BLL = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
                        List<Web.Model.Admin.CategorySpecial_AssociateCreate> list = BLL.ReadList(Type, ClassID);
                        Web.BLL.ModelTable BLL_table = new Web.BLL.ModelTable();
                        // Each stored row goes through two independent rules, and either can add
                        // its AssociateID. The first is the action/sort rule, grouped as in the
                        // batch overload. The second is the field rule below.
                        foreach (Web.Model.Admin.CategorySpecial_AssociateCreate INFO in list)
                        {
                            //条件生成-无字段
                            if (string.IsNullOrEmpty(INFO.Property) && ((cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.添加).ToString()) && INFO.Conventional.Contains(((int)Web.Model.BasicEnum.ManageType.添加).ToString())) || (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.修改).ToString()) && INFO.Conventional.Contains(((int)Web.Model.BasicEnum.ManageType.修改).ToString())) || (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.删除).ToString()) && INFO.Conventional.Contains(((int)Web.Model.BasicEnum.ManageType.删除).ToString()))) || (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.排序).ToString()) && INFO.Order.Equals("1")))
                            {
                                if (!AssociateTC.ContainsKey(INFO.AssociateID))
                                {
                                    AssociateTC.Add(INFO.AssociateID, null);
                                    AssociateID.Append(INFO.AssociateID + ",");
                                }
                            }
                            //条件生成-有字段
                            if (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.字段).ToString()) && fun.pnumericArray(NewsID) && !string.IsNullOrEmpty(INFO.Property))
                            {
                                // The field rule needs 字段 among the actions, a NewsID passing
                                // fun.pnumericArray and a row with selected fields. The duplicate
                                // check comes first, so the model lookups are skipped for IDs
                                // already collected.
                                if (!AssociateTC.ContainsKey(INFO.AssociateID))
                                {
                                    string ModelID = "";
                                    string ClassName = "";
                                    // The model ID and field map come from the source ClassID, not
                                    // the associated ID. WriteLi builds the field checkboxes whose
                                    // FieldIDs end up in Property the same way.
                                    if (Type.Equals("0"))
                                    {
                                        ModelID = Web.UI.Admin.Category.GetModelId(ClassID);
                                        ClassName = Web.UI.Admin.Category.GetClass_Model(ClassID);
                                    }
                                    else
                                    {
                                        ModelID = Web.UI.Admin.Special.GetModelId(ClassID);
                                        ClassName = Web.UI.Admin.Special.GetSpecial_Model(ClassID);
                                    }
                                    if (fun.pnumeric(ModelID))
                                    {
                                        List<Web.Model.Admin.Content.Model_Field> MFList = Web.UI.Admin.Content.Model_Field.GetModelPosid(ModelID, ClassName);
                                        foreach (Web.Model.Admin.Content.Model_Field INFO_MF in MFList)
                                        {
                                            // Property is wrapped in commas so only whole IDs
                                            // match. With Property "4,17", field 7 gives ",4,17,",
                                            // which does not contain ",7,", while field 17
                                            // matches. The field's name must also equal
                                            // PropertyName ignoring case. The first match adds the
                                            // row and ends the field loop.
                                            if (("," + INFO.Property + ",").Contains("," + INFO_MF.FieldID + ",") && (PropertyName.ToLower().Equals(INFO_MF.FieldName.ToLower().ToString())))
                                            {
                                                Base.Error.Error.WriteError("包含");
                                                AssociateTC.Add(INFO.AssociateID, null);
                                                AssociateID.Append(INFO.AssociateID + ",");
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Applies the same ancestor-or-self step as the batch overload to the single
                    // ClassID.
                    if (infoModel.IsAutoCreate.Equals("1"))
                    {
                        #region 上级栏目生成
                        //上级栏目生成
                        string Path = "";
                        if (Type.Equals("0"))
                        {
                            Path = Web.UI.Admin.Category.GetParentPath(ClassID);
                        }
                        else
                        {
                            Path = Web.UI.Admin.Special.GetParentPath(ClassID);
                        }
                        Path = Path + "," + ClassID;
                        Path = Path.Trim(',');
                        string[] PathArray = Path.Split(',');
                        foreach (string ID in PathArray)
                        {
                            if (fun.pnumeric(ID))
                            {
                                if (!AssociateTC.ContainsKey(ID))
                                {
                                    AssociateTC.Add(ID, null);
                                    AssociateID.Append(ID + ",");
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //自生
                        if (cn.ContainsKey(((int)Web.Model.BasicEnum.ManageType.栏目).ToString()))
                        {
                            if (!AssociateTC.ContainsKey(ClassID))
                            {
                                AssociateTC.Add(ClassID, null);
                                AssociateID.Append(ClassID + ",");
                            }
                        }
                    }
                }
            }
            catch (Exception Error)
            {
                Base.Error.Error.WriteError(Error);
            }
            // The trailing comma is trimmed, and an empty list yields the empty string instead of
            // a script. For example, collected "5,9," with Type "0" gives
            // CreateHtml({action:'class',classid:'5,9'},1);.
            string associateTemp = AssociateID.ToString().TrimEnd(',');
            if (!string.IsNullOrEmpty(associateTemp))
            {
                if (Type.Equals("0"))
                {
                    return "CreateHtml({action:'class',classid:'" + associateTemp + "'},1);";
                }
                else
                {
                    return "CreateHtml({action:'special',specialid:'" + associateTemp + "',Classid:'" + associateTemp + "'},1);";
                }
            }
            return "";
        }
        /// <summary>
        /// 相关联生成样式
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID-修改时有</param>
        /// <param name="ModelID">模型ID-添加时有</param>
        /// <returns></returns>
        public static string WriteView(string ClassID, string ModelID, string Type)
        {
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.CategorySpecial_AssociateCreate BLL = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
            List<Web.Model.Admin.CategorySpecial_AssociateCreate> LiInfo = new List<Web.Model.Admin.CategorySpecial_AssociateCreate>();
            // Stored rows are loaded only for a ClassID passing fun.pnumeric. Otherwise, such as
            // when adding a class, the list starts empty.
            if (fun.pnumeric(ClassID))
            {
                LiInfo = BLL.ReadList(Type, ClassID);
            }
            sb.Append("<hr/>");
            sb.Append("<div style=\"text-align:left;\">");
            sb.Append("    <span style=\"float:right;padding:3px 10px 0 0;color:red;\">");
            sb.Append(Language.Language.getKeyValue("注：以下为内容改变时的关联生成，可以关联自己。"));
            sb.Append("    </span>");
            sb.Append("    <div style=\"float:left;\">" + Language.Language.getKeyValue("栏目ID") + "：<input type=\"text\" size=\"10\" name=\"CategorySpecialAssociateClassID\" id=\"CategorySpecialAssociateClassID\" Change=\"OFF\" /></div>");
            // Shows the special list page when Type is "1" and the category list page otherwise.
            // The client AssociateClassID function receives this ClassID as YClassID and the
            // ModelID given for a new class.
            sb.Append("    <div style=\"float:left;\"><input type=\"button\" value=\"" + Language.Language.getKeyValue("添加关联栏目") + "\" icon=\"icon-chart_organisation\" onclick=\"AssociateClassID('" + (Type.Equals("1") ? "Special/Lists_Category.aspx" : "Category/Lists_Category.aspx") + "','YClassID=" + ClassID + "&ModelID=" + ModelID + "');\"/></div>");
            sb.Append("</div>");
            sb.Append("<div style=\"height:95px;overflow-y:auto;overflow-x:hidden;clear:both;text-align:left;\">");
            sb.Append("    <ol id=\"CategorySpecialAssociate\">");
            foreach (Web.Model.Admin.CategorySpecial_AssociateCreate INFO in LiInfo)
            {
                // ModelID is passed empty because WriteLi looks it up again from ClassID whenever
                // ClassID is numeric, which is the only case in which rows were loaded.
                sb.Append(WriteLi(Type, ClassID, "", INFO.AssociateID, INFO.Conventional, INFO.Property, INFO.Order));
            }
            sb.Append("    </ol>");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Renders one list item for AssociateID, using the input names Save reads; the hidden
        /// AssociateID input adds the ID to Save's list. When no banner is found for AssociateID,
        /// it returns the empty string, so that row is neither shown nor kept by the next Save.
        /// </summary>
        public static string WriteLi(string Type, string ClassID, string ModelID, string AssociateID, string Conventional, string Property, string Order)
        {
            string Map = "";
            string ClassBanner = "";
            // For an existing ClassID, the ModelID argument is replaced by the class's or
            // special's own model, and Map receives the field map name used by GetModelPosid.
            if (fun.pnumeric(ClassID))
            {
                if (Type.Equals("0"))
                {
                    ModelID = Web.UI.Admin.Category.GetModelId(ClassID);
                    Map = Web.UI.Admin.Category.GetClass_Model(ClassID);
                }
                else
                {
                    ModelID = Web.UI.Admin.Special.GetModelId(ClassID);
                    Map = Web.UI.Admin.Special.GetSpecial_Model(ClassID);
                }
            }
            if (Type.Equals("0"))
            {
                ClassBanner = Web.UI.Admin.Category.GetClassBanner(AssociateID);
            }
            else
            {
                ClassBanner = Web.UI.Admin.Special.GetSpecialBannerNoa(AssociateID);
            }
            if (!string.IsNullOrEmpty(ClassBanner))
            {
                StringBuilder sbProperty = new StringBuilder();
                if (fun.pnumeric(ModelID))
                {
                    List<Web.Model.Admin.Content.Model_Field> list = Web.UI.Admin.Content.Model_Field.GetModelPosid(ModelID, Map);
                    if (list.Count > 0)
                    {
                        List<Web.Model.Admin.Content.Model_Name> ModelName = Web.UI.Admin.Content.Model_Name.View(ClassID, Type);
                        // Field boxes are built as "((" plus each field followed by "+", then ")".
                        // With the order box, the group closes as "-(order))"; without it, "((" is
                        // reduced to "(". For fields A and B with order available,
                        // "((A+B+)-(order))" becomes "((A+B)-(order))" after the "+)" replacement
                        // below. Without order, it ends as "(A+B)".
                        sbProperty.Append("((");
                        foreach (Web.Model.Admin.Content.Model_Field info in list)
                        {
                            string Name = Web.UI.Admin.Content.Model_Name.ViewName(ModelName, info.FieldID, info.Description);
                            // A field box is pre-checked when its FieldID is a whole entry of the
                            // comma-separated Property.
                            sbProperty.Append("<input type=\"checkbox\"" + (("," + Property + ",").Contains("," + info.FieldID + ",") ? " checked=\"checked\"" : "") + " name=\"AssociateProperty_" + AssociateID + "\" value=\"" + info.FieldID + "\" />" + Name + "+");
                        }
                        sbProperty.Append(")");
                    }
                    // The order box is offered only when Arti.GetOrderID returns true for the
                    // associated ID.
                    if (Web.UI.Admin.Arti.GetOrderID(AssociateID, Type, ""))
                    {
                        sbProperty.Append("-(<input type=\"checkbox\"" + (Order.Equals("1") ? " checked=\"checked\"" : "") + " name=\"Order_" + AssociateID + "\" value=\"1\" />" + Language.Language.getKeyValue("排序") + "))");
                    }
                    else
                    {
                        sbProperty = sbProperty.Replace("((", "(");
                    }
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("<li style=\"height:25px;clear:both;\">");
                sb.Append(" <span style=\"float:right;padding-left:10px;\">");
                // Removing the item in the browser drops all of its inputs, so the next Save,
                // which deletes first, forgets this association.
                sb.Append("     <img src=\"images/icon/delete.png\" style=\"cursor:pointer;\" onclick=\"$(this).parent().parent().remove();\" alt=\"" + Language.Language.getKeyValue("移除") + "\" />");
                sb.Append(" </span>");
                sb.Append(" <span style=\"float:right;\">");
                // The action boxes post 1, 2 and 3 under one name per ID. Each is pre-checked when
                // Conventional contains that digit anywhere, which fits how Save stores them
                // without commas.
                sb.Append("     (<input type=\"checkbox\"" + (Conventional.Contains("1") ? " checked=\"checked\"" : "") + " value=\"1\" name=\"AssociateConventional_" + AssociateID + "\" />" + Language.Language.getKeyValue("添加"));
                sb.Append("     -<input type=\"checkbox\"" + (Conventional.Contains("2") ? " checked=\"checked\"" : "") + " value=\"2\" name=\"AssociateConventional_" + AssociateID + "\" />" + Language.Language.getKeyValue("修改"));
                sb.Append("     -<input type=\"checkbox\"" + (Conventional.Contains("3") ? " checked=\"checked\"" : "") + " value=\"3\" name=\"AssociateConventional_" + AssociateID + "\" />" + Language.Language.getKeyValue("删除") + ")");
                sb.Append("+");
                sb.Append(sbProperty.Length > 0 ? sbProperty.ToString().Replace("+)", ")") : "");
                sb.Append(" </span>");
                sb.Append(ClassBanner);
                sb.Append(" <input type=\"hidden\" name=\"AssociateID\" value=\"" + AssociateID + "\"/>");
                sb.Append("</li>");
                return sb.ToString();
            }
            return "";
        }
    }
}
