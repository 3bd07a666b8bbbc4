/*
 * Tests the admin UI layer over a live database using simulated requests from WebTest. Most tests
 * create a content model with NewModel (a Content_Model row, its table, its Content_Model_Field
 * rows and a cache clear), categories with NewCategory and articles with NewArticle. Each helper
 * first calls Post, because the UI methods read their input from the current request's form and
 * session. Page tests build a context with NewContext, log in, call ProcessRequest directly and
 * catch ThreadAbortException, which ASP.NET raises when a page ends or redirects the response.
 * Created rows and tables stay in the database, so their names carry Unique or random suffixes.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using Xunit;

namespace Tests
{
    // An article of a content model through Web.UI.Admin.Arti: it is stored in the model's own table,
    // listed, put in the recycle bin and deleted, against the MariaDB test database.
    public class UiContentTests : WebTest
    {
        // A request whose posted form holds the given values.
        static void Post(Dictionary<string, string> form)
        {
            // The session value is set after NewContext because the session belongs to the context
            // that call creates.
            NewContext("http://localhost/Arti/Add.aspx", "", "uicontenttest", form);
            Session.AddSession("ManagementDirectory", "/");
        }

        [Fact]
        public void ArticleAddListRecycleDelete()
        {
            // classID is declared here and assigned inside the using block that follows.
            string table = "VelbeVio_UiContent" + Guid.NewGuid().ToString("N").Substring(0, 6), modelID = NewModel(table), classID;
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // Content_Url holds the [SystemCreateID] tag, which Add fills in for each article.
                // Content_Tem is left empty.
                classID = db.GetNewID("INSERT INTO [Category]([ClassName],[ModelId],[Type],[Content_Url],[Content_Tem],[ParentID],[Depth],[ChildNum]) VALUES('新闻'," + modelID + ",0,'/news/[SystemCreateID].html','',0,0,0)").ToString();
            }
            new Web.UI.Admin.Category().Dispose(classID);

            // Form keys carry the model id as a suffix, so each field is read as
            // "<name>_<modelID>".
            Post(new Dictionary<string, string> { { "Title_" + modelID, "第一篇" }, { "Url_" + modelID, "/news/[SystemCreateID].html" }, { "IsAudit_" + modelID, "1" } });
            string error;
            Web.Model.Admin.Arti info;
            string id = Web.UI.Admin.Arti.Add(classID, "0", "0", out error, "", "", out info);
            Assert.True(fun.pnumeric(id), error);
            // [SystemCreateID] becomes the class id, an underscore and the article id. For
            // example, class 12 and article 40 give "/news/12_40.html".
            Assert.Equal("/news/" + classID + "_" + id + ".html", info.Url);
            Assert.True(info.IsAudit);

            // page and tableName are passed by ref. ShowPageLists reports the table it read from,
            // which must be the model's own table.
            string page = "1", tableName = "";
            Assert.Contains("第一篇", Web.UI.Admin.Arti.ShowPageLists(classID, false, "0", "", "", "ID", "desc", ref page, ref tableName));
            Assert.Equal(table, tableName);

            string script;
            // With true, Del moves the article to the recycle bin. The normal list then drops it
            // and the recycle list (second argument true) shows it. page is reset before each call
            // because the previous call may have changed it.
            Assert.True(Web.UI.Admin.Arti.Del(classID, id, "0", "", true, out script));
            page = "1";
            Assert.DoesNotContain("第一篇", Web.UI.Admin.Arti.ShowPageLists(classID, false, "0", "", "", "ID", "desc", ref page, ref tableName));
            page = "1";
            Assert.Contains("第一篇", Web.UI.Admin.Arti.ShowPageLists(classID, true, "0", "", "", "ID", "desc", ref page, ref tableName));
            // With false, Del removes the article for good, after which ArtiNum returns an empty
            // string for the category.
            Assert.True(Web.UI.Admin.Arti.Del(classID, id, "0", "", false, out script));
            Assert.Equal("", Web.UI.Admin.Arti.ArtiNum(classID, "0"));
        }

        // A content model as the model pages leave it: the model, its table and its fields.
        static string NewModel(string table)
        {
            Post(new Dictionary<string, string>());
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // The table name is spliced into the SQL. IsOpen starts at 0, which
                // ModelOpenedThenClosed relies on.
                string modelID = db.GetNewID("INSERT INTO [Content_Model]([ModelName],[Description],[TableName],[Type],[FileName],[IsOpen]) VALUES('文章','','" + table + "',0,'',0)").ToString();
                db.ExeSql("CREATE TABLE " + table + " (ID int not null auto_increment primary key, Title varchar(500), ClassID bigint default 0, Url varchar(400), IsDel int default 0, IsAudit int default 0)");
                // Each triple is the field name, the field type and the LongRange value, stored as
                // given.
                foreach (string[] f in new string[][] { new[] { "ID", "id", "0|0" }, new[] { "Title", "title", "1|250" }, new[] { "ClassID", "catid", "0|10" }, new[] { "Url", "url", "0|200" }, new[] { "IsDel", "isdel", "0|0" }, new[] { "IsAudit", "isaudit", "0|0" } })
                {
                    // Every field is inserted with IsSys 1 and IsList 1.
                    db.ExeSql("INSERT INTO [Content_Model_Field]([ModelID],[Position],[FieldName],[Description],[Tips],[FieldType],[Parameters],[LongRange],[Regular],[RegularTips],[IsBaseInfo],[IsSearchCondition],[OrderID],[IsSys],[IsAuto],[IsList],[IsDisable],[ParentID],[LikeSearch]) VALUES("
                        + modelID + ",0,'" + f[0] + "','" + f[0] + "','','" + f[1] + "','0|','" + f[2] + "','','',0,0,0,1,0,1,0,0,'')");
                }
                // The model cache is cleared so the UI reads the new model and fields instead of a
                // cached list.
                Web.UI.Admin.Content.Model.ClearCache();
                return modelID;
            }
        }

        // A content category as Category/Add_Two saves it.
        static string NewCategory(string parentID, string modelID)
        {
            Post(new Dictionary<string, string>());
            // The class name is unique per call, so repeated calls under one parent do not clash.
            Web.Model.Admin.Category c = new Web.Model.Admin.Category { ParentId = parentID, ModelId = modelID, Type = "0", ClassName = TestNames.Unique("栏目"), IsNavi = "0", DoMainId = "0" };
            // Add fills c.ClassId by ref, and that value is returned.
            Assert.True(new Web.UI.Admin.Category().Add(ref c, true));
            return c.ClassId;
        }

        static string NewArticle(string modelID, string classID)
        {
            // Only the title is posted. The other fields take whatever Add gives them when absent.
            Post(new Dictionary<string, string> { { "Title_" + modelID, "文章" } });
            string error;
            Web.Model.Admin.Arti info;
            string id = Web.UI.Admin.Arti.Add(classID, "0", "0", out error, "", "", out info);
            Assert.True(fun.pnumeric(id), error);
            return id;
        }

        // ArtiList lists the contents of a model whatever their category.
        [Fact]
        public void ModelListShowsTheArticlesOfEveryCategory()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel"));
            // Two articles of the same model go into two separate categories, so the model list
            // has to span categories.
            string a = NewArticle(modelID, NewCategory("0", modelID)), b = NewArticle(modelID, NewCategory("0", modelID)), page = "1";
            string list = Web.UI.Admin.Arti.ShowModelLists(modelID, false, "0", "ID", "desc", ref page);
            // The list is text in which each article appears as "id":"<number>".
            Assert.Contains("\"id\":\"" + a + "\"", list);
            Assert.Contains("\"id\":\"" + b + "\"", list);
        }

        static string Value(string sql)
        {
            // Returns the first cell of the query's result as a string.
            using (Base.Conn.Database db = new Base.Conn.Database()) return db.GetValue(sql).ToString();
        }

        // Content added with rows of an embedded model that has a system delete flag gets its own copies of those rows;
        // a deleted row is copied but not listed.
        [Fact]
        public void EmbeddedRowsOfAModelWithADeleteFlagAreCopiedToNewContent()
        {
            // owner stands in for the owning content table, and its Parts column receives the
            // copied row id.
            string table = TestNames.Unique("VelbeVio_uiparts"), owner = TestNames.Unique("VelbeVio_uiowner"), modelID, rowID;
            Post(new Dictionary<string, string>());
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                modelID = db.GetNewID("INSERT INTO [Content_Model]([ModelName],[Description],[TableName],[Type],[FileName],[IsOpen]) VALUES('部件','','" + table + "',0,'',0)").ToString();
                // ArtiID and FieldID tie each row to the content and the field it belongs to, and
                // IsDel is the delete flag.
                db.ExeSql("CREATE TABLE " + table + " (ID int not null auto_increment primary key, Title varchar(50), ClassID bigint default 0, ArtiID bigint default 0, FieldID int default 0, IsDel int default 0)");
                foreach (string[] f in new string[][] { new[] { "ID", "id" }, new[] { "Title", "title" }, new[] { "ClassID", "catid" }, new[] { "ArtiID", "artiid" }, new[] { "FieldID", "field" }, new[] { "IsDel", "isdel" } })
                {
                    db.ExeSql("INSERT INTO [Content_Model_Field]([ModelID],[Position],[FieldName],[Description],[Tips],[FieldType],[Parameters],[LongRange],[Regular],[RegularTips],[IsBaseInfo],[IsSearchCondition],[OrderID],[IsSys],[IsAuto],[IsList],[IsDisable],[ParentID],[LikeSearch]) VALUES("
                        + modelID + ",0,'" + f[0] + "','" + f[0] + "','','" + f[1] + "','0|','0|0','','',0,0,0,1,0,1,0,0,'')");
                }
                // Two rows belong to article 5, field 3: a live one and one with IsDel 1. rowID
                // ends up as "first,second".
                rowID = db.GetNewID("INSERT INTO [" + table + "]([Title],[ClassID],[ArtiID],[FieldID],[IsDel]) VALUES('轮子',1,5,3,0)").ToString();
                rowID += "," + db.GetNewID("INSERT INTO [" + table + "]([Title],[ClassID],[ArtiID],[FieldID],[IsDel]) VALUES('旧轮',1,5,3,1)");
                db.ExeSql("CREATE TABLE " + owner + " (ID int not null primary key, Parts varchar(100))");
                // Owner row 7 starts with an empty Parts value, which the update should fill.
                db.ExeSql("INSERT INTO [" + owner + "]([ID],[Parts]) VALUES(7,'')");
            }
            Web.UI.Admin.Content.Model.ClearCache();
            // The open-model entry asks UpdateContentArti to copy the listed rows of field 3 to
            // content 7 of the owner table and to write the result into Parts. The "0" and "2" are
            // passed as given.
            Web.UI.Admin.Content.Model_Field.UpdateContentArti(new List<Web.Model.Admin.Arti_Openmodel> { new Web.Model.Admin.Arti_Openmodel(modelID, rowID, "3", "Parts") }, "0", "2", "7", owner);
            string copy = Value("Select [Parts] From [" + owner + "] Where [ID]=7");
            // Parts must hold a single numeric id that is neither original. Wrapping both sides in
            // commas avoids partial matches. For example, with rowID "12,13" and copy "1",
            // ",12,13," does not contain ",1,", so the check passes.
            Assert.True(fun.pnumeric(copy) && !("," + rowID + ",").Contains("," + copy + ","), copy);
            // The listed copy belongs to content 7 and carries the live row's title, not the
            // deleted row's.
            Assert.Equal("轮子", Value("Select [Title] From [" + table + "] Where [ArtiID]=7 and [ID]=" + copy));
        }

        [Fact]
        public void CategoryMovedUnderParentWithOneChildComesAfterIt()
        {
            // The parent already has one child before moved, a root category, is put under it.
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel")), parent = NewCategory("0", modelID);
            NewCategory(parent, modelID);
            string moved = NewCategory("0", modelID);
            // Move returns a non-empty message. The moved category is then expected at
            // InsideOrderId "1" under the parent.
            Assert.NotEqual("", new Web.UI.Admin.Category().Move(moved, parent, true, true, true, true, true, true));
            Assert.Equal("1", new Web.BLL.Admin.Category().Read(moved).InsideOrderId);
        }

        [Fact]
        public void ArticleMovedThenCategoryMergedBack()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel")), parent = NewCategory("0", modelID), from = NewCategory(parent, modelID), to = NewCategory(parent, modelID);
            string id = NewArticle(modelID, from), table = Web.UI.Admin.Content.Model.GetModelTableName(modelID), message;
            // A logged-in manager is needed before ArtiMove will act.
            Assert.True(Web.UI.Admin.Manager.Users.Login("admin", "velbevio", out message), message);
            // The article moves from "from" to "to". Merge(to, from) then folds "to" back into
            // "from", so the article returns and "to" no longer exists, with Read returning null.
            Assert.NotEqual("", new Web.UI.Admin.Arti().ArtiMove("0", from, modelID, id, to, "0"));
            Assert.Equal(to, Value("Select [ClassID] From [" + table + "] Where [ID]=" + id));
            Assert.Contains("栏目合并成功", new Web.UI.Admin.Category().Merge(to, from, true, true, true, true, true, true));
            Assert.Equal(from, Value("Select [ClassID] From [" + table + "] Where [ID]=" + id));
            Assert.Null(new Web.BLL.Admin.Category().Read(to));
        }

        [Fact]
        public void ArticlePictureIsLoggedAgainstTheArticle()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel")), classID = NewCategory("0", modelID), id = NewArticle(modelID, classID), url = "/UpLoadFile/" + TestNames.Unique("p") + ".jpg";
            // The picture is logged against the name "uitable" and the article, with the last
            // argument 0.
            Web.UI.Admin.Arti_Pic.UpdatePic("uitable", classID, id, new List<string> { url }, 0);
            // The file row is found by its URL, and its id keys the log row checked next.
            string fileID = new Web.BLL.Admin.Arti_Related_File().ReadFileID(url);
            // The log row's IsOper must be "0".
            Assert.Equal("0", Value("Select [IsOper] From [Arti_Related_File_Log] Where [TableName]='uitable' and [ArtiID]=" + id + " and [FileID]=" + fileID));
        }

        // Content/Model_Layout/Modi saving a layout under a role that has none yet moves it there.
        [Fact]
        public void LayoutSavedUnderARoleWithoutOneMovesThere()
        {
            // A random model id is enough here because the layout rows are keyed only by that id.
            string modelID = new Random().Next(900000, 999999).ToString();
            Web.Model.Admin.Content.Model_Layout.TypeLayout type = Web.Model.Admin.Content.Model_Layout.TypeLayout.List;
            Post(new Dictionary<string, string> { { "roleid", "1" } });
            // Saving under role 1 returns "", and SelectID then finds the layout's id under that
            // role.
            Assert.Equal("", Web.UI.Admin.Content.Model_Layout.SaveLayout(new Web.Model.Admin.Content.Model_Layout("0", modelID, type)));
            string id = Web.UI.Admin.Content.Model_Layout.SelectID("0", "0", modelID, "1", type);
            Post(new Dictionary<string, string> { { "roleid", "2" } });
            // The second Post switches the role to 2. Saving the same layout there must not return
            // "-1".
            Assert.NotEqual("-1", Web.UI.Admin.Content.Model_Layout.SaveLayout(Web.UI.Admin.Content.Model_Layout.ReadID(id)));
            // The same id is found under role 2, so the save moved the existing layout instead of
            // adding a new one.
            Assert.Equal(id, Web.UI.Admin.Content.Model_Layout.SelectID("0", "0", modelID, "2", type));
            // Deletes the layout, since no other cleanup covers it.
            Web.UI.Admin.Content.Model_Layout.LayoutDel(id);
        }

        [Fact]
        public void ModelOpenedThenClosed()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel"));
            // SetIsOpen flips the flag and returns the new value. Because NewModel stores 0, the
            // first call gives "1" and the second "0".
            Assert.Equal("1", Web.UI.Admin.Content.Model.SetIsOpen(modelID));
            Assert.Equal("0", Web.UI.Admin.Content.Model.SetIsOpen(modelID));
        }

        [Fact]
        public void ChildUrlsTakeTheBoundDomainOnce()
        {
            Post(new Dictionary<string, string>());
            string classID, specialID;
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                classID = db.GetNewID("INSERT INTO [Category]([ClassName],[Type],[ParentID],[Index_Tem],[ClassUrl]) VALUES('子栏目',0,987654,'Class:1;List:1;','/c/index.html')").ToString();
                specialID = db.GetNewID("INSERT INTO [Special]([SpecialName],[Type],[ParentID],[Index_Tem],[SpecialUrl]) VALUES('子专题',0,987654,'Class:1;List:1;','/s/index.html')").ToString();
            }
            // Update_Url takes a condition string and prepends the domain to the matching rows'
            // URLs.
            new Web.BLL.Admin.Category().Update_Url(" ClassID=" + classID, "http://news.example.org");
            new Web.BLL.Admin.Special().Update_Url(" SpecialID=" + specialID, "http://news.example.org");
            Assert.Equal("http://news.example.org/c/index.html", Value("Select [ClassUrl] From [Category] Where [ClassID]=" + classID));
            Assert.Equal("http://news.example.org/s/index.html", Value("Select [SpecialUrl] From [Special] Where [SpecialID]=" + specialID));
            // Update_UrlReplace strips that domain again, leaving the original relative URL.
            new Web.BLL.Admin.Special().Update_UrlReplace(" SpecialID=" + specialID, "http://news.example.org");
            Assert.Equal("/s/index.html", Value("Select [SpecialUrl] From [Special] Where [SpecialID]=" + specialID));
        }

        [Fact]
        public void TypeSavedWithoutMenuMakesNone()
        {
            Post(new Dictionary<string, string>());
            // Saving the type with "0" must create no menu entry, so GetKeyID returns "".
            Web.UI.Admin.CategoryType.modiMenu("987654", "无菜单", "0");
            Assert.Equal("", Web.UI.Admin.Manager.MenuClass.GetKeyID("cateType_987654"));
        }

        [Fact]
        public void EmptySpecialNameIsNamedInTheRefusal()
        {
            // With a null name, ViewName returns the label passed as the third argument, to be
            // used in the refusal text.
            Assert.Equal("栏目名称", new Web.UI.Admin.Config().ViewName(null, "-1", "栏目名称"));
        }

        // The special list of a manager who holds no role lists none of the specials.
        [Fact]
        public void SpecialListOfAManagerWithoutRolesIsEmpty()
        {
            Post(new Dictionary<string, string>());
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // This makes sure at least one special exists, so the first list cannot be empty
                // for lack of data.
                db.GetNewID("INSERT INTO [Special]([SpecialName],[Type],[ParentID]) VALUES('根专题',0,0)");
            }
            System.Data.DataTable dt = null;
            // dt is replaced by each call. With true the list is non-empty, and with false it is
            // empty for this manager.
            new Web.BLL.Admin.Special().ReadList(15, true, "", "0", "", ref dt);
            Assert.NotEqual(0, dt.Rows.Count);
            new Web.BLL.Admin.Special().ReadList(15, false, "", "0", "", ref dt);
            Assert.Equal(0, dt.Rows.Count);
        }

        // Special/Add_Two saved by the super administrator keeps the posted navigation flag.
        [Fact]
        public void SpecialAddedThroughItsPageKeepsItsNavigationFlag()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uispecial")), name = TestNames.Unique("专题");
            // The query carries Type=0, and the form posts the save action, root parent, model,
            // name and IsNavi 1.
            NewContext("http://127.0.0.1/Special/Add_Two.aspx", "Type=0", null, new Dictionary<string, string> {
                { "action", "save" }, { "parentid", "0" }, { "Modelid", modelID }, { "ClassName", name }, { "IsNavi", "1" } });
            Session.AddSession("ManagementDirectory", "/");
            string message;
            Assert.True(Web.UI.Admin.Manager.Users.Login("admin", "velbevio", out message), message);
            // The page class is cast to IHttpHandler so ProcessRequest can be called with the
            // simulated context.
            try { ((System.Web.IHttpHandler)new VelbeVio.Admin.Special.Add_Two()).ProcessRequest(System.Web.HttpContext.Current); }
            catch (System.Threading.ThreadAbortException) { System.Threading.Thread.ResetAbort(); }
            // The special is found by its unique name, and its stored IsNavi must match the posted
            // flag.
            Assert.Equal("1", Value("Select [IsNavi] From [Special] Where [SpecialName]='" + name + "'"));
        }

        // Arti/Modi_Move moves articles to the categories picked, which it posts as a comma-separated list.
        [Fact]
        public void ArticleMovedThroughItsPageToPickedCategories()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel")), from = NewCategory("0", modelID), to = NewCategory("0", modelID), other = NewCategory("0", modelID);
            string id = NewArticle(modelID, from), message;
            NewContext("http://127.0.0.1/Arti/Modi_Move.aspx", "", null, new Dictionary<string, string> {
                { "action", "save" }, { "ClassId", from }, { "Type", "0" }, { "Id", id }, { "Move", "true" }, { "AddClassId", to + "," + other } });
            Session.AddSession("ManagementDirectory", "/");
            Assert.True(Web.UI.Admin.Manager.Users.Login("admin", "velbevio", out message), message);
            try { ((System.Web.IHttpHandler)new VelbeVio.Admin.Arti.Modi_Move()).ProcessRequest(System.Web.HttpContext.Current); }
            catch (System.Threading.ThreadAbortException) { System.Threading.Thread.ResetAbort(); }
            Assert.Equal(to, Value("Select [ClassID] From [" + Web.UI.Admin.Content.Model.GetModelTableName(modelID) + "] Where [ID]=" + id));
        }

        // TemResolve/ViewContent previews an article opened from the list without a template id.
        [Fact]
        public void ArticlePreviewWithoutTemplateIdRuns()
        {
            string modelID = NewModel(TestNames.Unique("VelbeVio_uimodel")), classID = NewCategory("0", modelID), id = NewArticle(modelID, classID);
            // The query has no template id. The test passes if ProcessRequest throws nothing other
            // than the caught abort.
            NewContext("http://127.0.0.1/TemResolve/ViewContent.aspx", "Type=0&ClassID=" + classID + "&ModelID=" + modelID + "&ID=" + id);
            Session.AddSession("ManagementDirectory", "/");
            try { ((System.Web.IHttpHandler)new VelbeVio.TemResolve.ViewContent()).ProcessRequest(System.Web.HttpContext.Current); }
            catch (System.Threading.ThreadAbortException) { System.Threading.Thread.ResetAbort(); }
        }

        [Fact]
        public void NewCustomGroupIsOpen()
        {
            // Insert returns the new group's id. A new group's IsClose must be "0".
            string id = new Web.BLL.Admin.System.Custom().Insert(new Web.Model.Admin.System.Custom { title = TestNames.Unique("组"), userroleid = "0" });
            Assert.Equal("0", Value("Select [IsClose] From [Sys_Custom] Where [ID]=" + id));
        }

        // A group's items imported in the export's layout (id, title, parent id, depth): a top item after a child stays on top.
        [Fact]
        public void ImportedTopItemAfterAChildStaysOnTop()
        {
            string group = new Web.BLL.Admin.System.Custom().Insert(new Web.Model.Admin.System.Custom { title = TestNames.Unique("组"), userroleid = "0" });
            string file = "/UpLoadFile/Temp/" + TestNames.Unique("custom") + ".txt";
            // Each tab-separated line is the exported id, title, parent id and depth. The third
            // line is a top item (parent 0) that follows the second line's child item.
            Base.IO.File.createfile("1\t甲\t0\t1\r\n2\t甲一\t1\t2\r\n3\t乙\t0\t1\r\n", Base.Fun.Management.RealDirectory(file));
            // The import assigns new ids, so the checks compare ids read back rather than the
            // file's 1 to 3.
            Web.UI.Admin.System.Custom_Item.Import(group, file, false);
            Base.IO.File.DelFile(Base.Fun.Management.RealDirectory(file));
            List<Web.Model.Admin.System.Custom_Item> items = new Web.BLL.Admin.System.Custom_Item().ReadList(group);
            // The child's parentid must be the new id of its parent, and the top item's parentid
            // must stay "0".
            Assert.Equal(items.Find(i => i.title == "甲").id, items.Find(i => i.title == "甲一").parentid);
            Assert.Equal("0", items.Find(i => i.title == "乙").parentid);
        }

        // A content address rule with the model id and id tags is saved with both filled in.
        [Fact]
        public void ArticleUrlTagsAreFilledIn()
        {
            string modelID = NewModel("VelbeVio_UiUrl" + Guid.NewGuid().ToString("N").Substring(0, 6)), classID = NewCategory("0", modelID);
            // The rule uses the [modelid] and [id] tags, which Add replaces with the model id and
            // the new article id.
            Post(new Dictionary<string, string> { { "Title_" + modelID, "地址" }, { "Url_" + modelID, "/news/[modelid]/[id].html" } });
            string error;
            Web.Model.Admin.Arti info;
            string id = Web.UI.Admin.Arti.Add(classID, "0", "0", out error, "", "", out info);
            Assert.True(fun.pnumeric(id), error);
            Assert.Equal("/news/" + modelID + "/" + id + ".html", info.Url);
        }

        [Fact]
        public void BlockWithUnclosedLabelIsRefused()
        {
            Post(new Dictionary<string, string>());
            // The varvalue label is opened but never closed. IsLegal returns a message containing
            // the expected refusal text.
            Web.Model.Admin.Tem.Tem tem = new Web.Model.Admin.Tem.Tem { Html = "<div>x</div><velbevio type=\"varvalue\" name=\"a\">" };
            Assert.Contains("不合法", new Web.UI.Admin.Tem.Tem().IsLegal(ref tem));
        }
    }
}
