/*
 * Rebuilds the stored field files for one content model and, for article and product models, the
 * list-grid column definitions with their matching SQL select lists. It clears the model's cache
 * entry and rewrites the field table as an XML schema plus XML data under Template/System/Model.
 * It then walks the model's fields in a fixed order and appends to three lists together:
 * plain-table column expressions, joined-view expressions prefixed with a., and grid column
 * objects written as JavaScript text. With a numeric user ID, that user's saved view settings
 * reorder, resize and hide columns before per-user files are written; otherwise shared files are
 * written.
 */
using System;
using System.Data;

namespace Web.UI.Admin.Content{
	public partial class Model_Field{
		/// <summary>
		/// Does nothing unless modelID is numeric. ListType picks the SQL list and the file suffix:
		/// "0" and "2" use the plain column list and suffix 1, and any other value uses the joined
		/// view list and suffix 2. Type, ClassID and UserId are only used for the per-user view
		/// lookup and the per-user file names.
		/// </summary>
		public static void Dispose(string modelID,string UserId,string ListType,string Type,string ClassID,string Path){
			try{
				if(Base.Fun.fun.pnumeric(modelID)){
					// Every file path below is built by appending to Path, so a non-empty Path is
					// expected to end with a separator.
					if(string.IsNullOrEmpty(Path))
						Path=Base.Fun.Management.RealDirectory();
					Web.BLL.Admin.Content.Model_Field bll_model_field=new Web.BLL.Admin.Content.Model_Field();
					DataTable dt=new DataTable();
					Base.Cache.Cache cache=new Base.Cache.Cache();
					// The cache entry and both field files are removed before GetInfoDataTable is
					// called, and the files are then written again from its result.
					cache.clear("VelbeVio_Model_"+modelID);
					cache.Dispose();
					Base.IO.File.DelFileNoDir(Path+"Template/System/Model/Field_"+modelID+"_Schema.yq");
					Base.IO.File.DelFileNoDir(Path+"Template/System/Model/Field_"+modelID+".yq");
					dt=bll_model_field.GetInfoDataTable(modelID,Web.UI.Admin.System.SiteInfo.CacheTime,Path);
					// The table name is set before writing because WriteXmlSchema and WriteXml
					// record it in both files.
					dt.TableName=Web.BLL.TablePrefix.GetTableName("Content_Model_Field");
					// WriteXmlSchema and WriteXml do not create folders and throw if the directory
					// is missing, so the directory is checked first.
					Base.IO.Dir.CheckDir(Path+"Template/System/Model/");
					dt.WriteXmlSchema(Path+"Template/System/Model/Field_"+modelID+"_Schema.yq");
					dt.WriteXml(Path+"Template/System/Model/Field_"+modelID+".yq");
					dt.Dispose();
					File.createfile(0,Path,"/Template/System/Model/Field_"+modelID+"_Schema.yq");
					File.createfile(0,Path,"/Template/System/Model/Field_"+modelID+".yq");
					global::System.Collections.Generic.List<Web.Model.Admin.Content.Model_Field> arrModel_Field=bll_model_field.GetAllModel_Field(modelID,Path,Web.UI.Admin.System.SiteInfo.CacheTime);
					// Only Artic and Product models get list files; for any other type the method
					// ends after the XML files are written.
					Web.Model.Admin.Content.Model.TypeEnum modelTableType=Model.GetModelTableType(modelID);
					if(modelTableType==Web.Model.Admin.Content.Model.TypeEnum.Artic || modelTableType==Web.Model.Admin.Content.Model.TypeEnum.Product){
						// list_FieldList holds expressions for the plain table and
						// list_ViewFieldList holds the same expressions against alias a of a
						// joined query. Because both start with ID, an ID column is always present
						// even when the model has no id field.
						global::System.Collections.Generic.List<string> list_FieldList=new global::System.Collections.Generic.List<string>();
						list_FieldList.Add("[ID]");
						global::System.Collections.Generic.List<string> list_ViewFieldList=new global::System.Collections.Generic.List<string>();
						list_ViewFieldList.Add("a.[ID]");
						Web.Model.Admin.Content.Model_Field model_Field_Temp=new Web.Model.Admin.Content.Model_Field();
						Web.Model.Admin.Content.Model_Field model_Field_Pic=new Web.Model.Admin.Content.Model_Field();
						global::System.Collections.Generic.List<string> listView=new global::System.Collections.Generic.List<string>();
						// The marker $$||n||$$ placed just before width carries the field ID, so
						// the view settings further down can find a column by ID to change its
						// width or hide it. The ID column without a field uses n = 0.
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="id" && f.IsList==1;});
						if(model_Field_Temp!=null){
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+Web.Language.Language.getKeyValue("编号")+"', name: 'ID',$$||0||$$width: 50,close:false, sortable: true, align: 'left' },");
						}else{
							listView.Add("{Field:0, display: '"+Web.Language.Language.getKeyValue("编号")+"', name: 'ID',$$||0||$$width: 50,close:false, sortable: true, align: 'left' },");
						};
						// The grid process function names end in modelID, so each model's page
						// supplies its own OrderFunList_, StartFunList_ and TitleFunList_
						// handlers.
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="order" && f.IsList==1;});
						if(model_Field_Temp!=null){
							list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+model_Field_Temp.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:60,noSize:true, sortable: true, align: 'left',process:OrderFunList_"+modelID+"},");
						};
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="status" && f.IsList==1;});
						if(model_Field_Temp!=null){
							list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
							//新型状态固化
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+model_Field_Temp.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:40,noSize:true, sortable: true, align: 'left',process:StartFunList_"+modelID+"},");
						};
						// The title column is sortable: false and uses autoSize. In the SQL lists
						// its value is merged with the thumbnail and, for articles, a category
						// link, with the parts joined by the literal '|$|||||$|'.
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="title" && f.IsList==1;});
						if(model_Field_Temp!=null){
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+model_Field_Temp.Description+"',close:false, name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:300,autoSize:true, sortable: false, align: 'left',process:TitleFunList_"+modelID+"},");
							// When a listed pic field exists, its value is put in front of the
							// title. A null picture becomes '', so the separator is always present
							// and the text before it may be empty.
							model_Field_Pic=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="pic" && f.IsList==1;});
							if(model_Field_Pic!=null){
								//类新闻列表文章标题处理
								if(Base.DataBase.DataBaseType.GetDataBaseType("VelbeVio").Equals(Base.DataBase.DataBaseType.SqlDataBaseType.Access)){
									// For articles only, the view expression also wraps the
									// category from alias b in an ArtiList link. The $$||Type||$$
									// and $$||TypeName||$$ markers stay in the text for later
									// substitution.
									if(modelTableType==Web.Model.Admin.Content.Model.TypeEnum.Artic){
										//新型类处理
										list_ViewFieldList.Add("iif(IsNull(a.["+model_Field_Pic.FieldName+"]), '',a.["+model_Field_Pic.FieldName+"])"+
										"+'|$|||||$|｛<a href=\"\" onclick=\"return ArtiList($$||Type||$$,'+CSTR(b.$$||TypeName||$$id)+',id);\">'+b.$$||TypeName||$$Name+'</a>｝'+a.["+model_Field_Temp.FieldName+"]");
									}else{
										// For products, only the thumbnail, the separator and the
										// title are joined, with no category link.
										list_ViewFieldList.Add("iif(IsNull(a.["+model_Field_Pic.FieldName+"]), '',a.["+model_Field_Pic.FieldName+"])"+
										"+'|$|||||$|'+a.["+model_Field_Temp.FieldName+"]");
									}
									//缩略图处理
									list_FieldList.Add("iif(IsNull(["+model_Field_Pic.FieldName+"]), '',["+model_Field_Pic.FieldName+"])"+
									"+'|$|||||$|'+["+model_Field_Temp.FieldName+"]");
								}else{
									//类新闻列表文章标题处理
									if(modelTableType==Web.Model.Admin.Content.Model.TypeEnum.Artic){
										//新型类处理
										list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
											"(case when "+Base.DataBase.Difference.Ntext_IsNull("VelbeVio","a.["+model_Field_Pic.FieldName+"]",true)+" then '' else a.["+model_Field_Pic.FieldName+"] end)",
											"'|$|||||$|｛<a href=\"\" onclick=\"return ArtiList($$||Type||$$,'",
											Base.DataBase.Difference.ToString("VelbeVio","b.$$||TypeName||$$id"),
											"',id);\">'",
											"b.$$||TypeName||$$Name",
											"'</a>｝'",
											"a.["+model_Field_Temp.FieldName+"]"
										}));
									}else{
										list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
											"(case when "+Base.DataBase.Difference.Ntext_IsNull("VelbeVio","a.["+model_Field_Pic.FieldName+"]",true)+" then '' else a.["+model_Field_Pic.FieldName+"] end)",
											"'|$|||||$|'",
											"a.["+model_Field_Temp.FieldName+"]"
										}));
									}
									//缩略图处理
									list_FieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
										"(case when "+Base.DataBase.Difference.Ntext_IsNull("VelbeVio","["+model_Field_Pic.FieldName+"]",true)+" then '' else ["+model_Field_Pic.FieldName+"] end)",
										"'|$|||||$|'",
										"["+model_Field_Temp.FieldName+"]"
									}));
								};
							}else{
								// With no pic field there is no separator. Articles still get the
								// category link in front of the title, and products get the bare
								// title.
								if(modelTableType==Web.Model.Admin.Content.Model.TypeEnum.Artic){
									//新型类处理
									list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
										"'｛<a href=\"\" onclick=\"return ArtiList($$||Type||$$,'",
										Base.DataBase.Difference.ToString("VelbeVio","b.$$||TypeName||$$id"),
										"',id);\">'",
										"b.$$||TypeName||$$Name",
										"'</a>｝'",
										"a.["+model_Field_Temp.FieldName+"]"
									}));
								}else{
									list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
								};
								// The plain list always gets the bare title when there is no
								// picture, whatever the model type.
								list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							};
						};
						// The remaining listed top-level fields (ParentID 0) are every type not
						// placed in a fixed position elsewhere, kept in the order returned by
						// GetAllModel_Field. All of them are unsortable and 100 wide unless
						// changed below.
						global::System.Collections.Generic.List<Web.Model.Admin.Content.Model_Field> arrModel_Field_Temp=arrModel_Field.FindAll(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType!="id" && f.FieldType!="order" && f.FieldType!="status" && f.FieldType!="catid" && f.FieldType!="title" && f.FieldType!="pic" && f.FieldType!="hits" && f.FieldType!="adduser" && f.FieldType!="modiuser" && f.FieldType!="addtime" && f.FieldType!="updatetime" && f.FieldType!="posid" && f.FieldType!="isaudit" && f.FieldType!="posttime" && f.ParentID==0 && f.IsList==1;});
						if(arrModel_Field_Temp!=null){
							string processFun;
							string Width;
							foreach(Web.Model.Admin.Content.Model_Field field_Temp in arrModel_Field_Temp){
								processFun="";
								Width="100";
								// Parameters is split on '|', and a second token of "1" selects
								// date-only formatting. For example, "x|1" gives yyyy-MM-dd, while
								// "x" or "x|0" gives the full date and time.
								if(field_Temp.FieldType.Equals("datetime")){
									string[] listFieldParameters=field_Temp.Parameters.Split('|');
									//判断是否是年月日
									if(listFieldParameters.Length>1 && listFieldParameters[1].Equals("1")){
										//处理方式
										processFun=",process:function(value){return ((value && value!='&nbsp;' && value.length>0)?new Date(value.split('-').join('/')).Format('yyyy-MM-dd'):''); }";
									}else{
										
										processFun=",process:function(value){return ((value && value!='&nbsp;' && value.length>0)?new Date(value.split('-').join('/')).Format('yyyy-MM-dd hh:mm:ss'):''); }";
									};
									list_ViewFieldList.Add("a.["+field_Temp.FieldName+"]");
									list_FieldList.Add("["+field_Temp.FieldName+"]");
								}else if(field_Temp.FieldType.Equals("openmodel")){
									// An openmodel field has no column value, so both SQL lists
									// select its FieldID as a string literal and openmodelFun_
									// draws the cell from it.
									Width="40";
									processFun=",process:openmodelFun_"+modelID;
									list_ViewFieldList.Add("'"+field_Temp.FieldID+"'");
									list_FieldList.Add("'"+field_Temp.FieldID+"'");
								}else{
									list_ViewFieldList.Add("a.["+field_Temp.FieldName+"]");
									list_FieldList.Add("["+field_Temp.FieldName+"]");
								};
								// Every grid entry ends with a comma, so the entries are joined
								// with no separator and the trailing comma is trimmed when the
								// file is written.
								listView.Add("{Field:"+field_Temp.FieldID+", display: '"+field_Temp.Description+"',name: '"+field_Temp.FieldName+"',$$||"+field_Temp.FieldID+"||$$width:"+Width+", sortable: false, align: 'left'"+processFun+"},");
							};
						};
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="hits" && f.IsList==1;});
						if(model_Field_Temp!=null){
							list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
							list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+model_Field_Temp.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width: 50, sortable: true, align: 'left' },");
						};
						// When both adduser and modiuser are listed, they share one 140-wide
						// column keyed by the adduser field ID, with values and headings joined by
						// '/'. When only one of them is listed, it gets its own 80-wide column.
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="adduser" && f.IsList==1;});
						if(model_Field_Temp!=null){
							model_Field_Pic=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="modiuser" && f.IsList==1;});
							if(model_Field_Pic!=null){
								list_FieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
								"["+model_Field_Temp.FieldName+"]",
								"'/'",
								"["+model_Field_Pic.FieldName+"]"
								}));
								list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
								"a.["+model_Field_Temp.FieldName+"]",
								"'/'",
								"a.["+model_Field_Pic.FieldName+"]"
								}));
								listView.Add("{Field:"+model_Field_Temp.FieldID+", close:false, display: '"+model_Field_Temp.Description+"/"+model_Field_Pic.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:140, sortable: false, align: 'left' },");
							}else{
								list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
								list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
								listView.Add("{Field:"+model_Field_Temp.FieldID+", close:false, display: '"+model_Field_Temp.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:80, sortable: false, align: 'left' },");
							};
						}else{
							model_Field_Pic=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="modiuser" && f.IsList==1;});
							if(model_Field_Pic!=null){
								list_FieldList.Add("["+model_Field_Pic.FieldName+"]");
								list_ViewFieldList.Add("a.["+model_Field_Pic.FieldName+"]");
								listView.Add("{Field:"+model_Field_Pic.FieldID+", close:false, display: '"+model_Field_Pic.Description+"', name: '"+model_Field_Pic.FieldName+"',$$||"+model_Field_Pic.FieldID+"||$$width:80, sortable: false, align: 'left' },");
							};
						};
						// The grid shows add and update times with slashes turned into dashes. The
						// "current year-" prefix is removed, so dates from this year show only
						// month, day and time.
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="addtime" && f.IsList==1;});
						if(model_Field_Temp!=null){
							list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
							list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+model_Field_Temp.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:115,noSize:true, sortable: true, align: 'right',process:function(value){var now = new Date();return value.split('/').join('-').replace(now.getFullYear()+'-','');} },");
						};
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="updatetime" && f.IsList==1;});
						if(model_Field_Temp!=null){
							list_ViewFieldList.Add("a.["+model_Field_Temp.FieldName+"]");
							list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							listView.Add("{Field:"+model_Field_Temp.FieldID+", display: '"+model_Field_Temp.Description+"', name: '"+model_Field_Temp.FieldName+"',$$||"+model_Field_Temp.FieldID+"||$$width:115,noSize:true, sortable: true, align: 'right',process:function(value){var now = new Date();return value.split('/').join('-').replace(now.getFullYear()+'-','');} },");
						};
						// In the view list, isaudit is joined with b.[WorkFlowID] through a
						// literal '+'. For posid, the view list selects only the column.
						arrModel_Field_Temp=arrModel_Field.FindAll(delegate(Web.Model.Admin.Content.Model_Field f){ return (f.FieldType=="posid" || f.FieldType=="isaudit") && f.IsList==1;});
						if(arrModel_Field_Temp!=null){
							foreach(Web.Model.Admin.Content.Model_Field field_Temp in arrModel_Field_Temp){
								list_FieldList.Add("["+field_Temp.FieldName+"]");
								//推荐属性增加审核标志
								if(field_Temp.FieldType.Equals("isaudit")){
									list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("",new string[]{
									Base.DataBase.Difference.ToString("","a.["+field_Temp.FieldName+"]"),
									"'+'",
									Base.DataBase.Difference.ToString("","b.[WorkFlowID]")
									}));
									// The width scales with FontSize of the heading: a FontSize of
									// 8 gives 8/4*25 = 50. A disabled field (IsDisable 1) uses the
									// _no variant of the process function.
									listView.Add("{Field:"+field_Temp.FieldID+", display: '"+field_Temp.Description+"', name: '"+field_Temp.FieldName+"',$$||"+field_Temp.FieldID+"||$$width:"+Math.Round(Base.Fun.Fetch.FontSize(field_Temp.Description)/4.0*25.0,0).ToString()+", sortable: true,noSize:true, align: 'center',process:PropertyAuditFun"+(field_Temp.IsDisable==1?"_no":"")+"_"+modelID+"},");
								}else{
									list_ViewFieldList.Add("a.["+field_Temp.FieldName+"]");
									listView.Add("{Field:"+field_Temp.FieldID+", display: '"+field_Temp.Description+"', name: '"+field_Temp.FieldName+"',$$||"+field_Temp.FieldID+"||$$width:"+Math.Round(Base.Fun.Fetch.FontSize(field_Temp.Description)/4.0*25.0,0).ToString()+", sortable: true,noSize:true, align: 'center',process:PropertyFun"+(field_Temp.IsDisable==1?"_no":"")+"_"+modelID+"},");
								};
							};
						};
						// The template field is found whether or not IsList is set. It adds to the
						// two SQL lists but not to the grid; in the view list its value is joined
						// with the class name through the same separator.
						model_Field_Temp=arrModel_Field.Find(delegate(Web.Model.Admin.Content.Model_Field f){ return f.FieldType=="template";});
						if(model_Field_Temp!=null){
							if(Base.DataBase.DataBaseType.GetDataBaseType("VelbeVio").Equals(Base.DataBase.DataBaseType.SqlDataBaseType.Access)){
								list_ViewFieldList.Add("iif("+Base.DataBase.Difference.Ntext_IsNull("VelbeVio","a.["+model_Field_Temp.FieldName+"]",true)+", '',a.["+model_Field_Temp.FieldName+"])+'|$|||||$|'+CSTR(a.$$||ClassName||$$)");
								list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							}else{
								list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
								"(case when "+Base.DataBase.Difference.Ntext_IsNull("VelbeVio","a.["+model_Field_Temp.FieldName+"]",true)+" then '' else a.["+model_Field_Temp.FieldName+"] end)",
								"'|$|||||$|'",
								Base.DataBase.Difference.ToString("VelbeVio","a.$$||ClassName||$$")
								}));
								list_FieldList.Add("["+model_Field_Temp.FieldName+"]");
							};
						}else{
							// With no template field, the plain list gets an empty string literal
							// so that both SQL lists still grow by one entry.
							list_ViewFieldList.Add(Base.DataBase.Difference.SplitJointString("VelbeVio",new string[]{
							"'|$|||||$|'",
							Base.DataBase.Difference.ToString("VelbeVio","a.$$||ClassName||$$")
							}));
							list_FieldList.Add("''");
						};
						// Up to here each listView entry has the same index as its expressions in
						// both SQL lists. The template entry and this management column (Field -1)
						// are both added last, so they also share an index. The reordering below
						// depends on this.
						if(modelTableType.Equals(Web.Model.Admin.Content.Model.TypeEnum.Product)){
							listView.Add("{Field:-1, display: '"+Web.Language.Language.getKeyValue("操作管理")+"', name: 'M',$$||-1||$$width:85,toggle:false,noSize:true, sortable: false, align: 'left',process:FieldFun_"+modelID+" },");
						}else{
							listView.Add("{Field:-1, display: '"+Web.Language.Language.getKeyValue("操作管理")+"', name: 'M',$$||-1||$$width:200,toggle:false,noSize:true, sortable: false, align: 'left',process:FieldFun_"+modelID+" },");
						};
						//扩展字段
						if(Base.Fun.fun.pnumeric(UserId)){
							// The saved view rows are split by IsType: "0" moves columns to the
							// front, "1" sets a width and "2" hides a column.
							Web.BLL.Admin.Content.Model_View bll_model_View=new Web.BLL.Admin.Content.Model_View();
							global::System.Collections.Generic.List<Web.Model.Admin.Content.Model_View> arrModel_View=bll_model_View.ReadList(ListType,Type,ClassID,UserId);
							if(arrModel_View.Count>0){
								global::System.Collections.Generic.List<Web.Model.Admin.Content.Model_View> arrModel_ViewNew;
								//取得另设的字段
								arrModel_ViewNew=arrModel_View.FindAll(delegate(Web.Model.Admin.Content.Model_View v){ return v.IsType=="0";});
								string fieldListView="";
								string fieldListSql="";
								if(arrModel_ViewNew!=null && arrModel_ViewNew.Count>0){
									global::System.Collections.Generic.List<string> tempListListView=new global::System.Collections.Generic.List<string>();
									global::System.Collections.Generic.List<string> tempListListSql=new global::System.Collections.Generic.List<string>();
									global::System.Collections.Generic.List<int> tempListIndex=new global::System.Collections.Generic.List<int>();
									// For each front-placed setting, in saved order, the first
									// grid entry starting with {Field:<id>, is moved out and its
									// index recorded. Blanking the entry means a repeated setting
									// finds nothing the second time, and a setting for an unknown
									// field is ignored.
									foreach(Web.Model.Admin.Content.Model_View model_View_Temp in arrModel_ViewNew){
										for(int i=0;i<listView.Count;i++){
											if(listView[i].ToString().StartsWith("{Field:"+model_View_Temp.Field+",")){
												tempListListView.Add(listView[i]);
												tempListIndex.Add(i);
												listView[i]="";
												break;
											};
										};
									};
									//剩余字段
									for(int i=0;i<listView.Count;i++){
										// The remaining non-blank columns follow in their built
										// order. For example, with columns at indexes 0, 1 and 2
										// and settings for index 2 then 0, the result is 2, 0, 1.
										if(listView[i].ToString().Length>0){
											tempListListView.Add(listView[i]);
										};
									};
									fieldListView=string.Join("",tempListListView.ToArray());
									tempListListView=null;
									//推荐字段
									if(ListType.Equals("0") || ListType.Equals("2")){
										//推荐查询字段
										for(int i=0;i<tempListIndex.Count;i++){
											// The recorded indexes take the SQL expressions from
											// the list that matches ListType, which keeps the
											// select order the same as the grid order. The rest of
											// that list then follows in its built order.
											tempListListSql.Add(list_FieldList[tempListIndex[i]]);
											list_FieldList[tempListIndex[i]]="";
										};
										for(int i=0;i<list_FieldList.Count;i++){
											if(list_FieldList[i].ToString().Length>0){
												tempListListSql.Add(list_FieldList[i]);
											};
										};
									}else{
										//审核字段
										for(int i=0;i<tempListIndex.Count;i++){
											tempListListSql.Add(list_ViewFieldList[tempListIndex[i]]);
											list_ViewFieldList[tempListIndex[i]]="";
										};
										for(int i=0;i<list_ViewFieldList.Count;i++){
											if(list_ViewFieldList[i].ToString().Length>0){
												tempListListSql.Add(list_ViewFieldList[i]);
											};
										};
									};
									fieldListSql=string.Join(",",tempListListSql.ToArray());
									tempListListSql=null;
									tempListIndex=null;
								}else{
									// When no column is moved to the front, the lists are joined
									// in their built order.
									fieldListView=string.Join("",listView.ToArray());
									if(ListType.Equals("0") || ListType.Equals("2")){
										fieldListSql=string.Join(",",list_FieldList.ToArray());
									}else{
										fieldListSql=string.Join(",",list_ViewFieldList.ToArray());
									};
								};
								listView=null;
								list_FieldList=null;
								list_ViewFieldList=null;
								//修改字段
								arrModel_ViewNew=arrModel_View.FindAll(delegate(Web.Model.Admin.Content.Model_View v){ return v.IsType=="1";});
								foreach(Web.Model.Admin.Content.Model_View model_View_Temp in arrModel_ViewNew){
									// In a .NET replacement string $$ stands for one literal $, so
									// "$$$||" writes back the marker unchanged and only the width
									// changes. For example, $$||12||$$width:100, becomes
									// $$||12||$$width:150, for a saved width of 150. The second
									// pattern also replaces a width written as
									// SmallFun('$$$Rnr$$$',$$$$,200).
									fieldListView=global::System.Text.RegularExpressions.Regex.Replace(fieldListView,"\\$\\$\\|\\|"+model_View_Temp.Field+"\\|\\|\\$\\$width:\\d*,",
									"$$$||"+model_View_Temp.Field+"||$$$width:"+model_View_Temp.Width+",");
									fieldListView=global::System.Text.RegularExpressions.Regex.Replace(fieldListView,"\\$\\$\\|\\|"+model_View_Temp.Field+"\\|\\|\\$\\$width:SmallFun\\('\\$\\$\\$Rnr\\$\\$\\$',\\$\\$\\$\\$,200\\),",
									"$$$||"+model_View_Temp.Field+"||$$$width:"+model_View_Temp.Width+",");
								};
								//隐藏字段
								arrModel_ViewNew=arrModel_View.FindAll(delegate(Web.Model.Admin.Content.Model_View v){ return v.IsType=="2";});
								foreach(Web.Model.Admin.Content.Model_View model_View_Temp in arrModel_ViewNew){
									// Hiding puts show:false, in front of the field's marker,
									// which is inside that column's object. Columns are hidden
									// rather than removed, so the SQL list is not changed.
									fieldListView=fieldListView.Replace("$$||"+model_View_Temp.Field+"||$$",
									"show:false,$$||"+model_View_Temp.Field+"||$$");
								};
								if(ListType.Equals("0") || ListType.Equals("2")){
									// The per-user file names join modelID, ListType in brackets,
									// Type, UserId and ClassID. For example, model 3, ListType
									// "1", Type "a", user 5 and class 9 give
									// Field_3_[1]a_5_9View2.yq.
									File.createfile(fieldListView.TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"View1.yq","",0);
									File.createfile(fieldListSql.TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"ViewSql1.yq","",0);
								}else{
									File.createfile(fieldListView.TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"View2.yq","",0);
									File.createfile(fieldListSql.TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"ViewSql2.yq","",0);
								};
							}else{
								// A user with no saved view settings has any per-user files for
								// this list type removed, and no new ones are written.
								if(ListType.Equals("0") || ListType.Equals("2")){
									//删除文件
									File.DelFileNoDir("/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"View1.yq");
									File.DelFileNoDir("/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"ViewSql1.yq");
								}else{
									//删除文件
									File.DelFileNoDir("/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"View2.yq");
									File.DelFileNoDir("/Template/System/Model/Field_"+modelID+"_["+ListType+"]"+Type+"_"+UserId+"_"+ClassID+"ViewSql2.yq");
								};
							};
						}else{
							//写文件
							File.createfile(string.Join("",listView.ToArray()).TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"View.yq","",0);
							// Without a numeric UserId both SQL files are written and ListType is
							// not used. ViewSql1 holds the plain-table list and ViewSql2 holds the
							// joined-view list.
							File.createfile(string.Join(",",list_FieldList.ToArray()).TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"ViewSql1.yq","",0);
							File.createfile(string.Join(",",list_ViewFieldList.ToArray()).TrimEnd(','),Path,"/Template/System/Model/Field_"+modelID+"ViewSql2.yq","",0);
						};
					};
				};
			}catch(Exception err){
				// An exception at any step stops the remaining steps and is only logged, so files
				// deleted earlier may not be written again.
				Base.Error.Error.WriteError(err);
			};
		}
	}
}
