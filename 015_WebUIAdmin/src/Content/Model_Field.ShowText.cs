/*
 * Builds the HTML, with inline scripts, for one content-model field in an admin form, search panel
 * or view. A single static method turns the field's settings into a self-contained table whose
 * markup depends on the field type and the layout. It first decodes the pipe-separated longRange
 * and parameters strings into a validation class (valueText), sizes (Lng, Lng1, Lng2) and per-type
 * options. It then places a label cell according to position, emits the control from a large
 * switch on fieldType, and closes the table with any trailing label. Stored values come from dt1
 * through GetFieldValue, and helpers such as checkStrClass, GetShowTextDefaultValue and ChangeFun
 * complete the markup. Element ids carry the viewID prefix while posted names use
 * fieldName_modelID, and the emitted scripts address controls by exactly those strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.Model.Admin.Content;
using System.Data;
using Web.BLL.Admin.Manager;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using CmsHtml;
using System.Text.RegularExpressions;
using Web.UI.Admin.Content;
using System.Data.SqlClient;
using Web.Model.Admin.Model;
using System.Web;
using System.IO;
using Web.Language;

namespace Web.UI.Admin.Content
{
    using Language = Web.Language.Language;
    using SiteInfo = Web.UI.Admin.System.SiteInfo;
    using Users = Web.UI.Admin.Manager.Users;

    /// <summary>
    /// 模型字段
    /// </summary>
    public partial class Model_Field
    {

        /// <summary>
        /// Returns the complete table markup for one field and never writes to the response
        /// directly, except for whatever Server.Execute produces inside the fieldcall case. The
        /// parameters string holds type-specific options by position, and the meaning of each index
        /// differs per fieldType. longRange holds min|max length. dt1 is the record being edited
        /// and may be null or empty for a new record. LayoutType selects system, search, add/modify
        /// or web behaviour through the Model_Layout predicates.
        /// </summary>
        public static String GetShowText(Web.Model.Admin.Content.Model.TypeEnum ModelType,
            string classID, string fieldID, string fieldName, string description, string Tips, string fieldType,
            string parameters, string longRange, string regular,string RegularTips, string id, string Type, DataTable dt1, string DoMainName,
            string modelID,int isCreateHtml,bool isManageArtiCate,string IsOpenWord,string yFieldID,bool IsLock,
            Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType,bool IsMaxWin,  string position)
        {

            // Prefix shared by all DOM ids of this layout instance. It combines the numeric layout
            // value with the record id, with '-' turned into '_' so a GUID-like id stays usable in
            // jQuery selectors. For example, layout value 2 and id "ab-cd" give
            // "VelbeVioFormArti_2ab_cd".
            string viewID = "VelbeVioFormArti_" + (int)LayoutType + id.Replace("-", "_");

            // True when dt1 holds at least one row, meaning an existing record is shown. The catid
            // case uses it to skip the hidden class-id input for records that already have data.
            bool is_Only = dt1 != null && dt1.Rows.Count > 0;
            StringBuilder str = new StringBuilder();
            string valueText = "";
            string Feature = "";
            // longRange is "min|max", and Split always yields at least one element, so arrlongR[0]
            // is always readable. Lng is the minimum: "0" makes the field optional, and any other
            // value makes it required.
            string[] arrlongR = longRange.Split('|');
            string Lng = fun.IsZero(arrlongR[0]);
            string Lng2 = "0";
            if (arrlongR.Length > 1)
            {
                Lng2 = fun.IsZero(arrlongR[1]);
            }
            // When no maximum is given, every type except editor and textarea gets 250. Lng2 is
            // later used as maxlength and for the character counters, so these two types may keep
            // "0", meaning no limit.
            if (Lng2.Equals("0") && !fieldType.Equals("editor") && !fieldType.Equals("textarea"))
            {
                Lng2 = "250";
            }

            // System-view layouts are display only, so every control below is rendered locked
            // whatever the caller passed in IsLock.
            if(Model_Layout.IsSysView(LayoutType)){
                IsLock = true;
            }

            // A locked field gets a disabled, read-only attribute string instead of any validation
            // rule. The per-type cases pass this through checkStrClass, so the same string serves
            // as both the class and the disabled state.
            if (IsLock)
            {
                valueText = " readonly=\"readonly\" disabled=\"disabled\" class=\"inputdisabled\"";
            }
            else
            {
                valueText = "";
                // Optional field: rules are collected with leading commas and wrapped in
                // validate[...] only if any exist. Example: longRange "0|50", a text type and an
                // empty regular give ",length[0,50]" and finally class="validate[length[0,50]]".
                // With no rules, class="" (or class=" inputtitle" for the title type).
                if (Lng.Equals("0"))
                {
                    // Option-like types (options, classify, intelligent) hold selections rather
                    // than typed text, so no length rule is added for them.
                    if (!fieldType.Equals("options") && !fieldType.Equals("classify") && !fieldType.Equals("intelligent"))
                    {
                        // A textarea whose maximum is 4000 gets no length rule, so the client
                        // validator does not limit that field.
                        if (!(fieldType.Equals("textarea") && Lng2 == "4000"))
                        {
                            valueText += ",length[" + Lng + "," + Lng2 + "]";
                        }
                    }
                    if ((regular).Length > 0)
                    {
                        // The custom regular-expression rule can carry an optional tip message as
                        // a second quoted argument. Example: regular "email" with tip "bad" gives
                        // ",custom[email,'bad']".
                        valueText += ",custom[" + regular + (RegularTips.Length>0?",'"+RegularTips+"'":"") + "]";
                    }
                    // TrimStart removes the leading comma left by the first appended rule. The
                    // title type also gets the inputtitle class, even when there is no rule.
                    valueText = " class=\"" + (valueText.Length > 0 ? ("validate[" + valueText.TrimStart(',') + "]") : "") + (fieldType.Equals("title") ? " inputtitle" : "") + "\"";
                }
                else
                {
                    // Required field: the class string is opened with "required" and closed at the
                    // end of this branch. Example: longRange "1|100", text type and no regular
                    // give class="validate[required,length[1,100]]". The final "]" and the closing
                    // quote are added after the optional rules.
                    valueText = " class=\"validate[required";
                    if (!fieldType.Equals("options") && !fieldType.Equals("classify") && !fieldType.Equals("intelligent"))
                    {
                        if (!(fieldType.Equals("textarea") && Lng2 == "4000"))
                        {
                            valueText += ",length[" + Lng + "," + Lng2 + "]";
                        }
                    }
                    if ((regular).Length > 0)
                    {
                        valueText += ",custom[" + regular + (RegularTips.Length > 0 ? ",'" + RegularTips + "'" : "") + "]";
                    }
                    valueText = valueText + "]" + (fieldType.Equals("title") ? " inputtitle" : "") + "\"";
                }
            }

            // Unique DOM id for the main input: view prefix, field, class and model. It lets the
            // same field appear in several views on one page without id collisions.
            string inputName = viewID + "_" + fieldName + "_" + classID + "_" + modelID;
            // Posted form name. It deliberately lacks the view prefix, so the server reads the
            // value under fieldName_modelID whatever the layout. Several scripts and sub-ids are
            // derived from it.
            string inputIDName = fieldName + "_" + modelID;

            // parameters is a pipe list whose positions depend on fieldType. Only non-empty parts
            // are passed through fun.FNoSql, so empty positions stay "" and keep their index.
            // parametersArr always has at least one element.
            string[] parametersArr = parameters.Split('|');
            for (int i = 0; i < parametersArr.Length; i++)
            {
                if (parametersArr[i].Length > 0)
                {
                    parametersArr[i] = fun.FNoSql(parametersArr[i]);
                }
            }

            // Lng1 is the display size (the size attribute), defaulting to 30. The editor case
            // reuses it as a toolbar selector, and search layouts override it to 50.
            string Lng1 = fun.IsZero(parametersArr[0]);
            if (Lng1.Equals("0"))
            {
                Lng1 = "30";
            }

            // Feature hides the whole field table while keeping its inputs in the form. This
            // applies to audit flags, to templates when isCreateHtml is not 1, to the field and
            // artiid carriers, and to the category when yFieldID is numeric.
            if (fieldType.Equals("isaudit"))
            {
                Feature = " style='display:none;'";
            }
            else if (fieldType.Equals("template") && !isCreateHtml.Equals(1))
            {
                Feature = " style='display:none;'";
            }
            else if (fieldType.Equals("field") || fieldType.Equals("artiid"))
            {
                Feature = " style='display:none;'";
            }
            else
            {
                if (fun.pnumeric(yFieldID) && fieldType.Equals("catid"))
                {
                    Feature = " style='display:none;'";
                }
            }

            String sss = "";
            // Search layouts widen inputs, force the label to the left and build an extra "not
            // empty" checkbox (sss). Only the types that prepend sss show it: text, title, url and
            // the search fallbacks.
            if (Model_Layout.IsSysSearch(LayoutType))
            {
                Lng1 = "50";
                position = "0";
                sss = "<div style=\"float:right;padding:5px;\"><input name=\"" + inputIDName + "_empty"
                    + "\" type=\"checkbox\" id=\"" + inputName + "_empty" +
                        "\" value=\"1\"/><label for=\"" + inputName + "_empty\">" + Language.getKeyValue("不为空") + "</label></div>";
            }

            // The outer table's class combines model and field id, so scripts or styles can
            // address this one field's row, for example to show or hide it.
            str.Append("<table width=\"100%\" height=\"100%\" cellpadding=\"0\" cellspacing=\"0\" class=\"NoBorderTable Field_" 
                + modelID + "_" + fieldID + "\""+Feature+"><tr>");

            // Rich-text editors in system add/modify layouts get a tall left header holding editor
            // options. These options are all posted under inputIDName with suffixes, and their
            // stored defaults come from fixed positions of parametersArr.
            if (fieldType.Equals("editor") && Model_Layout.IsSysAddModi(LayoutType))
            {
                str.Append("<th width=\"100\" align=\"right\">" + description + "：");

                str.Append("<div style=\"text-align:left;\">");

                // The remote-image checkbox is pre-checked from position 3 when the parameter list
                // has more than four parts. With fewer parts it starts unchecked.
                str.Append("<input type=\"checkbox\" value=\"1\"" + (parametersArr.Length>4? (parametersArr[3].Equals("1") ? " checked=\"checked\"" : "" ):"") + " name=\""
                    +inputIDName+"_Load\" id=\""+inputIDName+"_Load\"><label for=\""+inputIDName+"_Load\">"+Language.getKeyValue("保存远程图片")+"</label><br>");
                // The cut-mode select pre-selects the option equal to position 4, when there are
                // more than five parts. The empty first option means no cutting mode.
                str.Append("<select name=\"" + inputIDName + "_Pic\"><option value=\"\">" + Language.getKeyValue("选择切图方式") + "</option>");
                str.Append("<option value=\"cut\"" + (parametersArr.Length >5 ? (parametersArr[4].Equals("cut") ? " selected=\"selected\"" : ""):"") + ">"+Language.getKeyValue("普通切法")+"</option>");//图片裁切
                str.Append("<option value=\"cen\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("cen") ? " selected=\"selected\"" : "") : "") + ">" + Language.getKeyValue("切取中间") + "</option>");//图片裁切
                str.Append("<option value=\"hwc\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("hwc") ? " selected=\"selected\"" : "") : "") + ">" + Language.getKeyValue("高宽比例") + "</option>");//等比
                str.Append("<option value=\"h\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("h") ? " selected=\"selected\"" : "") : "") + ">" + Language.getKeyValue("限制高度") + "</option>");//限制高度
                str.Append("<option value=\"w\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("w") ? " selected=\"selected\"" : "") : "") + ">" + Language.getKeyValue("限制宽度") + "</option>");//限制宽度
                str.Append("</select>");

                // The watermark checkbox is checked when position 9 is "1", which requires at
                // least ten parts.
                str.Append("<br/><input type=\"checkbox\" name=\"" + inputIDName + "_PicLogo\" id=\"" + inputIDName + 
                    "_PicLogo" + "\"" + 
                    (parametersArr.Length >= 10 ? (parametersArr[9].Equals("1") ? " checked=\"checked\"" : "") : "") + " value=\"1\" ><label for=\""
                    + inputIDName + "_PicLogo" + "\">" + Language.getKeyValue("添加水印") + "</label>");

                // Width and height boxes are filled from positions 5 and 6 only when those values
                // are numeric, and otherwise stay empty.
                str.Append("<br>"+Language.getKeyValue("宽") + "：<input type=\"text\" size=\"5\" name=\"" + inputIDName + "_PicWidth\" value=\"" + (parametersArr.Length > 6 ? (fun.pnumeric(parametersArr[5]) ? parametersArr[5] : "") : "") + "\"><br>"+
                    Language.getKeyValue("高") + "：<input type=\"text\" size=\"5\" name=\"" + inputIDName + "_PicHeight\" value=\"" + (parametersArr.Length > 7 ? (fun.pnumeric(parametersArr[6]) ? parametersArr[6] : "") : "") + "\"></div>");

                // If position 11 names a field of the same model, a pre-checked checkbox offers to
                // copy the first image into that field, labelled with that field's description.
                // The field list is loaded through GetModel_Field and searched by FieldID. No
                // checkbox appears when no field matches.
                if (parametersArr.Length > 12&& fun.pnumeric(parametersArr[11]))
                {
                    List<Web.Model.Admin.Content.Model_Field> w = GetModel_Field(modelID, "");
                    Web.Model.Admin.Content.Model_Field Mf = w.Find(f => f.FieldID.Equals(parametersArr[11]));
                    if (Mf != null)
                    {
                        str.Append("<div style=\"text-align:left;\"><input type=\"checkbox\" checked=\"checked\" value=\"" + parametersArr[11] + "\" name=\"" + inputIDName + "_ContentPic\" id=\"" + inputIDName + "_ContentPic" + "\"><label for=\""
                    + inputIDName + "_ContentPic\">"+string.Format(Language.getKeyValue("提取第一张图片为“{0}”"),Mf.Description)+
                    "</label></div>");
                    }
                }

                // Three radios share the _Link name and post 1, 0 or 2. With fewer than eleven
                // parameters the first radio is checked by default. Otherwise the radio whose
                // value equals position 10 is checked.
                str.Append("<br/><fieldset style=\"padding:5px;text-align:left;\"><legend>" + Language.getKeyValue("关键字链接") + "</legend>");
                str.Append("<div><input type=\"radio\""+(parametersArr.Length>=11? (parametersArr[10]=="1"?" checked=\"checked\"":""):" checked=\"checked\"")+" value=\"1\" name=\"" + inputIDName + "_Link\" id=\""+inputIDName
                    + "_Link_0" + "\"><label for=\""+inputIDName + "_Link_0"+"\">"+Language.getKeyValue("增加")+"</label>");
                str.Append("<br/><input type=\"radio\"" + (parametersArr.Length >= 11 ? (parametersArr[10] == "0" ? " checked=\"checked\"" : "") : "") + " value=\"0\" name=\"" + inputIDName + "_Link\" id=\"" + inputIDName
                    + "_Link_1" + "\"><label for=\"" + inputIDName + "_Link_1" + "\">" + Language.getKeyValue("移除") + "</label><br/>");
                str.Append("<input type=\"radio\"" + (parametersArr.Length >= 11 ? (parametersArr[10] == "2" ? " checked=\"checked\"" : "") : "") + " value=\"2\" name=\"" + inputIDName + "_Link\" id=\"" + inputIDName
                    + "_Link_2" + "\"><label for=\"" + inputIDName + "_Link_2" + "\">" + Language.getKeyValue("不使用") + "</label></div></fieldset>");


                //采集
                str.Append("<div style=\"padding-top:10px;text-align:center\"><input type=\"button\" icon=\"icon-world_go\" onclick=\"readWebContent('"+inputIDName+"')\" value=\"" + Language.getKeyValue("获取内容") + "\" /></div>");
                // The header closes here and the editor's own cell opens. The trailing-label code
                // at the end is skipped for this combination, so no second header is added.
                str.Append("</th>");
                str.Append("<td align=\"left\">");
            }
            else
            {
                // position decides where the label goes: "2" above the control on its own row, "0"
                // or "" to the left, "1" and "3" after the control (handled at the end), and
                // anything else nowhere. An empty description always gives a bare cell.
                if (description.Trim().Length > 0)
                {
                    
                    if (position == "2")
                    {
                        str.Append("<th width=\"100\" style=\"text-align:center;\" height=\"100%\">" + description);
                        // In HTML5 mode the filelist type-management button sits in the label
                        // cell, because the H5 file list emits no toolbar of its own. The button
                        // appears only for users allowed to manage categories (isManageArtiCate)
                        // in add/modify layouts.
                        if (fieldType.Equals("filelist") && SiteInfo.isH5() && Model_Layout.IsSysAddModi(LayoutType))
                        {
                            if (isManageArtiCate)
                            {
                                str.Append("<div style=\"padding:6px\"><input type=\"button\" value=\"" + Language.getKeyValue("类型管理") + "\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','." + inputIDName + "_Select','');\" /></div>");
                            }
                        }
                        str.Append("</th></tr>");
                        str.Append("<tr><td align=\"left\">");
                    }
                    else if (position == "0" || position=="")
                    {
                        str.Append("<th width=\"100\" height=\"100%\">" + description + "：");
                        if (fieldType.Equals("filelist") && SiteInfo.isH5() && Model_Layout.IsSysAddModi(LayoutType))
                        {
                            if (isManageArtiCate)
                            {
                                str.Append("<div style=\"padding:6px\"><input type=\"button\" value=\"" + Language.getKeyValue("类型管理") + "\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','." + inputIDName + "_Select','');\" /></div>");
                            }
                        }
                        str.Append("</th>");
                        str.Append("<td align=\"left\">");
                    }
                    else
                    {
                        // Positions "1" and "3" open only the control cell here. Their labels are
                        // appended after the control when the table is closed.
                        str.Append("<td>");
                    }
                }
                else
                {
                    str.Append("<td>");
                }
            }

            switch (fieldType)
            {
                // Type "0" means an ordinary category and any other value a special topic, so the
                // label comes from Category or Special. The hidden class-id input is written only
                // when no stored row exists.
                case "catid":
                    if (Type.Equals("0"))
                    {
                        str.Append(Category.GetClassName(classID) + (!is_Only ? "<input type='hidden' name='" + inputIDName + "' id='" + inputIDName + "' value='" + classID + "' />" : ""));
                        // Links for cross-posting to other categories or topics appear only for a
                        // new record (id "0") with no parent field. The layout must also be an add
                        // layout, and the current URL must pass the content permission check.
                        if (!fun.pnumeric(yFieldID) && id == "0" && Model_Layout.IsSysAdd(LayoutType)
                            && Users.CheckPermission(HttpContext.Current.Server.UrlDecode(Fetch.CurrentUrl), Web.Model.AdminFileType.Content))
                        {

                            // The hidden OtherClassid and OtherSpecialid inputs start empty and
                            // are filled by the AddOtherId and AddClassOtherId pop-ups. Both
                            // branches emit both inputs, so the server always receives the two
                            // names; only the order of the links differs.
                            str.Append("&nbsp;&nbsp;<input type=\"hidden\" value=\"\" name=\"OtherClassid\" id=\"OtherClassid_"
                                + classID + "_" + modelID + "\" /><a href=\"#\" onclick=\"AddOtherId(" + id + "," + classID + ",'OtherClassid_"
                                + classID + "_" + modelID + "','" + Type + "');return false;\">" + Language.getKeyValue("【添加到其他栏目】")
                                + "</a>&nbsp;&nbsp;&nbsp;<a href=\"#\" onclick=\"AddClassOtherId(" + id + "," + classID + ",'OtherSpecialid_"
                                + classID + "_" + modelID + "','" + Type + "');return false;\">" + Language.getKeyValue("【添加到其他专题栏目】")
                                + "</a><input type='hidden' name='OtherSpecialid' id='OtherSpecialid_" + classID + "_" + modelID + "' value='' />");
                        }
                    }
                    else
                    {
                        str.Append(Special.GetSpecialName(classID) + (!is_Only ? "<input type='hidden' name='" + inputIDName + "' id='" + inputIDName + "' value='" + classID + "' />" : ""));
                        if (!fun.pnumeric(yFieldID) && id == "0" && Model_Layout.IsSysAdd(LayoutType)
                            && Users.CheckPermission(HttpContext.Current.Server.UrlDecode(Fetch.CurrentUrl), Web.Model.AdminFileType.Content))
                        {
                            str.Append("&nbsp;&nbsp;<input type=\"hidden\" value=\"\" name=\"OtherClassid\" id=\"OtherClassid_"
                                + classID + "_" + modelID + "\" /><a href=\"#\" onclick=\"AddClassOtherId(" + id + "," + classID + ",'OtherSpecialid_"
                                + classID + "_" + modelID + "','" + Type + "');return false;\">" + Language.getKeyValue("【添加到其他专题栏目】")
                                + "</a>&nbsp;&nbsp;&nbsp;<a href=\"#\" onclick=\"AddOtherId(" + id + "," + classID + ",'OtherClassid_" + classID
                                + "_" + modelID + "','" + Type + "');return false;\">" + Language.getKeyValue("【添加到其他网站栏目】")
                                + "</a><input type='hidden' name='OtherSpecialid' id='OtherSpecialid_" + classID
                                    + "_" + modelID + "' value='' />");

                        }
                    }
                    break;
                // The record id is only carried, never shown: a hidden input with fallback "0".
                // The Feature rule above already hides the whole table for this type.
                case "artiid":
                    str.Append("<input type='hidden' name='" + inputIDName + "' id='" + inputName + "' value='" + GetFieldValue(dt1, fieldName, fieldType, "0") + "' />");
                    break;
                // Carries yFieldID, the parent field link, as a hidden value. Like artiid, its
                // table is hidden through Feature.
                case "field":
                    str.Append("<input type='hidden' name='" + inputIDName + "' id='" + inputName + "' value='" + yFieldID + "' />");
                    break;
                // A sort-order box whose default comes from position 1, or "0" when absent. It
                // uses the same size, maxlength and validation class as plain text.
                case "order":

                    str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" value=\""
                        + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "0") + "\"  size=\"" + Lng1 + "\" maxlength=\"" + Lng2 + "\""
                        + checkStrClass(valueText, "text") + "/>");
                    break;
                case "ip":
                case "text":
                    // ip and text share markup. Position 2 equal to "1" turns the box into a
                    // password input, while the stored value is still written into the value
                    // attribute.
                    string type = "text";
                    //密码框
                    if (parametersArr.Length > 2 && parametersArr[2].Equals("1"))
                    {
                        type = "password";
                    }
                    str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"" + type + "\" id=\"" + inputName + "\" value=\""
                        + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "")
                        + "\" size=\"" + Lng1 + "\" maxlength=\"" + Lng2 + "\""
                        + checkStrClass(valueText, "text") + "/>");

                    // Position 5 equal to "1" adds an "open" link. Position 6, URL-decoded, is a
                    // prefix to which the encoded field value is appended. Without a prefix the
                    // value itself is opened, but only if it contains "//". Nothing happens for an
                    // empty box.
                    if (parametersArr.Length > 5 && parametersArr[5] == "1") {
                        string s = "";
                        if (parametersArr.Length > 6 && parametersArr[6].Length>0)
                        {
                            s = HttpContext.Current.Server.UrlDecode(parametersArr[6]);
                        }
                        str.Append("&nbsp;&nbsp;<a href=\"\" onclick=\"var postUrl='" + s + "';var url=$('#"+inputName+"').val();if(url && url.length>0 &&(postUrl.length>0 || url.indexOf('//')!=-1)){window.open(postUrl.length?postUrl+encodeURIComponent(url):url,'_blank');}return false;\">打开</a>");
                    }

                    break;
                case "textarea":
                    // A search layout replaces the textarea with a one-line box without a stored
                    // value, so the search starts blank.
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" size=\"" + Lng1 + "\" " + checkStrClass(valueText, "text") + "/>");
                    }
                    else
                    {
                        // cols comes from position 1 and rows from position 0, but both are read
                        // only when at least two parameters exist. Otherwise the defaults are 50
                        // by 5. The default text is position 2.
                        str.Append("<textarea name=\"" + inputIDName + "\" cols=\"" + (parametersArr.Length > 1 ? parametersArr[1] : "50") + "\" rows=\"" + (parametersArr.Length > 1 ? parametersArr[0] : "5") + "\" id=\"" + inputIDName + "\""
                        + checkStrClass(valueText, "textarea") + ">"
                        + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 2 ? GetShowTextDefaultValue(parametersArr[2]) : "") + "</textarea>"
                        + ((!IsLock && parametersArr.Length > 4 && parametersArr[4] == "1") ? ("<script type=\"text/javascript\">AltDiv('#" + viewID + " #" + inputIDName + "', -8, '" + (int.Parse(fun.IsZero(Lng2)) / 2) + string.Format(Language.getKeyValue("({0}字符)个汉字"), Lng2) + "', " + (int.Parse(fun.IsZero(Lng2)) / 2) + ");</script>") : ""));
                    }
                    break;
                // author and comefrom keep the original value in a hidden _config input next to
                // the editable box. In add/modify layouts a select of stored options copies the
                // chosen option's text (not its value) into the box whenever a non-empty option is
                // picked.
                case "author":
                case "comefrom":
                    string old = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "");
                    str.Append("<div style=\"float:left;\"><input type=\"hidden\" name=\"" + inputIDName + "_config\" value=\"" + old
                        + "\" /><input name=\"" + inputIDName + "\" type=\"text\" id=\"" + viewID + "_" + fieldName + "\" value=\""
                        + old + "\" size=\"" + Lng1 + "\" maxlength=\"" + Lng2 + "\""
                        + checkStrClass(valueText, "text") + "/>"
                        + (Model_Layout.IsSysAddModi(LayoutType) ? "&nbsp;<select id=\"_" + inputIDName + "_Select\" onchange=\"var Did=this.selectedIndex;DV=this.options[Did].value;if(DV.length>0){$id('" + viewID + "_" + fieldName + "').value=this.options[Did].text;}\">"
                        + Web.UI.Admin.ArtiFun.Info.ViewOption(inputIDName, inputIDName, Type, classID) + "</select>&nbsp;" : "")
                        + "</div>" + (Model_Layout.IsSysAddModi(LayoutType)&&isManageArtiCate ? ("<input type=\"button\" value=\"" + Language.getKeyValue("管理")+"\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','_" + inputIDName + "_Select','');\" />"):""));
                    break;
                // classify renders its choices through ArtiFun.Info.ViewOption. The hidden _config
                // input keeps the stored value so the server can compare old and new selections.
                case "classify":
                    string FieldValue = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[0]) : "");
                    // View defaults to "1", meaning multiple select. Outside add/modify layouts
                    // multiple select is always used. The div's type attribute is "2" for multiple
                    // and "0" for click-select, and client scripts can read it.
                    string View = parametersArr.Length >= 2 ? parametersArr[1] : "1";

                    str.Append("<input type=\"hidden\" name=\"" + inputIDName + "_config\" value=\"" + FieldValue
                       + "\"><div style=\"float:left;padding:2px\" id=\"" + viewID + "_" + inputIDName + "_View\" type=\"" + (View.Equals("1") || !Model_Layout.IsSysAddModi(LayoutType) ? "2" : "0") + "\">" +
                           Web.UI.Admin.ArtiFun.Info.ViewOption(inputIDName, inputIDName, Type, classID, FieldValue, View.Equals("1") || !Model_Layout.IsSysAddModi(LayoutType) ?
                           Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.MultipleSelect : Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.ClickSelect, viewID+"_" + inputIDName + "_") + "</div>");
                    // A locked classify view is disabled by a client script after rendering,
                    // because the markup from ViewOption does not take the lock attribute string.
                    if (IsLock)
                    {
                        str.Append("<script type=\"text/javascript\">FirefoxDisabled($('#" + viewID + "_" + inputIDName + "_View'));</script>");
                    }
                    // The management window is told which view to refresh: &View=2 when the field
                    // is in click-select mode ("0"), otherwise &View=1.
                    str.Append((Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate) ? ("<div style=\"float:left;\"><input type=\"button\" value=\"管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','" + viewID + "_" + inputIDName + "_View','&View=" + (View.Equals("0") ? "2" : "1") + "');\" /></div>"):"");
                    break;
                // intelligent is an auto-suggest tag field. Its positions are: 0 the default
                // value, 1 View ("0" single, otherwise multiple), 2 the option source, 4 "1" for
                // server lookups, and 5 the id of a field whose value filters the lookup.
                case "intelligent":
                    string FieldValue2 = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[0]) : "");
                    // Stored values may be wrapped in commas. Trimming them keeps empty tags out
                    // of prePopulate.
                    string tempFieldValue2 = FieldValue2.Trim(',');
                    string View2 = parametersArr.Length >= 2 ? parametersArr[1] : "1";
                    string xml = parametersArr.Length >= 3 ? parametersArr[2] : "";
                    string Default = parametersArr.Length >=5?parametersArr[4]:"0";
                    string sourceFieldID = parametersArr.Length >= 6 ? parametersArr[5] : "";

                    string conditionString = "";
                    // When a source field resolves to a name, the suggest request also sends that
                    // field's name and its posted input name, fieldName_modelID. The server can
                    // then filter results by the other field's current value.
                    if(fun.pnumeric(sourceFieldID)){
                        string sourceFieldName = GetModelFieldName(modelID, sourceFieldID);
                        if (sourceFieldName.Length > 0)
                        {
                            conditionString = ",queryName:'" + sourceFieldName + "',queryInputName:'" + sourceFieldName + "_" + modelID + "'";
                        }
                    }

                    // A non-empty option source switches to the autoSuggest widget. Without one,
                    // the field falls back to the ViewOption lists further down.
                    if (xml.Length > 0)
                    {
                        str.Append("<input type=\"hidden\" name=\"" + inputIDName + "_config\" value=\"" + tempFieldValue2 + "\">" +
                            "<div style=\"float:left;padding:2px 3px 0px 0px;\" id=\"" + inputIDName + "_View\">");
                        str.Append("<input type=\"text\" id=\"" + viewID + "_" + inputIDName + "\" value=\"" + tempFieldValue2 + "\" Change=\"OFF\" name=\"" + inputIDName + "\">");
                        // Default "1" makes every keystroke query intelligent.aspx for this type,
                        // class, model and field. maxLength "1" limits single mode to one tag, and
                        // "0" leaves multiple mode unlimited. prePopulate splits the stored value,
                        // so "a,b" becomes ["a","b"].
                        if (Default.Equals("1"))
                        {
                            str.Append("<script type=\"text/javascript\">$(\"#" + viewID + "_" + inputIDName + "\").autoSuggest(\"AdminFun/intelligent.aspx?Type=" + Type
                                + "&ClassID=" + classID + "&ModelID=" + modelID + "&FieldID="+fieldID
                                + "\",{asHtmlID:'" + viewID + "_" + inputIDName + "_yq',asHtmlName:'" + inputIDName + "',selectedItemProp: \"name\",maxLength:\"" + (View2.Equals("0") ? "1" : "0")
                                + "\", searchObjProps: \"name\",ReadAll:false" + conditionString + ",prePopulate:[\"" + tempFieldValue2.Replace(",", "\",\"") + "\"]});</script>");
                        }
                        else
                        {
                            // Otherwise the source is rendered through RunLabelHtml into a
                            // JSON-like list of items. Its trailing comma is removed so it forms a
                            // valid array literal.
                            xml = Web.UI.Html.VelbeVioHtml.RunLabelHtml(xml,"");
                            xml = xml.TrimEnd(',');
                            str.Append("<script type=\"text/javascript\">$(\"#" + viewID + "_" + inputIDName + "\").autoSuggest([" + xml + "],{asHtmlID:'" + viewID + "_" + inputIDName + "_yq',asHtmlName:'" + inputIDName + "',selectedItemProp: \"name\",maxLength:\"" + (View2.Equals("0") ? "1" : "0")
                                + "\", searchObjProps: \"name\",prePopulate:[\"" + tempFieldValue2.Replace(",", "\",\"") + "\"]});</script>");
                        }
                        str.Append("</div>");
                    }
                    else
                    {
                        // Without a source, ViewOption renders Intelligent-style input for single
                        // mode and NoInput otherwise, pre-filled with the trimmed value.
                        str.Append("<input type=\"hidden\" name=\"" + inputIDName + "_config\" value=\"" + tempFieldValue2 + "\">" +
                            "<div style=\"float:left;padding:2px 3px 0px 0px;\" id=\"" + inputIDName + "_View\">" +
                            Web.UI.Admin.ArtiFun.Info.ViewOption(inputIDName, inputIDName, Type, classID,
                            tempFieldValue2, View2.Equals("0") ? Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Intelligent
                            : Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.NoInput, viewID+"_" + inputIDName) + "</div>");
                    }
                    // The management window refreshes the _View container. It receives the element
                    // id and View=3 for single mode or 4 for multiple.
                    str.Append((Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate) ? ("<input type=\"button\" value=\"" + Language.getKeyValue("管理")+"\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','" + inputIDName + "_View','&idName=" + viewID + "_" + inputIDName + "&View=" + (View2.Equals("0") ? "3" : "4") + "');\" />"):"");
                    break;
                // A grouped single classification: ViewOption with ClassesGroup. The hidden
                // _config input keeps the original value, as in the other option types.
                case "oneclassify":
                    string FieldValue3 = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[0]) : "");
                    str.Append("<input type=\"hidden\" name=\"" + inputIDName + "_config\" value=\"" + FieldValue3
                       + "\"><div style=\"float:left;padding:3px 3px 0px 0px;\" id=\"" + viewID + "_" + inputIDName + "_View\">" +
                           Web.UI.Admin.ArtiFun.Info.ViewOption(inputIDName, inputIDName, Type, classID, FieldValue3, Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.ClassesGroup,"") + "</div>");
                    str.Append((Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate) ? ("<input type=\"button\" value=\"管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','" + viewID + "_" + inputIDName + "_View','&View=2');\" />"):"");
                    break;
                case "filelist":
                    //复杂列表
                    Web.Model.Admin.System.SiteInfo siteinfo = new SiteInfo().GetInfo();
                    // The stored value is the field's file list, which both rendering paths hand
                    // to ArtiFun.File to build the list items.
                    string val = GetFieldValue(dt1, fieldName, fieldType, "");
                    bool IsAdd = Model_Layout.IsSysAddModi(LayoutType);
                    // HTML5 mode builds an empty list and lets the client function imgFileDivList
                    // fill it from the JSON produced by File.ViewH5. The non-H5 path renders the
                    // items on the server.
                    if (SiteInfo.isH5())
                    {
                        str.Append("<ol style=\"clear:both;\" id=\"" + inputIDName + "_configView\" class=\"FileListDiv\">");
                        str.Append("</ol>");

                        string strjson = Web.UI.Admin.ArtiFun.File.ViewH5(fieldName, val, modelID, siteinfo.UpFilePath, siteinfo.PicDomainUrl);
                        string ExtSize = "0";
                        string ExtName = "File";
                        string ExtNameType = "file";
                        // Position 2 is the allowed file kind, for example "Pic". "Other" takes an
                        // explicit extension list from position 3 and falls back to "File".
                        // Position 4 is the size limit.
                        if (parametersArr.Length > 2)
                        {
                            if (parametersArr[2].Length > 0)
                            {
                                ExtName = parametersArr[2];
                                // ExtNameType keeps the lowercase of position 2 as given, before
                                // any "Other" substitution, so "Other" gives "other" here even
                                // when a custom list is used.
                                ExtNameType = ExtName.ToLower();
                                if (ExtName.Equals("Other"))
                                {
                                    if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                    {
                                        ExtName = parametersArr[3];
                                    }
                                    else
                                    {
                                        ExtName = "File";
                                    }
                                }
                            }
                            if (parametersArr.Length > 4)
                            {
                                ExtSize = fun.IsZero(parametersArr[4]);
                            }
                        }

                        string syscutpic = "", ps = "", sm = "", sp = "";
                        // Picture lists with more than eleven parameters and a non-empty position
                        // 8 pass cropping settings to the client, joined as p8|p9|p10|p11. ps, sm
                        // and sp are also passed separately.
                        if (ExtName.Equals("Pic") && parametersArr.Length > 11 && parametersArr[8].Length > 0)
                        {
                            ps = parametersArr[8];
                            sm = parametersArr[10];
                            sp = parametersArr[11];
                            syscutpic = parametersArr[8] + "|" + parametersArr[9] + "|" + parametersArr[10] + "|" + parametersArr[11];
                        }

                        // FileExtString may rewrite both the extension list and the size through
                        // ref, so it must run before either value is written into the script.
                        FileUpExt.FileExtString(ref ExtName, ref ExtSize);
                        str.Append("<script type=\"text/javascript\">");
                        // The list becomes editable only when the field is unlocked and the layout
                        // is add/modify. The ViewOption markup has its single quotes removed
                        // because it is placed inside a single-quoted JavaScript argument.
                        str.Append(string.Format("imgFileDivList(\"{0}\", \"{1}\", \"{2}\", {3}, \"{4}\", \"{5}\", \"{6}\", {7}, {8}, {9}, true, \"{10}\",{11},'{12}');",
                            inputIDName+"_configView", inputIDName, viewID + "_" + fieldName, fun.IsZero(ExtSize), ExtName, ExtNameType,syscutpic, fun.IsZero(sm), fun.IsZero(sp), !IsLock && IsAdd ? "true" : "false", ps, strjson,
                            Web.UI.Admin.ArtiFun.Info.ViewOption(inputIDName, inputIDName, Type, classID, "", Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.MultipleSelect, "").Replace("'","")));
                        str.Append("</script>");
                    }
                    else
                    {
                        // Without HTML5 the existing files are rendered on the server. Upload
                        // controls follow only for an unlocked field in an add/modify layout.
                        str.Append("<ol style=\"clear:both;\" id=\"" + inputIDName + "_configView\" class=\"FileListDiv\">");
                        str.Append(Web.UI.Admin.ArtiFun.File.View(fieldName, val, IsAdd, 
                            modelID, siteinfo.UpFilePath, siteinfo.PicDomainUrl));
                        str.Append("</ol>");
                        if (!IsLock)
                        {
                            if (IsAdd)
                            {
                                string ExtSize = "0";
                                string ExtName = "File";
                                if (parametersArr.Length > 2)
                                {
                                    if (parametersArr[2].Length > 0)
                                    {
                                        ExtName = parametersArr[2];
                                        if (ExtName.Equals("Other"))
                                        {
                                            if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                            {
                                                ExtName = parametersArr[3];
                                            }
                                            else
                                            {
                                                ExtName = "File";
                                            }
                                        }
                                    }
                                    if (parametersArr.Length > 4)
                                    {
                                        ExtSize = fun.IsZero(parametersArr[4]);
                                    }
                                }

                                string syscutpic = "";
                                if (ExtName.Equals("Pic") && parametersArr.Length > 11 && parametersArr[8].Length>0)
                                {
                                    syscutpic = parametersArr[8] + "|" + parametersArr[9] + "|" + parametersArr[10] + "|" + parametersArr[11];
                                }

                                FileUpExt.FileExtString(ref ExtName, ref ExtSize);
                                UserLogin Myuser = Users.GetUserInfo();
                                string strUserPass = Users.ViewPass(Myuser.UserID);
                                // The batch-upload token joins client IP, user id, the value from
                                // Users.ViewPass, site version and the current time with
                                // underscores. It is then compressed and URL-encoded so it fits
                                // inside a JavaScript string argument.
                                string query = fun.GetRealIP() + "_" + Myuser.UserID + "_" + strUserPass + "_" + siteinfo.VerSion + "_" + DateTime.Now.ToString();
                                query = Zip.Compress(query);
                                query = HttpUtility.UrlEncode(query);

                                // The toolbar offers confirm, type management, batch upload, batch
                                // selection and zip upload. In every button the extension list,
                                // size and crop settings are URL-encoded when placed inside a
                                // query, and written raw when placed as JavaScript arguments.
                                str.Append("<div style=\"clear:both;\"><fieldset><legend><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("确定") + "\" onclick=\"FileUpload('" + fieldName + "',null,'" + modelID + "');\" icon=\"icon-save\" /></div>" +
                                    (Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate ? "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("类型管理") + "\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','" + inputIDName + "_Select','');\" /></div>"  : ""
                                    ) +
                                    "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("批量上传") + "\" onclick=\"Content_Arti_FileUpdate('" + query + "','0','" + fieldName + "','" + modelID + "','" + ExtName + "'," + ExtSize + ",'" + syscutpic + "');\" icon=\"icon-pictures\" /></div><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("批量选择文件") + "\" onclick=\"Content_Arti_FileAll('" + fieldName + "','" + modelID + "','" + ExtName + "'," + ExtSize + ",'" + syscutpic + "')\" icon=\"icon-pictures_thumbs\" /></div><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("上传压缩包(zip)") + "\" onclick=\"UploadFile('ArtiContentFileListZip','|zip|',null,1,'objname:" + 
                                    HttpUtility.UrlEncode(fieldName) + ";modelid:" + modelID + ";FileSize:" + ExtSize + ";FileExt:" + HttpUtility.UrlEncode(
                                    ExtName) + ";syscutpic:" + HttpUtility.UrlEncode(syscutpic) + ";','" + Language.getKeyValue("上传压缩包(zip)") + "');\" icon=\"icon-picture_clipboard\" /></div></legend>" +
                                    "<div style=\"float:left;\">" + Language.getKeyValue("类型") + "：<select id=\"" + inputIDName + "_Select\" >" +
                                    Web.UI.Admin.ArtiFun.Info.ViewOption(inputIDName, inputIDName, Type, classID, "", Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.MultipleSelect, "") + "</select></div>" +
                                    (Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate 
                                    ? ("<div style=\"float:left;\">&nbsp;" +Language.getKeyValue("名称") +"：<input type=\"text\" id=\"" + inputIDName + "_name\" size=\"30\" maxlength=\"500\" /></div>"
                                        + "<div style=\"float:left;\">&nbsp;" + Language.getKeyValue("地址") +"：<input type=\"text\" id=\"" + inputIDName + "_config\"  size=\"30\" maxlength=\"500\" /></div>" +
                                        "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("上传文件") + "\" onclick=\"UploadFile('" + inputIDName + "_config','File','syscutpic=" + HttpUtility.UrlEncode(syscutpic) + "',null,null,null,'" + ExtName + "'," + ExtSize + ");\" icon=\"icon-picture_add\" /></div>" +
                                        "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("选择文件") + "\" onclick=\"DirImgWin($id('" + inputIDName + "_config'),0,'FileExt=" + HttpUtility.UrlEncode(ExtName) + "&FileSize=" + ExtSize + "','"+syscutpic+"');\" icon=\"icon-pictures\" /></div>" +
                                        "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" icon=\"icon-picture_edit\" onclick=\"CutPicFun('" + inputIDName + "_config','');\" value=\"" + Language.getKeyValue("裁剪图片") + "\" /></div>") :"")+
                                        "</fieldset></div>");
                            }
                        }
                    }
                    // In add/modify layouts the list is sortable by its .FileMove handles. After a
                    // drag, the values of all inputs named fieldName_modelID are posted in their
                    // new order as action=order&id=v1,v2,....
                    if (IsAdd)
                    {
                        str.Append("<script type=\"text/javascript\">$('#" + fieldName + "_" + modelID + "_configView').sortable({handle: '.FileMove',placeholder: 'ui-state-highlight', stop: function (event, ui) {var SortList = new Array();ui.item.parent().find(\"input[name='" + fieldName + "_" + modelID + "']\").each(function (i) {SortList.push($(this).val());});AjaxFun(\"AdminFun/ArtiFile.aspx\",\"action=order&id=\"+SortList.join(\",\"));SortList = null;}});</script>");
                    }
                     break;
                // options renders checkboxes, a select or radios. Positions: 0 the option source,
                // 1 the mode ("1" checkbox, "2" select, otherwise radio), 2 the default, 3 select
                // multiple, 5 the item width, 6 the id of a linked field that filters the options.
                case "options":
                    // With fewer than two parameters there is no mode, so nothing is emitted for
                    // the control. The table and label are still written.
                    if (parametersArr.Length < 2)
                    {
                        break;
                    }
                   
                    string FieldValue4 = "";
                    // The stored value is read only in add/modify layouts or when a row is given.
                    // Otherwise nothing is pre-selected.
                    if (Model_Layout.IsSysAddModi(LayoutType) || dt1 != null)
                    {
                        FieldValue4 = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 2 ? GetShowTextDefaultValue(parametersArr[2]) : "");
                    }

                    string fontWidth = "";
                    string fieldMore = "";
                    string FieldValue5 = "";
                    List<Web.Model.Admin.Content.Model_Field> FieldMessage = null;
                    // Position 5 becomes inline CSS. Select mode gets only a width, while checkbox
                    // and radio items also get a fixed height of 20px.
                    if (parametersArr.Length >= 6)
                    {
                        fontWidth = parametersArr[5];
                        if (fontWidth.Length > 0)
                        {
                            if (parametersArr[1] == "2")
                            {
                                fontWidth = "width:" + fontWidth + "px;";
                            }
                            else
                            {
                                fontWidth = "width:" + fontWidth + "px;height:20px;";
                            }
                        }
                        // A numeric position 6 names the controlling field. It is looked up among
                        // the models of this type and class, and its current value is read with
                        // its own default: position 2 for an options field, position 0 for any
                        // other type.
                        if (parametersArr.Length >= 7)
                        {
                            if (fun.pnumeric(parametersArr[6]))
                            {
                                string Models = Arti.GetModelID(Type, classID, "");
                                FieldMessage = GetInfoList(Models, parametersArr[6]);
                                if (FieldMessage.Count > 0)
                                {
                                    fieldMore = FieldMessage[0].FieldName;
                                    FieldValue5 = GetFieldValue(dt1, FieldMessage[0].FieldName, FieldMessage[0].FieldType,
                                        FieldMessage[0].FieldType == "options" ?
                                        GetShowTextDefaultValue(FieldMessage[0].Parameters.Split('|')[2]) :
                                        GetShowTextDefaultValue(FieldMessage[0].Parameters.Split('|')[0]));
                                }
                            }
                        }
                    }

                    // The option source is rendered with a query of controllingField=encodedValue
                    // when a link exists, so the options can depend on the other field's value.
                    parametersArr[0] = Web.UI.Html.VelbeVioHtml.RunLabelHtml(parametersArr[0], (!string.IsNullOrEmpty(fieldMore) ? fieldMore + "="+ HttpUtility.UrlEncode(FieldValue5) : ""));

                    bool IsSplit = false;
                    // CreateModel parses the options and sets IsSplit through ref when they carry
                    // group keys.
                    List<Web.Model.Admin.Content.Model_FieldOption.Option> models
                        = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(parametersArr[0], ref IsSplit);
                    if (!string.IsNullOrEmpty(fieldMore)) {
                        if (IsSplit)
                        {
                            // When grouped and linked, only options whose Group is in the
                            // controlling value, or whose Group is "All", survive. Example:
                            // FieldValue5 "3,5" keeps groups 5 and All and drops group 4.
                            models = models.FindAll(o=>(("," + FieldValue5 + ",").Contains("," + o.Group + ",") || o.Group == "All"));
                        }
                    }

                    // num is the item count after filtering. The checkbox and radio loops use it
                    // to skip a separator in the last position.
                    int num = models.Count;
                    // Checkbox mode is also used by search layouts unless the field is a select,
                    // so several values can be searched at once.
                    if (parametersArr[1].Equals("1") || (!parametersArr[1].Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
                    {
                        str.Append("<ul class=\"CheckBoxView_" + viewID + "_" + inputIDName + "\">");
                        int i = 0;
                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in models)
                        {
                            // An option whose value is "hr" and whose text starts with "hr" is a
                            // separator. The text after "hr" becomes a heading line, and a
                            // separator at the end of the list is not drawn.
                            if (o.Value.Equals("hr") && o.Text.StartsWith("hr"))
                            {
                                if (i + 1 != num)
                                {
                                    str.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (o.Text.Length > 2 ? o.Text.Substring(2) : "") + "<hr/></li>");
                                }
                            }
                            else
                            {
                                // Checked state uses comma-wrapped containment, so "1" does not
                                // match inside "11". Example: stored "1,3" gives ",1,3,", which
                                // contains ",3," and not ",2,".
                                str.Append("<li class=\"custom-checkbox\" style=\"float:left;" + fontWidth + "\"><input type=\"checkbox\"" + checkStrClass(valueText, "checkbox")
                                    + " name=\"" + inputIDName + "\" id=\"" + viewID + "_" + inputIDName + "_" + i.ToString() + "\" "
                                    + (((",").ToString() + FieldValue4 + (",").ToString()).Contains((",").ToString() + o.Value + (",").ToString()) ?
                                    "checked" : "") + " value=\"" + o.Value + "\" /><label for=\"" + viewID + "_" + inputIDName + "_" + i.ToString() + "\">" + o.Text + "</label></li>");
                            }
                            i += 1;
                        }
                        str.Append("</ul>");
                        // Locking a checkbox list by script happens only in system layouts.
                        // Elsewhere the lock attribute string from checkStrClass has to suffice.
                        if (Model_Layout.IsSystemLayout(LayoutType))
                        {
                            if (IsLock)
                            {
                                str.Append("<script type=\"text/javascript\">FirefoxDisabled($('.CheckBoxView_" + viewID + "_" + inputIDName + "'));</script>");
                            }
                        }

                    }
                    else if (parametersArr[1].Equals("2"))
                    {
                        // Select mode: position 3 equal to "1" allows multiple selection. System
                        // layouts add a 30px height to any width style, to suit the chosen widget
                        // applied below.
                        str.Append("<select name=\"" + inputIDName + "\"" + checkStrClass(valueText, "select") + " id=\"" + viewID + "_" + inputIDName + "\"" + (parametersArr.Length > 3 && parametersArr[3].Equals("1") ? " multiple=\"true\"" : "") + " " + (!string.IsNullOrEmpty(fontWidth) ? "style=\"" + fontWidth + (Model_Layout.IsSystemLayout(LayoutType) ? "height:30px;" : "") + "\"" : "") + ">");

                        // isOppen records whether an optgroup was ever opened, and isTrue whether
                        // the last one was closed. A separator with a title closes the previous
                        // group and opens a new one, while a bare "hr" separator is ignored in
                        // this mode.
                        bool isOppen = false;
                        bool isTrue = true;
                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in models)
                        {
                            if (o.Value.Equals("hr") && o.Text.StartsWith("hr"))
                            {
                                if (o.Text.Length > 2)
                                {
                                    if (isOppen)
                                    {
                                        isTrue = true;
                                        str.Append("</optgroup>");
                                    }
                                    str.Append("<optgroup label=\"" + o.Text.Substring(2) + "\">");
                                    isOppen = true;
                                    isTrue = false;
                                }
                            }
                            else
                            {
                                str.Append("<option " + (((",").ToString() + FieldValue4 + (",").ToString()).Contains((",").ToString() + o.Value + (",").ToString()) ? "selected" : "") + " value=\"" + o.Value + "\" >" + o.Text + "</option>");
                            }
                        }
                        // The last open optgroup is closed after the loop, so the markup stays
                        // balanced.
                        if (isOppen && !isTrue)
                        {
                            str.Append("</optgroup>");
                        }
                        str.Append("</select>");
                        
                        // System layouts turn the select into a chosen widget with a placeholder.
                        // A locked field is also disabled by script there.
                        if (Model_Layout.IsSystemLayout(LayoutType))
                        {
                            str.Append("<script type=\"text/javascript\">jQuery(\"#" + viewID + "_" + inputIDName + "\").data(\"placeholder\", \"请选择...\").chosen();"
                                +(IsLock?("FirefoxDisabled($(\"#"+viewID+"_"+inputIDName+"\"));"):"")+"</script>");
                        }
                        
                    }
                    else
                    {
                        // Radio mode keeps the index counter running across separators. This keeps
                        // each radio's id suffix equal to its position in the full list.
                        str.Append("<ul class=\"CheckBoxView_" +viewID+"_"+ inputIDName + "\">");
                        int i = 0;
                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in models)
                        {
                            if (o.Value.Equals("hr") && o.Text.StartsWith("hr"))
                            {
                                if (i + 1 != num)
                                {
                                    str.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (o.Text.Length > 2 ? o.Text.Substring(2) : "") + "<hr/></li>");
                                }
                                i += 1;
                                continue;
                            }
                            // Radios need an exact match with the stored value, unlike the comma
                            // containment used for checkboxes and select options.
                            str.Append("<li class=\"custom-radio\" style=\"float:left;" + fontWidth + "\"><input type=\"radio\"" + checkStrClass(valueText, "radio")
                                + " name=\"" + inputIDName + "\" id=\"" + viewID + "_" + inputIDName + "_" + i.ToString() + "\" "
                                + (FieldValue4.Equals(o.Value)
                                    ? "checked" : "") + " value=\"" + o.Value + "\" /><label for=\"" + viewID + "_" + inputIDName + "_" + i.ToString() + "\">" + o.Text + "</label></li>");
                            i += 1;
                        }
                        str.Append("</ul>");
                        if (Model_Layout.IsSystemLayout(LayoutType))
                        {
                            if (IsLock)
                            {
                                str.Append("<script type=\"text/javascript\">FirefoxDisabled($('.CheckBoxView_" + viewID + "_" + inputIDName + "'));</script>");
                            }
                        }
                    }
                    // ChangeFun receives the linked field (or null), the mode and the
                    // StringBuilder by ref, so it can append the client code that reacts to
                    // changes of the controlling field.
                    ChangeFun(FieldMessage == null || FieldMessage.Count == 0 ? null : FieldMessage[0], viewID, modelID, fieldID, fieldName, fieldType, parametersArr[1], ref str, LayoutType);
                    break;
                // Title box. The stored value is passed through fun.FNoSql and also kept in a
                // hidden _Old input, so the server can see whether the title changed.
                case "title":
                    string FieldValue6 = fun.FNoSql(GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : ""));
                    // The viewID_ArtiTitle class is put in front of any validation class. Unlocked
                    // titles get a half-length character counter. The duplicate-check button
                    // appears only for a new record (id "0" or "") in an add/modify layout.
                    str.Append(sss + "<div style=\"float:left;\">" + "<input name=\"" + inputIDName + "_Old\" type=\"hidden\" value=\"" + FieldValue6
                        + "\"/><input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" value=\"" + FieldValue6 + "\" size=\"" + Lng1 + "\" maxlength=\"" + Lng2 + "\""
                        + (valueText.Length>0?checkStrClass(valueText,"text").Replace("class=\"","class=\"" + viewID + "_ArtiTitle "):(" class=\"" + viewID + "_ArtiTitle\"")) + "/>"
                        + (IsLock ? "" : "<script type=\"text/javascript\">AltDiv('#" + inputName + "', -8, '" + (int.Parse(fun.IsZero(Lng2)) / 2) + string.Format(Language.getKeyValue("({0}字符)个汉字"), Lng2) + "', " + (int.Parse(fun.IsZero(Lng2)) / 2) + ");</script>")
                        + "</div>"
                        + (IsLock || (id != "0" && id != "") || !Model_Layout.IsSysAddModi(LayoutType) ? "" : "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + string.Format(Language.getKeyValue("检查{0}是否存在"),description) + "\" onclick=\"if($('#" + inputName + "').val().length>0){AjaxFun('Arti/Lists_IsExist.aspx', 'Type=" + Type + "&ClassID=" + classID + "&ModelID=" + modelID + "&FormName=" + HttpUtility.UrlEncode(viewID) + "&Title='+$('#" 
                        + inputName + "').val(), ' ');}\" icon=\"icon-search\"></div>"));
                        // Same "open" link as for text: position 6 is a URL prefix, and position 5
                        // equal to "1" enables it.
                        if (parametersArr.Length > 5 && parametersArr[5] == "1")
                        {
                            string s = "";
                            if (parametersArr.Length > 6 && parametersArr[6].Length>0)
                            {
                                s = HttpContext.Current.Server.UrlDecode(parametersArr[6]);
                            }
                            str.Append("<div style=\"float:left;padding-left:3px;\"><a href=\"\" onclick=\"var postUrl='" + s + "';var url=$('#" + inputName + "').val();if(url && url.length>0 &&(postUrl.length>0 || url.indexOf('//')!=-1)){window.open(postUrl.length?postUrl+encodeURIComponent(url):url,'_blank');}return false;\">打开</a></div>");
                        }
                       break;
                // keyword, adduser and modiuser share a plain box with a half-length counter. Only
                // keyword gets a tooltip and the extra fetch link.
                case "keyword":
                case "adduser":

                case "modiuser":
                    string FieldValue7 = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "");
                    str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + viewID + "_" + inputIDName + "\" value=\""
                        + FieldValue7 + "\"   size=\""
                        + Lng1 + "\" " + (fieldType.Equals("keyword") ? "title=\"" + Language.getKeyValue("多关键词之间用空格或者“,”隔开") + "\"" : "") + " maxlength=\""
                        + Lng2 + "\" " + checkStrClass(valueText, "text") + "/>" +
                        (IsLock ? "" : ("<script type=\"text/javascript\">AltDiv('#" + viewID + "_" + inputIDName + "', -8, '" + (int.Parse(fun.IsZero(Lng2)) / 2) + string.Format(Language.getKeyValue("({0}字符)个汉字"), Lng2) + "', " + (int.Parse(fun.IsZero(Lng2)) / 2) + ");</script>")));
                    // When position 2 names a keyword source, the old value is kept in _Old and a
                    // link posts all form values to ContentKeyword.aspx. The response replaces the
                    // box's content. num and minsize come from positions 5 and 6.
                    if (fieldType.Equals("keyword") && Model_Layout.IsSysAddModi(LayoutType))
                    {
                        if (parametersArr.Length > 2 && parametersArr[2].Length > 0)
                        {
                            str.Append("<input type=\"hidden\" value=\"" + FieldValue7 + "\" name=\"" + inputIDName + "_Old\">");
                            str.Append("&nbsp;&nbsp;<a href=\"\" onclick=\"AjaxFun('AdminFun/ContentKeyword.aspx?modelId=" + modelID + "&type=" + parametersArr[2] + "&num="
                                + (parametersArr.Length > 5 ? parametersArr[5] : "") + "&minsize=" + (parametersArr.Length > 6 ? parametersArr[6] : "")
                                + "', ReadInputValue($(this).closest('form')), '"
                                + Language.getKeyValue("正在获取，请稍候...") + "', function(html){$('#" + viewID + "_" + inputIDName + "').val(html);});return false;\">" + Language.getKeyValue("手动获取关键词") + "</a>");
                        }
                    }
                    break;
                // The link field's default is the class's or topic's file-name pattern, used only
                // when static pages are generated (isCreateHtml not 0).
                case "url":
                    string listurl = "";
                    if (!isCreateHtml.Equals(0))
                    {
                        if (Type.Equals("0"))
                        {
                            listurl = Category.GetClassFormatFileName(classID);
                        }
                        else
                        {
                            listurl = Special.GetSpecialFormatFileName(classID);
                        }
                    }
                    string FieldValue10 = GetFieldValue(dt1, fieldName, fieldType, listurl);
                    if (FieldValue10.Length > 0 && DoMainName.Length > 0)
                    {
                        DoMainName = "http://" + DoMainName;
                        FieldValue10 = Arti.UrlDoMain(FieldValue10, DoMainName);
                    }
                    // With isCreateHtml 2 the address is read-only. The oldid attribute always
                    // stores the original value so it can be restored.
                    if (isCreateHtml.Equals(2))
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" value=\""
                        + FieldValue10 + "\" oldid=\"" + FieldValue10 + "\" readonly=\"readonly\" size=\""
                        + Lng1 + "\" maxlength=\"" + Lng2 + "\" " + checkStrClass(valueText, "text") + "/>");
                    }
                    else
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" value=\""
                            + FieldValue10 + "\" oldid=\"" + FieldValue10 + "\""
                            + (Model_Layout.IsSysAddModi(LayoutType) ? " onchange=\"ChangeUrl('.Velbevio_" + viewID + "_Template','" + (FieldValue10.Length > 0 ? "1" : "0") + "',this)\"" : "")
                            + " size=\""
                            + Lng1 + "\" maxlength=\"" + Lng2 + "\" " + checkStrClass(valueText, "text") + "/>");
                        // Restore and generate links appear only when a default pattern exists, in
                        // an unlocked add/modify layout. The restore link starts hidden; ChangeUrl
                        // shows it after an edit.
                        if (!IsLock && listurl.Length > 0 && Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("&nbsp;<a href=\"#\" style=\"display:none;\" id=\"" + inputName + "_aLink\" onclick=\"$('#" + inputName + "').val($('#" + inputName + "').attr('oldid'));$(this).hide();return false;\">" + Language.getKeyValue("还原链接地址") + "</a>&nbsp;<a href=\"#\" class=\"otherSaveAUrl " + inputIDName + "\" onclick=\"GetNewUrl('#" + inputName + "'," + classID + "," + Type + ");return false;\">" + Language.getKeyValue("生成链接地址") + "</a>");
                        }
                    }
                    break;
                // Search layouts get a blank text box. Move layouts get a real file input, where
                // Backspace or Delete clear it.
                case "video":
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" size=\"" + Lng1 + "\" " + checkStrClass(valueText, "text") + "/>");
                    }
                    else
                    {
                        if (LayoutType == Web.Model.Admin.Content.Model_Layout.TypeLayout.Move || LayoutType == Web.Model.Admin.Content.Model_Layout.TypeLayout.MoveAdd)
                        {
                            str.Append("<input name=\"" + inputIDName + "\" type=\"file\" onkeydown=\"var e = getEvent();var code = e.keyCode;if(code==8 || code==46){this.value='';}\" id=\"" + inputName + "\" value=\""
                           + GetFieldValue(dt1, fieldName, fieldType, "") + "\" size=\""
                           + Lng1 + "\" maxlength=\"" + Lng2 + "\"" + checkStrClass(valueText, "text pic") + " />");
                        }
                        else
                        {
                            // Other layouts show the address in a text box with a view link when a
                            // value exists. GetFieldValue is called once per use, three times in
                            // all.
                            str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" value=\""
                               + GetFieldValue(dt1, fieldName, fieldType, "") + "\"  size=\""
                               + Lng1 + "\" maxlength=\"" + Lng2 + "\"" + checkStrClass(valueText, "text video") + "/>"
                               + (GetFieldValue(dt1, fieldName, fieldType, "").Length>0?("<a href=\"" + GetFieldValue(dt1, fieldName, fieldType, "") + "\">"+Language.getKeyValue("查看")+"</a>"):""));
                        }
                    }
                    break;
                // Picture field. Several branches leave the switch early, so the remote-image note
                // after these branches is added only for the add/modify text-box path.
                case "pic":
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" size=\"" + Lng1 + "\" " + checkStrClass(valueText, "text") + "/>");
                        break;
                    }
                    else
                    {
                        if (LayoutType == Web.Model.Admin.Content.Model_Layout.TypeLayout.Move || LayoutType == Web.Model.Admin.Content.Model_Layout.TypeLayout.MoveAdd)
                        {
                            str.Append("<input name=\"" + inputIDName + "\" onkeydown=\"var e = getEvent();var code = e.keyCode;if(code==8 || code==46){this.value='';}\" type=\"file\" id=\"" + inputName + "\" value=\""
                           + GetFieldValue(dt1, fieldName, fieldType, "") + "\" size=\""
                           + Lng1 + "\" maxlength=\"" + Lng2 + "\"" + checkStrClass(valueText, "text file") + " />");
                            break;
                        }
                        else
                        {
                            if (SiteInfo.isH5())
                            {
                                // The hidden _yold input keeps the previous file only for an
                                // existing record (numeric id). The server can then tell a
                                // replaced file from a new one.
                                str.Append("<input name=\"" + inputIDName + "_yold\" id=\"" + inputName + "_yold\" value=\""
                                    + (fun.pnumeric(id)?GetFieldValue(dt1, fieldName, fieldType, ""):"")
                                    + "\" type=\"hidden\"/><div id=\"" + inputName + "_h5\"></div>");
                                string ExtSize = "0";
                                string ExtName = "File";
                                if (parametersArr.Length > 2)
                                {
                                    if (parametersArr[2].Length > 0)
                                    {
                                        ExtName = parametersArr[2];
                                        if (ExtName.Equals("Other"))
                                        {
                                            if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                            {
                                                ExtName = parametersArr[3];
                                            }
                                            else
                                            {
                                                ExtName = "File";
                                            }
                                        }
                                    }
                                    if (parametersArr.Length > 4)
                                    {
                                        ExtSize = fun.IsZero(parametersArr[4]);
                                    }
                                }
                                // The lowercase kind is taken before FileExtString may rewrite
                                // ExtName.
                                string ExtNameType = ExtName.ToLower();
                                FileUpExt.FileExtString(ref ExtName, ref ExtSize);
                                // The upload widget is drawn into the _h5 div. Its width is Lng1
                                // times 11 pixels, so the default Lng1 of 30 gives "330", with a
                                // fixed height of 30.
                                str.Append(VelbeVio.Window.UpFile.upFileView(inputName + "_h5", inputIDName, inputName, GetFieldValue(dt1, fieldName, fieldType, ""), ExtSize, ExtName, "", Model_Layout.IsAddModi(LayoutType), "", (int.Parse(fun.IsZero(Lng1)) * 11).ToString(), "30", false, true, "", ExtNameType));
                            }
                            else
                            {
                                // Outside add/modify layouts the path is shown read-only in style,
                                // with a view link opening in a new window.
                                if (!Model_Layout.IsAddModi(LayoutType))
                                {
                                    string fileValue=GetFieldValue(dt1, fieldName, fieldType, "");
                                    str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" value=\""
                                   + fileValue + "\"  size=\""
                                   + Lng1 + "\" maxlength=\"" + Lng2 + "\"" + checkStrClass(valueText, "text video") + "/>"
                                   + (fileValue.Length>0?("&nbsp;&nbsp;<a href=\"" + fileValue + "\" target=\"_blank\">"+Language.getKeyValue("查看")+"</a>"):""));
                                    break;
                                }
                                else
                                {
                                     string ExtSize = "0";
                                string ExtName = "File";
                                if (parametersArr.Length > 2)
                                {
                                    if (parametersArr[2].Length > 0)
                                    {
                                        ExtName = parametersArr[2];
                                        if (ExtName.Equals("Other"))
                                        {
                                            if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                            {
                                                ExtName = parametersArr[3];
                                            }
                                            else
                                            {
                                                ExtName = "File";
                                            }
                                        }
                                    }
                                    if (parametersArr.Length > 4)
                                    {
                                        ExtSize = fun.IsZero(parametersArr[4]);
                                    }
                                }
                                FileUpExt.FileExtString(ref ExtName, ref ExtSize);
                                string FieldValue11 = GetFieldValue(dt1, fieldName, fieldType, "");
                                string vl = "";
                                string FileRoot = Base.Fun.Management.RealDirectory();
                                // Video conversion is wired up only when both conversion checks
                                // pass for the site root and at least seven parameters exist.
                                // Width, height and format come from positions 5, 6 and 7, and any
                                // non-numeric value becomes JavaScript null.
                                if (SiteInfo.Is2Flv(FileRoot) && SiteInfo.Is2FlvConfig(FileRoot) && parametersArr.Length >= 7)
                                {
                                    string w = parametersArr[5];
                                    string h = parametersArr[6];
                                    string flv = parametersArr.Length > 7 ? parametersArr[7] : "";
                                    vl = " onblur=\"FlvTextChange('" + viewID + "', '" + fieldName + "', '" + classID + "', '" + modelID + "'," + (fun.pnumeric(w) ? w : "null") + ", " + (fun.pnumeric(h) ? h : "null") + ", " + (fun.pnumeric(flv) ? flv : "null") + ")\"";
                                }

                                // The upload and choose buttons write the chosen URL into the
                                // inputName box. DirImgWin also focuses the box, which triggers
                                // the conversion handler on blur when it is attached.
                                str.Append("<div style=\"float:left;\"><input name=\"" + inputIDName + "_yold\" id=\"" + inputName + "_yold\" value=\""
                                    + (fun.pnumeric(id) ? FieldValue11 : "")
                                    + "\" type=\"hidden\"/><input name=\"" + inputIDName + "\""
                                    + vl + " type=\"text\" id=\"" + inputName + "\" value=\""
                                    + FieldValue11 + "\" size=\""
                                    + Lng1 + "\" maxlength=\"" + Lng2 + "\" /></div>"
                                    + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("上传文件") + "\" onclick=\"UploadFile('" + inputName + "','File',null,null,null,null,'" + ExtName + "'," + ExtSize + ");\" icon=\"icon-picture_add\" /></div>"
                                    + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"" + Language.getKeyValue("选择文件") + "\" onclick=\"DirImgWin(function(Url){$('#" + inputName + "').val(Url).focus();},0,'FileExt=" + HttpUtility.UrlEncode(ExtName) + "&FileSize=" + ExtSize + "');\" icon=\"icon-pictures\" /></div>");
                                }
                            }
                        }
                    }

                    // Outside HTML5 mode, position 2 equal to "1" appends the automatic
                    // remote-image save note.
                    if (parametersArr.Length > 2 && parametersArr[2].Equals("1") && !SiteInfo.isH5())
                    {
                        str.Append(Language.getKeyValue("【自动保存远程图片】"));
                    }
                     break;
                // Rich-text editor. Search layouts get a plain text box; otherwise a hidden
                // textarea is created and CkeditorView attaches the editor to it.
                case "editor":
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" size=\"" + Lng1 + "\" " + checkStrClass(valueText, "text") + "/>");
                    }
                    else
                    {
                        // Lng1 selects the toolbar: "2" gives Default and "3" gives Whole, both
                        // with the page navigation list, and anything else gives Basic.
                        string toolbar = "Basic";
                        bool isPageList = false;
                        if (Lng1.Equals("2"))
                        {
                            toolbar = "Default";
                            isPageList = true;
                        }
                        else if (Lng1.Equals("3"))
                        {
                            toolbar = "Whole";
                            isPageList = true;
                        }
                        // Size comes from positions 1 and 2, where "0" means automatic. Example:
                        // "800" and "0" give a width of 800px and a height of 350px.
                        string editorWidth = fun.IsZero(parametersArr.Length > 1 ? parametersArr[1] : "0");
                        string editorHeight = fun.IsZero(parametersArr.Length > 2 ? parametersArr[2] : "0");
                        // The show-source flag comes from position 8 and is read only when there
                        // are more than nine parts. When it is "1", the raw textarea is visible
                        // and the editor starts only on double-click.
                        string isShowSource = fun.IsZero(parametersArr.Length > 9 ? parametersArr[8] : "0");
                        editorWidth = editorWidth.Equals("0") ? "100%" : editorWidth + "px";
                        editorHeight = editorHeight.Equals("0") ? "350px" : editorHeight + "px";

                        // The stored HTML is passed through fun.FNoCon. The default comes from
                        // position 7 when there are more than eight parts.
                        string editorValue = fun.FNoCon(GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 8 ? GetShowTextDefaultValue(parametersArr[7]) : ""));
                        string pageListHtml = "";
                        string pageCount = "0";
                        // The content-navigation block is cut out of the editor text, and each
                        // entry becomes its own _PageN text input. This lets authors edit the page
                        // titles separately from the body.
                        if (editorValue.Length > 0 && editorValue.Contains("&lt;Contentnavigation&gt;"))
                        {
                            pageListHtml = Regxp.RegExpValue(editorValue, "&lt;contentnavigation&gt;", "", "&lt;/contentnavigation&gt;");
                            editorValue = fun.Replace(editorValue, "&lt;contentnavigation&gt;" + pageListHtml + "&lt;/contentnavigation&gt;", "");
                            // pageCount is posted in __Num, so the server knows how many _PageN
                            // inputs to read back. A null page list leaves the count at "0" and
                            // the list empty.
                            string[] pages = CmsHtml.Html.ContentPageList(fun.FNoSql(pageListHtml));
                            pageListHtml = "";
                            if (pages != null)
                            {
                                pageCount = pages.Length.ToString();
                                for (int pageIndex = 0; pageIndex < pages.Length; pageIndex++)
                                {
                                    pageListHtml += "<li><input id=\"" + inputIDName + "_Page" + pageIndex + "\" value=\"" + fun.NoSql(pages[pageIndex]) + "\" name=\"" + inputIDName + "_Page" + pageIndex + "\" type=\"text\"></li>";
                                }
                            }
                        }

                        // The last argument of CkeditorView is true outside add/modify layouts,
                        // and the same call is used for the double-click start.
                        string editorScript = "CkeditorView('" + inputIDName + "', { skin: '" + SiteInfo.GetEditorStyle() + "', toolbar: '" + toolbar + "', height: '" + editorHeight + "',width:'" + editorWidth + "' }, '#" + inputIDName + "__View'," + (!Model_Layout.IsSysAddModi(LayoutType) ? "true" : "false") + ");";
                        str.Append("<textarea style=\"display:" + (isShowSource.Equals("1") ? "block" : "none") + ";width:" + editorWidth + ";height:" + editorHeight + ";\" ondblclick=\"$(this).hide(); " + editorScript
                            + "\" class=\"FieldIDEditorTextArea\" id=\"" + inputIDName + "\" name=\"" + inputIDName + "\">" + editorValue + "</textarea><input type=\"hidden\" id=\"" + inputIDName + "___Config\" class=\"___Config\" value=\"1\" />"
                            + (!isShowSource.Equals("1") ? "<script type=\"text/javascript\"> " + editorScript + "</script>" : ""));
                        // The navigation box is rendered for the Default and Whole toolbars,
                        // hidden while it has no pages, so the editor can add entries later.
                        if (isPageList)
                        {
                            str.Append("<div id=\"" + inputIDName + "__View\"" + (pageListHtml.Length > 0 ? "" : " style=\"display:none;\"") + " class=\"ContentPageList\"><input type=\"hidden\" value=\"" + pageCount + "\" name=\"" + inputIDName + "__Num\" id=\"" + inputIDName + "__Num\"><fieldset><legend>"
                                + Language.getKeyValue("内容分类导航") + "</legend><ol>" + pageListHtml + "</ol></fieldset></div>");
                        }
                        // Editor.AddFunction adds extra editor tools. Word import is enabled only
                        // when IsOpenWord is "1" in an add/modify layout.
                        str.Append(Editor.AddFunction(IsOpenWord.Equals("1") && Model_Layout.IsSysAddModi(LayoutType), inputIDName));
                    }
                    break;
                // The style value is CSS text. Colour and weight are pulled out with Regxp, and
                // the _2 checkbox posts "font-weight:Bold;" to rebuild it.
                case "style":
                    string styleValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    string styleColor = Regxp.RegExpValue(styleValue, "Color");
                    string styleWeight = Regxp.RegExpValue(styleValue, "font-weight");
                    str.Append("<div style=\"float:left;\"><input type=\"text\" onPropertyChange=\"changecolor('" + inputIDName + "_1')\" value=\"" + styleColor + "\" name=\"" + inputIDName + "_1\" id=\"" + inputIDName + "_1\" size=\"5\"" + checkStrClass(valueText, "text")
                        + "></div><div id=\"" + inputIDName + "_1-view\" style=\"float:left;margin-top:4px;background:" + styleColor + ";\"><img style=\"cursor:pointer;\" onClick=\"DisplayClrDlg('" + inputIDName + "_1-view');\" src=\"images/bg.gif\" width=18 height=17></div>"
                        + "<div style=\"float:left;\">&nbsp;&nbsp;&nbsp;&nbsp;<input name=\"" + inputIDName + "_2\" type=\"checkbox\" id=\"" + inputIDName + "_2\" " + (styleWeight.Equals("Bold") ? "checked" : "") + " value=\"font-weight:Bold;\"" + checkStrClass(valueText, "checkbox")
                        + " /><label for=\"" + inputIDName + "_2\">" + Language.getKeyValue("加粗") + "</label></div>");
                    break;
                // Numeric fields default to position 3 and use position 4 as their size. For these
                // types Lng1 is not used.
                case "number":
                case "hits":
                    str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputIDName + "\" value=\""
                        + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 3 ? fun.IsZero(GetShowTextDefaultValue(parametersArr[3])) : "0")
                        + "\"  size=\"" + fun.IsZero(parametersArr.Length > 4 ? parametersArr[4] : "5") + "\" maxlength=\"" + Lng2 + "\" " + checkStrClass(valueText, "text") + " />");
                    break;
                // htmlnojoin is a compound field described by JSON items in position 0. Each item
                // becomes a numbered _N input, and a hidden count tells the server how many to
                // read.
                case "htmlnojoin":
                    if (parametersArr[0].Length > 0)
                    {
                        string joinValue = GetFieldValue(dt1, fieldName, fieldType, "");
                        // Stored parts are split on a fixed separator of spaces around a comma. A
                        // missing part leaves that input empty.
                        string[] joinValues = Regex.Split(joinValue, "  ,   ");
                        // Position 0 holds comma-joined JSON objects, so it is wrapped in brackets
                        // to parse as a list.
                        List<Model_Field_HtmlJson> joinItems = JsonHelper.ParseFormJson<List<Model_Field_HtmlJson>>("[" + fun.FNoSql(parametersArr[0]) + "]");
                        str.Append("<input type=\"hidden\" value=\"" + joinItems.Count + "\" name=\"" + inputIDName + "\"/>");
                        int joinIndex = 0;
                        // joinLinks maps a link key to the index and current value of the select
                        // that drives other selects. Because it is filled while iterating, a
                        // driving item must come before the items it filters.
                        Dictionary<string, string[]> joinLinks = new Dictionary<string, string[]>();
                        foreach (Model_Field_HtmlJson item in joinItems)
                        {
                            // Type "0" is a select whose URL-decoded Content is rendered into
                            // options. A Value of "1" adds a required rule, and a lock adds the
                            // lock attribute string.
                            if (item.Type == "0")
                            {
                                string optionHtml = Web.UI.Html.VelbeVioHtml.RunLabelHtml(HttpUtility.UrlDecode(item.Content), "");
                                bool joinSplit = false;
                                List<Web.Model.Admin.Content.Model_FieldOption.Option> joinOptions = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(optionHtml, ref joinSplit);
                                string linkIndex = "";
                                // Other2 names the key of the driving select. Its value filters
                                // grouped options by Group, keeping "All". A key not yet
                                // registered leaves linkValue empty, so only "All" options remain.
                                if (!string.IsNullOrEmpty(item.Other2) && joinSplit)
                                {
                                    string linkValue = "";
                                    string linkKey = HttpUtility.UrlDecode(item.Other2);
                                    if (joinLinks.ContainsKey(linkKey))
                                    {
                                        linkIndex = joinLinks[linkKey][0];
                                        linkValue = joinLinks[linkKey][1];
                                    }
                                    joinOptions = joinOptions.FindAll(opt => ("," + linkValue + ",").Contains("," + opt.Group + ",") || opt.Group == "All");
                                }
                                str.Append("<span style=\"padding-right;5px;\"><select" + (item.Value.Equals("1") ? " class=\"validate[required]\"" : "") + (IsLock ? checkStrClass(valueText, "select") : "")
                                    + " id=\"" + viewID + "_" + inputIDName + "_N" + joinIndex + "\" name=\"" + inputIDName + "_N" + joinIndex + "\""
                                    + (!string.IsNullOrEmpty(item.Width) ? " style=\"width:" + item.Width + "px\"" : "") + ">");
                                // The stored part for this position is trimmed before comparison
                                // with the option values.
                                string selectedValue = joinValues.Length > joinIndex ? joinValues[joinIndex].Trim() : "";
                                if (joinOptions.Count > 0)
                                {
                                    // Other1 registers this select as a driver under its key, with
                                    // its index and either the stored value or, when no part
                                    // exists, the first option's value. The first registration for
                                    // a key wins.
                                    if (!string.IsNullOrEmpty(item.Other1) && !joinLinks.ContainsKey(HttpUtility.UrlDecode(item.Other1)))
                                    {
                                        joinLinks.Add(HttpUtility.UrlDecode(item.Other1), new string[] { joinIndex.ToString(), joinValues.Length > joinIndex ? selectedValue : joinOptions[0].Value });
                                    }
                                    foreach (Web.Model.Admin.Content.Model_FieldOption.Option joinOption in joinOptions)
                                    {
                                        str.Append("<option " + (selectedValue.Equals(joinOption.Value) ? "selected" : "") + " value=\"" + joinOption.Value + "\" >" + joinOption.Text + "</option>");
                                    }
                                }
                                str.Append("</select><span>" + HttpUtility.UrlDecode(item.Title));
                                // A dependent unlocked select listens for changes of its driver.
                                // It reloads its options from the server, sending the form name,
                                // field, new value, form query string, index and layout.
                                if (!IsLock && !string.IsNullOrEmpty(item.Other2) && !string.IsNullOrEmpty(linkIndex))
                                {
                                    str.Append("<script type=\"text/javascript\">$(\"#" + viewID + "_" + inputIDName + "_N" + linkIndex + "\").bind(\"change\",function(){");
                                    // System layouts call the admin handler with a loading
                                    // message. Other layouts call the public handler under /Plus
                                    // without one.
                                    if (Model_Layout.IsSystemLayout(LayoutType))
                                    {
                                        str.Append("AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(viewID) + "&FieldName=" + item.Other2
                                            + "&FieldValue=\"+this.value+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + modelID + "&FieldID=" + fieldID
                                            + "&FieldI=" + joinIndex + "&view=" + (int)LayoutType + "\",\" \",\"#" + viewID + "_" + inputIDName + "_N" + joinIndex + "\");");
                                    }
                                    else
                                    {
                                        str.Append("AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(viewID) + "&FieldName=" + item.Other2
                                            + "&FieldValue=\"+this.value+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + modelID + "&FieldID=" + fieldID
                                            + "&FieldI=" + joinIndex + "&view=" + (int)LayoutType + "\",\"#" + viewID + "_" + inputIDName + "_N" + joinIndex + "\");");
                                    }
                                    str.Append("});</script>");
                                }
                            }
                            else if (item.Type == "1")
                            {
                                // Type "1" is a text input. Size "min-max" becomes a length rule
                                // and Format enables the field's regular expression. Example for a
                                // required item: Size "2-10" and no regular give
                                // class="validate[required,length[2,10]]".
                                string itemClass = "";
                                if (item.Value.Equals("1"))
                                {
                                    itemClass += " class=\"validate[required";
                                    if (item.Size.Length > 0 && item.Size.Contains("-"))
                                    {
                                        itemClass += ",length[" + item.Size.Split('-')[0] + "," + item.Size.Split('-')[1] + "]";
                                    }
                                    if (item.Format.Length > 0 && regular.Length > 0)
                                    {
                                        itemClass += ",custom[" + regular + "]";
                                    }
                                    itemClass += "]\"";
                                }
                                else
                                {
                                    if (item.Size.Length > 0 && item.Size.Contains("-"))
                                    {
                                        itemClass += ",length[" + item.Size.Split('-')[0] + "," + item.Size.Split('-')[1] + "]";
                                    }
                                    if (item.Format.Length > 0 && regular.Length > 0)
                                    {
                                        itemClass += ",custom[" + regular + "]";
                                    }
                                    if (itemClass.Length > 0)
                                    {
                                        itemClass = " class=\"" + itemClass.TrimStart(',') + "\"";
                                    }
                                }
                                str.Append("<span style=\"padding:0 5px;\"><input" + itemClass + (IsLock ? checkStrClass(valueText, "text") : "") + " value=\"" + (joinValues.Length > joinIndex ? joinValues[joinIndex] : "")
                                    + "\" type=\"text\" name=\"" + inputIDName + "_N" + joinIndex + "\" id=\"" + viewID + "_" + inputIDName + "_N" + joinIndex + "\""
                                    + (!string.IsNullOrEmpty(item.Width) ? " style=\"width:" + item.Width + "px\"" : "") + " /></span>" + HttpUtility.UrlDecode(item.Title));
                            }
                            // The index advances for every item, including unknown types, so the
                            // _N numbering matches the positions of the stored parts.
                            joinIndex++;
                        }
                    }
                    break;
                // Outside search layouts, a numeric position 0 delegates the control to
                // Custom.ModelValue. Position 1 equal to "1" and a non-zero minimum length are
                // passed on as flags.
                case "custom":
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append(sss + "<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + inputName + "\" size=\"" + Lng1 + "\" " + checkStrClass(valueText, "text") + "/>");
                    }
                    else if (parametersArr.Length > 1 && fun.pnumeric(parametersArr[0]))
                    {
                        str.Append(Web.UI.Admin.System.Custom.ModelValue(modelID, fieldID, parametersArr[0], inputIDName, GetFieldValue(dt1, fieldName, fieldType, ""), LayoutType, valueText,
                            parametersArr.Length > 1 && parametersArr[1].Equals("1"), !Lng.Equals("0")));
                    }
                    break;
                // All three time types share one picker. Position 0 that is non-empty and not "0"
                // fills the current time as the default in add/modify layouts, admin or web.
                case "datetime":
                case "addtime":
                case "updatetime":
                    string defaultTime = "";
                    if (!parametersArr[0].Equals("") && !parametersArr[0].Equals("0") && (Model_Layout.IsSysAddModi(LayoutType) || Model_Layout.IsWebAddModi(LayoutType)))
                    {
                        defaultTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    string timeValue = GetFieldValue(dt1, fieldName, fieldType, defaultTime);
                    bool isDateOnly = parametersArr.Length > 1 && parametersArr[1].Equals("1");
                    // Parseable values are reformatted with fun.Get_Date, as a date only when
                    // position 1 is "1", so the box matches the picker's format.
                    if (fun.IsDate(timeValue))
                    {
                        timeValue = fun.Get_Date(DateTime.Parse(timeValue), isDateOnly ? "YY04-MM-DD" : "YY04-MM-DD HH:MI:SS");
                    }
                    string dateFmt = isDateOnly ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss";
                    // The picker's start date is the raw stored value or the default, not the
                    // reformatted one.
                    string startDate = GetFieldValue(dt1, fieldName, fieldType, defaultTime);
                    // Search layouts get a from/to pair. The second picker's minDate points at the
                    // first input, so the range cannot be inverted.
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + viewID + "_" + inputIDName + "_0\" value=\"" + timeValue
                            + "\" onFocus=\"WdatePicker({skin:'ext',startDate:'" + startDate + "',dateFmt:'" + dateFmt + "',alwaysUseStartDate:true})\" size=\"20\" maxlength=\"" + Lng2
                            + "\" />&nbsp;-&nbsp;<input name=\"" + inputIDName + "_1\" type=\"text\" id=\"" + viewID + "_" + inputIDName + "_1\" value=\"" + timeValue
                            + "\" onFocus=\"WdatePicker({skin:'ext',startDate:'" + startDate + "', minDate: '#F{$dp.$D(\\'" + viewID + "_" + inputIDName + "_0\\')}',dateFmt:'" + dateFmt
                            + "',alwaysUseStartDate:true})\" size=\"20\" maxlength=\"" + Lng2 + "\" />");
                    }
                    else
                    {
                        str.Append("<input name=\"" + inputIDName + "\" type=\"text\" id=\"" + viewID + "_" + inputIDName + "\" value=\"" + timeValue + "\" size=\"20\" maxlength=\"" + Lng2 + "\" "
                            + (IsLock ? "" : " onFocus=\"WdatePicker({skin:'ext',startDate:'" + startDate + "',dateFmt:'" + dateFmt + "',alwaysUseStartDate:true})\"")
                            + checkStrClass(valueText, "text") + " />");
                    }
                    break;
                // Template picks a class template and a list template, stored as "class|list".
                case "template":
                    string templateValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    string[] templates = new string[] { "0", "" };
                    // A new record starts from the class's or topic's configured templates. A
                    // stored value without "|" keeps the placeholder pair {"0",""}.
                    if (id == "0")
                    {
                        if (Type.Equals("0"))
                        {
                            templates[0] = Category.GetClassContent_Tem(classID, "Class");
                            templates[1] = Category.GetClassContent_Tem(classID, "List");
                        }
                        else
                        {
                            templates[0] = Special.GetSpecialContent_Tem(classID, "Class");
                            templates[1] = Special.GetSpecialContent_Tem(classID, "List");
                        }
                    }
                    else if (templateValue.Contains("|"))
                    {
                        templates = templateValue.Split('|');
                    }
                    // Changing the first select reloads the second from Lists_Option.aspx and
                    // hides the restore link. The restore link is shown elsewhere, when the URL
                    // changes.
                    str.Append("<select name=\"" + inputIDName + "_1\" onchange=\"LoadChange(this,'Tem/List/Lists_Option.aspx','#" + viewID + "_" + inputIDName + "_2');$('#Velbevio_" + viewID + "_Template_a').hide();\" id=\""
                        + viewID + "_" + inputIDName + "_1\"" + checkStrClass(valueText, "select") + "><option value=\"\">" + Language.getKeyValue("请选择") + "</option>");
                    str.Append(new Web.UI.Admin.Tem.Class().ViewOption(templates[0]));
                    str.Append("</select>&nbsp;<select name=\"" + inputIDName + "_2\" id=\"" + viewID + "_" + inputIDName + "_2\" onchange=\"$('#Velbevio_" + viewID + "_Template_a').hide();\""
                        + checkStrClass(valueText, "Velbevio_" + viewID + "_Template") + "><option value=\"\">" + Language.getKeyValue("请选择") + "</option>");
                    str.Append(new Web.UI.Admin.Tem.List().ViewOption("0", templates[0], templates[1]));
                    str.Append("</select>&nbsp;&nbsp;<a href=\"\" onclick=\"ChangeUrlRestore('#" + viewID + "_" + inputIDName + "_2',this);return false;\" id=\"Velbevio_" + viewID + "_Template_a\" style=\"display:none;\">"
                        + Language.getKeyValue("还原") + "</a>");
                    break;
                // posid and isaudit are yes/no values. Search layouts use two checkboxes so that
                // both values can be searched.
                case "posid":
                case "isaudit":
                    str.Append("<ul id=\"" + viewID + "_" + inputIDName + "_Div\">");
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        str.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"checkbox\" id=\"" + viewID + "_" + inputIDName + "_1\" value=\"1\"/><label for=\""
                            + viewID + "_" + inputIDName + "_1\">" + Language.getKeyValue("是") + "</label></li>");
                        str.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"checkbox\" id=\"" + viewID + "_" + inputIDName + "_0\" value=\"0\"/><label for=\""
                            + viewID + "_" + inputIDName + "_0\">" + Language.getKeyValue("否") + "</label></li>");
                    }
                    else
                    {
                        // The default comes from position 0. The previous value is posted in
                        // PostOld_, normalised through fun.IsZero, so the server can detect a
                        // change.
                        string auditValue = GetFieldValue(dt1, fieldName, fieldType, parametersArr[0]);
                        str.Append("<li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"radio\" id=\"" + viewID + "_" + inputIDName + "_1\" value=\"1\" "
                            + fun.isChecked("1", auditValue) + checkStrClass(valueText, "radio") + "/><label for=\"" + viewID + "_" + inputIDName + "_1\">" + Language.getKeyValue("是")
                            + "</label></li><li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"radio\" id=\"" + viewID + "_" + inputIDName + "_0\" value=\"0\" "
                            + fun.isChecked("0", auditValue) + checkStrClass(valueText, "radio") + "/><label for=\"" + viewID + "_" + inputIDName + "_0\">" + Language.getKeyValue("否") + "</label>");
                        str.Append("<input name=\"PostOld_" + inputIDName + "\" type=\"hidden\" value=\"" + fun.IsZero(auditValue) + "\" /></li>");
                    }
                    str.Append("</ul>");
                    break;
                // status is 0 or 100. Outside add/modify layouts both are checkboxes for
                // filtering; in forms they are radios with position 0 as default.
                case "status":
                    str.Append("<ul id=\"" + viewID + "_" + inputIDName + "_Div\">");
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        str.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"checkbox\" id=\"" + inputIDName + "_100\" value=\"100\"/><label for=\""
                            + inputIDName + "_100\">" + Language.getKeyValue("草稿") + "</label></li>");
                        str.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"checkbox\" id=\"" + inputIDName + "_0\" value=\"0\"/><label for=\""
                            + inputIDName + "_0\">" + Language.getKeyValue("正常") + "</label></li>");
                    }
                    else
                    {
                        string statusValue = GetFieldValue(dt1, fieldName, fieldType, parametersArr[0]);
                        str.Append("<li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"radio\" id=\"" + inputIDName + "_0\" value=\"0\" " + fun.isChecked("0", statusValue)
                            + "/><label for=\"" + inputIDName + "_0\">" + Language.getKeyValue("正常") + "</label></li><li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + inputIDName
                            + "\" type=\"radio\" id=\"" + inputIDName + "_100\" value=\"100\" " + fun.isChecked("100", statusValue) + " /><label for=\"" + inputIDName + "_100\">" + Language.getKeyValue("草稿") + "</label></li>");
                    }
                    str.Append("</ul>");
                    break;
                // fieldcall embeds a management page chosen by the numeric call id in position 0.
                // Nothing is written when the id is not numeric or the file does not exist.
                case "fieldcall":
                    string callValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    string callID = parametersArr[0];
                    if (fun.pnumeric(callID))
                    {
                        string callFile = new Web.BLL.Admin.Plus.Management().GetFileCall(callID);
                        if (Base.IO.File.isexist(Base.Fun.Management.RealManagementDirectory() + callFile))
                        {
                            str.Append("<input type=\"hidden\" value=\"" + callValue + "\" name=\"" + inputIDName + "\" id=\"" + viewID + "_" + inputIDName + "\"><div id=\"" + viewID + "_" + inputIDName + "_View\">");
                            using (StringWriter writer = new StringWriter())
                            {
                                // Server.Execute runs the page in the current request with
                                // ClassID, the hidden input's id and the encoded value in its
                                // query, and captures its output in the StringWriter. Form data is
                                // not preserved (false).
                                HttpContext.Current.Server.Execute(Base.Fun.Management.GetManagementDirectory() + callFile + (callFile.Contains("?") ? "&" : "?") + "ClassID=" + classID
                                    + "&fieldid=" + viewID + "_" + inputIDName + "&fieldvalue=" + HttpUtility.UrlEncode(callValue), writer, false);
                                str.Append(writer.ToString());
                            }
                            str.Append("</div>");
                        }
                    }
                    break;
                // openmodel embeds a grid of records from another model (position 0), linked to
                // this record. Positions 1 and 2 give the grid height and whether it starts
                // visible.
                case "openmodel":
                    string openModelID = parametersArr.Length > 0 ? parametersArr[0] : "";
                    if (fun.pnumeric(openModelID))
                    {
                        // A new record has no numeric id yet, so a random 18-character key is
                        // used. The grid URL and the Add action then tie child rows to it.
                        if (!fun.pnumeric(id))
                        {
                            id = fun.GetGuidRandom(18, "1");
                        }
                        // isOrder decides whether the grid gets a Sort button.
                        bool isOrder = Arti.GetOrderID(classID, Type, fieldID);
                        string openValue = GetFieldValue(dt1, fieldName, fieldType, "");
                        string searchHtml = Arti.SearchStr(openModelID, Type);
                        string searchAllHtml = Arti.SearchStrAll(openModelID, Type);
                        string sortName = "";
                        // The user's saved list view for the child model (ListType 2) supplies the
                        // sort direction in Width and the sort field id in Field. Without a
                        // resolvable field the grid sorts by ID.
                        Web.Model.Admin.Content.Model_View modelView = new Web.Model.Admin.Content.Model_View();
                        modelView.Type = Type;
                        modelView.ListType = "2";
                        modelView.UserID = Users.GetUserInfo().UserID;
                        modelView.ClassID = openModelID;
                        modelView.IsType = "3";
                        modelView = new Model_View().View(modelView);
                        string sortOrder = modelView.Width;
                        if (fun.pnumeric(modelView.Field))
                        {
                            Web.Model.Admin.Content.Model_Field sortField = GetInfo(openModelID, modelView.Field);
                            if (sortField != null)
                            {
                                sortName = sortField.FieldName;
                            }
                        }
                        if (sortName.Length == 0)
                        {
                            sortName = "ID";
                        }

                        // gridKey names the grid's elements and its handler, and funKey names the
                        // cell renderers. Both include fieldID, so two such fields on one page do
                        // not clash.
                        string gridKey = classID + "_" + Type + "_" + fieldID;
                        string funKey = openModelID + "_" + fieldID;
                        // The selected child ids travel in a hidden text input wrapped in commas.
                        // For example, "5,9" becomes ",5,9,", which allows containment checks on
                        // whole ids.
                        str.Append("<div style=\"clear:both;\"></div><div id=\"tablegridList" + gridKey + "\"><input type=\"hidden\" value=\"#flex" + gridKey + "\" class=\"FieldIDModelInput_" + gridKey
                            + "\" /><input type=\"text\" style=\"display:none;\" value=\"" + (openValue.Length > 0 ? "," + openValue + "," : "") + "\" name=\"" + inputIDName + "\" id=\"FieldName_" + gridKey
                            + "\" /><table id=\"flex" + gridKey + "\" style=\"display: none;\" class=\"ContentStyleView\" ></table></div>");
                        str.Append("<script type=\"text/javascript\">");
                        // The functions defined here are cell renderers that the column model
                        // calls by name. Outside add/modify layouts they render read-only text.
                        str.Append("function TitleFunList_" + funKey + "(value,id)");
                        str.Append("{");
                        Web.Model.Admin.System.SiteInfo openSiteInfo = new SiteInfo().GetInfo();
                        string upFilePath = "";
                        string picDomainUrl = "";
                        // Upload path and picture domain are passed to the title renderer only
                        // when a second domain is enabled for the site; otherwise both stay empty.
                        if (openSiteInfo.IsOpenSecondDomain.Equals(1))
                        {
                            upFilePath = openSiteInfo.UpFilePath;
                            picDomainUrl = openSiteInfo.PicDomainUrl;
                        }
                        // Window sizes for the add and modify pop-ups are looked up by the user's
                        // roles. The code reads the "modi" and "add" keys.
                        Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size> winSize = Arti.WinSizeMess(Type, classID, fieldID, Users.GetUserRoleIds(Users.GetUserInfo().UserID));
                        string modiSize = winSize["modi"].WinWidth + "," + winSize["modi"].WinHeight + "," + winSize["modi"].WinMove;
                        if (!Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("return Arti_TitleFunListView(value, id, " + openModelID + ", " + Type + ",1,'" + picDomainUrl + "','" + upFilePath + "'," + modiSize + ");");
                        }
                        else
                        {
                            str.Append("return Arti_TitleFunList(value,id," + classID + "," + Type + ",1,1," + fieldID + ",'" + picDomainUrl + "','" + upFilePath + "'," + modiSize + ");");
                        }
                        str.Append("}");
                        str.Append("function OrderFunList_" + funKey + "(value,id)");
                        str.Append("{");
                        if (!Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("return value;");
                        }
                        else
                        {
                            str.Append("return \"<input type=\\\"text\\\" style=\\\"width:50px\\\" name=\\\"OrderID_" + gridKey + "\\\" value=\\\"\"+value+\"\\\"><input type=\\\"hidden\\\" name=\\\"OrderID_" + gridKey + "\\\" value=\\\"\"+id+\"\\\">\";");
                        }
                        str.Append("}");
                        str.Append("function PropertyFun_" + funKey + "(value,id,row,idx,idName)");
                        str.Append("{");
                        if (!Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("return ShowTrueOrFalse(value);");
                        }
                        else
                        {
                            str.Append("return \"<a href=\\\"\\\" onclick=\\\"ArtiOperate('wordtype=\"+idName.name+\"&Type=" + Type + "&id=\"+id+\"&classid=" + classID + "&FieldID=" + fieldID
                                + "',this);return false;\\\" title=\\\"修改属性\\\">\"+ShowTrueOrFalse(value,\"\")+\"</a>\";");
                        }
                        str.Append("}");
                        str.Append("function StartFunList_" + funKey + "(value,id)");
                        str.Append("{");
                        // Status renderer: "0" is normal, 1000 or above shows the
                        // conversion-in-progress label, and any other value shows draft.
                        str.Append("if(value==\"0\")");
                        str.Append("{");
                        str.Append("return \"" + Language.getKeyValue("正常") + "\";");
                        str.Append("}else if(parseInt(value)>=1000){");
                        str.Append("return \"<font color='blue'>" + Language.getKeyValue("转Flv中") + "</font>\";");
                        str.Append("}else{");
                        str.Append("return \"<font color='red'>" + Language.getKeyValue("草稿") + "</font>\";");
                        str.Append("}");
                        str.Append("}");
                        str.Append("function PropertyAuditFun_" + funKey + "(value,id,row,idx,idName)");
                        str.Append("{");
                        str.Append("return \"<a href=\\\"\\\" onclick=\\\"ArtiOperate('wordtype=\"+idName.name+\"&Type=" + Type + "&id=\"+id+\"&classid=" + classID + "&FieldID=" + fieldID
                            + "',this);return false;\\\" title=\\\"" + Language.getKeyValue("修改属性") + "\\\">\"+ShowTrueOrFalse(value,\"\")+\"</a>\";");
                        str.Append("}");
                        str.Append("function FieldFun_" + funKey + "(value,id)");
                        str.Append("{");
                        if (!Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("return \"<a href=\\\"\\\" onclick=\\\"GridModiy('\" + id + \"', 'ArtiList/Lists_View.aspx?Modelid=" + openModelID + "&Type=" + Type + "','" + Language.getKeyValue("查看")
                                + "', null, '600', '250');return false;\\\">" + Language.getKeyValue("查看") + "</a>\";");
                        }
                        else
                        {
                            str.Append("return \"<a href=\\\"\\\" onclick=\\\"CategoryModiArti(" + classID + ", '\"+id+\"', " + Type + ", 1," + fieldID + "," + modiSize + ");return false;\\\">"
                                + Language.getKeyValue("修改") + "</a> | <a href=\\\"\\\" onclick=\\\"GridDel('\"+id+\"','Arti/Del.aspx?'+($('#tablegridList" + gridKey + " span.recycle').text()!='"
                                + Language.getKeyValue("回收站") + "'?'action=recycle&':'')+'Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "',null,'" + gridKey + "');return false;\\\">"
                                + Language.getKeyValue("删除") + "</a>\";");
                        }
                        str.Append("}");
                        // Toolbar dispatcher for add/modify layouts. Each button name maps to a
                        // delete, recycle, restore, add, modify, sort or recycle-view action
                        // against this grid.
                        if (Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("function Contenttest_" + gridKey + "(com,grid)");
                            str.Append("{");
                            str.Append("if (com=='Delete')");
                            str.Append("{");
                            str.Append("GridDel($('#flex" + gridKey + "'),'Arti/Del.aspx?Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "');");
                            str.Append("}");
                            str.Append("else if (com=='Delrecycle')");
                            str.Append("{");
                            str.Append("GridDel($('#flex" + gridKey + "'),'Arti/Del.aspx?action=recycle&Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "');");
                            str.Append("}");
                            str.Append("else if (com=='Restore')");
                            str.Append("{");
                            str.Append("GridProperty($('#flex" + gridKey + "'),'Arti/Restore.aspx?Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "');");
                            str.Append("}");
                            str.Append("else if (com=='Add')");
                            str.Append("{");
                            str.Append("CategoryAddArti(" + classID + ", " + Type + ", '" + fieldID + "','" + id + "',null," + winSize["add"].WinWidth + "," + winSize["add"].WinHeight + "," + winSize["add"].WinMove + ");");
                            str.Append("}");
                            str.Append("else if (com=='Modiy')");
                            str.Append("{");
                            str.Append("CategoryModiArti(" + classID + ", $('#flex" + gridKey + "'), " + Type + ", 1," + fieldID + "," + modiSize + ");");
                            str.Append("}");
                            str.Append("else if (com=='Sort')");
                            str.Append("{");
                            str.Append("AjaxFun('Arti/Order.aspx?Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "', ReadInputValue('flex" + gridKey + "'), ' ', '');");
                            str.Append("}");
                            str.Append("else if (com=='Recycle')");
                            str.Append("{");
                            // The Recycle button switches the grid between normal and recycle-bin
                            // mode. It swaps visible buttons, relabels itself and reloads with
                            // recycle=1 or without it. The edit cell's delete link reads this
                            // label to choose the delete action.
                            str.Append("var flexGrid=$(grid);var RecycleButton=flexGrid.find('span.recycle');var text=RecycleButton.html();if(text=='" + Language.getKeyValue("回收站") + "'){"
                                + "flexGrid.find('span.add').parent().parent().hide();flexGrid.find('span.modiy').parent().parent().hide();flexGrid.find('span.delete').parent().parent().hide();"
                                + "flexGrid.find('span.Sort').parent().parent().hide();flexGrid.find('span.restore').parent().parent().show();flexGrid.find('span.delrecycle').parent().parent().show();"
                                + "RecycleButton.html('" + Language.getKeyValue("退出回收站") + "');gridList" + gridKey + ".flexReload(null,null,null,'recycle=1');}else{"
                                + "flexGrid.find('span.add').parent().parent().show();flexGrid.find('span.modiy').parent().parent().show();flexGrid.find('span.delete').parent().parent().show();"
                                + "flexGrid.find('span.Sort').parent().parent().show();flexGrid.find('span.restore').parent().parent().hide();flexGrid.find('span.delrecycle').parent().parent().hide();"
                                + "RecycleButton.html('" + Language.getKeyValue("回收站") + "');gridList" + gridKey + ".flexReload(null,null,null,'');}");
                            str.Append("}");
                            str.Append("}");
                        }
                        str.Append("var gridList" + gridKey + "= $(\"#flex" + gridKey + "\").flexigrid");
                        str.Append("(");
                        str.Append("{");
                        // ArtiID passes this record's id, or the temporary key, so the list shows
                        // only the linked rows.
                        str.Append("url: 'Arti/Lists.aspx?Type=" + Type + "&classid=" + classID + "&FieldID=" + fieldID + "&ArtiID=" + id + "',");
                        str.Append("newp:1,");
                        str.Append("dataType: 'json',");
                        str.Append("colModel: [");
                        // The column model refers to renderers suffixed with the child model id.
                        // They are renamed to the funKey variants defined above so each grid calls
                        // its own functions.
                        str.Append(Arti.ShowPageHeads(classID, Type, fieldID)
                            .Replace("TitleFunList_" + openModelID, "TitleFunList_" + funKey)
                            .Replace("OrderFunList_" + openModelID, "OrderFunList_" + funKey)
                            .Replace("PropertyFun_" + openModelID, "PropertyFun_" + funKey)
                            .Replace("PropertyAuditFun_" + openModelID, "PropertyAuditFun_" + funKey)
                            .Replace("FieldFun_" + openModelID, "FieldFun_" + funKey)
                            .Replace("StartFunList_" + openModelID, "StartFunList_" + funKey));
                        str.Append("],");
                        // Edit buttons exist only in add/modify layouts. Restore and Delrecycle
                        // start hidden until recycle mode is entered.
                        if (Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("buttons : [");
                            str.Append("{'name': 'Add','displayname':'" + Language.getKeyValue("添加") + "', 'bclass': 'add', 'onpress' : Contenttest_" + gridKey + "},");
                            str.Append("{'name': 'Modiy','displayname':'" + Language.getKeyValue("修改") + "', 'bclass': 'modiy', 'onpress' : Contenttest_" + gridKey + "},");
                            str.Append("{'name': 'Delete','displayname':'" + Language.getKeyValue("删除") + "', 'bclass': 'delete', 'onpress' : Contenttest_" + gridKey + "},");
                            str.Append("{'name': 'Restore','displayname':'" + Language.getKeyValue("还原") + "', 'bclass': 'restore',hide:true, 'onpress' : Contenttest_" + gridKey + "},");
                            str.Append("{'name': 'Delrecycle','displayname':'" + Language.getKeyValue("删除") + "', 'bclass': 'delrecycle',hide:true, 'onpress' : Contenttest_" + gridKey + "}");
                            if (isOrder)
                            {
                                str.Append(",{'separator': true},");
                                str.Append("{'name': 'Sort','displayname':'" + Language.getKeyValue("排序") + "', 'bclass': 'Sort', 'onpress' : Contenttest_" + gridKey + "}");
                            }
                            // Recycle appears only when the child model has an isdel setting.
                            if (GetModelName(openModelID, "isdel", "").Length > 0)
                            {
                                str.Append(",{'separator': true},");
                                str.Append("{'name': 'Recycle','displayname':'" + Language.getKeyValue("回收站") + "', 'bclass': 'recycle', 'onpress' : Contenttest_" + gridKey + "}");
                            }
                            str.Append("],");
                        }
                        str.Append("showcheckbox:true,");
                        str.Append("sortname: \"" + sortName + "\",");
                        str.Append("sortorder: \"" + sortOrder + "\",");
                        str.Append("usepager: true,");
                        str.Append("singleSelect: true,");
                        str.Append("autoSize:true,");
                        str.Append("useRp: false,");
                        // The page size follows the site setting, and users cannot change it
                        // (useRp false).
                        str.Append("rp: " + SiteInfo.GetPageSize() + ",");
                        if (searchHtml.Length > 0)
                        {
                            if (searchAllHtml.Length > 0)
                            {
                                // An advanced search button is injected by string replacement
                                // after the search icon. This works only if the search markup ends
                                // exactly with that icon input.
                                searchHtml = searchHtml.Replace(" icon=\"icon-search\" /></div>", " icon=\"icon-search\" /><div style=\"float:left;padding-left:5px;\"><input type=\"button\" onclick=\"CreateWindow('ArtiList/Lists_Search.aspx?Type="
                                    + Type + "&ModelID=" + openModelID + "', '" + Language.getKeyValue("高级搜索") + "',function(WinO){ArtiSearch('SearchArtiAll_" + openModelID + "_" + Type + "','" + gridKey
                                    + "');WinO.close();},500,400);\" icon=\"icon-page_find\" value=\"" + Language.getKeyValue("高级搜索") + "\" /></div></div>");
                            }
                            // The search form is escaped for a JavaScript string. Its padding and
                            // form id are adjusted so they are unique to this child model and
                            // type.
                            str.Append("searchitems:\"" + JScript.htmltojavascriptNoD(searchHtml.Replace("padding:5px 0px 0px 5px;", "padding:2px 0px 0px 5px;").Replace("('SearchArti','1');", "('SearchArti','" + openModelID + "_" + Type + "');")) + "\",");
                        }
                        // Double quotes are removed from description and Tips because the title
                        // sits inside a double-quoted JavaScript string. Tips appear here instead
                        // of after the cell.
                        str.Append("title:\"" + description.Replace("\"", "") + "[" + fieldName + "]" + (Tips.Length > 0 ? "（" + Tips.Replace("\"", "") + "）" : "") + "\",");
                        str.Append("autoload:true,");
                        str.Append("showTableToggleBtn: true,");
                        // With a numeric position 2 and no maximised window, the grid starts
                        // visible.
                        if (!IsMaxWin && parametersArr.Length > 2 && fun.pnumeric(parametersArr[2]))
                        {
                            str.Append("showTableVisible:true,");
                        }
                        str.Append("showToggleBtn:true,");
                        // In add/modify layouts, column widths, visible columns and sort changes
                        // are saved per user through Operate_Visible.aspx.
                        if (Model_Layout.IsSysAddModi(LayoutType))
                        {
                            str.Append("saveOrderWidth:function(value){AjaxFun('Arti/Operate_Visible.aspx','Classid=" + openModelID + "&ModelFieldID=" + fieldID + "&ListType=2&Type=" + Type + "&'+value);},");
                            str.Append("oncolschecked:function(obj){AjaxFun('Arti/Operate_Visible.aspx', 'action=view&Classid=" + openModelID + "&ListType=2&Type=" + Type + "&ModelFieldID=" + fieldID + "&fieldid='+obj.id+'&value='+obj.checked);},");
                            str.Append("onChangeSort:function(sortname,sortorder){AjaxFun('Arti/Operate_Visible.aspx','action=orderby&Classid=" + openModelID + "&ListType=2&Type=" + Type + "&ModelFieldID=" + fieldID + "&sortname='+sortname+'&sortorder='+sortorder);},");
                        }
                        // Form models use a fixed width of 560. Other models size the grid to the
                        // content area and resize again after 10 ms, once the page has laid out.
                        if (ModelType.Equals(Web.Model.Admin.Content.Model.TypeEnum.Form))
                        {
                            str.Append("width:560,");
                        }
                        else
                        {
                            str.Append("width:$('.ArtiContent').width()-120,");
                        }
                        str.Append("height: " + (parametersArr.Length > 1 && fun.pnumeric(parametersArr[1]) ? parametersArr[1] : "200"));
                        str.Append("}");
                        str.Append(");");
                        if (!ModelType.Equals(Web.Model.Admin.Content.Model.TypeEnum.Form))
                        {
                            // The resize uses the content height minus 125 in a maximised window,
                            // and otherwise the configured height or 200.
                            str.Append("setTimeout(function(){gridList" + gridKey + ".flexResize($('.ArtiContent').width()-120, " + (IsMaxWin ? "$('.ArtiContent').height()-125" : (parametersArr.Length > 1 && fun.pnumeric(parametersArr[1]) ? parametersArr[1] : "200")) + ");},10);");
                        }
                        str.Append("</script>");
                    }
                    break;
                // The map value's label depends on its form. Digits left after removing commas and
                // dots mean coordinates; for example, "39.9,116.4" becomes "3991164". Text
                // containing iframe means an embedded map, and anything else means a map image.
                case "googlemap":

                    string FieldValue12 = GetFieldValue(dt1, fieldName, fieldType, "");
                    str.Append("<div style=\"float:left;\"><input name=\"" + inputIDName + "\" type=\"hidden\" id=\"" + inputName + "\" value=\"" + FieldValue12 + "\" /><div style=\"float:left;padding:4px;\" id=\"" + inputName + "_ViewSpan\">" +
                        (!string.IsNullOrEmpty(FieldValue12) ? (Base.Fun.Regxp.IsNumeric(FieldValue12.Replace(",","").Replace(".","")) ? Language.getKeyValue("地图坐标") : (FieldValue12.Contains("iframe")?Language.getKeyValue("框架地图"):Language.getKeyValue("地图图片"))) : "")
                        + "</div></div>" +
                        "<div style=\"float:left;\"><input type=\"button\" value=\"" + Language.getKeyValue("地图") + "\" onclick=\"MapsFunction($('#" + inputName + "').val(),'#" + inputName + "');\" icon=\"icon-map\" /></div>");
                    break;

                default:
                    break;
            }
            // Tips follow the control for every type except openmodel, which already shows them in
            // the grid title.
            if (Tips.Length > 0 && !fieldType.Equals("openmodel"))
            {
                str.Append("&nbsp;" + Tips);
            }
            str.Append("</td>");
            // Labels for positions "1" (to the right) and "3" (on a new row below) are added after
            // the control. The editor side panel in add/modify layouts already holds its label, so
            // it is skipped here.
            if (!(fieldType.Equals("editor") && Model_Layout.IsSysAddModi(LayoutType)))
            {
                if (description.Trim().Length > 0)
                {
                    if (position == "1")
                    {
                        str.Append("<th width=\"100\" style=\"text-align:right;\"  height=\"100%\">：" + description); 
                        if (fieldType.Equals("filelist") && SiteInfo.isH5() && Model_Layout.IsSysAddModi(LayoutType))
                        {
                            if (isManageArtiCate)
                            {
                                str.Append("<div style=\"padding:6px\"><input type=\"button\" value=\"" + Language.getKeyValue("类型管理") + "\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','." + inputIDName + "_Select','');\" /></div>");
                            }
                        }
                        str.Append("</th>");

                    }
                    else if (position == "3")
                    {
                        // Position "3" closes the control row and opens a new one, so the label
                        // appears under the control.
                        str.Append("</tr><tr>");
                        str.Append("<th width=\"100\" style=\"text-align:center;\" height=\"100%\">" + description);
                        if (fieldType.Equals("filelist") && SiteInfo.isH5() && Model_Layout.IsSysAddModi(LayoutType))
                        {
                            if (isManageArtiCate)
                            {
                                str.Append("<div style=\"padding:6px\"><input type=\"button\" value=\"" + Language.getKeyValue("类型管理") + "\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" +
                                    Type + "," + classID + ",'" + inputIDName + "','[" + fieldName + "]" + description + "','." + inputIDName + "_Select','');\" /></div>");
                            }
                        }
                        str.Append("</th>");
                    }
                }
            }
            // Every path closes one row and the table. Positions "2" and "3" have opened a second
            // row, and their earlier markup keeps the rows balanced.
            str.Append("</tr>");
            str.Append("</table>");
            return str.ToString();
            
            
        }

    }
}
