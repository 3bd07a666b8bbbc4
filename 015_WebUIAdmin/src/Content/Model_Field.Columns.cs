/*
 * Builds the admin UI's field scripts and checkbox HTML, and keeps a content model's database
 * table in step when its fields are created, changed or deleted. When the model type has a
 * "_Special" twin table, every column change is also applied to ModelTableName + "_Special".
 * CreateField calls AllCreateField to add the column, then runs Dispose and CreateDefaultIndex
 * only if that succeeded. ModiField either alters the existing column in place or, when the type
 * changes, calls DelFieldMessage and then rebuilds the field through CreateField. The lookup
 * helpers all read the cached list from GetAllModel_Field, narrow it to top-level fields through
 * GetModel_Field, and take the first match.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.DataBase;
using Web.Model;
using Web.Model.Admin;
using Web.BLL.Admin;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Base.DataBase.Model;
using Base.Error;
using System.Text;
using Web.Language;
using Base.Fun;
using Model_FieldData = Web.Model.Admin.Content.Model_Field;
using Model_FieldBll = Web.BLL.Admin.Content.Model_Field;
using ModelData = Web.Model.Admin.Content.Model;
using Model_LayoutData = Web.Model.Admin.Content.Model_Layout;
using Model_NameData = Web.Model.Admin.Content.Model_Name;

namespace Web.UI.Admin.Content
{
	public partial class Model_Field
	{
		/// <summary>
		/// Appends a script block to reval that re-fetches a dependent field's content from
		/// ReadFieldMessage.aspx whenever this field's input changes. The first switch builds the
		/// request text in All from the FieldType and OptionType arguments. The second switch picks
		/// the element and event to bind from FieldModel.FieldType and Parameters. If FieldType is
		/// not "options", All stays empty and the bound handler does nothing. A null FieldModel
		/// appends nothing.
		/// </summary>
		private static void ChangeFun(Model_FieldData FieldModel, string FormName, string ModelID, string FieldID, string FieldName, string FieldType, string OptionType, ref StringBuilder reval, Model_LayoutData.TypeLayout LayoutType)
		{
			if (FieldModel != null)
			{
				var All = "";
				// System layouts call the admin-relative AdminFun page, save the current selection
				// before the request and restore it in the callback. Other layouts call the
				// /Plus/FieldMessage page, clear the target, and pass its selector as AjaxFun's
				// third argument.
				if (Model_Layout.IsSystemLayout(LayoutType))
				{
					switch (FieldType)
					{
						case "options":
							// OptionType "1" targets the checkbox container (.CheckBoxView_
							// class), "2" targets a select by id, and any other value targets the
							// radio container. In a system search layout, any value other than "2"
							// is treated as checkboxes; for example, "3" goes to the checkbox
							// branch there and to the radio branch elsewhere.
							if (OptionType.Equals("1") || (!OptionType.Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
							{
								// The literal JavaScript text this.value is kept on purpose: the
								// binding step below replaces it for checkbox and intelligent
								// fields.
								All = "var FromName=\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\";var oldvalue=ReadFromOneValue(FromName);$(FromName).html('<li>" + Language.Language.getKeyValue("正在调入，清稍候......") + "</li>');AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"\", " +
								"function(html){$(FromName).html(html);WriteFromValue(FromName, oldvalue, '2')});";
							}
							else if (OptionType.Equals("2"))
							{
								// The callback fills the select with the returned options, sets
								// the saved value back, adds the attribute change="true" and hides
								// the select.
								All = "var FromName=\"#" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\";var oldvalue=$(FromName).val();$(FromName).html('<option>" + Language.Language.getKeyValue("正在调入，清稍候......") + "</option>');AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"\",function(html){$(FromName).html(html).val(oldvalue).attr(\"change\",\"true\").hide();});";
							}
							else
							{
								// Same as the checkbox branch except that WriteFromValue gets '1'
								// instead of '2' as its third argument.
								All = "var FromName=\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\";var oldvalue=ReadFromOneValue(FromName);$(FromName).html('<li>" + Language.Language.getKeyValue("正在调入，清稍候......") + "</li>');AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"\",  " +
								"function(html){$(FromName).html(html);WriteFromValue(FromName, oldvalue, '1')});";
							}
							break;
					}
				}
				else
				{
					switch (FieldType)
					{
						case "options":
							if (OptionType.Equals("1") || (!OptionType.Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
							{
								// No callback is passed here; the container selector is AjaxFun's
								// third argument, and the container is emptied before the call.
								All = "$(\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\").html(\"\");AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\", \".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\");";
							}
							else if (OptionType.Equals("2"))
							{
								All = "$(\"#" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\").html(\"\");AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"#" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\");";
							}
							else
							{
								All = "$(\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\").html(\"\");AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\", \".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\");";
							}
							break;
					}
				}
				// This switch reads FieldModel.FieldType, not the FieldType argument, so the
				// binding can differ from the request text chosen above.
				switch (FieldModel.FieldType)
				{
					case "options":
						{
							// Expects Parameters to have at least two '|'-separated parts; Str[1]
							// is the option type and follows the same three-way rule as OptionType
							// above.
							string[] Str = FieldModel.Parameters.Split('|');
							if (Str[1].Equals("1") || (!Str[1].Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
							{
								// The handler is delegated to checkboxes inside the container, so
								// it also fires for boxes loaded later. It joins the checked
								// values through ReadInputValue and getInputValue and sends valstr
								// in place of this.value.
								reval.Append("<script type=\"text/javascript\">$(\".CheckBoxView_" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "\").delegate(\"input[type=checkbox]\", \"change\",function(){var valstr=ReadInputValue('.CheckBoxView_" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "');valstr=getInputValue(valstr);" + All.Replace("this.value", "valstr") + "});</script>");
							}
							else if (Str[1].Equals("2"))
							{
								reval.Append("<script type=\"text/javascript\">$(\"#" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "\").bind(\"change\",function(){" + All + "});</script>");
							}
							else
							{
								reval.Append("<script type=\"text/javascript\">$(\".CheckBoxView_" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "\").delegate(\"input[type=radio]\", \"change\",function(){" + All + "});</script>");
							}
						}
						break;
					case "intelligent":
						// Binds to the element whose id ends in "_yq" and, for a non-empty value,
						// drops its first and last characters before sending. For example ",12,"
						// has length 4, so substr(1,2) sends "12".
						reval.Append("<script type=\"text/javascript\">$(\"#" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "_yq\").bind(\"change\",function(){" + All.Replace("this.value", "(this.value.length>0?this.value.substr(1,this.value.length-2):this.value)") + "});</script>");
						break;
				}
			}
		}
		/// <summary>
		/// 生成刷新字段列表的JS代码
		/// </summary>
		/// <param name="classID"></param>
		/// <param name="Type"></param>
		/// <returns></returns>
		public static string ReloadFlex(string classID, string Type)
		{
			// Builds JavaScript that clears each field's FieldName_ input and calls flexReload on
			// its grid. For classID "5", Type "0" and FieldID "12", the targets are
			// '#FieldName_5_0_12' and '#flex5_0_12'.
			var reval = "";
			var ModelID = "";
			// Type "0" reads the model id from the category and any other value reads it from the
			// special; a non-numeric id gives an empty script.
			if (Type.Equals("0"))
			{
				ModelID = Category.GetModelId(classID);
			}
			else
			{
				ModelID = Special.GetModelId(classID);
			}
			if (fun.pnumeric(ModelID))
			{
				List<Model_FieldData> FieldModel;
				try
				{
					FieldModel = Content_Model_FieldView(ModelID, (Model_FieldData f) =>
						   {
							   // Keeps system fields and enabled fields, but never "openmodel"
							   // fields.
							   return (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "openmodel";
						   });
					foreach (Model_FieldData f in FieldModel)
					{
						reval += "$('#FieldName_" + classID + "_" + Type + "_" + f.FieldID + "').val('');$('#flex" + classID + "_" + Type + "_" + f.FieldID + "').flexReload();";

					}
				}
				catch (Exception)
				{

				}
				finally
				{
					FieldModel = null;
				}
			}
			return reval;
		}
		/// <summary>
		/// 创建字段(成功返回空字符串)
		/// </summary>
		/// <returns>成功返回空字符串,失败返回信息</returns>
		public static string CreateField(string modelID, string fieldName, string fieldType, string parameters, string longRange, string description, ModelData.TypeEnum Type)
		{
			// Dispose and CreateDefaultIndex run only when AllCreateField returned an empty
			// string. The field type is wrapped in commas, so "title" is passed as ",title,".
			string reval = AllCreateField(modelID, fieldName, fieldType, parameters, longRange, description, Type);
			if (reval.Length == 0)
			{
				Dispose(modelID);
				CreateDefaultIndex(modelID, Type, "," + fieldType + ",");
			}
			return reval;
		}
		/// <summary>
		/// 创建自由模型字段(成功返回空字符串)
		/// </summary>
		/// <returns>成功返回空字符串,失败返回信息</returns>
		public static string AllCreateField(string modelID, string fieldName, string fieldType, string parameters, string longRange, string description, ModelData.TypeEnum Type)
		{
			// Returns "" on success, a localized message when the column cannot be created, or the
			// exception message, which is also logged. If the model has no table name, nothing is
			// done and "" is returned.
			string reval = "";
			string ModelTableName = "";
			try
			{
				ModelTableName = Model.GetModelTableName(modelID);
				if (ModelTableName.Length > 0)
				{
					Model_FieldBll Model_Field = new Model_FieldBll();
					FieldMessage FieldMessage = new FieldMessage();
					// GetFiledStr turns the field type, parameters and range into the SQL column
					// type and default value used below.
					Model_FieldTypeAndValue FieldData = GetFiledStr(DataBaseType.GetDataBaseType("VelbeVio"), fieldType, parameters, longRange);
					// An "id" field creates the table itself, plus the "_Special" table when the
					// model type has one, instead of adding a column.
					if (fieldType.Equals("id"))
					{
						Model.CreateTable(ModelTableName);
						if (Model.IsExistSpecial(Type))
						{
							Model.CreateTable(ModelTableName + "_Special");
						}
					}
					else
					{
						// An empty column type adds no column, but the description and Tem.Word
						// steps below still run because reval stays empty.
						if (!string.IsNullOrEmpty(FieldData.FieldType))
						{
							if (FieldMessage.CreateMdbField(ModelTableName, fieldName, FieldData.FieldType, FieldData.FieldDefaultValue))
							{
								if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue))
								{
									// The default is applied only if it is still non-empty after
									// stripping single quotes and the field is not DateTime. For
									// example, "'abc'" is applied but "''" is skipped.
									if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue.Trim('\'')) && FieldData.Type != Web.Model.Admin.ReadFormTypeValue.FormGetType.DateTime)
									{
										Model_Field.CreateMdbFieldSetDefaultValue(ModelTableName, fieldName, FieldData);
									}
								}
							}
							else
							{
								reval = Language.Language.getKeyValue("建立字段失败，请检查是否不符合或者是关键字。");
							}
						}
						if (string.IsNullOrEmpty(reval) && Model.IsExistSpecial(Type) && !string.IsNullOrEmpty(FieldData.FieldType))
						{
							// Runs only after the main column was added; the result of this call
							// is not checked.
							FieldMessage.CreateMdbField(ModelTableName + "_Special", fieldName, FieldData.FieldType, FieldData.FieldDefaultValue);
							if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue))
							{
								if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue.Trim('\'')) && FieldData.Type != Web.Model.Admin.ReadFormTypeValue.FormGetType.DateTime)
								{
									Model_Field.CreateMdbFieldSetDefaultValue(ModelTableName + "_Special", fieldName, FieldData);
								}
							}
						}
					}
					if (string.IsNullOrEmpty(reval))
					{
						FieldMessage.AddDataDescription(ModelTableName, fieldName, description);
						if (Model.IsExistSpecial(Type))
						{
							FieldMessage.AddDataDescription(ModelTableName + "_Special", fieldName, description);
						}
						// TableType models get descriptions but no Tem.Word or Tem.Relation
						// entries.
						if (!Type.Equals(ModelData.TypeEnum.TableType))
						{
							Tem.Word.SysAutoAdd(fieldType, ModelTableName, fieldName, fieldName, description);
							// A "catid" field is related to Category.ClassID in the main table and
							// to Special.SpecialID in the "_Special" table.
							if (fieldType.Equals("catid"))
							{
								Tem.Relation.SysAutoAdd(ModelTableName, "Category", fieldName, "ClassID");
							}
							if (Model.IsExistSpecial(Type))
							{
								Tem.Word.SysAutoAdd(fieldType, ModelTableName + "_Special", fieldName, fieldName, description);
								if (fieldType.Equals("catid"))
								{
									Tem.Relation.SysAutoAdd(ModelTableName + "_Special", "Special", fieldName, "SpecialID");
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				reval = ex.Message;
				Error.WriteError(ex);
			}
			return reval;
		}

		/// <summary>
		/// 修改字段(成功返回空字符串)
		/// </summary>
		/// <param name="modelID">模型ID</param>
		/// <param name="fieldID">字段ID</param>
		/// <param name="fieldName">字段名</param>
		/// <param name="fieldName_Old">字段名旧值</param>
		/// <param name="fieldType">字段类型</param>
		/// <param name="fieldType_Old">字段类型旧值</param>
		/// <param name="longRange">数据范围(如字符串长度)</param>
		/// <returns>成功返回空字符串</returns>
		public static string ModiField(string modelID, string fieldID, string fieldName, string fieldName_Old, string fieldType, string fieldType_Old, string parameters, string longRange, string description)
		{
			// Returns "" on success or an error message. When the type changes, the old field data
			// is removed first and the field is rebuilt; otherwise the column is renamed or
			// resized in place.
			string reval = "";
			string ModelTableName = "";
			// This is the link name after the change. For fieldName "Price" and modelID "3" it is
			// "Price_3", and the old "OldPrice_3" link is renamed to it in Info_Setup and Info.
			string OldLinkName = fieldName + "_" + modelID;//新link名称
			if (!fieldType_Old.Equals(fieldType))
			{
				DelFieldMessage(modelID, fieldID);
			}
			Model_FieldTypeAndValue FieldData = GetFiledStr(DataBaseType.GetDataBaseType("VelbeVio"), fieldType, parameters, longRange);
			ModelTableName = Model.GetModelTableName(modelID);
			ModelData.TypeEnum Type = Model.GetModelTableType(modelID);
			try
			{
				FieldMessage FieldMessage = new FieldMessage();
				// Constraints on the old column name are dropped on both tables before any rename,
				// resize or new default.
				FieldMessage.DelConstraint(ModelTableName, fieldName_Old);
				if (Model.IsExistSpecial(Type))
				{
					FieldMessage.DelConstraint(ModelTableName + "_Special", fieldName_Old);
				}
				if (fieldType_Old.Equals(fieldType))
				{
					// Rename path: the column is renamed, then a default is set on the new name
					// unless the default is empty or exactly "''".
					if (!fieldName.Equals(fieldName_Old))
					{
						//修改关联
						if (fieldType_Old.Equals(fieldType))
						{
							ArtiFun.Info_Setup.Link_Modi(fieldName_Old + "_" + modelID, OldLinkName);
							ArtiFun.Info.Link_Modi(fieldName_Old + "_" + modelID, OldLinkName);
						}

						FieldMessage.ModiFieldName(ModelTableName, fieldName, fieldName_Old);
						if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue) && !FieldData.FieldDefaultValue.Equals("''"))
						{
							FieldMessage.CreateWordDefault(ModelTableName, fieldName, FieldData.FieldDefaultValue);
						}
						if (Model.IsExistSpecial(Type))
						{
							FieldMessage.ModiFieldName(ModelTableName + "_Special", fieldName, fieldName_Old);
							if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue) && !FieldData.FieldDefaultValue.Equals("''"))
							{
								FieldMessage.CreateWordDefault(ModelTableName + "_Special", fieldName, FieldData.FieldDefaultValue);
							}
						}
					}
					else
					{
						//修改字段长度
						if (!FieldData.FieldType.Contains("[ntext]"))
						{
							FieldMessage.LengthWord(ModelTableName, fieldName, FieldData.FieldType);
							if (Model.IsExistSpecial(Type))
							{
								FieldMessage.LengthWord(ModelTableName + "_Special", fieldName, FieldData.FieldType);
							}
						}
						if (!string.IsNullOrEmpty(FieldData.FieldDefaultValue) && !FieldData.FieldDefaultValue.Equals("''"))
						{
							FieldMessage.CreateWordDefault(ModelTableName, fieldName_Old, FieldData.FieldDefaultValue);
							if (Model.IsExistSpecial(Type))
							{
								FieldMessage.CreateWordDefault(ModelTableName + "_Special", fieldName_Old, FieldData.FieldDefaultValue);
							}
						}
					}
					// The description and Tem.Word entry are updated after either path; Tem.Word
					// receives both the old and the new names.
					FieldMessage.ModiyDataDescription(ModelTableName, fieldName, description);
					Tem.Word.SysAutoAdd(fieldType, ModelTableName, fieldName_Old, fieldName, description);
					if (Model.IsExistSpecial(Type))
					{
						FieldMessage.ModiyDataDescription(ModelTableName + "_Special", fieldName, description);
						Tem.Word.SysAutoAdd(fieldType, ModelTableName + "_Special", fieldName_Old, fieldName, description);
					}
				}
				else
				{
					//重建字段
					reval = CreateField(modelID, fieldName, fieldType, parameters, longRange, description, Type);
				}
				// Runs after either branch, including when CreateField returned an error message.
				Dispose(modelID);
				CreateDefaultIndex(modelID, Type, "," + fieldType + ",");
			}
			catch (Exception ex)
			{
				reval = ex.Message;
				Error.WriteError(ex);
			}
			return reval;
		}
		/// <summary>
		/// 删除字段
		/// </summary>
		/// <param name="f"></param>
		private static void DelField(Model_FieldData f)
		{
			try
			{
				FieldMessage FM = new FieldMessage();
				string ModelTableName = Model.GetModelTableName(f.ModelID);
				ModelData.TypeEnum modelTableType = Model.GetModelTableType(f.ModelID);

				DelDefaultIndex(ModelTableName, f.FieldType);
				FM.DelDataDescription(ModelTableName, f.FieldName);
				List<Word> WL = FM.ReadList(ModelTableName, "");
				// The full-text entry is dropped only when ReadList lists a column whose name
				// matches, ignoring case under the current culture.
				if (WL.Find(w => w.ColName.Equals(f.FieldName, StringComparison.CurrentCultureIgnoreCase)) != null)
				{
					FM.DeleteFullText(ModelTableName, f.FieldName);
				}
				FM.DeleteWord(ModelTableName, f.FieldName);

				if (Model.IsExistSpecial(modelTableType))
				{
					DelDefaultIndex(ModelTableName + "_Special", f.FieldType);
					FM.DelDataDescription(ModelTableName + "_Special", f.FieldName);
					WL = FM.ReadList(ModelTableName + "_Special", "");
					if (WL.Find(w => w.ColName.Equals(f.FieldName, StringComparison.CurrentCultureIgnoreCase)) != null)
					{
						FM.DeleteFullText(ModelTableName + "_Special", f.FieldName);
					}
					FM.DeleteWord(ModelTableName + "_Special", f.FieldName);
				}
				WL = null;
			}
			catch (Exception e)
			{
				Error.WriteError(e);
			}
		}
		/// <summary>
		/// 得到字段参数
		/// </summary>
		/// <returns></returns>
		public static string GetFieldParameters(string obj)
		{
			StringBuilder Str = new StringBuilder();
			var coll = HttpContext.Current.Request.Form;
			string[] keys = coll.AllKeys;
			int num = 1;
			int temInt = 0;
			foreach (string key in keys)
			{
				if (key.StartsWith(obj))
				{
					// A suffix that does not parse leaves temInt at 0, so it never raises num.
					int.TryParse(key.Replace(obj, ""), out temInt);
					if (temInt > num)
					{
						num = temInt;
					}
				}
			}
			for (int i = 0; i < num; i++)
			{
				// Each value is URL-decoded and passed through fun.NoSql before it is joined.
				Str.Append(fun.NoSql(fun.UrlDecode(Fetch.getpost(obj + (i + 1)))) + "|");
			}
			return Str.ToString();
		}
		/// <summary>
		/// 得到所有字段
		/// </summary>
		/// <param name="ModelID"></param>
		/// <param name="Path"></param>
		/// <returns></returns>
		public static List<Model_FieldData> GetAllModel_Field(string ModelID, string Path)
		{
			// An empty Path falls back to Management.RealDirectory(); the list is cached for
			// SiteInfo.CacheTime.
			if (Path.Length == 0)
			{
				Path = Management.RealDirectory();
			}
			Model_FieldBll f = new Model_FieldBll();
			List<Model_FieldData> FieldL = f.GetAllModel_Field(ModelID, Path, SiteInfo.CacheTime);
			return FieldL;
		}
		/// <summary>
		/// 得到所有顶级字段
		/// </summary>
		/// <param name="ModelID"></param>
		/// <param name="Path"></param>
		/// <returns></returns>
		public static List<Model_FieldData> GetModel_Field(string ModelID, string Path)
		{
			// Top-level fields are those with ParentID 0; every lookup below searches only these.
			List<Model_FieldData> FieldL = GetAllModel_Field(ModelID, Path).FindAll(f => f.ParentID == 0);
			return FieldL;
		}
		/// <summary>
		/// 得到勾选框
		/// </summary>
		/// <param name="modelID"></param>
		/// <param name="checkbox"></param>
		/// <returns></returns>
		public static string GetCheckBox(string modelID, string checkbox, string ClassId, string Type)
		{
			StringBuilder OutTxt = new StringBuilder();
			try
			{
				// Users with permission on Arti/Lists.aspx also see isaudit, posid and order
				// fields; id, catid and isdel fields are always hidden.
				bool ManagerNameType = Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", AdminFileType.网页);

				OutTxt.Append("<div style=\"clear:both;\"><span style=\"float:right;padding-right:10px;\"><font color=\"red\">勾选不显示的字段</font></span></div>");
				OutTxt.Append("<div style=\"clear:both;padding-top:5px;overflow-y:auto;overflow-x:hidden;height:390px;\" id=\"ModelLayout_" + modelID + "_" + ClassId + "\"><table class=\"table StyleView\" width=\"100%\">");
				List<Model_FieldData> FieldModel = GetModel_Field(modelID, "");
				if (ManagerNameType)
				{
					FieldModel = FieldModel.FindAll(f => f.IsDisable == 0 && f.FieldType != "id" && f.FieldType != "catid" && f.FieldType != "isdel");
				}
				else
				{
					FieldModel = FieldModel.FindAll(f => f.IsDisable == 0 && f.FieldType != "id" && f.FieldType != "catid" && f.FieldType != "isdel" && f.FieldType != "isaudit" && f.FieldType != "posid" && f.FieldType != "order");
				}
				// Sorted by IsBaseInfo, then OrderID, then FieldID compared as integers. A
				// non-numeric FieldID throws inside Int32.Parse and ends in the catch below.
				FieldModel.Sort((f1, f2) =>
				{
					int i = f1.IsBaseInfo.CompareTo(f2.IsBaseInfo);
					if (i == 0)
					{
						i = f1.OrderID.CompareTo(f2.OrderID);
						if (i == 0)
						{
							i = Int32.Parse(f1.FieldID).CompareTo(Int32.Parse(f2.FieldID));
						}
					}
					return i;
				});
				List<Model_NameData> MNL = Model_Name.View(ClassId, Type);

				// Commas around each name make the Contains test match whole names only: "field"
				// matches ",field," but "fieldx" does not.
				string BaseFieldType = ",isaudit,catid,artiid,field,adduser,modiuser,updatetime,";

				foreach (Model_FieldData f in FieldModel)
				{
					// The title checkbox is disabled, base types get no class, and every other
					// field gets FieldViewCategory. The display name comes from the Model_Name
					// rows for this class.
					OutTxt.Append("<tr class=\"Layout_" + f.FieldID + "\"><td><input" + (f.FieldType.Equals("title") ? " disabled=\"disabled\"" : BaseFieldType.Contains("," + f.FieldType + ",") ? "" : " class=\"FieldViewCategory\"") + " type='checkbox' name='FieldID' id='FieldID_" + f.FieldID + "' value='" + f.FieldID + "' " + fun.isChecked(checkbox, f.FieldID) + "><label for=\"FieldID_" + f.FieldID + "\" >" + f.FieldName + "(" + f.Description + ")</label></td><td>" + Language.Language.getKeyValue("显示名称") + "：<input type=\"hidden\" value=\"" + f.FieldID + "\" name=\"FieldID_List\"><input type=\"text\" maxlength=\"50\" value=\"" + Model_Name.ViewName(MNL, f.FieldID, "") + "\" name=\"FieldID_Name_" + f.FieldID + "\"></td></tr>");
				}
				OutTxt.Append("</table>");
				OutTxt.Append("</div>");
			}
			catch (Exception ee)
			{
				Error.WriteError(ee);
			}
			return OutTxt.ToString();
		}
		/// <summary>
		/// 得到指定模型中指定字段类型的字段名
		/// </summary>
		/// <param name="modelID"></param>
		/// <param name="Path"></param>
		/// <returns></returns>
		public static string GetModelName(string modelID, string fieldType, string Path)
		{
			// A null filter matches on field type alone.
			return GetModelName(modelID, fieldType, Path, null);
		}
		/// <summary>
		/// 得到指定模型
		/// </summary>
		/// <param name="modelID">模型ID</param>
		/// <param name="Path">数据库路径</param>
		/// <param name="WhereStr">lambda 表达式: 例: f=>f.comment=="引导参数"</param>
		/// <returns>Parameters</returns>
		public static string GetFieldParameters(string modelID, string Path, Predicate<Model_FieldData> WhereStr)
		{
			string reval = "";
			try
			{
				List<Model_FieldData> FieldL = GetModel_Field(modelID, Path);
				FieldL = FieldL.FindAll(WhereStr);
				if (FieldL != null && FieldL.Count > 0)
				{
					reval = FieldL[0].Parameters;
				}
			}
			catch (Exception e)
			{
				Error.WriteError(e);
			}
			return reval;
		}
		/// <summary>
		/// 得到指定模型嵌入字段名
		/// </summary>
		/// <param name="modelID"></param>
		/// <param name="Path"></param>
		/// <returns></returns>
		public static List<Model_FieldData> GetOpenmodel(string modelID, string Path)
		{
			// On an error this returns an empty list or the unfiltered list, depending on where
			// the exception happened.
			List<Model_FieldData> FieldL = new List<Model_FieldData>();
			try
			{
				FieldL = GetModel_Field(modelID, Path);
				FieldL = FieldL.FindAll(f => f.FieldType == "openmodel");
			}
			catch (Exception e)
			{
				Error.WriteError(e);
			}
			return FieldL;
		}
		/// <summary>
		/// 得到指定模型字段ID
		/// </summary>
		/// <param name="modelID"></param>
		/// <param name="fieldType"></param>
		/// <param name="Path"></param>
		/// <param name="WhereStr">过滤条件 默认null: f => f.FieldType=="*" && (WhereStr == null  || WhereStr.Invoke(f))</param>
		/// <returns></returns>
		public static string GetModelFieldID(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
		{
			string reval = "";
			try
			{
				List<Model_FieldData> FieldL = GetModel_Field(modelID, Path);
				// First top-level field with exactly this type that the optional filter also
				// accepts; "" when none is found.
				Model_FieldData mf = FieldL.Find(f => f.FieldType == fieldType && (WhereStr == null || WhereStr.Invoke(f)));
				if (mf != null)
				{
					reval = mf.FieldID;
				}
			}
			catch (Exception e)
			{
				Error.WriteError(e);
			}
			return reval;
		}
		/// <summary>
		/// 得到指定模型字段内容
		/// </summary>
		/// <param name="modelID"></param>
		/// <param name="fieldType"></param>
		/// <param name="Path"></param>
		/// <param name="WhereStr">过滤条件 默认null: f => f.FieldType=="*" && (WhereStr == null  || WhereStr.Invoke(f))</param>
		/// <returns></returns>
		public static Model_FieldData GetModelField(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
		{
			// Returns a new empty Model_FieldData rather than null when nothing matches, so
			// callers must check its contents instead of testing for null.
			Model_FieldData reval = new Model_FieldData();
			try
			{
				List<Model_FieldData> FieldL = GetModel_Field(modelID, Path);
				Model_FieldData mf = FieldL.Find(f => f.FieldType == fieldType && (WhereStr == null || WhereStr.Invoke(f)));
				if (mf != null)
				{
					reval = mf;
				}
			}
			catch (Exception e)
			{
				Error.WriteError(e);
			}
			return reval;
		}

		/// <summary>
		/// 得到指定模型字段名
		/// </summary>
		/// <param name="modelID"></param>
		/// <param name="fieldType"></param>
		/// <param name="Path"></param>
		/// <param name="WhereStr">过滤条件 默认null: f => f.FieldType=="*" && (WhereStr == null  || WhereStr.Invoke(f))</param>
		/// <returns></returns>
		public static string GetModelName(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
		{
			string reval = "";
			try
			{
				List<Model_FieldData> FieldL = GetModel_Field(modelID, Path);
				// Same search as GetModelFieldID but returns FieldName; "" when nothing matches or
				// an error is logged.
				Model_FieldData mf = FieldL.Find(f => f.FieldType == fieldType && (WhereStr == null || WhereStr.Invoke(f)));
				if (mf != null)
				{
					reval = mf.FieldName;
				}
			}
			catch (Exception e)
			{
				Error.WriteError(e);
			}
			return reval;
		}
	}
}
