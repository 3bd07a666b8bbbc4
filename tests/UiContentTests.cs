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
            NewContext("http://localhost/Arti/Add.aspx", "", "uicontenttest", form);
            Session.AddSession("ManagementDirectory", "/");
        }

        [Fact]
        public void ArticleAddListRecycleDelete()
        {
            Post(new Dictionary<string, string>());
            string table = "VelbeVio_UiContent" + Guid.NewGuid().ToString("N").Substring(0, 6), modelID, classID;
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // The model, its table and its fields as the model pages leave them.
                modelID = db.GetNewID("INSERT INTO [Content_Model]([ModelName],[Description],[TableName],[Type],[FileName],[IsOpen]) VALUES('文章','','" + table + "',0,'',0)").ToString();
                db.ExeSql("CREATE TABLE " + table + " (ID int not null auto_increment primary key, Title varchar(500), ClassID bigint default 0, Url varchar(400), IsDel int default 0, IsAudit int default 0)");
                foreach (string[] f in new string[][] { new[] { "ID", "id", "0|0" }, new[] { "Title", "title", "1|250" }, new[] { "ClassID", "catid", "0|10" }, new[] { "Url", "url", "0|200" }, new[] { "IsDel", "isdel", "0|0" }, new[] { "IsAudit", "isaudit", "0|0" } })
                {
                    db.ExeSql("INSERT INTO [Content_Model_Field]([ModelID],[Position],[FieldName],[Description],[Tips],[FieldType],[Parameters],[LongRange],[Regular],[RegularTips],[IsBaseInfo],[IsSearchCondition],[OrderID],[IsSys],[IsAuto],[IsList],[IsDisable],[ParentID],[LikeSearch]) VALUES("
                        + modelID + ",0,'" + f[0] + "','" + f[0] + "','','" + f[1] + "','0|','" + f[2] + "','','',0,0,0,1,0,1,0,0,'')");
                }
                classID = db.GetNewID("INSERT INTO [Category]([ClassName],[ModelId],[Type],[Content_Url],[Content_Tem],[ParentID],[Depth],[ChildNum]) VALUES('新闻'," + modelID + ",0,'/news/[SystemCreateID].html','',0,0,0)").ToString();
            }
            Web.UI.Admin.Content.Model.ClearCache();
            new Web.UI.Admin.Category().Dispose(classID);

            Post(new Dictionary<string, string> { { "Title_" + modelID, "第一篇" }, { "Url_" + modelID, "/news/[SystemCreateID].html" }, { "IsAudit_" + modelID, "1" } });
            string error;
            Web.Model.Admin.Arti info;
            string id = Web.UI.Admin.Arti.Add(classID, "0", "0", out error, "", "", out info);
            Assert.True(fun.pnumeric(id), error);
            Assert.Equal("/news/" + classID + "_" + id + ".html", info.Url);
            Assert.True(info.IsAudit);

            string page = "1", tableName = "";
            Assert.Contains("第一篇", Web.UI.Admin.Arti.ShowPageLists(classID, false, "0", "", "", "ID", "desc", ref page, ref tableName));
            Assert.Equal(table, tableName);

            string script;
            Assert.True(Web.UI.Admin.Arti.Del(classID, id, "0", "", true, out script));
            page = "1";
            Assert.DoesNotContain("第一篇", Web.UI.Admin.Arti.ShowPageLists(classID, false, "0", "", "", "ID", "desc", ref page, ref tableName));
            page = "1";
            Assert.Contains("第一篇", Web.UI.Admin.Arti.ShowPageLists(classID, true, "0", "", "", "ID", "desc", ref page, ref tableName));
            Assert.True(Web.UI.Admin.Arti.Del(classID, id, "0", "", false, out script));
            Assert.Equal("", Web.UI.Admin.Arti.ArtiNum(classID, "0"));
        }
    }
}
