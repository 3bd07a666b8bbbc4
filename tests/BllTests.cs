/*
 * Runs the admin business-layer classes end to end against a live database. Each test builds model
 * objects as an admin page would, passes them through insert, read, update and delete calls, and
 * checks the stored result through the same layer or with direct queries via Base.Conn.Database.
 * The category tests share AddCategory, which repeats the page's order, depth, path and
 * child-count steps in a fixed sequence. Tests clear named cache entries before reading back, and
 * most remove the rows they create. The field tests read information_schema to check column
 * defaults, nullability and comments after FieldMessage changes a table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.DataBase;
using Xunit;
using static Tests.TestNames;

namespace Tests
{
    // Round trips through Web.BLL.* against the MariaDB test database, called the way the admin UI calls them.
    public class BllTests
    {
        [Fact]
        public void ManagerIsAddedReadModifiedAndDeleted()
        {
            Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();
            string name = Unique("mgr_");
            // A count of zero before the insert means the later count of 1 comes from this test's
            // own row.
            Assert.Equal(0, bll.GetUserNameCount(name));

            Web.Model.Admin.Manager.Users user = new Web.Model.Admin.Manager.Users();
            user.UserName = name;
            user.UserPass = Base.Fun.Md5.MD5("first");
            user.RoleIDS = "1";
            user.Email = "first@example.org";
            user.DepartmentID = "0";
            user.AdminDepartmentID = "";
            // Insert returns the model with UserID filled in; every later call takes that id as a
            // string.
            user = bll.Insert(user);
            Assert.True(user.UserID > 0);
            string id = user.UserID.ToString();

            Web.Model.Admin.Manager.Users read = bll.View(id);
            Assert.Equal(name, read.UserName);
            Assert.Equal("first@example.org", read.Email);
            // The stored password equals the hash that was passed in, so Insert stores it exactly
            // as given.
            Assert.Equal(Base.Fun.Md5.MD5("first"), read.UserPass);
            Assert.Equal(1, bll.GetUserNameCount(name));
            Assert.Equal(name, bll.Read(name).UserName);

            // The modify page posts the fields again; an empty password keeps the stored one.
            read.Email = "second@example.org";
            read.UserPass = "";
            read.IsLock = 1;
            // Update is expected to report one affected row; the UserPass check below shows the
            // stored hash outlives the empty password.
            Assert.Equal(1, bll.Update(read, true));
            Web.Model.Admin.Manager.Users modified = bll.View(id);
            Assert.Equal("second@example.org", modified.Email);
            Assert.Equal(1, modified.IsLock);
            Assert.Equal(Base.Fun.Md5.MD5("first"), modified.UserPass);
            // With the user's own id passed, the count drops to 0, so that id is left out of the
            // count when a name is checked for a rename.
            Assert.Equal(0, bll.GetUserNameCount(name, id));

            Assert.Equal(1, bll.Delete(id));
            // After Delete, View returns null rather than throwing.
            Assert.Null(bll.View(id));
            Assert.Equal(0, bll.GetUserNameCount(name));
        }

        // The steps of Web.UI.Admin.Category.Add, each through the BLL.
        static Web.Model.Admin.Category AddCategory(Web.BLL.Admin.Category bll, string name, string parentId)
        {
            Web.Model.Admin.Category c = new Web.Model.Admin.Category();
            c.ClassName = name;
            c.ParentId = parentId;
            c.CateType = 0;
            c.Type = "0";
            c.ModelId = "0";
            c.ChildNum = "0";
            c.IsNavi = "0";
            c.DoMainId = "0";
            // Read_MaxOrderID returns an empty string when this level has no categories, which
            // gives order "0"; otherwise the maximum plus one, so "4" becomes "5".
            c.OrderId = bll.Read_MaxOrderID(c.ParentId, c.CateType);
            c.OrderId = c.OrderId.Length == 0 ? "0" : (int.Parse(c.OrderId) + 1).ToString();
            if (parentId != "0")
            {
                // Depth is the parent's depth plus one, so a child of a root category (depth "0")
                // gets "1", as the list test asserts.
                c.Depth = bll.Read_Depth(parentId, 0);
                c.Depth = c.Depth.Length == 0 ? "0" : (int.Parse(c.Depth) + 1).ToString();
            }
            else
            {
                c.Depth = "0";
            }
            c.InsideOrderId = bll.Read_MaxInsideOrderId(c.ParentId, c.CateType);
            // The chained assignment stores the same next inside order in both InsideOrderId and
            // InsideMaxOrderId.
            c.InsideMaxOrderId = c.InsideOrderId = c.InsideOrderId.Length == 0 ? "0" : (int.Parse(c.InsideOrderId) + 1).ToString();
            // For a root, the empty path becomes "0". For a child of root 12, the parent's path
            // "0" becomes "0,12", which matches the ParentPath assertion in the list test.
            c.ParentPath = parentId != "0" ? bll.Read_ParentPath(parentId, 0) : "";
            c.ParentPath = c.ParentPath.Length == 0 ? "0" : c.ParentPath + "," + parentId;
            // Insert writes ClassId back through the ref parameter, and the check confirms it is
            // numeric before the follow-up updates use it.
            bll.Insert(ref c, new List<DbParameter>(), "", "");
            Assert.True(Base.Fun.fun.pnumeric(c.ClassId));
            // The sibling order updates run after the insert because each one takes the new
            // ClassId as an argument.
            bll.Update_AllOrderIDAddOne(c.OrderId, c.ClassId);
            bll.Update_AllInsideOrderIdAddOne(c.OrderId, c.ClassId, c.ParentId, c.CateType);
            bll.Update_AllInsideMaxOrderId(c.InsideMaxOrderId, c.ParentId, c.CateType);
            if (parentId != "0")
            {
                // For a first child, InsideMaxOrderId is "0", so "1" is passed; that is the
                // parent's ChildNum the list test expects.
                bll.Update_ChildNum((int.Parse(c.InsideMaxOrderId) + 1).ToString(), parentId);
            }
            // Clearing this cache entry lets the later Category_List call return the new rows.
            new Base.Cache.Cache().clear("Category_List");
            return c;
        }

        [Fact]
        public void CategoryIsAddedUnderAnotherAndListed()
        {
            Web.BLL.Admin.Category bll = new Web.BLL.Admin.Category();
            string parentName = Unique("parent_"), childName = Unique("child_");
            Web.Model.Admin.Category parent = AddCategory(bll, parentName, "0");
            Web.Model.Admin.Category child = AddCategory(bll, childName, parent.ClassId);

            // The argument is a SQL condition built by concatenating the numeric ClassId.
            List<Web.Model.Admin.Category> children = bll.ReadAllBasicList(" [ParentID]=" + parent.ClassId);
            Assert.Single(children);
            Assert.Equal(child.ClassId, children[0].ClassId);
            Assert.Equal(childName, children[0].ClassName);

            List<Web.Model.Admin.Category> all = bll.Category_List(0);
            Web.Model.Admin.Category p = all.Find(x => x.ClassId == parent.ClassId);
            Web.Model.Admin.Category k = all.Find(x => x.ClassId == child.ClassId);
            // ChildNum, Depth and ParentPath are the values AddCategory computed, as traced there.
            Assert.Equal("1", p.ChildNum);
            Assert.Equal("1", k.Depth);
            Assert.Equal("0," + parent.ClassId, k.ParentPath);
            Assert.Equal(parent.ClassId, bll.Read(child.ClassId).ParentId);
            Assert.Equal(1, bll.ReadOnParentID_ChildNum(parent.ClassId, 0));
        }

        [Fact]
        public void ContentModelIsAddedWithOneField()
        {
            Web.BLL.Admin.Content.Model modelBll = new Web.BLL.Admin.Content.Model();
            Web.BLL.Admin.Content.Model_Field fieldBll = new Web.BLL.Admin.Content.Model_Field();
            string table = Unique("VelbeVio_Form_T");
            Web.Model.Admin.Content.Model model = new Web.Model.Admin.Content.Model("0", Unique("model_"), "a test model", table, Web.Model.Admin.Content.Model.TypeEnum.Form, "");
            model.IsOpen = "0";
            // Insert returns the model with ModelID set, replacing the "0" given to the
            // constructor.
            model = modelBll.Insert(model);
            Assert.True(Base.Fun.fun.pnumeric(model.ModelID) && model.ModelID != "0");
            // The cached model list is cleared so that GetModelValue sees the model just inserted.
            new Base.Cache.Cache().clear("Content_ModelList");
            // Find with an always-true predicate takes the first match, or null if there is none.
            Web.Model.Admin.Content.Model listed = modelBll.GetModelValue(m => m.ModelID == model.ModelID, 0).Find(m => true);
            Assert.Equal(table, listed.TableName);
            Assert.Equal(Web.Model.Admin.Content.Model.TypeEnum.Form, listed.Type);

            // The "id" field creates the model's table; the one field then adds its column and its row.
            modelBll.CreateTable(table);
            // The new table has no registered fields for this model yet.
            Assert.Empty(fieldBll.GetAllModel_Field(model.ModelID, "", 0));
            // The column type text for Int comes from DataWordType for the database type looked up
            // by name, so the SQL suits the engine in use.
            string type = new DataWordType(DataBaseType.GetDataBaseType("VelbeVio")).GetDataWordType(DataWordType.WordType.Int);
            // FieldMessage adds the physical column here, apart from the Model_Field row that
            // Install stores next.
            Assert.True(new Web.BLL.Admin.FieldMessage().CreateMdbField(table, "Score", type, "0"));
            Web.Model.Admin.Content.Model_Field field = new Web.Model.Admin.Content.Model_Field();
            field.ModelID = model.ModelID;
            field.Position = "0";
            field.FieldName = "Score";
            field.Description = "score";
            field.FieldType = "order";
            field.Parameters = "|0";
            field.LongRange = "0|0";
            field = fieldBll.Install(field);
            Assert.True(Base.Fun.fun.pnumeric(field.FieldID) && field.FieldID != "0");

            // The per-model cache entry is cleared so that GetAllModel_Field lists the new field.
            new Base.Cache.Cache().clear("VelbeVio_Model_" + model.ModelID);
            List<Web.Model.Admin.Content.Model_Field> fields = fieldBll.GetAllModel_Field(model.ModelID, "", 0);
            Assert.Single(fields);
            Assert.Equal("Score", fields[0].FieldName);
            Assert.Equal("order", fields[0].FieldType);
            Assert.Equal(model.ModelID, fieldBll.GetInfo_ModelID(field.FieldID));
            Base.Conn.Database db = new Base.Conn.Database();
            // Selecting from the empty table still returns its columns, which is enough to check
            // that Score exists.
            DataTable rows = db.GetData("SELECT * FROM [" + table + "]");
            db.Dispose();
            Assert.True(rows.Columns.Contains("Score"));
        }

        // Deleting a list that holds a category model (Type 1) keeps that model and its fields.
        [Fact]
        public void CategoryModelKeepsItsFieldsWhenDeletedInAList()
        {
            Web.BLL.Admin.Content.Model modelBll = new Web.BLL.Admin.Content.Model();
            Web.Model.Admin.Content.Model kept = modelBll.Insert(new Web.Model.Admin.Content.Model("0", Unique("model_"), "", Unique("VelbeVio_C"), Web.Model.Admin.Content.Model.TypeEnum.Category, ""));
            Web.Model.Admin.Content.Model gone = modelBll.Insert(new Web.Model.Admin.Content.Model("0", Unique("model_"), "", Unique("VelbeVio_F"), Web.Model.Admin.Content.Model.TypeEnum.Form, ""));
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // Each model gets one field row inserted directly, without going through the
                // layer.
                foreach (string id in new string[] { kept.ModelID, gone.ModelID })
                    db.ExeSql("INSERT INTO [Content_Model_Field]([ModelID],[FieldName]) VALUES(" + id + ",'Score')");
                // Del takes a comma-separated list of ids.
                modelBll.Del(kept.ModelID + "," + gone.ModelID);
                // Afterwards the category model and its field remain, while the form model's field
                // row is gone.
                Assert.Equal("1", db.GetValue("SELECT COUNT(*) FROM [Content_Model] WHERE [ModelID]=" + kept.ModelID).ToString());
                Assert.Equal("1", db.GetValue("SELECT COUNT(*) FROM [Content_Model_Field] WHERE [ModelID]=" + kept.ModelID).ToString());
                Assert.Equal("0", db.GetValue("SELECT COUNT(*) FROM [Content_Model_Field] WHERE [ModelID]=" + gone.ModelID).ToString());
                // The kept model and its field are removed by hand because Del leaves them.
                db.ExeSql("DELETE FROM [Content_Model_Field] WHERE [ModelID]=" + kept.ModelID);
                db.ExeSql("DELETE FROM [Content_Model] WHERE [ModelID]=" + kept.ModelID);
            }
        }

        // The column's default as MariaDB shows it: NULL as the word NULL, text quoted.
        static string ColumnDefault(string table, string column)
        {
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // DATABASE() limits the lookup to the current schema, and the table and column
                // names are bound as parameters.
                return db.GetValue("SELECT [column_default] FROM information_schema.COLUMNS WHERE [table_schema]=DATABASE() AND [table_name]=@t AND [column_name]=@c",
                    db.CreateParameter("@t", table, DbType.String), db.CreateParameter("@c", column, DbType.String)).ToString();
            }
        }

        [Fact]
        public void TextFieldDefaultIsQuotedOnceAndKeptOnRename()
        {
            string table = Unique("vb_field");
            Web.BLL.Admin.FieldMessage fm = new Web.BLL.Admin.FieldMessage();
            new Web.BLL.Admin.Content.Model().CreateTable(table);
            // Model_Field hands a text default over already quoted.
            Assert.True(fm.CreateMdbField(table, "Color", "varchar(50)", "'none'"));
            // The default is checked only after both the comment and the rename, so it must
            // survive both calls; "'none'" shows exactly one pair of quotes.
            fm.AddDataDescription(table, "Color", "colour");
            // ModiFieldName takes the new name before the old one: Color becomes Shade.
            fm.ModiFieldName(table, "Shade", "Color");
            Assert.Equal("'none'", ColumnDefault(table, "Shade"));
        }

        [Fact]
        public void NullDefaultStaysNullThroughCommentAndRename()
        {
            string table = Unique("vb_field");
            Web.BLL.Admin.FieldMessage fm = new Web.BLL.Admin.FieldMessage();
            new Web.BLL.Admin.Content.Model().CreateTable(table);
            // An empty default string gives a column whose default information_schema reports as
            // NULL, and that must still hold after the two calls below.
            Assert.True(fm.CreateMdbField(table, "Note", "varchar(50)", ""));
            fm.AddDataDescription(table, "Note", "note");
            fm.ModiFieldName(table, "Remark", "Note");
            Assert.Equal("NULL", ColumnDefault(table, "Remark"));
        }

        [Fact]
        public void NotNullFieldStaysNotNullThroughComment()
        {
            string table = Unique("vb_field");
            Web.BLL.Admin.FieldMessage fm = new Web.BLL.Admin.FieldMessage();
            new Web.BLL.Admin.Content.Model().CreateTable(table);
            Assert.True(fm.CreateMdbField(table, "Hits", "int NOT NULL", "0"));
            fm.AddDataDescription(table, "Hits", "hits");
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // concat joins is_nullable and the comment, so one query shows both that NOT NULL
                // was kept and that the comment was added: "NO hits".
                Assert.Equal("NO hits", db.GetValue("SELECT concat([is_nullable],' ',[column_comment]) FROM information_schema.COLUMNS WHERE [table_schema]=DATABASE() AND [table_name]=@t AND [column_name]='Hits'",
                    db.CreateParameter("@t", table, DbType.String)).ToString());
            }
        }

        [Fact]
        public void ModelSortsAreReadWithTheirModel()
        {
            Web.BLL.Admin.Content.Model_Sort bll = new Web.BLL.Admin.Content.Model_Sort();
            // Random.Next excludes its upper bound, so the id falls in 900000 to 999998.
            string modelID = new Random().Next(900000, 999999).ToString();
            bll.Insert(new Web.Model.Admin.Content.Model_Sort { ModelID = modelID, Name = "bykind", Column1 = "3 asc", Column2 = "2" });
            List<Web.Model.Admin.Content.Model_Sort> sorts = bll.ReadData(modelID);
            Assert.Single(sorts);
            Assert.Equal(modelID, sorts[0].ModelID);
            // The inserted sort is removed through its model id.
            bll.DeleteModel(modelID);
        }

        [Fact]
        public void ExpiredTemporaryFileIsListed()
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            string url = "/UpLoad/" + Unique("tmp_") + ".jpg";
            // An expiry time five minutes in the past is what makes this file appear in the
            // temporary-file list.
            bll.Insert(url, 1, DateTime.Now.AddMinutes(-5));
            Assert.Contains(bll.ReadListOnTemporaryFile(), f => f.FileUrl == url);
        }

        [Fact]
        public void CrawledAddressWaitsToBeFetchedThenToBeImported()
        {
            // The crawl stores each address found with only AcqID and SourceUrl set.
            Web.BLL.Admin.System.Acquisition_Content bll = new Web.BLL.Admin.System.Acquisition_Content();
            // A random acquisition id keeps ReadNoDown and ReadNoExport to this test's single row.
            string acqID = new Random().Next(900000, 999999).ToString();
            Web.Model.Admin.System.Acquisition_Content page = bll.Insert(new Web.Model.Admin.System.Acquisition_Content { AcqID = acqID, SourceUrl = "http://127.0.0.1/a.html" });
            Assert.Single(bll.ReadNoDown(acqID));
            // Once SetIsDown marks it fetched, the same page is listed as waiting for import.
            bll.SetIsDown(page.ID);
            Assert.Single(bll.ReadNoExport(acqID));
            bll.DeleteOnAcqID(acqID);
        }

        [Fact]
        public void DomainAddedLikeTheAddPageIsModified()
        {
            Web.BLL.Admin.WebIIS.DoMain bll = new Web.BLL.Admin.WebIIS.DoMain();
            // Insert returns the model with ID set; the fields are the ones the add page fills in.
            string id = bll.Insert(new Web.Model.Admin.WebIIS.DoMain { WebName = Unique("site"), DoMainName = "a.example.org", Path = "/" + Unique("d") + "/", FtpPort = "21", FtpPassive = "0", FtpPath = "/", DelSourceFile = "0" }).ID;
            Web.Model.Admin.WebIIS.DoMain read = bll.Read(id);
            read.DoMainName = "b.example.org";
            // Update is expected to report one affected row.
            Assert.Equal(1, bll.Update(read));
            Assert.Equal("b.example.org", bll.Read(id).DoMainName);
            bll.Delete(id);
        }
    }
}
