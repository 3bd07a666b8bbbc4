/*
 * Integration tests for the admin manager layer. Each test opens a request context with a fixed
 * session, inserts manager, role, menu, department or category rows, then calls the UI-layer
 * login, permission, menu and list methods and checks their results and the rows read back. Login
 * state lives in the session, so every test calls NewContext before logging in. The permission
 * test opens a new context per manager, and later calls find the earlier login gone. ProbePage and
 * a reflection call run a page's OnInit directly, and the test reads what it wrote to the
 * response.
 */
using System;
using System.IO;
using Base.Fun;
using Xunit;
using static Tests.TestNames;

namespace Tests
{
    // Manager login through Web.UI.Admin.Manager.Users, and the page check of Web.UI.Permissions,
    // against the MariaDB test database.
    public class UiManagerTests : WebTest
    {
        // An admin page the way the pages derive from Web.UI.Permissions.
        class ProbePage : Web.UI.Permissions
        {
            /// <summary>
            /// Exposes the protected OnInit so a test can run the base page's check without the
            /// page lifecycle; anything the check writes lands in the StringWriter that NewContext
            /// returned.
            /// </summary>
            public void RunInit() { OnInit(EventArgs.Empty); }
            /// <summary>
            /// UserID is read after RunInit; a manager whose role lacks the page gets an empty
            /// string here.
            /// </summary>
            public string LoggedUserID { get { return UserID; } }
            /// <summary>
            /// IsAdd stays false in the permission test because the role holds only the View
            /// permission on the page.
            /// </summary>
            public bool CanAdd { get { return IsAdd; } }
        }

        /// <summary>
        /// Wraps WebTest.NewContext with a fixed session id; calling it again gives a context where
        /// an earlier login no longer counts.
        /// </summary>
        static StringWriter NewContext(string url)
        {
            StringWriter output = WebTest.NewContext(url, sessionId: "uimanagertest");
            // The admin folder, as Management.SetDirectory keeps it; read by the language lookup and the page paths.
            Session.AddSession("ManagementDirectory", "/");
            return output;
        }

        // A manager row as the admin stores it: the password as Md5.MD5.
        static Web.Model.Admin.Manager.Users AddManager(string password, string roleIds, int isLock)
        {
            // The row is saved through the business layer, whose Insert returns the model with its
            // assigned UserID; an ID of 0 or less fails the test at once.
            Web.Model.Admin.Manager.Users user = new Web.Model.Admin.Manager.Users();
            user.UserName = Unique("uim_");
            // Tests pass the plain password to Login while the row holds only its Md5.MD5 form.
            user.UserPass = Md5.MD5(password);
            // Role "1" is the one LoginWithRightPassword expects UserSuperAdmin to accept; isLock
            // 1 creates an already locked manager.
            user.RoleIDS = roleIds;
            user.IsLock = isLock;
            user.Email = user.UserName + "@example.org";
            user.DepartmentID = "0";
            user.AdminDepartmentID = "";
            user = new Web.BLL.Admin.Manager.Users().Insert(user);
            Assert.True(user.UserID > 0, "manager row not inserted");
            return user;
        }

        /// <summary>
        /// Reads the row again by ID, so counters such as LoginTimes, LoginErrorTimes and IsLock
        /// show what Login wrote, not the model held in memory.
        /// </summary>
        static Web.Model.Admin.Manager.Users Read(Web.Model.Admin.Manager.Users user)
        {
            return new Web.UI.Admin.Manager.Users().View(user.UserID.ToString());
        }

        [Fact]
        public void LoginWithRightPassword()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.Model.Admin.Manager.Users user = AddManager("secret123", "1", 0);
            string message;
            // The out message is the assert text, so a refused login shows its reason.
            Assert.True(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message), message);
            Assert.True(Web.UI.Admin.Manager.Users.CheckLogin());
            Web.Model.Admin.Manager.UserLogin info = Web.UI.Admin.Manager.Users.GetUserInfo();
            Assert.Equal(user.UserID.ToString(), info.UserID);
            Assert.Equal(user.UserName, info.UserName);
            Assert.Equal("1", info.RoleIDS);
            Assert.True(Web.UI.Admin.Manager.Users.UserSuperAdmin());
            // The operation log reads the operator from this session entry.
            string[] session = (string[])Session.GetObjSession("UserInfo");
            Assert.Equal(user.UserID.ToString(), session[0]);
            Assert.Equal(user.UserName, session[1]);
            // One successful login on a new row reads back as LoginTimes 1.
            Assert.Equal(1, Read(user).LoginTimes);

