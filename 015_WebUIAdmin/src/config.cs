/*
 * Stores and reads per-field display settings (a closed flag and a caption) for categories and
 * specials, and renders admin HTML for tying a model field to extra categories or specials. Writes
 * go through the instance Add, which updates or inserts a row when a setting differs from the
 * default and deletes it otherwise. The static Add compares posted form values with the current
 * settings and calls the instance Add for each field on one shared database object, then clears
 * the cache entry. Reads go through readListOnCache, which layers enum defaults, type-level rows
 * and class-level rows into a dictionary keyed by enum member name and caches it; the public View*
 * helpers turn one entry into a style, checked attribute, flag or caption. FieldView emits the
 * current list and a search form, SearchFieldView fills in search results, and SaveFieldView
 * stores the posted FieldClassID list.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;

namespace Web.UI.Admin
{
    /// <summary>
    /// Instance members use the shared ConfigBLL field, while static members build their own
    /// Web.BLL.Admin.Config or go through readListOnCache.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Data-access object used by the instance Add, View and ViewName; static code such as the
        /// static Add and SaveFieldView creates a Config instance to reach it.
        /// </summary>
        Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();

        /// <summary>
        /// 添加自定义显示
        /// </summary>
        /// <returns></returns>
        public bool Add(Web.Model.Admin.Config ConfigModel, Base.Conn.Database db)
        {
            bool R = false;

            // A row is kept only when it holds something other than the default: a non-empty Title
            // or IsClose "1". Example: Title "" with IsClose "0" goes to Delete, so readers fall
            // back to the type-level row or the enum default; Title "Price" with IsClose "0" is
            // stored. The caller passes the database object so several calls can share one
            // connection.
            if (ConfigModel.Title.Length > 0 || ConfigModel.IsClose.Equals("1"))
            {
                // Update is tried first, and only a result of 0 leads to Insert; any other result
                // ends the write.
                if (ConfigBLL.Update(ConfigModel, db) == 0)
                {
                    ConfigBLL.Insert(ConfigModel, db);
                }
            }
            else
            {
                ConfigBLL.Delete(ConfigModel, db);
            }
            return R;
        }
        /// <summary>
        /// 添加自定义显示信息
        /// </summary>
        /// <param name="ctModel">栏目分类信息</param>
        /// <param name="cateType">栏目类型</param>
        /// <param name="Type">所属模型0|1</param>
        /// <param name="ClassID">所属栏目ID</param>
        public static void Add(Web.Model.Admin.Category_Type ctModel, int cateType,string Type, string ClassID)
        {
            // A null ctModel is replaced by one with Id "0", so the int.Parse calls and the cache
            // key below use 0 instead of failing; the public View* helpers have no such guard.
            if (ctModel == null)
            {
                ctModel = new Web.Model.Admin.Category_Type();
                ctModel.Id = "0";
            }
            
            // One database object serves every cfbll.Add call below and is disposed only after all
            // writes, just before the cache entry is cleared.
            Base.Conn.Database db = new Base.Conn.Database(true);
            // cfbll is needed because the two-argument Add is an instance method using the
            // ConfigBLL field. ConfigModel is a single object reused and changed for every field,
            // with Type and ClassID staying fixed throughout.
            Web.UI.Admin.Config cfbll = new Web.UI.Admin.Config();
            Web.Model.Admin.Config ConfigModel = new Web.Model.Admin.Config();

            ConfigModel.Type = Type;
            ConfigModel.ClassID = ClassID;
            // The title field is not switched from the form: its IsClose is fixed at "0" and
            // FieldID -100 marks it. The built-in fields that follow use the fixed ids -100 to
            // -107 in order, each paired with its ConfigField member in the ViewConfig call.
            ConfigModel.IsClose = "0";
            ConfigModel.FieldID = "-100";

            // ViewConfig reads the merged setting through the cache, which is not cleared until
            // the end, so every comparison in this method sees the state from before this save.
            // The old Title is carried over because the built-in fields have no posted caption.
            Model.Admin.Config cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Title);
            ConfigModel.Title = cfOld.Title;

            //标题
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                // A write happens only when the flag changed. Example: stored IsClose "1" and new
                // "0" calls Add with the old Title; if that Title is empty, Add deletes the row
                // instead of storing it.
                cfbll.Add(ConfigModel, db);
            }

            //缩略图
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_2"));
            // IsClose was just set from the posted View_2 value through IsZero; the same steps
            // repeat below for View_3 to View_8 with FieldID -102 to -107.
            ConfigModel.FieldID = "-101";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Thumb);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }

            //外部链接
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_3"));
            ConfigModel.FieldID = "-102";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Outlink);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }

            //作者
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_4"));
            ConfigModel.FieldID = "-103";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Author);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }

            //来源
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_5"));
            ConfigModel.FieldID = "-104";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Source);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }

            //设计师
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_6"));
            ConfigModel.FieldID = "-105";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Designer);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }

            //录入员
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_7"));
            ConfigModel.FieldID = "-106";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Import);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }

            //责任编辑
            ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_8"));
            ConfigModel.FieldID = "-107";
            cfOld = ViewConfig(int.Parse(ctModel.Id), cateType, Type, ClassID, Model.Admin.ConfigField.Text_Editor);
            ConfigModel.Title = cfOld.Title;
            if (cfOld.IsClose != ConfigModel.IsClose)
            {
                cfbll.Add(ConfigModel, db);
            }


            // Second pass over every other entry of the merged set; the dictionary comes from the
            // same cache key, still untouched by the writes above.
            Dictionary<string, Model.Admin.Config> cfmodel = readListOnCache(int.Parse(ctModel.Id), cateType, Type, ClassID);
            foreach (string key in cfmodel.Keys)
            {
                // FieldID above -100 skips the built-in -100 to -107 entries handled above, so
                // within these two passes each built-in is written at most once.
                if (int.Parse(cfmodel[key].FieldID) > -100)
                {
                    ConfigModel.FieldID = cfmodel[key].FieldID;
                    // FieldID -1 is forced open; every other field takes its flag from
                    // Category_Field_{id} and its caption from Category_FieldName_{id}. Example:
                    // FieldID "5" reads Category_Field_5 and Category_FieldName_5.
                    ConfigModel.IsClose = ConfigModel.FieldID.Equals("-1") ? "0" : Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_" + ConfigModel.FieldID));
                    ConfigModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_" + ConfigModel.FieldID));
                    // Written when either the flag or the caption differs from the merged value;
                    // Add then chooses between update-or-insert and delete.
                    if (ConfigModel.IsClose != cfmodel[key].IsClose || ConfigModel.Title != cfmodel[key].Title)
                    {
                        cfbll.Add(ConfigModel, db);
                    }
                }
            }
            {
                //自定义字段
                string tblName = "";
                // Custom model fields: Type "0" selects the Category table name and "1" the
                // Special table name; any other Type leaves tblName empty.
                if (Type.Equals("0"))
                {
                    tblName = Web.UI.Admin.Content.Model.GetTableName("Category");
                }
                else if (Type.Equals("1"))
                {
                    tblName = Web.UI.Admin.Content.Model.GetTableName("Special");
                }
                // The custom-field block runs only when tblName passes pnumeric.
                if (Base.Fun.fun.pnumeric(tblName))
                {
                    // Keeps fields that are system fields or not disabled, and drops the id,
                    // adduser, modiuser and updatetime field types, which get no display setting
                    // here.
                    List<Model.Admin.Content.Model_Field> flist = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(tblName,
                        f => (f.IsSys==1 || f.IsDisable==0) && f.FieldType!="id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime");

                    foreach (Model.Admin.Content.Model_Field f in flist)
                    {
                        // Custom fields read the _60_ posted names. Unlike the passes above, each
                        // listed field is written with no comparison to the stored value, leaving
                        // Add to update, insert or delete each one.
                        ConfigModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_60_" + f.FieldID));
                        ConfigModel.FieldID = f.FieldID;
                        ConfigModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_60_" + f.FieldID));
                        cfbll.Add(ConfigModel, db);

                    }
                    flist = null;
                }
                // The cache entry is cleared only after the database object is disposed, so the
                // next readListOnCache call for this key rebuilds the set from the stored rows.
                db.Dispose();
                Base.Cache.Cache cache = new Base.Cache.Cache();
                cache.clear("cateConfig_" + ctModel.Id + "_"+cateType.ToString() + "_" + Type + "_" + ClassID);
                cache.Dispose();
            }
        }
        /// <summary>
        /// 0格式化默认自定义配置控件集合
        /// </summary>
        /// <returns></returns>
        static Dictionary<string, Model.Admin.Config> readListEnum()
        {
            // Builds the default set: one entry per ConfigField member, keyed by member name, with
            // IsClose "0" and a Title from the language table looked up by the member's
            // Description text.
            Dictionary<string, Model.Admin.Config> cfset = new Dictionary<string, Model.Admin.Config>();
            Type type = typeof(Model.Admin.ConfigField);
            
            Array array = Enum.GetValues(type);
            for (int i = 0; i < array.LongLength; i++)
            {
                Model.Admin.ConfigField value = (Model.Admin.ConfigField)array.GetValue(i);
                global::System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

                //因为枚举是继承自Enum类，所以FieldInfo.GetCustomAttributes实际调用的是Enum.GetCustomAttributes
                object[] attrs = fi.GetCustomAttributes(false);
                // Each member needs an attribute at index 0 that is a DescriptionAttribute; a
                // member with no attribute makes attrs[0] throw, and a different first attribute
                // makes the cast throw.
                global::System.ComponentModel.DescriptionAttribute dna =
                    (global::System.ComponentModel.DescriptionAttribute)attrs[0];
                Model.Admin.Config cf = new Model.Admin.Config();
                // FieldID holds the member's integer value as text, e.g. a member with value 7
                // gives "7", which is how readListOnCache later matches stored rows back to names
                // with int.Parse.
                cf.FieldID = ((int)value).ToString();
                cf.IsClose = "0";
                cf.Title = Web.Language.Language.getKeyValue(dna.Description);
                cfset.Add(Enum.GetName(typeof(Model.Admin.ConfigField), value), cf);
            }
            return cfset;
        }
        /// <summary>
        /// 读取配置界面中字段
        /// </summary>
        /// <param name="Type">0|类型中字段|1 栏目中字段</param>
        /// <returns></returns>
        static Dictionary<string, Model.Admin.Config> readListOnCache(int cateTypeId, int cateType, string Type, string ClassId)
        {
            // A local data-access object, since this static method cannot use the instance field.
            Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();
            Dictionary<string, Model.Admin.Config> cfset = new Dictionary<string, Model.Admin.Config>();
            Base.Cache.Cache cache = new Base.Cache.Cache();
            // The key joins all four arguments, e.g. cateTypeId 3, cateType 1, Type "0" and
            // ClassId "12" give cateConfig_3_1_0_12; the static Add clears a key of the same shape
            // after saving.
            object data = cache.GetObject("cateConfig_" + cateTypeId.ToString() + "_" + cateType.ToString() + "_" + Type + "_" + ClassId);
            if (data == null)
            {
                // On a miss the set starts from the enum defaults, so every member has an entry;
                // the later layers only replace entries and add no keys.
                cfset = readListEnum();

                if (cateType >= 0)
                {
                    // Type-level rows are read with both ids negated, e.g. cateTypeId 3 and
                    // cateType 1 read ReadList("-3", "-1"); a cateType below 0 skips this layer.
                    List<Model.Admin.Config> cflist = ConfigBLL.ReadList((-cateTypeId).ToString(), (-cateType).ToString());
                    foreach (Model.Admin.Config  cf in cflist)
                    {
                        // A stored FieldID must parse as an integer or int.Parse throws; a value
                        // with no named member gives a null name and the row is ignored.
                        Model.Admin.ConfigField e = (Model.Admin.ConfigField)int.Parse(cf.FieldID);
                        string name = Enum.GetName(typeof(Model.Admin.ConfigField), e);
                        if (name != null && cfset.ContainsKey(name))
                        {
                            cfset[name] = cf;
                        }
                    }
                }
                if (Base.Fun.fun.pnumeric(ClassId))
                {
                    // Class-level rows are applied after type-level rows, so for the same field
                    // they override it. Example: a type row closes Text_Thumb and a class row
                    // opens it; the set ends with it open.
                    List<Model.Admin.Config> cflist = ConfigBLL.ReadList(Type, ClassId);
                    foreach (Model.Admin.Config cf in cflist)
                    {
                        Model.Admin.ConfigField e = (Model.Admin.ConfigField)int.Parse(cf.FieldID);
                        string name = Enum.GetName(typeof(Model.Admin.ConfigField), e);
                        if (name != null && cfset.ContainsKey(name))
                        {
                            cfset[name] = cf;
                        }
                    }
                }
                // This three-argument GetObject call hands the built set and the number 10 to the
                // cache under the same key; the else branch takes whatever GetObject later returns
                // for that key.
                cache.GetObject("cateConfig_" + cateTypeId.ToString() + "_" + cateType.ToString() + "_" + Type + "_" + ClassId, cfset,10);
            }
            else
            {
                cfset = data as Dictionary<string, Model.Admin.Config>;
            }
            return cfset;
        }
        /// <summary>
        /// 获取ID号对应配置基本信息
        /// </summary>
        /// <param name="cateTypeId">模板类型|0</param>
        /// <param name="cateType">父级的栏目类型|合并列表类型</param>
        /// <param name="Type">站点类型</param>
        /// <param name="ClassId">栏目或专题ID</param>
        /// <param name="cfEnum">显示控件ID</param>
        /// <returns></returns>
        static Model.Admin.Config ViewConfig(int cateTypeId, int cateType, string Type, string ClassId, Model.Admin.ConfigField cfEnum)
        {
            // Looks up one field in the merged set. The fallback object, closed with an empty
            // Title, is returned only when the name is missing; a found entry is the dictionary's
            // own object, carrying its own Type and ClassID rather than the arguments.
            Dictionary<string, Model.Admin.Config> cfset = readListOnCache(cateTypeId, cateType, Type, ClassId);

            // cfEnum must be a named member: for an unnamed value GetName returns null, and
            // ContainsKey(null) throws ArgumentNullException.
            string name = Enum.GetName(typeof(Model.Admin.ConfigField), cfEnum);
            Model.Admin.Config cf = new Model.Admin.Config();
            cf.Type = Type;
            cf.ClassID = ClassId;
            cf.IsClose = "1";
            cf.Title = "";
            if (cfset.ContainsKey(name))
            {
                cf = cfset[name];
            }
            return cf;
        }
        /// <summary>
        /// 显示配置中是否选中
        /// </summary>
        /// <param name="Type">站点</param>
        /// <param name="ClassId">栏目或专题ID</param>
        /// <param name="cfEnum">自定义显示使用的列</param>
        /// <returns></returns>
        public static string ViewConfigDisplay(Web.Model.Admin.Category_Type ctModel, int cateType, string Type, string ClassId, Model.Admin.ConfigField cfEnum,bool isStyle=true)
        {
            // Same lookup as ViewConfig, but ctModel must be non-null with a numeric Id, because
            // int.Parse runs here without the null guard the static Add has.
            Dictionary<string, Model.Admin.Config> cfset = readListOnCache(int.Parse(ctModel.Id), cateType, Type, ClassId);

            string name = Enum.GetName(typeof(Model.Admin.ConfigField), cfEnum);
            Model.Admin.Config cf = new Model.Admin.Config();
            cf.Type = Type;
            cf.ClassID = ClassId;
            cf.IsClose = "1";
            cf.Title = "";
            if (cfset.ContainsKey(name))
            {
                cf = cfset[name];
            }
            string s = "";
            // A closed field yields display:none. Example: IsClose "1" with isStyle true returns '
            // style="display:none"', with isStyle false the bare 'display:none'; IsClose "0"
            // returns an empty string either way.
            if (cf.IsClose == "1")
            {
                s = "display:none";
            }
            if (isStyle && !string.IsNullOrEmpty(s))
            {
                s = " style=\"" + s + "\"";
            }
            return s;
        }
        /// <summary>
        /// 显示配置中是否选中
        /// </summary>
        /// <param name="Type">站点0|1</param>
        /// <param name="ClassId">栏目或专题ID</param>
        /// <param name="cfEnum">列名称|栏目类型ID</param>
        /// <returns></returns>
        public static string ViewConfigChecked(Web.Model.Admin.Category_Type ctModel, int cateType, string Type, string ClassId, Model.Admin.ConfigField cfEnum)
        {
            // Same lookup as ViewConfigDisplay; the checked attribute is emitted for IsClose "1",
            // so a ticked box in the form marks the field as closed.
            Dictionary<string, Model.Admin.Config> cfset = readListOnCache(int.Parse(ctModel.Id), cateType, Type, ClassId);

            string name = Enum.GetName(typeof(Model.Admin.ConfigField), cfEnum);
            Model.Admin.Config cf = new Model.Admin.Config();
            cf.Type = Type;
            cf.ClassID = ClassId;
            cf.IsClose = "1";
            cf.Title = "";
            if (cfset.ContainsKey(name))
            {
                cf = cfset[name];
            }
            string s = "";
            if (cf.IsClose == "1")
            {
                s = " checked=\"checked\"";
            }
            return s;
        }
        /// <summary>
        /// 显示配置中关闭值
        /// </summary>
        /// <param name="Type">站点</param>
        /// <param name="ClassId">栏目或专题ID</param>
        /// <param name="cfEnum">列名称|栏目类型ID</param>
        /// <returns></returns>
        public static string ViewConfigCloseValue(Web.Model.Admin.Category_Type ctModel, int cateType, string Type, string ClassId, Model.Admin.ConfigField cfEnum)
        {
            // Returns the raw flag, which is "1" when the name is missing from the set.
            Dictionary<string, Model.Admin.Config> cfset = readListOnCache(int.Parse(ctModel.Id), cateType, Type, ClassId);

            string name = Enum.GetName(typeof(Model.Admin.ConfigField), cfEnum);
            Model.Admin.Config cf = new Model.Admin.Config();
            cf.Type = Type;
            cf.ClassID = ClassId;
            cf.IsClose = "1";
            cf.Title = "";
            if (cfset.ContainsKey(name))
            {
                cf = cfset[name];
            }
            return cf.IsClose;
        }
        public static string ViewConfigName(Web.Model.Admin.Category_Type ctModel, int cateType, string Type, string ClassId, Model.Admin.ConfigField cfEnum)
        {
            // Same lookup, then the stored caption is used as a format string with ctModel.title
            // as {0}. Example: Title "{0} photo" with title "News" gives "News photo"; a stray
            // brace in Title makes string.Format throw FormatException, and a missing entry gives
            // an empty string.
            Dictionary<string, Model.Admin.Config> cfset = readListOnCache(int.Parse(ctModel.Id), cateType, Type, ClassId);

            string name = Enum.GetName(typeof(Model.Admin.ConfigField), cfEnum);
            Model.Admin.Config cf = new Model.Admin.Config();
            cf.Type = Type;
            cf.ClassID = ClassId;
            cf.IsClose = "1";
            cf.Title = "";
            if (cfset.ContainsKey(name))
            {
                cf = cfset[name];
            }
            return string.Format(cf.Title,ctModel.title);
        }
        /// <summary>
        /// 显示自定义字段信息
        /// </summary>
        /// <param name="ConfigModel">字段ID和栏目ID及显示类型</param>
        /// <returns></returns>
        public Web.Model.Admin.Config View(Web.Model.Admin.Config ConfigModel)
        {
            // IsClose and Title are reset before the read, so when ClassID fails pnumeric, FieldID
            // fails IsNumeric, or Read returns null, the caller gets an open field with an empty
            // caption. The passed object itself is changed and returned.
            ConfigModel.IsClose = "0";
            ConfigModel.Title = "";
            if (Base.Fun.fun.pnumeric(ConfigModel.ClassID) && Base.Fun.fun.IsNumeric(ConfigModel.FieldID))
            {
                Web.Model.Admin.Config cm = ConfigBLL.Read(ConfigModel);
                if (cm != null)
                {
                    ConfigModel.IsClose = cm.IsClose;
                    ConfigModel.Title = cm.Title;
                }
            }
            return ConfigModel;
        }

        public string ViewName(Web.Model.Admin.Config ConfigModel,string fielID,string defaultName)
        {
            // A null model is replaced by a new one. FieldID and Title are overwritten on the
            // caller's object, Title starting as defaultName; a stored caption replaces it only
            // when non-empty, so an empty stored Title still yields defaultName.
            ConfigModel = ConfigModel ?? new Web.Model.Admin.Config();
            ConfigModel.Title = defaultName;
            ConfigModel.FieldID = fielID;
            if (Base.Fun.fun.pnumeric(ConfigModel.ClassID) && Base.Fun.fun.IsNumeric(ConfigModel.FieldID))
            {
                Web.Model.Admin.Config cm = ConfigBLL.Read(ConfigModel);
                if (cm != null && !string.IsNullOrEmpty(cm.Title))
                {
                    ConfigModel.Title = cm.Title;
                }
            }
            return ConfigModel.Title;
        }
        public static List<Model.Admin.Content.Model_Name> View(string ClassID, string Type)
        {
            // Returns an empty list when ClassID fails pnumeric, otherwise ReadList with "0" as
            // its third argument; ViewFieldID makes the same call with "1".
            List<Model.Admin.Content.Model_Name> List = new List<Model.Admin.Content.Model_Name>();
            DataTable dt = new DataTable();
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.Config config = new Web.BLL.Admin.Config();
                List = config.ReadList(Type, ClassID, "0");
            }
            return List;
        }
        /// <summary>
        /// 查看字段额外关联专题或栏目
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static string ViewFieldID(string ClassID, string Type)
        {
            // Joins the FieldID of each returned item with commas, e.g. FieldIDs 5 and 9 give
            // "5,9"; no items give an empty string, and TrimEnd drops only the trailing comma.
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Config config = new Web.BLL.Admin.Config();
            List<Model.Admin.Content.Model_Name> nlist = config.ReadList(Type, ClassID, "1");
            foreach (Model.Admin.Content.Model_Name item in nlist)
            {
                sb.Append(item.FieldID+",");
            }
            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 复制字段关联栏目专题
        /// </summary>
        /// <param name="SourceClassID"></param>
        /// <param name="TargetClassID"></param>
        /// <param name="Type"></param>
        public static void CopyAdd(string SourceClassID, string TargetClassID,string Type)
        {
            // Passes straight through to the data layer's CopyAdd with the same arguments.
            Web.BLL.Admin.Config config = new Web.BLL.Admin.Config();
            config.CopyAdd(SourceClassID, TargetClassID, Type);
        }
        //
        //返回值1：加字段额外栏目跳转保存
        //
        public static string SaveFieldView(string modelID,string FieldID)
        {
            Web.BLL.Admin.Config config = new Web.BLL.Admin.Config();
            // Type "0" when the model's table name is category in any letter case, "1" otherwise;
            // SearchFieldView and FieldView use the same rule to choose between Category and
            // Special.
            string type = "0";
            if (!Web.UI.Admin.Content.Model.GetModelTableName(modelID).ToLower().Equals("category"))
            {
                type = "1";
            }
            string returnVal = "";
            // FieldClassID is the name of the hidden inputs emitted by FieldView and
            // SearchFieldView, one per listed category or special.
            string classList = Base.Fun.Fetch.getpost("FieldClassID");
            if (!string.IsNullOrEmpty(classList))
            {
                // config.Delete runs with the type, the posted list and FieldID before any write,
                // so the writes below follow it. The rows then written are for the classes that
                // ReadNoClassIDList or ReadNoSpecialIDList returns for that list.
                config.Delete(type, classList, FieldID);
                //额外添加栏目
                List<Model.Admin.CategorySpecialClassID> flist = new List<Model.Admin.CategorySpecialClassID>();
                 DataTable dt = new DataTable();
                if (type.Equals("0"))
                {
                    Web.BLL.Admin.Category category = new Web.BLL.Admin.Category();
                    flist = category.ReadNoClassIDList(classList);
                }
                else
                {
                    Web.BLL.Admin.Special special = new Web.BLL.Admin.Special();
                    flist = special.ReadNoSpecialIDList(classList);
                }
                if (flist.Count > 0)
                {
                    Model.Admin.Config ConfigModel = new Model.Admin.Config();
                    ConfigModel.FieldID = FieldID;
                    // Each returned class gets IsClose "1" with an empty Title, so through Add
                    // every write takes the update-or-insert path and none is a delete. All writes
                    // share one database object, which is disposed after the loop.
                    ConfigModel.IsClose = "1";
                    ConfigModel.Type = type;
                    ConfigModel.Title = "";
                    Web.UI.Admin.Config cfbll = new Config();
                    Base.Conn.Database db = new Base.Conn.Database(true);
                    foreach (Model.Admin.CategorySpecialClassID item in flist)
                    {
                        ConfigModel.ClassID = item.ClassID;
                        cfbll.Add(ConfigModel, db);
                    }
                    db.Dispose();
                }

                dt.Dispose();
            }
            else if (Web.UI.Admin.Content.Model_Field.SetIsDisable(modelID, FieldID))
            {
                // Reached only when no FieldClassID was posted and SetIsDisable returns true. The
                // script reloads the #flex1 grid, and JavaScriptStringEncode keeps FieldID inside
                // the quoted JS string; in every other case the return value is empty.
                returnVal = "<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + HttpUtility.JavaScriptStringEncode(FieldID) + "');</script>";
            }
            return returnVal;
        }
        /// <summary>
        /// 搜索字段额外关联栏目专题端
        /// </summary>
        /// <param name="modelID"></param>
        /// <param name="FieldID"></param>
        /// <returns></returns>
        public static string SearchFieldView(string modelID, string FieldID)
        {
            // Filters come from the request: DepthNum, ParentID, ClassID, ClassName and InClass
            // match the inputs in FieldView's search tab, and FieldClassID carries the ids already
            // in the list.
            StringBuilder s = new StringBuilder();
            string DepthNum = Base.Fun.Fetch.getpost("DepthNum");
            string ParentID = Base.Fun.Fetch.getpost("ParentID");
            string ClassID = Base.Fun.Fetch.getpost("ClassID");
            string ClassName = Base.Fun.Fetch.getpost("ClassName");
            string FieldClassID = Base.Fun.Fetch.getpost("FieldClassID");
            string InClass = Base.Fun.Fetch.getpost("InClass");
            if (!Web.UI.Admin.Content.Model.GetModelTableName(modelID).ToLower().Equals("category"))
            {
                Web.BLL.Admin.Special special = new Web.BLL.Admin.Special();
                List<Model.Admin.Special> list = special.ReadSpecialList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
                // Output is a scrolling ul; each li holds a hidden FieldClassID input, so a later
                // form post includes it.
                s.Append("<div style=\"height:255px;overflow:auto;clear:both;\"><ul style=\"clear:both;\">");
                if (list.Count > 0)
                {
                    // Full list of specials, used only to build each row's ancestor path.
                    List<Model.Admin.Special> alist = special.ReadAllBasicList();
                    foreach (Model.Admin.Special Stable in list)
                    {

                        s.Append("<li class=\"Depth_" + Stable.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + Stable.SpecialId + "\" Name=\"FieldClassID\"\"><span style=\"float:right;\">");
                        // Membership test with commas on both sides, e.g. FieldClassID "3,12"
                        // becomes ",3,12,", which contains ",3," and ",12," but not ",1,".
                        if (("," + FieldClassID + ",").Contains("," + Stable.SpecialId + ","))
                        {
                            // Items already in the list get a remove link that also clicks the
                            // matching Model_FieldUserList_Li{id} link in the current list; the OK
                            // button is removed once #Model_FieldUserAdd holds no links.
                            s.Append("<a href=\"\" title=\"" + Web.Language.Language.getKeyValue("移除并从包含中移除自己") + "\" onclick=\"$(this).parent().parent().remove();$('#Model_FieldUserList_Li" + Stable.SpecialId + "').find('a').trigger('click');if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/delete.png\" ");
                        }
                        else
                        {
                            // The add link toggles. A first click swaps its icon to delete.png,
                            // moves the li to the top of #Model_FieldUserList and calls
                            // FirefoxDisabled with '1' for that depth's button. A second click,
                            // detected by the delete.png icon, removes the li and calls
                            // FirefoxDisabled without it once no item of that depth remains.
                            s.Append("<a href=\"\" title=\"" + Web.Language.Language.getKeyValue("添加此栏目到包含中") + "\" onclick=\"if($(this).find('img').attr('src').indexOf('delete.png')!=-1){$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + Stable.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + Stable.Depth + "');}}else{$(this).find('img').attr('src','images/icon/delete.png');$('#Model_FieldUserList').prepend($(this).parent().parent());FirefoxDisabled('Depth_Button_" + Stable.Depth + "','1');}if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/addNew.png\" ");
                        }
                        s.Append("style=\"width:16px;height:16px;middle-valign:center;\"></a></span>");
                        s.Append("<span style=\"color:#c0c0c0;\">");
                        // Ancestors are the entries whose id appears in ParentPath, and the
                        // appended comma lets the last id match, e.g. ParentPath ",1,4" becomes
                        // ",1,4," and matches ids 1 and 4 but not 14. Names come out in alist
                        // order, not path order.
                        List<Model.Admin.Special> flist = alist.FindAll(sp => (Stable.ParentPath + ",").Contains("," + sp.SpecialId + ","));
                        foreach (Model.Admin.Special itemSp in flist)
                        {
                            s.Append(itemSp.SpecialName+"&nbsp;>>>&nbsp;");
                        }
                        s.Append("</span>");
                        s.Append(Stable.SpecialName);
                        s.Append("</li>");
                    }
                }
                else
                {
                    s.Append("<li>" + Web.Language.Language.getKeyValue("未找到相关记录") + "</li>");
                }
                s.Append("</ul></div>");
                // The run-all button appears only when there are results; it clicks every link in
                // #Model_FieldUserAdd, then removes itself.
                if (list.Count > 0)
                {
                    s.Append("<div style=\"height:3px;clear:both;padding-left:500px;padding-top:5px;\"><input type=\"button\" id=\"Depth_Button_Ok\" onclick=\"$('#Model_FieldUserAdd').find('a').trigger('click');$('#Depth_Button_Ok').remove();\" value=\""+Web.Language.Language.getKeyValue("执行全部操作")+"\"></div>");
                }
            }
            else
            {
                Web.BLL.Admin.Category category = new Web.BLL.Admin.Category();
                // The category branch mirrors the special branch, except that ReadAllBasicList
                // takes the site cache time.
                List<Model.Admin.Category> list = category.ReadCategoryList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
                s.Append("<div style=\"height:255px;overflow:auto;clear:both;\"><ul style=\"clear:both;\">");
                if (list.Count > 0)
                {
                    List<Model.Admin.Category> clist = category.ReadAllBasicList(Web.UI.Admin.System.SiteInfo.CacheTime);
                    foreach (Model.Admin.Category cTable in list)
                    {
                        s.Append("<li class=\"Depth_" + cTable.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + cTable.ClassId + "\" Name=\"FieldClassID\"\"><span style=\"float:right;\">");
                        if (("," + FieldClassID + ",").Contains("," + cTable.ClassId + ","))
                        {
                            s.Append("<a href=\"\" title=\"" + Web.Language.Language.getKeyValue("移除并从包含中移除自己") + "\" onclick=\"$(this).parent().parent().remove();$('#Model_FieldUserList_Li" + cTable.ClassId + "').find('a').trigger('click');if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/delete.png\" ");
                        }
                        else
                        {
                            s.Append("<a href=\"\" title=\"" + Web.Language.Language.getKeyValue("添加此栏目到包含中") + "\" onclick=\"if($(this).find('img').attr('src').indexOf('delete.png')!=-1){$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + cTable.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + cTable.Depth + "');}}else{$(this).find('img').attr('src','images/icon/delete.png');$('#Model_FieldUserList').prepend($(this).parent().parent());FirefoxDisabled('Depth_Button_" + cTable.Depth + "','1');}if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/addNew.png\" ");
                        }
                        List<Model.Admin.Category> flist = clist.FindAll(c1 => (cTable.ParentPath + ",").Contains("," + c1.ClassId + ","));
                        s.Append("style=\"width:16px;height:16px;middle-valign:center;\"></a></span>");
                        s.Append("<span style=\"color:#c0c0c0;\">");
                        foreach (Model.Admin.Category itemC1 in flist)
                        {
                            s.Append(itemC1.ClassName+"&nbsp;>>>&nbsp;");
                        }
                        s.Append("</span>");
                        s.Append(cTable.ClassName);
                        s.Append("</li>");
                    }
                }
                else
                {
                    s.Append("<li>" + Web.Language.Language.getKeyValue("未找到相关记录") + "</li>");
                }
                s.Append("</ul></div>");
                if (list.Count > 0)
                {
                    s.Append("<div style=\"height:3px;clear:both;padding-left:500px;padding-top:5px;\"><input type=\"button\" id=\"Depth_Button_Ok\" onclick=\"$('#Model_FieldUserAdd').find('a').trigger('click');$('#Depth_Button_Ok').remove();\" value=\"" + Web.Language.Language.getKeyValue("执行全部操作") + "\"></div>");
                }
            }
            return s.ToString();
        }
        public static string FieldView(string modelID, string FieldID)
        {
            string type = "0";
            if (!Web.UI.Admin.Content.Model.GetModelTableName(modelID).ToLower().Equals("category"))
            {
                type = "1";
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"tab_container\">");
            sb.Append("<div style=\"height:470px;\" id=\"tabList1\" class=\"tab_contentList\">");
            // Depth is the maximum depth; the level buttons, the FirefoxDisabled calls and the
            // search options each run from 0 through Depth, giving Depth + 1 levels.
            int Depth = 0;

            if (type.Equals("0"))
            {
                Web.BLL.Admin.Category category = new Web.BLL.Admin.Category();
                Depth = category.GetMaxDepth();
                sb.Append("<div class=\"Tgnk\" style=\"border-left:0px;border-right:0px;\"><div style=\"clear:both;\" class=\"gnANk\"><div style=\"float:left;padding-top:5px;\">" + Web.Language.Language.getKeyValue("删除整级") + "：</div>");
                for (int i = 0; i <= Depth; i++)
                {
                    // Each level button removes every item with class Depth_{i} from
                    // #Model_FieldUser, then calls FirefoxDisabled on itself.
                    sb.Append("<input type=\"button\" icon=\"icon-del\" id=\"Depth_Button_" + i + "\" onclick=\"$('#Model_FieldUser').find('.Depth_" + i + "').remove();FirefoxDisabled('Depth_Button_" + i + "');\" value=\"" + string.Format(Web.Language.Language.getKeyValue("[{0}]级"), (i + 1).ToString()) + "\">");
                }
                sb.Append("</div></div>");
                sb.Append("<div style=\"height:428px;overflow:auto;clear:both;\"><ul style=\"clear:both;\" id=\"Model_FieldUserList\">");
                // Lists the categories currently tied to this field; each li gets the id
                // Model_FieldUserList_Li{ClassId}, which the remove links from SearchFieldView
                // target.
                List<Model.Admin.Category> clist = category.ReadCategoryListOnConfig(type, FieldID);
                List<Model.Admin.Category> dlist = category.ReadAllBasicList(Web.UI.Admin.System.SiteInfo.CacheTime);
                // dd collects each depth seen once, e.g. items at depths 0, 2, 2 give ",0,2".
                string dd = "";
                foreach (Model.Admin.Category ct in clist)
                {
                    if (!("," + dd + ",").Contains("," + ct.Depth + ","))
                    {
                        dd = dd + "," + ct.Depth;
                    }
                    sb.Append("<li id=\"Model_FieldUserList_Li" + ct.ClassId + "\" class=\"Depth_" + ct.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + ct.ClassId + "\" Name=\"FieldClassID\"><span style=\"float:right;\"><a href=\"\" title=\"" + Web.Language.Language.getKeyValue("移除此栏目") + "\" onclick=\"$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + ct.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + ct.Depth + "');}return false;\"><img src=\"images/icon/delete.png\" style=\"width:16px;height:16px;middle-valign:center;\"></a></span>");
                    List<Model.Admin.Category> flist = dlist.FindAll(c1 => (ct.ParentPath + ",").Contains("," + c1.ClassId + ","));
                    sb.Append("<span style=\"color:#c0c0c0;\">");
                    foreach (Model.Admin.Category ct1 in flist)
                    {
                        sb.Append(ct1.ClassName + "&nbsp;>>>&nbsp;");
                    }
                    sb.Append("</span>");
                    sb.Append(ct.ClassName);
                    sb.Append("</li>");
                }
                sb.Append("</ul></div>");
                sb.Append("<script type=\"text/javascript\">");
                // Levels with no listed item get FirefoxDisabled called on their button at load;
                // with Depth 2 and dd ",0,2", only Depth_Button_1 gets the call.
                for (int i = 0; i <= Depth; i++)
                {
                    if (!("," + dd + ",").Contains("," + i + ","))
                    {
                        sb.Append("FirefoxDisabled('Depth_Button_" + i + "');");
                    }
                }
                sb.Append("</script>");

            }
            else
            {
                // The special branch repeats the category layout, using ReadSpecialListOnConfig
                // and the full special list.
                Web.BLL.Admin.Special special = new Web.BLL.Admin.Special();
                Depth = special.GetMaxDepth();
                sb.Append("<div class=\"Tgnk\" style=\"border-left:0px;border-right:0px;\"><div style=\"clear:both;\" class=\"gnANk\">");
                for (int i = 0; i <= Depth; i++)
                {
                    sb.Append("<input type=\"button\" icon=\"icon-del\" id=\"Depth_Button_" + i + "\" onclick=\"$('#Model_FieldUser').find('.Depth_" + i + "').remove();FirefoxDisabled('Depth_Button_" + i + "');\" value=\"" + string.Format(Web.Language.Language.getKeyValue("删除[{0}]级"), (i + 1).ToString()) + "\">");
                }
                sb.Append("</div></div>");
                sb.Append("<div style=\"height:428px;overflow:auto;clear:both;\"><ul style=\"clear:both;\" id=\"Model_FieldUserList\">");

                List<Model.Admin.Special> slist = special.ReadSpecialListOnConfig(type, FieldID);
                List<Model.Admin.Special> dlist = special.ReadAllBasicList();
                string dd = "";
                foreach (Model.Admin.Special Stable in slist)
                {
                    if (!("," + dd + ",").Contains("," + Stable.Depth + ","))
                    {
                        dd = dd + "," + Stable.Depth;
                    }
                    sb.Append("<li id=\"Model_FieldUserList_Li" + Stable.SpecialId + "\"  class=\"Depth_" + Stable.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + Stable.SpecialId + "\" Name=\"FieldClassID\"><span style=\"float:right;\"><a href=\"\" title=\"" + Web.Language.Language.getKeyValue("移除此栏目") + "\" onclick=\"$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + Stable.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + Stable.Depth + "');}return false;\"><img src=\"images/icon/delete.png\" style=\"width:16px;height:16px;middle-valign:center;\"></a></span>");
                    sb.Append("<span style=\"color:#c0c0c0;\">");
                    List<Model.Admin.Special> flist = dlist.FindAll(s1 => (Stable.ParentPath + ",").Contains("," + s1.SpecialId + ","));
                    foreach (Model.Admin.Special ct1 in flist)
                    {
                        sb.Append(ct1.SpecialName + "&nbsp;>>>&nbsp;");
                    }
                    sb.Append("</span>");
                    sb.Append(Stable.SpecialName);
                    sb.Append("</li>");
                }
                sb.Append("</ul></div>");
                sb.Append("<script type=\"text/javascript\">");
                for (int i = 0; i <= Depth; i++)
                {
                    if (!("," + dd + ",").Contains("," + i + ","))
                    {
                        sb.Append("FirefoxDisabled('Depth_Button_" + i + "');");
                    }
                }
                sb.Append("</script>");
            }

            sb.Append("</div>");
            // Second tab: the search form whose field names SearchFieldView reads.
            sb.Append("<div id=\"tabList2\" style=\"height:470px;\" class=\"tab_contentList\">");
            sb.Append("<table class=\"table StyleView\" style=\"width:100%;\" width=\"100%\" id=\"Model_FieldUserListTable\">");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"80\">" + Web.Language.Language.getKeyValue("层级") + "：</th>");
            sb.Append("<td align=\"left\"><select name=\"DepthNum\">");
            sb.Append("<option value=\"\">" + Web.Language.Language.getKeyValue("请选择") + "</option>");
            for (int i = 0; i <= Depth; i++)
            {

                sb.Append("<option value=\"" + i + "\">" + string.Format(Web.Language.Language.getKeyValue("第{0}级"), (i + 1).ToString()) + "</option>");
            }
            sb.Append("</select></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"80\">" + Web.Language.Language.getKeyValue("父级ID/名称") + "：</th>");
            sb.Append("<td align=\"left\"><input type=\"text\" size=\"50\" name=\"ParentID\" ></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"80\">" + Web.Language.Language.getKeyValue("栏目ID") + "：</th>");
            sb.Append("<td align=\"left\"><input type=\"text\" size=\"50\" name=\"ClassID\" ></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"80\">" + Web.Language.Language.getKeyValue("栏目名称") + "：</th>");
            sb.Append("<td align=\"left\"><input type=\"text\" size=\"50\" name=\"ClassName\" ></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th align=\"right\" width=\"80\">" + Web.Language.Language.getKeyValue("附加条件") + "：</th>");
            // InClass 0 is checked by default, and its values 0, 1 and 2 are passed on unchanged
            // to the read lists in SearchFieldView.
            sb.Append("<td align=\"left\"><input type=\"radio\" checked=\"checked\" value=\"0\" name=\"InClass\" >" + Web.Language.Language.getKeyValue("不包含使用中栏目") + "&nbsp;<input type=\"radio\" value=\"1\" name=\"InClass\" >" + Web.Language.Language.getKeyValue("包含使用中栏目") + "&nbsp;<input type=\"radio\" value=\"2\" name=\"InClass\" >" + Web.Language.Language.getKeyValue("只显示使用中栏目") + "</td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            // modelID and FieldID are URL-encoded for the query string, then JS-string-encoded
            // because the URL sits inside a quoted JavaScript string. The form values of the
            // search table and the current list are posted, and the result goes into
            // #Model_FieldUserAdd, the container that SearchFieldView's links and button act on.
            sb.Append("<td colspan=\"2\" align=\"center\"><div style=\"margin-left:100px;\"><input type=\"button\" onclick=\"AjaxFun('Content/Model_Field/Lists_User.aspx?action=class&modelID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(modelID)) + "&id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(FieldID)) + "', addFormValue(ReadInputValue('Model_FieldUserListTable'),ReadInputValue('Model_FieldUserList')), ' ', '#Model_FieldUserAdd');\" icon=\"icon-search\" value=\"" + Web.Language.Language.getKeyValue("搜索栏目") + "\"></div></td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            // Empty container that receives the search results.
            sb.Append("<div id=\"Model_FieldUserAdd\" style=\"clear:both;\"></div>");
            sb.Append("</div>");
            sb.Append("</div>");

            return sb.ToString();
        }
    }
}