            // LogOut takes the UserID string from the session info; CheckLogin is false
            // afterwards.
            Web.UI.Admin.Manager.Users.LogOut(info.UserID);
            Assert.False(Web.UI.Admin.Manager.Users.CheckLogin());
        }

        [Fact]
        public void LoginWithWrongPasswordCountsTheError()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.Model.Admin.Manager.Users user = AddManager("secret123", "1", 0);
            string message;
            // A wrong password returns false with a non-empty message and leaves the UserInfo
            // session entry unset.
            Assert.False(Web.UI.Admin.Manager.Users.Login(user.UserName, "wrong", out message));
            Assert.NotEqual("", message);
            Assert.False(Web.UI.Admin.Manager.Users.CheckLogin());
            Assert.Null(Session.GetObjSession("UserInfo"));
            // Each wrong password adds one: 1 after the first try, 2 after the second.
            Assert.Equal(1, Read(user).LoginErrorTimes);
            Assert.False(Web.UI.Admin.Manager.Users.Login(user.UserName, "wrong again", out message));
            Assert.Equal(2, Read(user).LoginErrorTimes);
            // The right password afterwards logs in and clears the count.
            Assert.True(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message), message);
            Assert.Equal(0, Read(user).LoginErrorTimes);
        }

        [Fact]
        public void TooManyWrongPasswordsLockTheManager()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            // The lock threshold comes from the site settings; with a limit of 5, five wrong
            // logins in a row set IsLock to 1.
            int limit = new Web.UI.Admin.System.SiteInfo().GetInfo().AdminLoginErrorTimes;
            // A limit of 0 would skip the loop, and the lock check would then fail for an
            // unrelated reason.
            Assert.True(limit > 0, "the site settings row sets AdminLoginErrorTimes");
            Web.Model.Admin.Manager.Users user = AddManager("secret123", "1", 0);
            string message;
            for (int i = 0; i < limit; i++)
            {
                Assert.False(Web.UI.Admin.Manager.Users.Login(user.UserName, "wrong", out message));
            }
            Assert.Equal(1, Read(user).IsLock);
            // Once locked, even the right password is refused.
            Assert.False(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message));
            Assert.False(Web.UI.Admin.Manager.Users.CheckLogin());
        }

        [Fact]
        public void LockedManagerCannotLogIn()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            // Inserted with IsLock 1, so the first login with the right password is refused.
            Web.Model.Admin.Manager.Users user = AddManager("secret123", "1", 1);
            string message;
            Assert.False(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message));
            Assert.NotEqual("", message);
            Assert.False(Web.UI.Admin.Manager.Users.CheckLogin());

            // Unlocking through the Users/Operate page's call lets the manager in again.
            Assert.Equal("0", new Web.UI.Admin.Manager.Users().SetLock(user.UserID.ToString()));
            // After SetLock reported "0", the same password that was refused now logs in.
            Assert.True(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message), message);
        }

        [Fact]
        public void PermissionsLetsInTheRoleOfThePageAndKeepsOthersOut()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.BLL.Admin.Manager.Roles roles = new Web.BLL.Admin.Manager.Roles();
            // Two roles are inserted; Insert returns each with its Id, one to grant the page and
            // one to leave without it.
            Web.Model.Admin.Manager.Roles allowed = roles.Insert(new Web.Model.Admin.Manager.Roles("", Unique("role_"), ""));
            Web.Model.Admin.Manager.Roles other = roles.Insert(new Web.Model.Admin.Manager.Roles("", Unique("role_"), ""));

            // A menu group with one list page, as the menu pages add them.
            string dir = Unique("UiTest");
            Web.Model.Admin.Manager.MenuClass group = new Web.Model.Admin.Manager.MenuClass();
            group.Name = dir;
            group.DirectoryName = dir;
            group.Ishow = "1";
            Assert.True(new Web.UI.Admin.Manager.MenuClass().Add(ref group));
            Web.Model.Admin.Manager.MenuFiles file = new Web.Model.Admin.Manager.MenuFiles();
            file.Mcid = group.Id;
            file.FileName = dir;
            file.Url = "Lists.aspx?action=view";
            file.Ishow = "1";
            Assert.True(new Web.UI.Admin.Manager.MenuFiles().Add(ref file));
            // AllUrl joins the group folder and the file Url: dir "UiTest_x" and
            // "Lists.aspx?action=view" give "/UiTest_x/Lists.aspx?action=view".
            Assert.Equal("/" + dir + "/Lists.aspx?action=view", new Web.BLL.Admin.Manager.MenuFiles().Read(file.Id).AllUrl);

            // The role is given the view permission on the page, as Roles/Operate.aspx saves it.
            Web.UI.Admin.Manager.Manager_FilePermissions.Update(allowed.Id, file.Id + "_" + (int)Web.Model.AdminFileType.View);
            // The permission was saved as one "fileId_type" pair, the file's Id and the integer of
            // AdminFileType.View joined by an underscore.
            Web.Model.Admin.Manager.Users withRole = AddManager("secret123", allowed.Id, 0);
            Web.Model.Admin.Manager.Users withoutRole = AddManager("secret123", other.Id, 0);
            // The request URL is the page's AllUrl with a host in front, which the base page
            // checks against the granted file.
            string page = "http://127.0.0.1/" + dir + "/Lists.aspx?action=view";
            string message;

            // A fresh context per manager; empty output after RunInit means the check passed
            // without writing anything.
            StringWriter output = NewContext(page);
            Assert.True(Web.UI.Admin.Manager.Users.Login(withRole.UserName, "secret123", out message), message);
            ProbePage probe = new ProbePage();
            probe.RunInit();
            Assert.Equal("", output.ToString());
            Assert.Equal(withRole.UserID.ToString(), probe.LoggedUserID);
            Assert.False(probe.CanAdd);
            // CheckPermission takes the path without the query string plus the needed permission
            // type.
            Assert.True(Web.UI.Admin.Manager.Users.CheckPermission("/" + dir + "/Lists.aspx", Web.Model.AdminFileType.View));
            // The add page of the same folder needs the add permission, which the role lacks.
            Assert.False(Web.UI.Admin.Manager.Users.CheckPermission("/" + dir + "/Add.aspx", Web.Model.AdminFileType.Add));

            output = NewContext(page);
            // This manager's role was never granted the page, so RunInit writes the expected text
            // and leaves UserID empty.
            Assert.True(Web.UI.Admin.Manager.Users.Login(withoutRole.UserName, "secret123", out message), message);
            probe = new ProbePage();
            probe.RunInit();
            Assert.Contains("权限不够", output.ToString());
            Assert.Equal("", probe.LoggedUserID);
            Assert.False(Web.UI.Admin.Manager.Users.CheckPermission("/" + dir + "/Lists.aspx", Web.Model.AdminFileType.View));

            // Nobody logged in: the page answers with the login signal.
            output = NewContext(page);
            // No Login in this context, so the check writes the login signal instead of the
            // refusal text.
            probe = new ProbePage();
            probe.RunInit();
            Assert.Equal("['-1']", output.ToString());
        }

        // The admin pages that change or read site data derive from Web.UI.Permissions: nobody logged
        // in gets the login signal before the page runs.
        [Fact]
        public void AdminPagesAnswerTheLoginSignalToNobodyLoggedIn()
        {
            // Each entry is a page class; the test only needs them to derive from
            // Web.UI.Permissions.
            Type[] pages = { typeof(VelbeVio.Admin.ArtiList.Add_KeyWords), typeof(VelbeVio.Admin.Manager.Department.Lists_Per),
                typeof(Admin_System_Task_Modi), typeof(Admin_System_Task_Operate), typeof(VelbeVio.Admin.Special.Lists_Category),
                typeof(VelbeVio.Admin.Sys.Acquisition.Content.Modi), typeof(VelbeVio.Admin.Sys.Custom.Item.Lists_Import),
                typeof(VelbeVio.Admin.Tem.Label.Lists_Load), typeof(VelbeVio.Admin.Tem.List.Modi_SqlTime), typeof(WebUser.Admin.User.Modi_Info) };
            foreach (Type page in pages)
            {
                // Only the page's class name goes into the URL, with an id query value.
                StringWriter output = NewContext("http://127.0.0.1/Admin/" + page.Name + ".aspx?id=1");
                // OnInit is looked up on Control, but MethodInfo.Invoke on a virtual method runs
                // the most derived override, so each page's own OnInit runs.
                typeof(System.Web.UI.Control).GetMethod("OnInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Activator.CreateInstance(page), new object[] { EventArgs.Empty });
                // The page name is the assert message, so a failing page is named in the output.
                Assert.True(output.ToString() == "['-1']", page.Name);
            }
        }

        [Fact]
        public void LeftMenuShowsOnlyTheFilesOfTheRole()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.Model.Admin.Manager.Roles role = new Web.BLL.Admin.Manager.Roles().Insert(new Web.Model.Admin.Manager.Roles("", Unique("role_"), ""));
            // A top menu with one group of two list pages, as the menu pages add them.
            Web.Model.Admin.Manager.MenuClass top = new Web.Model.Admin.Manager.MenuClass();
            // Pid "0" makes this a top menu, which ReadTopBanner then lists as an option value.
            top.Pid = "0";
            top.Name = Unique("Top");
            top.Ishow = "1";
            Assert.True(new Web.UI.Admin.Manager.MenuClass().Add(ref top));
            Web.Model.Admin.Manager.MenuClass group = new Web.Model.Admin.Manager.MenuClass();
            // The group hangs under the top menu, so ReadLeft(top.Id) shows it.
            group.Pid = top.Id;
            group.Name = Unique("Group");
            group.DirectoryName = group.Name;
            group.Ishow = "1";
            Assert.True(new Web.UI.Admin.Manager.MenuClass().Add(ref group));
            string[] ids = new string[2];
            for (int i = 0; i < 2; i++)
            {
                Web.Model.Admin.Manager.MenuFiles file = new Web.Model.Admin.Manager.MenuFiles();
                file.Mcid = group.Id;
                file.FileName = group.Name + "_" + i;
                // Relative Urls P0/Lists.aspx and P1/Lists.aspx, one granted and one not.
                file.Url = "P" + i + "/Lists.aspx";
                file.Ishow = "1";
                Assert.True(new Web.UI.Admin.Manager.MenuFiles().Add(ref file));
                ids[i] = file.Id;
            }
            // The role may see the first page only, as Roles/Operate.aspx saves it.
            Web.UI.Admin.Manager.Manager_FilePermissions.Update(role.Id, ids[0] + "_" + (int)Web.Model.AdminFileType.View);
            // The manager gets only the new role, so the menu is limited to what that role may
            // see.
            Web.Model.Admin.Manager.Users user = AddManager("secret123", role.Id, 0);
            string message;
            Assert.True(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message), message);

            Assert.Contains("value=\"" + top.Id + "\"", Web.UI.Admin.Manager.MenuClass.ReadTopBanner(""));
            string left = Web.UI.Admin.Manager.MenuClass.ReadLeft(top.Id);
            Assert.Contains(group.Name, left);
            // Left menu links are the group folder plus the file Url with no leading slash, unlike
            // AllUrl, and open in the "main" frame.
            Assert.Contains("<a href=\"" + group.Name + "/P0/Lists.aspx\" target=\"main\">", left);
            // The second file exists in the same group but is missing from the role's permissions,
            // so it is left out.
            Assert.DoesNotContain("P1/Lists.aspx", left);
        }

        // The menu page lists every menu group with its files, hidden ones too.
        [Fact]
        public void MenuListShowsGroupsAndTheirFiles()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.Model.Admin.Manager.MenuClass group = new Web.Model.Admin.Manager.MenuClass();
            group.Pid = "0";
            group.Name = Unique("Group");
            group.Ishow = "1";
            Assert.True(new Web.UI.Admin.Manager.MenuClass().Add(ref group));
            Web.Model.Admin.Manager.MenuFiles file = new Web.Model.Admin.Manager.MenuFiles();
            file.Mcid = group.Id;
            file.FileName = group.Name + "_file";
            file.Url = "P/Lists.aspx";
            // Ishow "0" marks the file hidden; ViewList still includes it.
            file.Ishow = "0";
            Assert.True(new Web.UI.Admin.Manager.MenuFiles().Add(ref file));

            string list = Web.UI.Admin.Manager.MenuClass.ViewList();
            // The group name appears in bold, with its file name listed after it.
            Assert.Contains("<b>" + group.Name + "</b>", list);
            Assert.Contains(group.Name + "_file", list);
        }

        [Fact]
        public void ModiChangesRolesDepartmentAndEmail()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.Model.Admin.Manager.Users user = AddManager("secret123", "1", 0);
            Web.Model.Admin.Manager.Users other = AddManager("secret123", "1", 0);
            Web.UI.Admin.Manager.Users us = new Web.UI.Admin.Manager.Users();
            // Users/Modi.aspx refuses a name that another manager has, not the manager's own.
            Assert.True(us.IsUserName(other.UserName, user.UserID.ToString()));
            Assert.False(us.IsUserName(user.UserName, user.UserID.ToString()));

            Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
            model.UserID = user.UserID;
            model.UserName = user.UserName;
            model.RoleIDS = "1,2";
            model.DepartmentID = "3";
            model.AdminDepartmentID = "3";
            model.Email = "changed@example.org";
            // The model leaves UserPass unset, and the saved password is checked below to be
            // unchanged.
            Assert.True(us.Modi(model));
            Web.Model.Admin.Manager.Users saved = Read(user);
            Assert.Equal("1,2", saved.RoleIDS);
            Assert.Equal("3", saved.DepartmentID);
            Assert.Equal("changed@example.org", saved.Email);
            // The stored password hash is the one AddManager wrote.
            Assert.Equal(user.UserPass, saved.UserPass);
        }

        [Fact]
        public void DepartmentListShowsAnAddedDepartment()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            Web.Model.Admin.Manager.Department department = new Web.Model.Admin.Manager.Department();
            department.Title = Unique("dep_");
            department.Roles = "";
            // Department Roles is set to an empty string for a department with no roles.
            Assert.True(new Web.UI.Admin.Manager.Department().Add(department));
            // ViewList gets the title as its search text and returns it as a quoted value.
            Assert.Contains("\"" + department.Title + "\"", new Web.UI.Admin.Manager.Department().ViewList(department.Title));
        }

        [Fact]
        public void CategoryModiReadsTheTextItSaves()
        {
            NewContext("http://127.0.0.1/Default.aspx");
            string classID;
            using (Base.Conn.Database db = new Base.Conn.Database())
            {
                // The row is written with raw SQL and GetNewID returns the new ID; only the class
                // name is unique, the other columns are fixed values checked below.
                classID = db.GetNewID("INSERT INTO [Category]([ClassName],[Type],[ParentID],[Property],[Content],[Summary],[PicUrl],[ClassPic],[PageTitle],[PageKeyWord],[PageDescription]) VALUES('"
                    + Unique("cat_") + "',0,0,'Color:red;','intro','sum','/p.jpg','/b.jpg','title','key','desc')").ToString();
            }
            // Category/Modi.aspx shows these and saves back what it showed.
            Web.Model.Admin.Category ca = new Web.Model.Admin.Category();
            // ViewOne fills the model by ref and returns true when the ID is found.
            Assert.True(new Web.UI.Admin.Category().ViewOne(ref ca, classID));
            // Values are compared in column order, so a field read from the wrong column fails the
            // match.
            Assert.Equal(new[] { "Color:red;", "intro", "sum", "/p.jpg", "/b.jpg", "title", "key", "desc" },
                new[] { ca.Property, ca.Content, ca.Summary, ca.PicUrl, ca.ClassPic, ca.PageTitle, ca.PageKeyWord, ca.PageDescription });
        }

        [Fact]
        public void LogListShowsTheLogin()
        {
            // The context is opened on Login.aspx, the page where the login is made.
            NewContext("http://127.0.0.1/Login.aspx");
            Web.Model.Admin.Manager.Users user = AddManager("secret123", "1", 0);
            string message;
            Assert.True(Web.UI.Admin.Manager.Users.Login(user.UserName, "secret123", out message), message);
            // Manager/Log/Lists.aspx, searching by the manager's name.
            Base.Log.Log log = new Base.Log.Log();
            log.Name = user.UserName;
            // The search uses log.Name set just above, so only this manager's entries are listed.
            string list = log.ShowPageLists(15, "", "0", "", "0");
            Assert.Contains("\"" + user.UserName + "\"", list);
            // The list holds the log text the test expects for the login just made.
            Assert.Contains("\"登录\"", list);
        }
    }
}
