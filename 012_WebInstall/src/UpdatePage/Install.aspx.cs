/*
 * Upgrades an installed site, step by step, from the version stored in WebSiteInfo.Old_Version up
 * to the current one. It changes the database schema, seed rows, admin menus and generated files,
 * and runs only when a post passes the self-refer, post and login checks. Page_Load reads the
 * stored version once into webConfigVer and its numeric form oc, then walks many blocks, each
 * gated by "webConfigVer is empty or oc is below this block's version"; an empty or unreadable
 * version runs them all. Steps written for SQL Server or Access sit in a switch on the
 * connection's database type, and the blocks after it run for either type, many of them as XML
 * table descriptions handed to DataWordType.XmlToDataBase. The blocks are laid out mostly by
 * ascending version, and some later ones look up menu classes, columns or files that earlier ones
 * create, so their order matters. A closing pass rebuilds template relationships, hands the
 * configured version to SiteInfo.UpdateVersion and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CmsHtml;

namespace Web.Install.UpdatePage
{
    /// <summary>
    /// Page class whose whole job happens in Page_Load; it declares no fields, so each request
    /// builds its own helpers and nothing carries over between upgrade runs.
    /// </summary>
    public class Install : System.Web.UI.Page
    {
        /// <summary>
        /// Runs the upgrade in place for a qualifying request and always ends with the same short
        /// response. Blocks wrapped in try/catch swallow their own failures and let later blocks
        /// run. Blocks without one let an exception leave Page_Load, so UpdateVersion at the end is
        /// never reached on that run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The upgrade only starts when IsSelfRefer and ispost both return true; any other
            // request skips straight to the fixed response at the end of the method.
            if (Base.Fun.fun.IsSelfRefer() && Base.Fun.fun.ispost())
            {
                // A failed CheckLogin also falls through to the fixed response, so a caller cannot
                // tell a refused request from a finished upgrade by the body alone.
                if (Web.UI.Admin.Manager.Users.CheckLogin())
                {
                    // sitePath is the base for the template, js, bin, Plus and Release paths used
                    // below. Some joins add a leading slash and some do not, so keep each join as
                    // it stands when editing a path.
                    string sitePath = Base.Fun.Management.RealDirectory();
                    // admin is used only once, for deleting the CkFinder view page near the end;
                    // other blocks call RealManagementDirectory again where they need the
                    // management folder.
                    string admin = Base.Fun.Management.RealManagementDirectory();

                    // One Database helper serves every raw SQL step in the method and is disposed
                    // only at the very end, so an early exception leaves it to the garbage
                    // collector.
                    Base.Conn.Database sqlhelper = new Base.Conn.Database();
                    // The empty string is the "unknown version" marker: every block tests
                    // webConfigVer == "" first, so keeping it empty makes the whole upgrade run
                    // from the start.
                    string webConfigVer = "";
                    try
                    {
                        // Reads the stored version through Difference.SelectTop. The try keeps an
                        // unreadable value from stopping the page, for example when Old_Version
                        // does not exist yet (it is added by the 1.86 block below) or when
                        // GetValue returns null and ToString throws. In each of those cases
                        // webConfigVer stays empty.
                        webConfigVer = sqlhelper.GetValue(Base.DataBase.Difference.SelectTop("", "Select top 1 Old_Version From [WebSiteInfo]")).ToString();
                    }
                    catch (Exception) { }

                    // oc stays 0 when the stored text is not numeric, so every "oc < x" test below
                    // is true and a non-empty but unparsable version also runs all blocks.
                    double oc = 0;
                    // Worked case: Old_Version "1.92" parses to 1.92, so the 1.92 block (oc <
                    // 1.92) is skipped while 1.93 and every later block run.
                    if (Base.Fun.fun.IsNumeric(webConfigVer))
                    {
                        oc = double.Parse(webConfigVer);
                    }

                    string SqlStr;
                    // Only SqlServer and Access have cases here. For any other value the switch
                    // does nothing and control goes straight to the shared blocks after it.
                    Base.DataBase.DataBaseType.SqlDataBaseType DbType = sqlhelper.GetSQL();
                    switch (DbType)
                    {
                        case Base.DataBase.DataBaseType.SqlDataBaseType.SqlServer:
                            #region 1.86

                            // This 1.86 block has no version gate and runs on every SQL Server
                            // upgrade. That is harmless because each statement only adds a column
                            // when it is missing.
                            try
                            {
                                // Pattern used for column additions throughout: syscolumns is
                                // searched by object_id of the table and the column name, and
                                // ALTER TABLE runs only when no row is found. This makes rerunning
                                // a block a no-op for these statements.
                                SqlStr = "if not exists (select 1 from syscolumns where id=object_id('Content_Model') and name='WinHeight') alter table [Content_Model] add [WinHeight] [int] default (0)\r\n";
                                SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Content_Model') and name='WinWidth') alter table [Content_Model] add [WinWidth] [int] default (0)\r\n";
                                SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Content_Model') and name='WinMove') alter table [Content_Model] add [WinMove] [int] default (0)\r\n";
                                // Old_Version is the column the stored version is read from at the
                                // top of the method. On a database without it the earlier read
                                // failed, webConfigVer stayed empty and every block below runs.
                                SqlStr += "if not exists (select 1 from syscolumns where id=object_id('WebSiteInfo') and name='Old_Version') alter table [WebSiteInfo] add [Old_Version] [nvarchar] (50) NULL\r\n";
                                // All four guarded statements go to the server as one batch
                                // separated by CRLF; if ExeSql throws, the catch below hides it
                                // and the later blocks still run.
                                sqlhelper.ExeSql(SqlStr);
                            }
                            catch (Exception) { }

                            #endregion

                            #region 1.864

                            // Gate pattern for every versioned block: it runs when the version is
                            // unknown or strictly lower than the block's number. Example: oc 1.864
                            // skips this block, because 1.864 < 1.864 is false, and runs the 1.865
                            // block.
                            if (webConfigVer == "" || oc < 1.864)
                            {
                                #region SQL更新

                                // As in most SQL Server blocks, the batch is wrapped so that an
                                // exception from ExeSql is swallowed and the upgrade goes on with
                                // the next block.
                                try
                                {
                                    SqlStr = "";
                                    // IsAutoDel is added as int with a default of 0, following the
                                    // same syscolumns guard as the 1.86 columns.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('WebSiteInfo') and name='IsAutoDel') alter table [WebSiteInfo] add [IsAutoDel] [int] default (0)\r\n";

                                    #region 文件表
                                    // Pattern used for table creation throughout: sysobjects is
                                    // checked for a user table with that name, and the CREATE and
                                    // any key constraint sit between BEGIN and END so that they
                                    // run together only when the table is absent.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Arti_Related_File]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += "BEGIN \r\n";
                                    SqlStr += "CREATE TABLE [Arti_Related_File]( \r\n";
                                    // FileID is the identity column of Arti_Related_File, numbered
                                    // from 1 in steps of 1.
                                    SqlStr += "	[FileID] [decimal](18, 0) IDENTITY(1,1) NOT NULL, \r\n";
                                    SqlStr += "	[FileUrl] [nvarchar](400) NOT NULL, \r\n";
                                    SqlStr += "	[Num] [int] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY] \r\n";
                                    SqlStr += "ALTER TABLE [Arti_Related_File] WITH NOCHECK ADD \r\n";
                                    SqlStr += "	CONSTRAINT [PK_Arti_Related_File_ID] PRIMARY KEY  CLUSTERED  \r\n";
                                    SqlStr += "	( \r\n";
                                    SqlStr += "		[Id] \r\n";
                                    SqlStr += "	)  ON [PRIMARY] \r\n";
                                    SqlStr += "END\r\n";
                                    #endregion

                                    #region 文件日志表
                                    // Arti_Related_File_Log is created with nullable columns and
                                    // no key constraint.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Arti_Related_File_Log]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += "BEGIN \r\n";
                                    SqlStr += "CREATE TABLE [Arti_Related_File_Log]( \r\n";
                                    SqlStr += "	[TableName] [nvarchar](250) NULL, \r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL, \r\n";
                                    SqlStr += "	[ArtiID] [decimal](18, 0) NULL, \r\n";
                                    SqlStr += "	[FileID] [decimal](18, 0) NULL, \r\n";
                                    SqlStr += "	[IsOper] [int] NULL \r\n";
                                    SqlStr += ") ON [PRIMARY] \r\n";
                                    SqlStr += "END\r\n";
                                    #endregion

                                    // The column addition and both table creations go to the
                                    // server in one ExeSql call.
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }

                                #endregion

                                #region 菜单处理

                                // Adds a menu class and, only when MenuClassUI.Add returns true, a
                                // menu file under it. Nothing here checks for an existing class
                                // with the same name, so only the version gate keeps this from
                                // running twice.
                                Web.UI.Admin.Manager.MenuClass MenuClassUI = new Web.UI.Admin.Manager.MenuClass();

                                //文件管理
                                Web.Model.Admin.Manager.MenuClass MenuClassInfo = new Web.Model.Admin.Manager.MenuClass();
                                // Pid "2" and DirectoryName "System" place the class; the same
                                // values are used for the keyword and form menu classes further
                                // down.
                                MenuClassInfo.Pid = "2";
                                MenuClassInfo.Name = "文件管理";
                                MenuClassInfo.Ishow = "1";
                                MenuClassInfo.Issys = "1";
                                MenuClassInfo.DirectoryName = "System";
                                if (MenuClassUI.Add(ref MenuClassInfo))
                                {
                                    Web.UI.Admin.Manager.MenuFiles MenuFilesUI = new Web.UI.Admin.Manager.MenuFiles();
                                    Web.Model.Admin.Manager.MenuFiles MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();
                                    // The file is linked through MenuClassInfo.Id, read after Add
                                    // took MenuClassInfo by ref, which is why the file is built
                                    // only inside the success branch.
                                    MenuFilesInfo.Mcid = MenuClassInfo.Id;
                                    MenuFilesInfo.Url = "Files/Lists.aspx?action=view";
                                    MenuFilesInfo.FileName = "管理文件";
                                    MenuFilesInfo.Ishow = "1";
                                    MenuFilesInfo.Issys = "1";
                                    MenuFilesUI.Add(ref MenuFilesInfo);

                                }

                                #endregion
                            }

                            #endregion

                            #region 1.865

                            // 1.865 block: adds the log IP column and reshapes Sys_Arti_Info.
                            if (webConfigVer == "" || oc < 1.865)
                            {
                                try
                                {
                                    SqlStr = "";
                                    // Manager_Log gains a nullable IP column of up to 50
                                    // characters.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Manager_Log') and name='IP') alter table [Manager_Log] add [IP] [nvarchar] (50) NULL\r\n";

                                    // The order of the next two statements matters. If FieldType
                                    // is missing, the old Type column is renamed to FieldType with
                                    // sp_rename. Only after that can a new int Type column be
                                    // added, because the second guard then finds no Type column.
                                    // Reversing them would skip the rename on databases where Type
                                    // already exists.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Sys_Arti_Info') and name='FieldType') exec sp_rename N'Sys_Arti_Info.Type',N'FieldType',N'Column'\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Sys_Arti_Info') and name='Type') alter table [Sys_Arti_Info] add [Type] [int] default (0)\r\n";
                                    // ClassID is added as decimal(18,0) with a default of 0.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Sys_Arti_Info') and name='ClassID') alter table [Sys_Arti_Info] add [ClassID] [decimal](18, 0) default (0)\r\n";

                                    #region 选项配置表
                                    // Sys_Arti_Info_Setup gets named default constraints of 0 on
                                    // its Type, ClassID, IsAlone and IsExpand columns.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Sys_Arti_Info_Setup]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += "BEGIN \r\n";
                                    SqlStr += "CREATE TABLE [Sys_Arti_Info_Setup](\r\n";
                                    SqlStr += "	[FieldType] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[Type] [int] NULL CONSTRAINT [DF_Sys_Arti_Info_Setup_Type]  DEFAULT ((0)),\r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL CONSTRAINT [DF_Sys_Arti_Info_Setup_ClassID]  DEFAULT ((0)),\r\n";
                                    SqlStr += "	[IsAlone] [int] NULL CONSTRAINT [DF_Sys_Arti_Info_Setup_IsAlone]  DEFAULT ((0)),\r\n";
                                    SqlStr += "	[IsExpand] [int] NULL CONSTRAINT [DF_Sys_Arti_Info_Setup_IsExpand]  DEFAULT ((0))\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "END\r\n";
                                    #endregion

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.87

                            // 1.87 block: one data update with no guard of its own.
                            if (webConfigVer == "" || oc < 1.87)
                            {
                                try
                                {
                                    SqlStr = "";
                                    // The UPDATE has no WHERE clause, so SqlLink is set to
                                    // 'VelbeVio' on every row of Tem_Mdb_List each time this block
                                    // runs.
                                    SqlStr += "UPDATE [Tem_Mdb_List] SET [SqlLink] = 'VelbeVio'\r\n";
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.88

                            // 1.88 block: adds the two path columns to Tem_Tem_StyleModule.
                            if (webConfigVer == "" || oc < 1.88)
                            {
                                try
                                {
                                    SqlStr = "";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_StyleModule') and name='Path') alter table [Tem_Tem_StyleModule] add [Path] [nvarchar] (50) NULL\r\n";
                                    // PathFile uses nvarchar(max), a type that needs SQL Server
                                    // 2005 or later.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_StyleModule') and name='PathFile') alter table [Tem_Tem_StyleModule] add [PathFile] [nvarchar] (max) NULL\r\n";
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.881

                            // 1.881 block: adds Content_Model.FileName and the Content_Model_Setup
                            // table.
                            if (webConfigVer == "" || oc < 1.881)
                            {
                                try
                                {
                                    SqlStr = "";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Content_Model') and name='FileName') alter table [Content_Model] add [FileName] [nvarchar] (250) NULL\r\n";

                                    #region 模型配置

                                    // The leading spaces on these lines do not change the T-SQL;
                                    // the table is created with named defaults of 0 for Type and
                                    // ClassID.
                                    SqlStr += " IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Content_Model_Setup]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += " BEGIN \r\n";
                                    SqlStr += " CREATE TABLE [Content_Model_Setup](\r\n";
                                    SqlStr += "	[Type] [int] NULL CONSTRAINT [DF_Content_Model_Setup_Type]  DEFAULT ((0)),\r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL CONSTRAINT [DF_Content_Model_Setup_ClassID]  DEFAULT ((0)),\r\n";
                                    SqlStr += "	[Content] [nvarchar](50) NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "END\r\n";
                                    #endregion

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.89

                            // 1.89 block: creates the three user tables and adds
                            // Plus_Management.jsAuto in one batch.
                            if (webConfigVer == "" || oc < 1.89)
                            {
                                try
                                {
                                    SqlStr = "";
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[All_UserOnline]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += "BEGIN \r\n";
                                    SqlStr += "CREATE TABLE [All_UserOnline](\r\n";
                                    // All_UserOnline has no key and stores one row per session,
                                    // keyed in practice by SessionID and holding arrival and
                                    // last-activity times.
                                    SqlStr += "	[SessionID] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[UserID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[Ip] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[ComeTime] [datetime] NULL,\r\n";
                                    SqlStr += "	[LastTime] [datetime] NULL,\r\n";
                                    SqlStr += "	[ActURL] [nvarchar](max) NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "END\r\n";


                                    // All_UserSetup has ntext columns, which is why its CREATE
                                    // ends with TEXTIMAGE_ON [PRIMARY] to place that text data.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[All_UserSetup]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += "BEGIN \r\n";
                                    SqlStr += "CREATE TABLE [All_UserSetup](\r\n";
                                    SqlStr += "	[IsReg] [int] NULL,\r\n";
                                    SqlStr += "	[StopReg] [ntext] NULL,\r\n";
                                    SqlStr += "	[RegMessage] [ntext] NULL,\r\n";
                                    SqlStr += "	[IsEmail] [int] NULL,\r\n";
                                    SqlStr += "	[EmailTime] [int] NULL,\r\n";
                                    SqlStr += "	[EmailContent] [ntext] NULL,\r\n";
                                    SqlStr += "	[PassContent] [ntext] NULL,\r\n";
                                    SqlStr += "	[iptime] [int] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]\r\n";
                                    SqlStr += "END\r\n";


                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[All_Users]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \r\n";
                                    SqlStr += "BEGIN \r\n";
                                    SqlStr += "CREATE TABLE [All_Users](\r\n";
                                    // UserID is an identity column and becomes the clustered
                                    // primary key in the ALTER that follows the CREATE.
                                    SqlStr += "	[UserID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                    SqlStr += "	[UserName] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[UserEmail] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[UserPassWord] [nvarchar](64) NULL,\r\n";
                                    SqlStr += "	[UserFaceUrl] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[RegisterIp] [nvarchar](50) NULL,\r\n";
                                    // RegisterTime defaults to getdate(), so inserts that leave it
                                    // out get the server's current time.
                                    SqlStr += "	[RegisterTime] [datetime] NULL CONSTRAINT [DF_All_UserSetup_RegisterTime]  DEFAULT (getdate()),\r\n";
                                    SqlStr += "	[LoginTime] [datetime] NULL,\r\n";
                                    SqlStr += "	[LoginIp] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[Status] [int] NULL,\r\n";
                                    SqlStr += "	[UserSex] [int] NULL,\r\n";
                                    SqlStr += "	[UserInfo] [ntext] NULL,\r\n";
                                    SqlStr += "	[Birthday] [nvarchar](15) NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "ALTER TABLE [All_Users] WITH NOCHECK ADD \r\n";
                                    SqlStr += "	CONSTRAINT [PK_All_Users_UserID] PRIMARY KEY  CLUSTERED  \r\n";
                                    SqlStr += "	( \r\n";
                                    SqlStr += "		[UserID] \r\n";
                                    SqlStr += "	)  ON [PRIMARY] \r\n";
                                    SqlStr += "END\r\n";


                                    // jsAuto is added with a named default of 0 on
                                    // Plus_Management.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Plus_Management') and name='jsAuto') alter table [Plus_Management] add [jsAuto] [Int] NULL CONSTRAINT [DF_Plus_Management_jsAuto]  DEFAULT ((0))\r\n";

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.892

                            // 1.892 block: three guarded int columns with defaults of 0.
                            if (webConfigVer == "" || oc < 1.892)
                            {
                                try
                                {
                                    SqlStr = "";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Content_Model_Field') and name='ParentID') alter table [Content_Model_Field] add [ParentID] [Int] NULL CONSTRAINT [DF_Content_Model_Field_ParentID]  DEFAULT ((0))\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Manager_CatagroyPermissions') and name='Pvalue') alter table [Manager_CatagroyPermissions] add [Pvalue] [Int] NULL CONSTRAINT [DF_Manager_CatagroyPermissions_Pvalue] DEFAULT ((0))\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_List') and name='IsNoClassCss') alter table [Tem_Tem_List] add [IsNoClassCss] [Int] NULL CONSTRAINT [DF_Tem_Tem_List_IsNoClassCss]  DEFAULT ((0))\r\n";
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.9

                            // 1.9 block: adds the department table, department columns on
                            // Manager_Users and one menu row.
                            if (webConfigVer == "" || oc < 1.9)
                            {
                                try
                                {
                                    SqlStr = "";
                                    // PostValue on WebIIS_Setup holds up to 6 characters.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('WebIIS_Setup') and name='PostValue') alter table [WebIIS_Setup] add [PostValue] [nvarchar](6) NULL\r\n";

                                    #region 部门表
                                    // Manager_Department uses an int identity ID as its clustered
                                    // primary key.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Manager_Department]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [Manager_Department](\r\n";
                                    SqlStr += "	[ID] [Int] IDENTITY(1,1) NOT NULL,\r\n";
                                    SqlStr += "	[Title] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[Roles] [nvarchar](max) NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "ALTER TABLE [Manager_Department] WITH NOCHECK ADD \r\n";
                                    SqlStr += "	CONSTRAINT [PK_Manager_Department_ID] PRIMARY KEY  CLUSTERED  \r\n";
                                    SqlStr += "	( \r\n";
                                    SqlStr += "		[ID] \r\n";
                                    SqlStr += "	)  ON [PRIMARY] \r\n";
                                    SqlStr += "END\r\n";

                                    // DepartmentID is a single int with default 0, while
                                    // AdminDepartmentID is an nvarchar(500) text column.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Manager_Users') and name='DepartmentID')alter table [Manager_Users] add [DepartmentID] [Int] NULL CONSTRAINT [DF_Manager_Users_DepartmentID]  DEFAULT ((0))\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Manager_Users') and name='AdminDepartmentID')alter table [Manager_Users] add [AdminDepartmentID] [nvarchar](500) NULL\r\n";

                                    // Unlike most menu inserts in this file, this one checks
                                    // Manager_MenuFiles by FileName first, so the row under MCID 9
                                    // is added only once even if the block runs again.
                                    SqlStr += "if not exists (select id From [Manager_MenuFiles] Where [FileName]=N'部门管理') INSERT [Manager_MenuFiles] ([MCID], [FileName], [Url], [AllUrl], [OrderID], [Ishow], [IsSys]) VALUES (9, convert(text, N'部门管理' collate Chinese_PRC_CI_AS), N'Department/Lists.aspx?action=view','/Manager/Department/Lists.aspx?action=view', 0, 1, 1)\r\n";

                                    #endregion

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.91

                            // 1.91 block: adds PArtiValue to the category permission table.
                            if (webConfigVer == "" || oc < 1.91)
                            {
                                try
                                {
                                    //管理员权限表
                                    SqlStr = "";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Manager_CatagroyPermissions') and name='PArtiValue') alter table [Manager_CatagroyPermissions] add [PArtiValue] [Int] NULL CONSTRAINT [DF_Manager_CatagroyPermissions_PArtiValue] DEFAULT ((0))\r\n";
                                    sqlhelper.ExeSql(SqlStr);

                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.913

                            // 1.913 block: adds Plus_Management.FieldCall, then extracts varvalue
                            // labels from each template into a separate file.
                            if (webConfigVer == "" || oc < 1.913)
                            {
                                try
                                {
                                    //内容管理表
                                    SqlStr = "";
                                    // Only this ALTER is inside the try. The template scan below
                                    // is not, so a failure reading a template leaves Page_Load.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Plus_Management') and name='FieldCall') alter table [Plus_Management] add [FieldCall] [nvarchar](250) NULL\r\n";
                                    sqlhelper.ExeSql(SqlStr);

                                }
                                catch (Exception) { }

                                //提取模板中的varvalue标签
                                DataTable TemTable = new DataTable();
                                // This reads every template and copies the varvalue labels from
                                // its Index.html into VarValue.yq in the same folder.
                                TemTable = sqlhelper.GetData("select Id From [Tem_Tem_List]");
                                // ReadPath turns a template id into the folder name under sitePath
                                // + "Template/".
                                Web.UI.Admin.Tem.List TemList = new Web.UI.Admin.Tem.List();
                                string VarValue = "";
                                Html Html = new Html();
                                // The query selects Id but the row is read as "ID"; DataRow lookup
                                // by name falls back to a case-insensitive match, so this finds
                                // the selected column.
                                foreach (DataRow TemRow in TemTable.Rows)
                                {
                                    string path = TemList.ReadPath(TemRow["ID"].ToString());
                                    // VarValue first holds the whole Index.html text and is then
                                    // reused to collect the labels.
                                    VarValue = Base.IO.File.ReadFile(sitePath + "Template/" + path + "/Index.html");
                                    // Collects the varvalue labels from the page without altering
                                    // it, as a list of HtmlLabel objects.
                                    List<CmsHtml.HtmlLabel> HtmlList = Html.GetHtmlArrayNoReplace(VarValue, "varvalue", 1);
                                    // Resetting VarValue here drops the page text, so only the
                                    // concatenated LabelString values of the labels remain.
                                    VarValue = "";
                                    foreach (CmsHtml.HtmlLabel VV in HtmlList)
                                    {
                                        VarValue += VV.LabelString;
                                    }
                                    // A template with no varvalue labels, or only empty ones, gets
                                    // no VarValue.yq file; an existing file in that folder is left
                                    // as it was.
                                    if (!string.IsNullOrEmpty(VarValue))
                                    {
                                        Base.IO.File.createfile(VarValue, sitePath + "Template/" + path + "/VarValue.yq");
                                    }
                                }
                                // Both the Html helper and the DataTable are disposed only after
                                // the loop ends normally.
                                Html.Dispose();
                                TemTable.Dispose();

                            }

                            #endregion

                            #region 1.92

                            // 1.92 block: the SQL part adds tables, a function and columns; the JS
                            // part rewrites FrontJS.js.
                            if (webConfigVer == "" || oc < 1.92)
                            {
                                #region SQL更新

                                try
                                {
                                    SqlStr = "";
                                    // Repeat_Url gains TemID as decimal(18,0) with a default of 0.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Repeat_Url') and name='TemID') alter table [Repeat_Url] add [TemID] [decimal](18, 0) NULL CONSTRAINT [DF_Repeat_Url_TemID] DEFAULT ((0))\r\n";

                                    #region 日志统计表与表名函数
                                    // Manager_Users_LogTotal holds per-user, per-table counters
                                    // for adds, edits, deletes, audits and other actions, keyed by
                                    // an identity ID.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Manager_Users_LogTotal]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [Manager_Users_LogTotal](\r\n";
                                    SqlStr += "	[ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                    SqlStr += "	[UserID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[TableName] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[DateTime] [datetime] NULL,\r\n";
                                    SqlStr += "	[AddNum] [int] NULL,\r\n";
                                    SqlStr += "	[ModiyNum] [int] NULL,\r\n";
                                    SqlStr += "	[DelNum] [int] NULL,\r\n";
                                    SqlStr += "	[AuditNum] [int] NULL,\r\n";
                                    SqlStr += "	[OtherNum] [int] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "ALTER TABLE [Manager_Users_LogTotal] WITH NOCHECK ADD\r\n";
                                    SqlStr += "	CONSTRAINT [PK_Manager_Users_LogTotal_ID] PRIMARY KEY  CLUSTERED\r\n";
                                    SqlStr += "	(\r\n";
                                    SqlStr += "		[ID]\r\n";
                                    SqlStr += "	)  ON [PRIMARY]\r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";
                                    // The guard looks for any scalar, inline or table-valued
                                    // function named GetTableName (xtype FN, IF or TF) before
                                    // creating it.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[GetTableName]') AND xtype in (N'FN', N'IF', N'TF'))\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    // CREATE FUNCTION must be the only statement in its batch, so
                                    // the body is passed as a string to sp_executesql inside the
                                    // IF. Every single quote within the body is therefore doubled,
                                    // for example ''{生成}'' in C# becomes one quoted literal inside
                                    // the function.
                                    SqlStr += "execute dbo.sp_executesql @statement = N'CREATE FUNCTION [GetTableName](@TableName nvarchar(500))\r\n";
                                    SqlStr += "RETURNS nvarchar(200)\r\n";
                                    SqlStr += "AS\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "	declare @returnvalue nvarchar(200)\r\n";
                                    SqlStr += "set @returnvalue=(select (CASE @TableName\r\n";
                                    // GetTableName maps an exact table name to a display label
                                    // through a CASE list; names not in the list fall to the
                                    // prefix checks in the ELSE branch.
                                    SqlStr += "       when ''VelbeVio_Html_Create'' then ''{生成}''\r\n";

                                    SqlStr += "       when ''All_UserOnline'' then ''[用户]在线表''\r\n";
                                    SqlStr += "       when ''All_Users'' then ''[用户]表''\r\n";
                                    SqlStr += "       when ''All_UserSetup'' then ''[用户]设置表''\r\n";
                                    SqlStr += "       when ''All_UserSetup'' then ''[用户]设置表''\r\n";

                                    SqlStr += "       when ''Arti_File'' then ''[文件]内容多文件表''\r\n";
                                    SqlStr += "       when ''Arti_Related_File'' then ''[记录]内容文件表''\r\n";
                                    SqlStr += "       when ''Arti_Related_File_Log'' then ''[记录]内容文件日志表''\r\n";

                                    SqlStr += "       when ''Category'' then ''[栏目]主站栏目表''\r\n";
                                    SqlStr += "       when ''Category_Config'' then ''[栏目]主站栏目配置表''\r\n";

                                    SqlStr += "       when ''Content_Model'' then ''[模型]记录表''\r\n";
                                    SqlStr += "       when ''Content_Model_Field'' then ''[模型]字段表''\r\n";
                                    SqlStr += "       when ''Content_Model_Name'' then ''[模型]字段对应栏目名称表''\r\n";
                                    SqlStr += "       when ''Content_Model_Setup'' then ''[模型]字段配置表''\r\n";
                                    SqlStr += "       when ''Content_Model_Sort'' then ''[模型]字段对应栏目排序表''\r\n";
                                    SqlStr += "       when ''Content_Model_View'' then ''[模型]字段对应栏目宽度可见表''\r\n";

                                    SqlStr += "       when ''Manager_CatagroyPermissions'' then ''[信息]栏目或专题权限''\r\n";
                                    SqlStr += "       when ''Manager_Department'' then ''[信息]部门''\r\n";
                                    SqlStr += "       when ''Manager_Fast_Bar'' then ''[信息]快捷方式''\r\n";
                                    SqlStr += "       when ''Manager_FilePermissions'' then ''[信息]角色文件权限''\r\n";
                                    SqlStr += "       when ''Manager_Log'' then ''[信息]日志''\r\n";
                                    SqlStr += "       when ''Manager_MenuClass'' then ''[信息]菜单组''\r\n";
                                    SqlStr += "       when ''Manager_MenuFiles'' then ''[信息]菜单''\r\n";
                                    SqlStr += "       when ''Manager_Page'' then ''[信息]分页''\r\n";
                                    SqlStr += "       when ''Manager_Roles'' then ''[信息]角色''\r\n";
                                    SqlStr += "       when ''Manager_Users'' then ''[信息]用户''\r\n";

                                    SqlStr += "       when ''Plus_Management'' then ''[插件]管理表''\r\n";

                                    SqlStr += "       when ''Repeat_Url'' then ''[记录]专题及栏目地址''\r\n";

                                    SqlStr += "       when ''Special'' then ''[专题]专题栏目表''\r\n";

                                    SqlStr += "       when ''Tem_Mdb_List'' then ''[模板]模板参数表''\r\n";
                                    SqlStr += "       when ''Tem_Mdb_Relation'' then ''[模板]模板参数关系表''\r\n";
                                    SqlStr += "       when ''Tem_Mdb_Word'' then ''[模板]模板参数字段表''\r\n";
                                    SqlStr += "       when ''Tem_Tem_Class'' then ''[模板]模板组''\r\n";
                                    SqlStr += "       when ''Tem_Tem_List'' then ''[模板]模板''\r\n";
                                    SqlStr += "       when ''Tem_Tem_ListSpread'' then ''[模板]扩展样式''\r\n";
                                    SqlStr += "       when ''Tem_Tem_Relationship'' then ''[模板]模块关系''\r\n";
                                    SqlStr += "       when ''Tem_Tem_StyleModule'' then ''[模板]基础样式模块''\r\n";
                                    SqlStr += "       when ''Tem_Tem_Tem'' then ''[模板]模块''\r\n";
                                    SqlStr += "       when ''Tem_Tem_WebSiteInfo'' then ''[模板]系统设置参数''\r\n";

                                    SqlStr += "       when ''WebIIS_DoMain'' then ''[域名]域名表''\r\n";
                                    SqlStr += "       when ''WebIIS_Setup'' then ''[域名]设置参数''\r\n";

                                    SqlStr += "       when ''WebSiteInfo'' then ''[系统]系统设置''\r\n";


                                    SqlStr += "       when ''Sys_Arti_Info'' then ''[内容]选项管理''\r\n";
                                    SqlStr += "       when ''Sys_Arti_Info_Setup'' then ''[内容]选项管理设置表''\r\n";

                                    // The ELSE branch switches on the first five characters of the
                                    // table name and returns an empty string when no prefix branch
                                    // matches.
                                    SqlStr += "       else \r\n";
                                    SqlStr += "(\r\n";
                                    SqlStr += "CASE left(@TableName,5)\r\n";
                                    // For a Plus_ table the label is the Title of a
                                    // Plus_Management row whose Path appears in the name. In LIKE,
                                    // _ is a single-character wildcard, so '%_'+Path+'_%' matches
                                    // when at least one character sits on each side of Path.
                                    SqlStr += "      when ''Plus_'' then ''{插件}''+ (select Title from Plus_Management Where @TableName like ''%_''+Path+''_%'' or @TableName like ''%_''+Path)\r\n";
                                    SqlStr += "      when ''VelbeVio'' then ''{模型}''+(SELECT [ModelName] FROM [Content_Model] Where TableName=replace(@TableName,''_Special'','''')) +(CASE @TableName WHEN replace(@TableName,''_Special'','''') THEN '''' else ''_专题'' END)\r\n";
                                    SqlStr += "      else ''''\r\n";
                                    SqlStr += "END\r\n";
                                    SqlStr += ")\r\n";
                                    SqlStr += "END\r\n";
                                    SqlStr += "))\r\n";
                                    SqlStr += "	RETURN @returnvalue\r\n";
                                    SqlStr += "END' \r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";
                                    #endregion

                                    // IsSys is added to Tem_Mdb_List with a default of 0.
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Mdb_List') and name='IsSys') alter table [Tem_Mdb_List] add [IsSys] [Int] NULL CONSTRAINT [DF_Tem_Mdb_List_IsSys] DEFAULT ((0))\r\n";
                                    // This ALTER COLUMN has no guard and runs each time the block
                                    // runs, setting ShortName to nvarchar(20).
                                    SqlStr += "ALTER TABLE [Tem_Mdb_List] alter column [ShortName] nvarchar(20)\r\n";

                                    // Renames the menu class with fixed ID 6; nothing is changed
                                    // if no class has that ID.
                                    SqlStr += "Update [Manager_MenuClass] set Name=N'插件功能' Where ID=6\r\n";


                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }

                                #endregion


                                #region JS修改

                                // The JS rewrite sits outside the try, so a failure to read or
                                // write FrontJS.js leaves Page_Load.
                                string JS = Base.IO.File.ReadFile(sitePath + "/js/FrontJS.js");
                                // The prelude that defines PageJSURL goes at the top of the file,
                                // so the VelbeVio.js line appended below can use it.
                                if (JS.IndexOf("PageJSURL") == -1)
                                {
                                    // The prepended script sets PageJSURL to a default path and
                                    // then tries to derive it from the src of a script in the page
                                    // head, trimming the last 10 characters from the src.
                                    JS = @"var HeadObj = document.getElementsByTagName(""head"");
var PageJSURL = ""/js/"";
if (HeadObj) {
    var HeadscriptObj = HeadObj[0].getElementsByTagName(""script"");
    if (HeadscriptObj) {
        for (var i = 0; i < HeadscriptObj.length; i++) {
            if (HeadscriptObj[i].src.toLowerCase().indexOf(""frontjs.js"")) {
                if (PageJSURL.toLowerCase().indexOf("":////"")) {
                    PageJSURL = HeadscriptObj[i].src;
                    PageJSURL = PageJSURL.substr(0, PageJSURL.length - 10);
                }
                break;
            }
        }
    }
}" + JS;
                                }
                                // The loader line is appended only when VelbeVio.js is not already
                                // referenced in the file.
                                if (JS.IndexOf("VelbeVio.js") == -1)
                                {
                                    // The loader line splits the script tag into "<scr" + "ipt"
                                    // pieces so that the written text does not look like a closing
                                    // script tag to the HTML parser while FrontJS.js itself is
                                    // running.
                                    JS = JS + @"
document.write(""<scr"" + ""ipt src=\"""" + PageJSURL + ""VelbeVio.js\"" auto=\""true\"" type=\""text/javascript\""></scr"" + ""ipt>"");
";
                                }
                                // The whole modified text overwrites FrontJS.js; if neither marker
                                // was missing, the file is rewritten with its original content.
                                Base.IO.File.createfile(JS, sitePath + "/js/FrontJS.js");

                                // CreateJS is called after the file is written, and the
                                // audit-field steps later call it again after regenerating model
                                // data.
                                Web.UI.Admin.Tem.Mdb mbd = new Web.UI.Admin.Tem.Mdb();
                                mbd.CreateJS();

                                #endregion
                            }

                            #endregion

                            #region 1.93

                            // 1.93 block: renames one menu entry under MCID 8, only where its old
                            // FileName still matches.
                            if (webConfigVer == "" || oc < 1.93)
                            {
                                try
                                {
                                    SqlStr = "";

                                    SqlStr += "UPDATE [Manager_MenuFiles] SET FileName=N'区块管理' where MCID=8 and FileName=N'模块管理'\r\n";

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.931

                            // 1.931 block: adds CSS timestamp columns to the template tables and
                            // AddTime and IsRead to Tem_Tem_Relationship.
                            if (webConfigVer == "" || oc < 1.931)
                            {
                                try
                                {
                                    SqlStr = "";

                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_List') and name='CssModiTime') alter table [Tem_Tem_List] add [CssModiTime] [datetime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_List') and name='CssCreateTime') alter table [Tem_Tem_List] add [CssCreateTime] [datetime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_Tem') and name='CssModiTime') alter table [Tem_Tem_Tem] add [CssModiTime] [datetime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_ListSpread') and name='CssModiTime') alter table [Tem_Tem_ListSpread] add [CssModiTime] [datetime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_StyleModule') and name='CssModiTime') alter table [Tem_Tem_StyleModule] add [CssModiTime] [datetime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_Relationship') and name='AddTime') alter table [Tem_Tem_Relationship] add [AddTime] [datetime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_Relationship') and name='IsRead') alter table [Tem_Tem_Relationship] add [IsRead] [int] NULL\r\n";

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.94

                            // 1.94 block: FTP settings, the System_AutoTak table, two folders, a
                            // menu entry and two config files, all inside one try.
                            if (webConfigVer == "" || oc < 1.94)
                            {
                                try
                                {
                                    SqlStr = "";
                                    #region 机构配置
                                    // Content_Model_Field_Class links a model and class to a
                                    // titled, ordered group with IsSys and OrderID columns.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Content_Model_Field_Class]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [Content_Model_Field_Class](\r\n";
                                    SqlStr += "	[ModelID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[Type] [int] NULL,\r\n";
                                    SqlStr += "	[Title] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[IsSys] [int] NULL,\r\n";
                                    SqlStr += "	[OrderID] [int] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";
                                    // One long string adds seven guarded FTP columns to
                                    // WebIIS_DoMain: host, user name, password, port, passive
                                    // flag, path and DelSourceFile.
                                    SqlStr += "		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='FtpIP') alter table [WebIIS_DoMain] add [FtpIP] [nvarchar](200) NULL\r\n		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='FtpUName') alter table [WebIIS_DoMain] add [FtpUName] [nvarchar](200) NULL\r\n		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='FtpUPass') alter table [WebIIS_DoMain] add [FtpUPass] [nvarchar](200) NULL\r\n		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='FtpPost') alter table [WebIIS_DoMain] add [FtpPost] [int] NULL\r\n		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='FtpPassive') alter table [WebIIS_DoMain] add [FtpPassive] [int] NULL\r\n		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='FtpPath') alter table [WebIIS_DoMain] add [FtpPath] [nvarchar](200) NULL\r\n		if not exists (select 1 from syscolumns where id=object_id('WebIIS_DoMain') and name='DelSourceFile') alter table [WebIIS_DoMain] add [DelSourceFile] [int] NULL";
                                    SqlStr += "\r\n";
                                    // System_AutoTak stores tasks with type, class, content,
                                    // schedule text, run flag and last run time, keyed by an
                                    // identity ID.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[System_AutoTak]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [System_AutoTak](\r\n";
                                    SqlStr += "	[ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                    SqlStr += "	[Type] [int] NULL,\r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[Content] [ntext] NULL,\r\n";
                                    SqlStr += "	[AutoTime] [ntext] NULL,\r\n";
                                    SqlStr += "	[Run] [int] NULL,\r\n";
                                    SqlStr += "	[RunTime] [datetime] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "ALTER TABLE [System_AutoTak] WITH NOCHECK ADD \r\n";
                                    SqlStr += "	CONSTRAINT [PK_System_AutoTak_ID] PRIMARY KEY  CLUSTERED \r\n";
                                    SqlStr += "	(\r\n";
                                    SqlStr += "		[Id]\r\n";
                                    SqlStr += "	)  ON [PRIMARY] \r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";

                                    #endregion
                                    // ExeSql runs first. If it throws, the folders, the menu entry
                                    // and both config files below are skipped, because they share
                                    // this try.
                                    sqlhelper.ExeSql(SqlStr);
                                    // FtpFile and SystemWebZip are prepared under the site root;
                                    // RunPath in the FtpCmd config below points at /FtpFile/.
                                    Base.IO.Dir.CheckDir(sitePath + "/FtpFile");
                                    Base.IO.Dir.CheckDir(sitePath + "/SystemWebZip");

                                    //添加菜单
                                    Web.UI.Admin.Manager.MenuFiles MenuFilesUI = new Web.UI.Admin.Manager.MenuFiles();
                                    Web.Model.Admin.Manager.MenuFiles MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();

                                    // The menu class id is the fixed string "11", and there is no
                                    // duplicate check, so each run of this block adds another
                                    // "网站备份文件" entry if Add accepts it.
                                    MenuFilesInfo.Mcid = "11";
                                    MenuFilesInfo.Url = "/WebFile/Lists.aspx?action=view";
                                    MenuFilesInfo.FileName = "网站备份文件";
                                    MenuFilesInfo.Ishow = "1";
                                    MenuFilesInfo.Issys = "1";
                                    MenuFilesUI.Add(ref MenuFilesInfo);

                                    //检查文件

                                    if (!Base.IO.File.isexist(sitePath + "/bin/FtpCmd.exe.config"))
                                    {
                                        // FtpCmd.exe.config is written only when missing, so an
                                        // edited copy is kept. It sets RunCount to 5 and RunPath
                                        // to /FtpFile/ and copies the current "VelbeVio"
                                        // connection string into the file's connectionStrings.
                                        Base.IO.File.createfile("<?xml version=\"1.0\"?>\r\n<configuration>\r\n  <appSettings>\r\n    <!--可以同时运行的数量-->\r\n    <add key=\"RunCount\" value=\"5\"/>\r\n    <!--要执行生成文件的目录-->\r\n    <add key=\"RunPath\" value=\"/FtpFile/\"/>\r\n  </appSettings>\r\n  <connectionStrings>\r\n    <!--数据库连接字符串-->\r\n    <add name=\"VelbeVio\" connectionString=\"" + Base.Fun.fun.GetConnectionstrings("VelbeVio") + "\" providerName=\"System.Data.SqlClient\"/>\r\n  </connectionStrings>\r\n</configuration>", sitePath + "/bin/FtpCmd.exe.config");

                                    }
                                    // FileZip.exe.config follows the same rule: it is created only
                                    // when absent and holds just the "VelbeVio" connection string.
                                    if (!Base.IO.File.isexist(sitePath + "/bin/FileZip.exe.config"))
                                    {
                                        Base.IO.File.createfile("<?xml version=\"1.0\"?>\r\n<configuration>\r\n  <connectionStrings>\r\n    <!--数据库连接字符串-->\r\n    <add name=\"VelbeVio\" connectionString=\"" + Base.Fun.fun.GetConnectionstrings("VelbeVio") + "\" providerName=\"System.Data.SqlClient\"/>\r\n  </connectionStrings>\r\n</configuration>", sitePath + "/bin/FileZip.exe.config");
                                    }
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.941

                            // 1.941 block: adds CSS modification times to Manager_Page and
                            // Tem_Tem_Class and a Page column to Tem_Tem_Relationship.
                            if (webConfigVer == "" || oc < 1.941)
                            {
                                try
                                {
                                    SqlStr = "";

                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Manager_Page') and name='ModiCssTime') alter table [Manager_Page] add [ModiCssTime] [DateTime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_Class') and name='ModiCssTime') alter table [Tem_Tem_Class] add [ModiCssTime] [DateTime] NULL\r\n";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Tem_Relationship') and name='Page') alter table [Tem_Tem_Relationship] add [Page] [nvarchar](200) NULL\r\n";

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.942

                            // 1.942 block: creates CategorySpecial_ViewScheme, keyed in practice
                            // by Type and ClassID with a Default flag.
                            if (webConfigVer == "" || oc < 1.942)
                            {
                                try
                                {
                                    SqlStr = "";
                                    #region 显示方案
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[CategorySpecial_ViewScheme]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [CategorySpecial_ViewScheme](\r\n";
                                    SqlStr += "	[Type] [int] NULL,\r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[Title] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[Depth] [nvarchar](100) NULL,\r\n";
                                    SqlStr += "	[ParentID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[Default] [int] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";
                                    #endregion
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.943

                            // 1.943 block: inserts one menu row with no existence check.
                            if (webConfigVer == "" || oc < 1.943)
                            {
                                try
                                {
                                    SqlStr = "";
                                    // The row goes under MCID 21 with Ishow 0, so it is stored but
                                    // not shown as a visible entry; each run of this block inserts
                                    // another copy.
                                    SqlStr += "INSERT [Manager_MenuFiles] ([MCID], [FileName], [Url], [AllUrl], [OrderID], [Ishow], [IsSys]) VALUES (21, convert(text, N'浏览文件' collate Chinese_PRC_CI_AS), N'../AdminFun/File/Lists.aspx','/AdminFun/File/Lists.aspx', 0, 0, 1)\r\n";
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.944

                            // 1.944 block: creates CategorySpecial_AssociateCreate for related
                            // generation between classes.
                            if (webConfigVer == "" || oc < 1.944)
                            {
                                try
                                {
                                    SqlStr = "";
                                    #region 关联生成
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[CategorySpecial_AssociateCreate]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [CategorySpecial_AssociateCreate](\r\n";
                                    SqlStr += "	[Type] [int] NULL,\r\n";
                                    SqlStr += "	[ClassID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[AssociateID] [decimal](18, 0) NULL,\r\n";
                                    SqlStr += "	[Conventional] [int] NULL,\r\n";
                                    // Order is a reserved word, so the column name is written in
                                    // brackets like every other identifier here.
                                    SqlStr += "    [Order] [int] NULL,\r\n";
                                    SqlStr += "	[Property] [nvarchar](500) NULL\r\n";
                                    SqlStr += ") ON [PRIMARY]\r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";
                                    #endregion
                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }
                            }

                            #endregion

                            #region 1.945

                            // 1.945 block: the editor style column, the keyword and layout tables,
                            // then a keyword menu class outside the try.
                            if (webConfigVer == "" || oc < 1.945)
                            {
                                try
                                {
                                    SqlStr = "";
                                    SqlStr += "if not exists (select 1 from syscolumns where id=object_id('WebSiteInfo') and name='EditorStyle') alter table [WebSiteInfo] add [EditorStyle] [nvarchar](50) NULL\r\n";

                                    #region 关键词
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[System_ContentKeyword]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [System_ContentKeyword](\r\n";
                                    // System_ContentKeyword has an identity ID primary key and
                                    // holds the text, link, target, replace count, closed flag,
                                    // order and type of each keyword.
                                    SqlStr += "	[ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                    SqlStr += "	[Title] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[Url] [nvarchar](250) NULL,\r\n";
                                    SqlStr += "	[Target] [nvarchar](50) NULL,\r\n";
                                    SqlStr += "	[ReplaceCount] [int] NULL,\r\n";
                                    SqlStr += "	[IsClose] [int] NULL,\r\n";
                                    SqlStr += "	[OrderID] [int] NULL,\r\n";
                                    SqlStr += "	[Type] [int] NULL,\r\n";
                                    SqlStr += "	[IsSys] [int] NULL,\r\n";
                                    SqlStr += "	[Num] [decimal](18, 0) NULL\r\n";
                                    SqlStr += "	) ON [PRIMARY]\r\n";
                                    SqlStr += "	ALTER TABLE [System_ContentKeyword] WITH NOCHECK ADD \r\n";
                                    SqlStr += "	CONSTRAINT [PK_System_ContentKeyword_ID] PRIMARY KEY  CLUSTERED \r\n";
                                    SqlStr += "	(\r\n";
                                    SqlStr += "		[Id]\r\n";
                                    SqlStr += "	)  ON [PRIMARY] \r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";
                                    #endregion

                                    #region 布局
                                    // Content_Model_Layout is created with only ModelID, Type and
                                    // Content; the 1.95 block later adds ID, CateType, ClassID,
                                    // window sizes and RoleID.
                                    SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Content_Model_Layout]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                    SqlStr += "BEGIN\r\n";
                                    SqlStr += "CREATE TABLE [Content_Model_Layout](\r\n";
                                    SqlStr += "	[ModelID] [decimal](18, 0) NOT NULL,\r\n";
                                    SqlStr += "	[Type] [int] NULL,\r\n";
                                    SqlStr += "	[Content] [ntext] NULL\r\n";
                                    SqlStr += ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]\r\n";
                                    SqlStr += "END";
                                    SqlStr += "\r\n";

                                    #endregion

                                    sqlhelper.ExeSql(SqlStr);
                                }
                                catch (Exception) { }

                                //添加管理菜单
                                Web.UI.Admin.Manager.MenuClass MenuClassUI = new Web.UI.Admin.Manager.MenuClass();

                                //关键字管理
                                Web.Model.Admin.Manager.MenuClass MenuClassInfo = new Web.Model.Admin.Manager.MenuClass();
                                // Same placement as the 1.864 file menu: Pid "2" and DirectoryName
                                // "System", with the file added only when the class Add succeeds.
                                MenuClassInfo.Pid = "2";
                                MenuClassInfo.Name = "关键字管理";
                                MenuClassInfo.Ishow = "1";
                                MenuClassInfo.Issys = "1";
                                MenuClassInfo.DirectoryName = "System";
                                if (MenuClassUI.Add(ref MenuClassInfo))
                                {
                                    Web.UI.Admin.Manager.MenuFiles MenuFilesUI = new Web.UI.Admin.Manager.MenuFiles();
                                    Web.Model.Admin.Manager.MenuFiles MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();
                                    MenuFilesInfo.Mcid = MenuClassInfo.Id;
                                    MenuFilesInfo.Url = "ContentKeywords/Lists.aspx";
                                    MenuFilesInfo.FileName = "关键字管理";
                                    MenuFilesInfo.Ishow = "1";
                                    MenuFilesInfo.Issys = "1";
                                    MenuFilesUI.Add(ref MenuFilesInfo);

                                }

                            }

                            #endregion

                            #region 1.9451

                            // 1.9451 block: one form menu class with three files, and no SQL.
                            if (webConfigVer == "" || oc < 1.9451)
                            {
                                Web.UI.Admin.Manager.MenuClass MenuClassUI = new Web.UI.Admin.Manager.MenuClass();
                                Web.Model.Admin.Manager.MenuClass MenuClassInfo = new Web.Model.Admin.Manager.MenuClass();

                                //表单管理
                                MenuClassInfo.Pid = "2";
                                MenuClassInfo.Name = "表单管理";
                                MenuClassInfo.Ishow = "1";
                                MenuClassInfo.Issys = "1";
                                MenuClassInfo.DirectoryName = "System";
                                if (MenuClassUI.Add(ref MenuClassInfo))
                                {

                                    Web.UI.Admin.Manager.MenuFiles MenuFilesUI = new Web.UI.Admin.Manager.MenuFiles();
                                    Web.Model.Admin.Manager.MenuFiles MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();

                                    MenuFilesInfo.Mcid = MenuClassInfo.Id;
                                    MenuFilesInfo.Url = "UniversalFrom/Lists.aspx?action=view";
                                    MenuFilesInfo.FileName = "表单管理";
                                    MenuFilesInfo.Ishow = "1";
                                    MenuFilesInfo.Issys = "1";
                                    MenuFilesUI.Add(ref MenuFilesInfo);

                                    // A fresh MenuFiles object for each entry keeps values set for
                                    // one entry from leaking into the next.
                                    MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();
                                    MenuFilesInfo.Mcid = MenuClassInfo.Id;
                                    MenuFilesInfo.Url = "UniversalFrom/Field/Lists.aspx?action=view";
                                    MenuFilesInfo.FileName = "表单字段";
                                    // The field and index pages are stored with Ishow "0", so only
                                    // the list page shows as a visible entry.
                                    MenuFilesInfo.Ishow = "0";
                                    MenuFilesInfo.Issys = "1";
                                    MenuFilesUI.Add(ref MenuFilesInfo);

                                    MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();
                                    MenuFilesInfo.Mcid = MenuClassInfo.Id;
                                    MenuFilesInfo.Url = "UniversalFrom/Sort/Lists.aspx?action=view";
                                    MenuFilesInfo.FileName = "表单索引";
                                    MenuFilesInfo.Ishow = "0";
                                    MenuFilesInfo.Issys = "1";
                                    MenuFilesUI.Add(ref MenuFilesInfo);

                                }

                            }

                            #endregion

                            #region 1.946
                            // 1.946 block has no try, so an ExeSql failure here leaves Page_Load.
                            if (webConfigVer == "" || oc < 1.946)
                            {
                                SqlStr = "";
                                #region 用户目录
                                SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Sys_User_CreateDir]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                SqlStr += "BEGIN\r\n";
                                SqlStr += "CREATE TABLE [Sys_User_CreateDir](\r\n";
                                // Sys_User_CreateDir records a root folder and directory path per
                                // user id.
                                SqlStr += "	[RootDir] [nvarchar](50) NULL,\r\n";
                                SqlStr += "	[DirPath] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[UserID] [decimal](18, 0) NULL\r\n";
                                SqlStr += ") ON [PRIMARY]\r\n";
                                SqlStr += "END";
                                SqlStr += "\r\n";
                                #endregion
                                #region 标签库
                                SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Tem_Tem_Label]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                SqlStr += "BEGIN\r\n";
                                SqlStr += "CREATE TABLE [Tem_Tem_Label](\r\n";
                                // Tem_Tem_Label uses an identity ID as its clustered primary key,
                                // which is why the seed rows below need IDENTITY_INSERT.
                                SqlStr += "	[ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                SqlStr += "	[Title] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[Content] [ntext] NULL,\r\n";
                                SqlStr += "	[Type] [int] NULL,\r\n";
                                SqlStr += "	[LabelType] [nvarchar](50) NULL,\r\n";
                                SqlStr += "	[UserID] [decimal](18, 0) NULL\r\n";
                                SqlStr += "	) ON [PRIMARY]\r\n";
                                SqlStr += "	ALTER TABLE [Tem_Tem_Label] WITH NOCHECK ADD \r\n";
                                SqlStr += "	CONSTRAINT [PK_Tem_Tem_Label_ID] PRIMARY KEY  CLUSTERED \r\n";
                                SqlStr += "	(\r\n";
                                SqlStr += "		[Id]\r\n";
                                SqlStr += "	)  ON [PRIMARY]\r\n";
                                SqlStr += "END";
                                SqlStr += "\r\n";
                                // The seed is skipped if any of IDs 1 to 16 already exists. SET
                                // IDENTITY_INSERT ON allows the explicit ID values to be written
                                // into the identity column.
                                SqlStr += "IF NOT EXISTS (SELECT * FROM [Tem_Tem_Label] WHERE [ID] BETWEEN 1 AND 16)\r\nBEGIN\r\n SET IDENTITY_INSERT [Tem_Tem_Label] ON\r\n";

                                // The label content is URL-encoded markup stored exactly as it is.
                                // The inserts run only when none of the seed IDs exist yet.
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 1 , '调用所有的导航显示为1的一级栏目' , '<velbevio type=\"List\" name=\"C\" at=\"::C.ParentId:=:0;AND::C.IsNavi:=:1;\" order=\"C.OrderId:Asc;\" help=\"调用一级栏目导航\">%3Cli%3E%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassUrl%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassName%22%20%2F%3E%3C%2Fa%3E%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 2 , '调用当前栏目下的所有导航显示为1的二级栏目' , '<velbevio type=\"List\" name=\"C\" at=\"::C.ParentId:=:%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_Category%22%20genre%3D%220%22%20style%3D%22Depth%3A1%3BType%3ACategory%3B%22%2F%3E;AND::C.IsNavi:=:1;\" order=\"C.OrderId:Asc;\" help=\"调用二级栏目导航\">%3Cli%3E%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassUrl%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassName%22%20%2F%3E%3C%2Fa%3E%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 3 , '显示当前栏目中上一篇新闻' , '<velbevio type=\"List\" name=\"N\" at=\"::N.ClassID:SYS;AND::N.ID:&lt;:%3Csycms%20type%3D%22Get%22%20name%3D%22ID%22%2F%3E;\" order=\"N.ID:Asc;\" help=\"当前栏目中上一篇新闻\" scope=\"End:1;\">%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 4 , '显示当前栏目中下一篇新闻' , '<velbevio type=\"List\" name=\"N\" at=\"::N.ClassID:SYS;AND::N.ID:&gt;:%3Csycms%20type%3D%22Get%22%20name%3D%22ID%22%2F%3E;\" order=\"N.ID:Desc;\" help=\"当前栏目中下一篇新闻\" scope=\"End:1;\">%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 5 , '判断栏目是否当前栏目（一级，放在标签内）' , '<velbevio type=\"Factor_If\" at=\"%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassId%22%20%2F%3E\">\r\n<item value=\"%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_Category%22%20genre%3D%220%22%20style%3D%22Depth%3A1%3BType%3ACategory%3B%22%2F%3E\" for=\"%3D\">%20class%3D%22%E6%A0%B7%E5%BC%8F%E5%90%8D%22</item></velbevio>' , 0 , 'IF' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 6 , '判断栏目是否当前栏目（二级，放在标签内）' , '<velbevio type=\"Factor_If\" at=\"%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassId%22%20%2F%3E\">\r\n<item value=\"%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_Category%22%20genre%3D%220%22%20style%3D%22Depth%3A2%3BType%3ACategory%3B%22%2F%3E\" for=\"%3D\">%20class%3D%22%E6%A0%B7%E5%BC%8F%E5%90%8D%22</item></velbevio>' , 0 , 'IF' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 7 , '调用子栏目的内容（依新闻为例） ' , '<velbevio type=\"List\" name=\"N\" at=\"::C.ParentId:=:%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_ClassID%22%20genre%3D%220%22%2F%3E;\" order=\"N.ID:Desc;\">%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 8 , '栏目有模板大配图，子栏目没有的时候，显示父级栏目的模板大配图' , '<velbevio type=\"Seo\" name=\"C\" view=\"0\" at=\"::C.ClassId:GET;\" rec=\"C,1;\" val=\"PicUrl;\"> </velbevio>' , 0 , 'Seo' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 9 , '导航显示，最后一个的不输出“|”' , '<velbevio type=\"Factor_If\" at=\"%3Csycms%20type%3D%22PageList%22%20name%3D%22Index%22%2F%3E\">\r\n<item value=\"%3Csycms%20type%3D%22PageList%22%20name%3D%22MaxCount%22%2F%3E\" for=\"%3C%3E\">%7C</item></velbevio>' , 0 , 'IF' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 10 , '面包屑导航效果' , '<velbevio type=\"Navigate\" name=\"C\" way=\"0\" word=\"Title:C.ClassName;Url:C.ClassUrl;\" at=\"::C.ClassId:GET;\">%20%3E%3E%20</velbevio>' , 0 , 'Navigate' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 11 , '显示当前栏目的普通新闻列表（带时间）' , '<velbevio type=\"List\" name=\"N\" at=\"::N.ClassID:SYS;\" order=\"N.AddTime:Desc;N.OrderID:Asc;\" date=\"YY04-MM-DD\" page=\"Style:1;Size:20;RecordName:%E8%AE%B0%E5%BD%95;\">%3Cli%3E%3Cspan%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.AddTime%22%20%2F%3E%3C%2Fspan%3E%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 12 , '作者为空时不显示' , '<velbevio type=\"Factor_If\" at=\"%3Csycms%20type%3D%22Word%22%20name%3D%22N.ComeFrom%22%20%2F%3E\">' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 13 , '奇偶行判断' , '<velbevio type=\"Factor_If\" at=\"2\">\r\n    <item value=\"%3Csycms%20type%3D%22PageList%22%20name%3D%22Index%22%2F%3E\" for=\"%25\">11</item><default>22</default></velbevio>' , 0 , 'IF' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 14 , '奇偶行判断' , '<velbevio type=\"Factor_For\" at=\"1\">\r\n    <item>%E5%A5%87%E6%95%B0</item><item>%E5%81%B6%E6%95%B0</item></velbevio>' , 0 , 'FOR' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 15 , '显示一级栏目，之后循环二级栏目，形成下拉菜单项' , '<velbevio type=\"List\" name=\"C\" at=\"::C.ParentId:=:0;AND::C.IsNavi:=:1;\" order=\"C.OrderId:Asc;\">%3Cli%3E%0A%09%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassUrl%22%20%2F%3E%22%20%3Csycms%20type%3D%22Factor_If%22%20at%3D%22%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassId%2522%2520%252F%253E%22%3E%0A%09%3Citem%20value%3D%22%253Csycms%2520type%253D%2522Sys%2522%2520name%253D%2522VELBEVIO_Category%2522%2520genre%253D%25220%2522%2520style%253D%2522Depth%253A1%253BType%253ACategory%253B%2522%252F%253E%22%20for%3D%22%253D%22%3E%2520class%253D%2522one%2522%3C%2Fitem%3E%3C%2Fsycms%3E%3E%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassName%22%20%2F%3E%3C%2Fa%3E%0A%09%3Cul%20class%3D%22two%22%3E%0A%09%09%3Csycms%20type%3D%22List%22%20name%3D%22C%22%20at%3D%22%3A%3AC.ParentId%3A%3D%3A%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassId%2522%2520%252F%253E%3BAND%3A%3AC.IsNavi%3A%3D%3A1%3B%22%20order%3D%22C.OrderId%3AAsc%3B%22%3E%253Cli%253E%253Ca%2520href%253D%2522%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassUrl%2522%2520%252F%253E%2522%253Csycms%2520type%253D%2522Factor_If%2522%2520at%253D%2522%25253Csycms%252520type%25253D%252522Word%252522%252520name%25253D%252522C.ClassId%252522%252520%25252F%25253E%2522%253E%250A%2509%253Citem%2520value%253D%2522%25253Csycms%252520type%25253D%252522Sys%252522%252520name%25253D%252522VELBEVIO_Category%252522%252520genre%25253D%2525220%252522%252520style%25253D%252522Depth%25253A2%25253BType%25253ACategory%25253B%252522%25252F%25253E%2522%2520for%253D%2522%25253D%2522%253E%252520class%25253D%252522twonoe%252522%253C%252Fitem%253E%253C%252Fsycms%253E%253E%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassName%2522%2520%252F%253E%253C%252Fa%253E%253C%252Fli%253E%3C%2Fsycms%3E%0A%09%3C%2Ful%3E%0A%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0 )\r\n";
                                SqlStr += " INSERT [Tem_Tem_Label] ( [ID] , [Title] , [Content] , [Type] , [LabelType] , [UserID] ) VALUES ( 16 , '调用栏目的Seo信息，没有时调用系统设置' , '<velbevio type=\"Seo\" name=\"C\" view=\"0,1,2\" at=\"::C.ClassId:GET;\" rec=\"C,1;\" val=\"PageTitle,PageKeyWord,PageDescription;\" sys=\"true\" html=\"true\"> </velbevio>' , 0 , 'Seo' , 0 )\r\n";


                                // IDENTITY_INSERT is switched off inside the same BEGIN...END, so
                                // it is only on while the sixteen inserts run.
                                SqlStr += " SET IDENTITY_INSERT [Tem_Tem_Label] OFF\r\nEND";
                                SqlStr += "\r\n";
                                #endregion

                                sqlhelper.ExeSql(SqlStr);

                            }

                            #endregion

                            #region 1.9481
                            // 1.9481 block for SQL Server: creates the two acquisition tables,
                            // with no try.
                            if (webConfigVer == "" || oc < 1.9481)
                            {
                                SqlStr = "";
                                #region 采集表

                                SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Sys_Acquisition_Content]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                SqlStr += "BEGIN\r\n";
                                SqlStr += "CREATE TABLE [Sys_Acquisition_Content](\r\n";
                                SqlStr += "	[ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                // Sys_Acquisition_Content rows point to a Sys_Acquisition row
                                // through AcqID and carry download and export flags and the source
                                // URL.
                                SqlStr += "	[AcqID] [decimal](18, 0) NULL,\r\n";
                                SqlStr += "	[AddTime] [datetime] NULL,\r\n";
                                SqlStr += "	[IsDown] [int] NULL,\r\n";
                                SqlStr += "	[IsExport] [int] NULL,\r\n";
                                SqlStr += "	[SourceUrl] [nvarchar](250) NULL\r\n";
                                SqlStr += ") ON [PRIMARY]\r\n";
                                SqlStr += "END";
                                SqlStr += "\r\n";
                                SqlStr += "IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Sys_Acquisition]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n";
                                SqlStr += "BEGIN\r\n";
                                SqlStr += "CREATE TABLE [Sys_Acquisition](\r\n";
                                // Sys_Acquisition has an identity ID primary key; DoMainCode is
                                // nvarchar(10) here, while the Access branch uses text(20).
                                SqlStr += "	[ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL,\r\n";
                                SqlStr += "	[Title] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[DoMainCode] [nvarchar](10) NULL,\r\n";
                                SqlStr += "	[Url] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[IsDirectLink] [int] NULL,\r\n";
                                SqlStr += "	[LinkUrl] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[LastTime] [datetime] NULL,\r\n";
                                SqlStr += "	[Content] [ntext] NULL,\r\n";
                                SqlStr += "	[OrderBy] [int] NULL,\r\n";
                                SqlStr += "	[Export] [ntext] NULL\r\n";
                                SqlStr += "	) ON [PRIMARY]\r\n";
                                SqlStr += "	ALTER TABLE [Sys_Acquisition] WITH NOCHECK ADD \r\n";
                                SqlStr += "	CONSTRAINT [PK_Sys_Acquisition_ID] PRIMARY KEY  CLUSTERED \r\n";
                                SqlStr += "	(\r\n";
                                SqlStr += "		[Id]\r\n";
                                SqlStr += "	)  ON [PRIMARY] \r\n";
                                SqlStr += "END";
                                SqlStr += "\r\n";
                                #endregion

                                sqlhelper.ExeSql(SqlStr);
                            }

                            #endregion

                            #region 1.9482
                            // 1.9482 block: two unguarded ALTER COLUMN statements that resize
                            // Manager_Log.url to 500 characters and Description to 100.
                            if (webConfigVer == "" || oc < 1.9482)
                            {
                                SqlStr = "";

                                SqlStr += "ALTER TABLE [Manager_Log] alter column [url] nvarchar(500)\r\n";
                                SqlStr += "ALTER TABLE [Manager_Log] alter column [Description] nvarchar(100)\r\n";

                                sqlhelper.ExeSql(SqlStr);
                            }

                            #endregion

                            #region 1.9485
                            // 1.9485 block: adds IsDefault with a default of 0 and DefaultValue to
                            // Tem_Mdb_Word.
                            if (webConfigVer == "" || oc < 1.9485)
                            {
                                SqlStr = "";

                                SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Mdb_Word') and name='IsDefault') alter table [Tem_Mdb_Word] add [IsDefault] [int] NULL CONSTRAINT [DF_Tem_Mdb_Word_IsDefault]  DEFAULT ((0))\r\n";
                                SqlStr += "if not exists (select 1 from syscolumns where id=object_id('Tem_Mdb_Word') and name='DefaultValue') alter table [Tem_Mdb_Word] add [DefaultValue] [nvarchar](50) NULL\r\n";

                                sqlhelper.ExeSql(SqlStr);
                            }

                            #endregion

                            #region 1.9487
                            // 1.9487 block: the keyword table is dropped if present and then
                            // created again, so any rows it held are discarded each time this
                            // block runs.
                            if (webConfigVer == "" || oc < 1.9487)
                            {
                                SqlStr = "";
                                SqlStr += "IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[Sys_Acquisition_KeyWords]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\ndrop table [Sys_Acquisition_KeyWords]\r\n";

                                SqlStr += "CREATE TABLE [Sys_Acquisition_KeyWords](\r\n";
                                // On SQL Server the new ID column is a plain NOT NULL decimal, not
                                // an identity; the Access version below uses autoincrement.
                                SqlStr += "	[ID] [decimal](18, 0) NOT NULL,\r\n";
                                SqlStr += "	[OldTitle] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[NewTitle] [nvarchar](250) NULL,\r\n";
                                SqlStr += "	[OrderID] [int] NULL,\r\n";
                                SqlStr += "	[Num] [int] NULL\r\n";
                                SqlStr += ") ON [PRIMARY]";

                                sqlhelper.ExeSql(SqlStr);
                            }

                            #endregion

                            break;
                        // The Access branch only has steps from 1.9481 on. It has no existence
                        // guards and no try, so a table or column that already exists makes ExeSql
                        // throw out of Page_Load if the call throws on such errors.
                        case Base.DataBase.DataBaseType.SqlDataBaseType.Access:
                            #region 1.9481
                            if (webConfigVer == "" || oc < 1.9481)
                            {
                                SqlStr = "";
                                // Access SQL takes one statement per command, so each CREATE TABLE
                                // is sent through its own ExeSql call instead of a CRLF batch.
                                SqlStr += "CREATE TABLE [Sys_Acquisition_Content](\r\n";
                                // autoincrement(1,1) primary key gives the same start-1, step-1
                                // numbering as the SQL Server identity, and long, time, text(n)
                                // and memo are the Access counterparts of int, datetime,
                                // nvarchar(n) and ntext.
                                SqlStr += "\t[ID] autoincrement(1,1) primary key,\r\n";
                                SqlStr += "\t[AcqID] long,\r\n";
                                SqlStr += "\t[AddTime] time,\r\n";
                                SqlStr += "\t[IsDown] long,\r\n";
                                SqlStr += "\t[IsExport] long,\r\n";
                                SqlStr += "\t[SourceUrl] text(250)\r\n";
                                SqlStr += ")";
                                sqlhelper.ExeSql(SqlStr);

                                SqlStr = "";
                                SqlStr += "CREATE TABLE [Sys_Acquisition](\r\n";
                                SqlStr += "\t[ID] autoincrement(1,1) primary key,\r\n";
                                SqlStr += "\t[Title] text(250),\r\n";
                                SqlStr += "\t[DoMainCode] text(20),\r\n";
                                SqlStr += "\t[Url] text(250),\r\n";
                                SqlStr += "\t[IsDirectLink] long,\r\n";
                                SqlStr += "\t[LinkUrl] text(250),\r\n";
                                SqlStr += "\t[LastTime] time,\r\n";
                                SqlStr += "\t[Content] memo,\r\n";
                                SqlStr += "\t[OrderBy] long,\r\n";
                                SqlStr += "\t[Export] memo\r\n";
                                SqlStr += ")";
                                sqlhelper.ExeSql(SqlStr);
                            }
                            #endregion

                            #region 1.9482
                            if (webConfigVer == "" || oc < 1.9482)
                            {
                                // Access only resizes Description here; the url change made on SQL
                                // Server has no Access step.
                                SqlStr = "ALTER TABLE [Manager_Log] alter column [Description] text(100)";
                                sqlhelper.ExeSql(SqlStr);
                            }
                            #endregion

                            #region 1.9485
                            if (webConfigVer == "" || oc < 1.9485)
                            {
                                // The two columns are added in two separate statements, again one
                                // per ExeSql call.
                                SqlStr = "alter table [Tem_Mdb_Word] add [IsDefault] long";
                                sqlhelper.ExeSql(SqlStr);
                                SqlStr = "alter table [Tem_Mdb_Word] add [DefaultValue] text(50)";
                                sqlhelper.ExeSql(SqlStr);
                            }
                            #endregion

                            #region 1.9487
                            if (webConfigVer == "" || oc < 1.9487)
                            {
                                SqlStr = "";
                                // Access creates the keyword table without dropping a previous one
                                // first, unlike the SQL Server branch.
                                SqlStr += "CREATE TABLE [Sys_Acquisition_KeyWords](\r\n";
                                SqlStr += "\t[ID] autoincrement(1,1) primary key,\r\n";
                                SqlStr += "\t[OldTitle] text(250),\r\n";
                                SqlStr += "\t[NewTitle] text(250),\r\n";
                                SqlStr += "\t[OrderID] long,\r\n";
                                SqlStr += "    [Num] long\r\n";
                                SqlStr += ")";
                                sqlhelper.ExeSql(SqlStr);
                            }
                            #endregion

                            break;
                    }

                    #region 采集菜单(1.9481)
                    // Shared for both database types: adds the "内容采集" menu class and two files.
                    // The 1.9487 step below finds this class by name, so it must stay before that
                    // step.
                    if (webConfigVer == "" || oc < 1.9481)
                    {
                        //添加管理菜单

                        Web.UI.Admin.Manager.MenuClass MenuClassUI = new Web.UI.Admin.Manager.MenuClass();

                        Web.Model.Admin.Manager.MenuClass MenuClassInfo = new Web.Model.Admin.Manager.MenuClass();
                        // Pid "3" is the parent the later lookup passes to Select_ID("内容采集", "3").
                        MenuClassInfo.Pid = "3";
                        MenuClassInfo.Name = "内容采集";
                        MenuClassInfo.Ishow = "1";
                        MenuClassInfo.Issys = "1";
                        MenuClassInfo.DirectoryName = "System";
                        if (MenuClassUI.Add(ref MenuClassInfo))
                        {
                            Web.UI.Admin.Manager.MenuFiles MenuFilesUI = new Web.UI.Admin.Manager.MenuFiles();
                            Web.Model.Admin.Manager.MenuFiles MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();

                            //采集管理
                            MenuFilesInfo.Mcid = MenuClassInfo.Id;
                            MenuFilesInfo.Url = "Acquisition/Lists.aspx?action=view";
                            MenuFilesInfo.FileName = "采集管理";
                            MenuFilesInfo.Ishow = "1";
                            MenuFilesInfo.Issys = "1";
                            MenuFilesUI.Add(ref MenuFilesInfo);
                            // A new object for the second file keeps the first entry's Url and
                            // FileName from carrying over; only Mcid is copied by hand.
                            MenuFilesInfo = new Web.Model.Admin.Manager.MenuFiles();

                            //采集内容管理
                            MenuFilesInfo.Mcid = MenuClassInfo.Id;
                            MenuFilesInfo.Url = "Acquisition/Content/Lists.aspx?action=view";
                            MenuFilesInfo.FileName = "内容管理";
                            // The content page is stored with Ishow "0", so it is reached from the
                            // list page and not shown as a menu entry.
                            MenuFilesInfo.Ishow = "0";
                            MenuFilesInfo.Issys = "1";
                            MenuFilesUI.Add(ref MenuFilesInfo);
                        }
                    }
                    #endregion

                    #region 采集关键词菜单(1.9487)
                    // Adds the keyword menu under the acquisition class found by name and parent
                    // id.
                    if (webConfigVer == "" || oc < 1.9487)
                    {
                        Web.BLL.Admin.Manager.MenuClass NManagerMenu = new Web.BLL.Admin.Manager.MenuClass();
                        // Select_ID returns the class id as a string. pnumeric decides whether the
                        // lookup found one, so a missing class skips the insert quietly.
                        string MenuID = NManagerMenu.Select_ID("内容采集", "3");
                        if (Base.Fun.fun.pnumeric(MenuID))
                        {
                            Web.UI.Admin.Manager.MenuFiles ManagerMenu = new Web.UI.Admin.Manager.MenuFiles();
                            Web.Model.Admin.Manager.MenuFiles NManagerFiles = new Web.Model.Admin.Manager.MenuFiles();
                            NManagerFiles.Mcid = MenuID;
                            NManagerFiles.Url = "Acquisition/KeyWords/Lists.aspx?action=view";
                            NManagerFiles.FileName = "关键词管理";
                            NManagerFiles.Ishow = "1";
                            NManagerFiles.Issys = "1";
                            ManagerMenu.Add(ref NManagerFiles);
                        }
                    }
                    #endregion

                    #region 文件更新

                    #region 取模型数据
                    // ModelList is loaded once and shared by the file loop and the audit-field
                    // loop below. The 1.95 step reloads its own list because models may have
                    // changed by then.
                    List<Web.Model.Admin.Content.Model> ModelList = Web.UI.Admin.Content.Model.Content_ModelList();
                    #endregion

                    #region 模型文件
                    // Every model is visited on every upgrade; the versioned parts of this loop
                    // only act on ArtiRel models.
                    foreach (Web.Model.Admin.Content.Model Mod in ModelList)
                    {
                        // Content models get Model_Field.Dispose on every run whatever the
                        // version; the audit step below calls it again after adding fields.
                        if (Mod.Type == Web.Model.Admin.Content.Model.TypeEnum.ContentModel)
                        {
                            Web.UI.Admin.Content.Model_Field.Dispose(Mod.ModelID);
                        }

                        #region 伪静态(1.946)
                        // For 1.946, each ArtiRel model gets a Lists_View.aspx under the
                        // management Plus folder and an Add.aspx under the site Plus folder.
                        if (webConfigVer == "" || oc < 1.946)
                        {
                            if (Mod.Type == Web.Model.Admin.Content.Model.TypeEnum.ArtiRel)
                            {
                                // The folder name is the table name with its VelbeVio_ prefix
                                // removed.
                                string TableName = Mod.TableName.Replace("VelbeVio_", "");

                                Base.IO.Dir.Combine(Base.Fun.Management.RealManagementDirectory(), "/Plus/" , TableName);
                                // The template only uses placeholder {1}. Example: for table
                                // VelbeVio_Job the folder is Job and {1} becomes "Lists_View", so
                                // the page transfers to
                                // ../../System/UniversalFrom/FormControl/Lists_View.aspx.
                                string aate = @"<%@ Page Language=""c#"" Trace=""false"" AutoEventWireup=""false"" %>
<%Server.Transfer(""../../System/UniversalFrom/FormControl/{1}.aspx"",true);%>";
                                // The file goes under the management directory, into the folder
                                // built by Dir.Combine from "/Plus/" and the table name with its
                                // VelbeVio_ prefix removed.
                                Base.IO.File.createfile(string.Format(aate, TableName, "Lists_View"), Base.IO.Dir.Combine(Base.Fun.Management.RealManagementDirectory(), "/Plus/", TableName) + "/Lists_View.aspx");
                                string bbte = @"<%@ Page Language=""c#"" Inherits=""Web.UI.Admin.Content.Model_Layout_UI.Add"" Trace=""false"" AutoEventWireup=""false"" %>";
                                // Add.aspx contains only a page directive that inherits
                                // Model_Layout_UI.Add, and it is written under sitePath, not under
                                // the management directory.
                                Base.IO.File.createfile(bbte, Base.IO.Dir.Combine(sitePath, "/Plus/", TableName) + "/Add.aspx");

                            }
                        }
                        #endregion

                        #region 导出文件(1.9488)
                        // For 1.9488, ArtiRel models also get Lists_Export.aspx built from the
                        // same transfer template, with {1} set to "Lists_Export".
                        if (webConfigVer == "" || oc < 1.9488)
                        {
                            if (Mod.Type == Web.Model.Admin.Content.Model.TypeEnum.ArtiRel)
                            {
                                string TableName = Mod.TableName.Replace("VelbeVio_", "");

                                Base.IO.Dir.Combine(Base.Fun.Management.RealManagementDirectory(), "/Plus/", TableName);
                                string aate = @"<%@ Page Language=""c#"" Trace=""false"" AutoEventWireup=""false"" %>
<%Server.Transfer(""../../System/UniversalFrom/FormControl/{1}.aspx"",true);%>";
                                Base.IO.File.createfile(string.Format(aate, TableName, "Lists_Export"), Base.IO.Dir.Combine(Base.Fun.Management.RealManagementDirectory(), "/Plus/", TableName) + "/Lists_Export.aspx");

                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region 内容审核处理(1.9485)
                    // For 1.9485, each model that is neither Catalog nor ArtiRel gets an IsDel
                    // recycle-bin field and a StatusValue audit field, each added only if missing.
                    if (webConfigVer == "" || oc < 1.9485)
                    {

                        Web.Model.Admin.Content.Model_Field MF = null;
                        Web.UI.Admin.Content.Model_Field HMF = new Web.UI.Admin.Content.Model_Field();
                        Web.UI.Admin.Tem.Mdb MBD = new Web.UI.Admin.Tem.Mdb();
                        foreach (Web.Model.Admin.Content.Model Mod in ModelList)
                        {
                            // Catalog and ArtiRel models are left out of the new fields.
                            if (Mod.Type != Web.Model.Admin.Content.Model.TypeEnum.Catalog
                                && Mod.Type != Web.Model.Admin.Content.Model.TypeEnum.ArtiRel)
                            {
                                #region 删除字段
                                // GetModelName returning an empty string for "isdel" is taken as
                                // "field not present". Only then are the field record, the column,
                                // the Mdb data and the JS regenerated.
                                if (Web.UI.Admin.Content.Model_Field.GetModelName(Mod.ModelID, "isdel", "").Length == 0)
                                {

                                    // The field record is built from positional arguments, and the
                                    // same values are passed to AllCreateField on the next lines,
                                    // so a change to one call has to be mirrored in the other.
                                    MF = new Web.Model.Admin.Content.Model_Field("0", Mod.ModelID, "0",
                                    "IsDel", "回收站", "", "isdel", "0|", "0|0", "", "", 0, 0, 0, 1, 1, 0, 0, "");
                                    // AllAdd stores the field definition, and AllCreateField then
                                    // creates the IsDel column for the model with "0|" and "0|0"
                                    // as its value strings.
                                    HMF.AllAdd(MF);
                                    Web.UI.Admin.Content.Model_Field.AllCreateField(Mod.ModelID, "IsDel", "isdel", "0|", "0|0", "回收站", Mod.Type);
                                    // The model's Mdb record is regenerated through a chain: the
                                    // model id gives the table name, the table name gives the Mdb
                                    // id, and Create rebuilds that Mdb.
                                    Web.UI.Admin.Tem.Mdb.Create(Web.UI.Admin.Tem.Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(Mod.ModelID)));
                                    // CreateJS and Dispose run after each field that is added, so
                                    // a model missing both fields triggers them twice.
                                    MBD.CreateJS();
                                    Web.UI.Admin.Content.Model_Field.Dispose(Mod.ModelID);

                                }

                                #endregion

                                #region 审核字段
                                // The audit field follows the same pattern as IsDel, checked under
                                // the name "status" and created as column StatusValue.
                                if (Web.UI.Admin.Content.Model_Field.GetModelName(Mod.ModelID, "status", "").Length == 0)
                                {
                                    MF = new Web.Model.Admin.Content.Model_Field("0", Mod.ModelID, "0",
                                    "StatusValue", "状态", "", "status", "0|", "0|0", "", "", 0, 0, 0, 1, 1, 1, 0, "");
                                    HMF.AllAdd(MF);
                                    Web.UI.Admin.Content.Model_Field.AllCreateField(Mod.ModelID, "StatusValue", "status", "0|", "0|0", "状态", Mod.Type);
                                    Web.UI.Admin.Tem.Mdb.Create(Web.UI.Admin.Tem.Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(Mod.ModelID)));
                                    MBD.CreateJS();
                                    Web.UI.Admin.Content.Model_Field.Dispose(Mod.ModelID);
                                }

                                #endregion
                            }
                            // Content models get one more Dispose after both field checks,
                            // including models where no field was added.
                            if(Mod.Type==Web.Model.Admin.Content.Model.TypeEnum.ContentModel)
                            {
                                Web.UI.Admin.Content.Model_Field.Dispose(Mod.ModelID);
                            }
                        }
                    }
                    #endregion

                    #region 修改ISDEL、审核部件生成兼容性(1.9485)
                    // For 1.9485, the word file of every Mdb record is rewritten from sitePath, so
                    // generated label files pick up the new fields.
                    if (webConfigVer == "" || oc < 1.9485)
                    {
                        //标签兼容性修改

                        Web.BLL.Admin.Tem.Mdb MdbLst = new Web.BLL.Admin.Tem.Mdb();
                        // ReadlistAll returns all Mdb records, so this loop touches each one
                        // regardless of whether its model gained fields above.
                        List<Web.Model.Admin.Tem.Mdb> MdbLstList = MdbLst.ReadlistAll();
                        foreach (Web.Model.Admin.Tem.Mdb Mdb in MdbLstList)
                        {
                            Web.UI.Admin.Tem.Word.CreateWordFile(sitePath, Mdb.Id);

                        }

                    }
                    #endregion

                    #region 工作流(1.949)
                    // 1.949 workflow step: table descriptions go to XmlToDataBase, whose first
                    // argument is an empty string here.
                    if (webConfigVer == "" || oc < 1.949)
                    {
                        string SqlTable = "";
                        // The XML names the table and lists each field with its name, type and
                        // length; identity="1" marks the ID field, and isdel="1" is an attribute
                        // passed through to XmlToDataBase.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_WorkFlow\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2013/7/25 18:02:34\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"Title\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"Content\" fieldtype=\"Ntext\" length=\"16\"></field>\r\n            <field fieldname=\"AuditLevel\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"AuditType\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"IsOpen\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_WorkFlow_Log\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2013/7/25 18:03:34\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"Type\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"ClassID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"ArtiID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"UserName\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"Status\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"Step\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"Content\" fieldtype=\"Ntext\" length=\"16\"></field>\r\n            <field fieldname=\"AddTime\" fieldtype=\"DateTime\" length=\"8\" number=\"3\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_WorkFlow_User\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2013/7/25 18:04:09\">\r\n        <fields>\r\n            <field fieldname=\"WFID\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"Type\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"UserID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Step\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"IsAudit\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        // A fields element with type="add" lists columns for an existing table.
                        // WorkFlowID is added to Category with a named default of 0, and its
                        // direction text is the column's description.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Category\" sqltype=\"SqlServer\" datetime=\"2013/7/25 18:04:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"WorkFlowID\" fieldtype=\"Int\" length=\"4\"><default name=\"DF_Category_WorkFlowID\">((0))</default></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"WorkFlowID\">工作流</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        // Special gets the same WorkFlowID column and default as Category.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Special\" sqltype=\"SqlServer\" datetime=\"2013/7/25 18:04:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"WorkFlowID\" fieldtype=\"Int\" length=\"4\"><default name=\"DF_Special_WorkFlowID\">((0))</default></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"WorkFlowID\">工作流</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        Web.BLL.Admin.Manager.MenuClass NManagerMenu = new Web.BLL.Admin.Manager.MenuClass();
                        // The workflow menu is added under the class named "内容相关" with parent "3"
                        // only when that class is found.
                        string MenuID = NManagerMenu.Select_ID("内容相关", "3");
                        if (Base.Fun.fun.pnumeric(MenuID))
                        {
                            Web.UI.Admin.Manager.MenuFiles ManagerMenu = new Web.UI.Admin.Manager.MenuFiles();
                            Web.Model.Admin.Manager.MenuFiles NManagerFiles = new Web.Model.Admin.Manager.MenuFiles();
                            NManagerFiles.Mcid = MenuID;
                            NManagerFiles.Url = "../System/WorkFlow/Lists.aspx?action=view";
                            NManagerFiles.FileName = "工作流";
                            NManagerFiles.Ishow = "1";
                            NManagerFiles.Issys = "1";
                            ManagerMenu.Add(ref NManagerFiles);
                        }
                    }
                    #endregion

                    #region 消息(1.9491)
                    // 1.9491 step: Sys_TaskMess uses a 64-character string ID marked null="0"
                    // instead of an identity.
                    if (webConfigVer == "" || oc < 1.9491)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_TaskMess\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2013/8/1 16:00:07\">\r\n        <fields>\r\n            <field fieldname=\"ID\" fieldtype=\"String\" length=\"64\" null=\"0\"></field>\r\n            <field fieldname=\"MessType\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"ObjectType\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"UserID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"RoleID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Type\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"ClassID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"ArtiID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Num\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Content\" fieldtype=\"Ntext\" length=\"16\"></field>\r\n            <field fieldname=\"AddTime\" fieldtype=\"DateTime\" length=\"8\" number=\"3\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        
                    }
                    #endregion

                    #region 模块提示信息(1.9492)
                    // 1.9492 step: adds a 220-character TemMessage column to Tem_Tem_Tem.
                    if (webConfigVer == "" || oc < 1.9492)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Tem_Tem_Tem\" sqltype=\"SqlServer\" datetime=\"2013/7/25 18:04:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"TemMessage\" fieldtype=\"String\" length=\"220\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"TemMessage\">提示信息</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        
                    }
                    #endregion

                    #region 删除旧搜索组件(1.9493)
                    // 1.9493 step: deletes four search assemblies from the Bin folder by exact
                    // name.
                    if (webConfigVer == "" || oc < 1.9493)
                    {
                        //删除原来的文件
                        Base.IO.File.DelFileNoDir(sitePath + "Bin/Search.DictSeg.dll");
                        Base.IO.File.DelFileNoDir(sitePath + "Bin/Search.FTAlgorithm.dll");
                        Base.IO.File.DelFileNoDir(sitePath + "Bin/Search.KTDictSegAnalyzer.dll");
                        Base.IO.File.DelFileNoDir(sitePath + "Bin/Search.KTDictSeg.HighLight.dll");

                        // The Release/Data folder under the site root is removed with DelDir.
                        Base.IO.Dir.DelDir(sitePath + "Release/Data");
                        
                    }
                    #endregion

                    #region 目录信息(1.9495)
                    // 1.9495 step: Manager_Users gains an ntext DirMessage column.
                    if (webConfigVer == "" || oc < 1.9495)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Manager_Users\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"DirMessage\" fieldtype=\"Ntext\" length=\"16\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"DirMessage\">目录信息</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                    }
                    #endregion

                    #region FTP日志表(1.94961)
                    // 1.94961 step: creates the FTP log table with an identity ID and name, error
                    // and content fields.
                    if (webConfigVer == "" || oc < 1.94961)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_WebIIS_FtpLog\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2014/5/13 14:00:26\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"IsDir\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"IsCreate\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"Name\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"ErrorMess\" fieldtype=\"Ntext\" length=\"16\"></field>\r\n            <field fieldname=\"FtpContent\" fieldtype=\"Ntext\" length=\"16\"></field>\r\n            <field fieldname=\"addTime\" fieldtype=\"DateTime\" length=\"8\" number=\"3\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                    }
                    #endregion

                    #region 会员(1.94962)
                    // 1.94962 member step: creates rank, rank-menu and member menu tables, adds
                    // member columns, seeds rows and adds the member admin menus.
                    if (webConfigVer == "" || oc < 1.94962)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_RankJurisdiction\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2014/7/17 13:22:23\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"UserRankID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"MenuID\" fieldtype=\"Int\" length=\"9\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_UserMenu\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2014/7/17 13:22:24\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"Title\" fieldtype=\"String\" length=\"100\"></field>\r\n            <field fieldname=\"Depth\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"ParentID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Url\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"IsFrame\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_UserRank\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2014/7/17 13:22:24\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"RankName\" fieldtype=\"String\" length=\"100\"></field>\r\n            <field fieldname=\"RankPic\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"IsDef\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        // This description is a verbatim string, so its quotes are doubled instead
                        // of backslash-escaped, but it has the same layout as the other table
                        // descriptions.
                        SqlTable = @"<?xml version=""1.0"" encoding=""utf-8"" ?>
<root>
  <database tablename=""All_UserThreeLogin"" isdel=""1"" sqltype=""SqlServer"" datetime=""2014/7/17 13:32:33"">
    <fields>
      <field fieldname=""id"" identity=""1""></field>
      <field fieldname=""title"" fieldtype=""String"" length=""100""></field>
      <field fieldname=""code"" fieldtype=""String"" length=""100""></field>
      <field fieldname=""isopen"" fieldtype=""Int"" length=""4""></field>
      <field fieldname=""openid"" fieldtype=""String"" length=""200""></field>
      <field fieldname=""openkey"" fieldtype=""String"" length=""500""></field>
      <field fieldname=""access_token"" fieldtype=""String"" length=""500""></field>
      <field fieldname=""expires_in"" fieldtype=""DateTime"" length=""8"" number=""3""></field>
      <field fieldname=""refresh_token"" fieldtype=""String"" length=""500""></field>
    </fields>
  </database>
</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        // All_Users gains password-reset and email-activation codes, user type and
                        // rank, and external login fields, each with a direction text.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_Users\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"PassCode\" fieldtype=\"String\" length=\"100\"></field>\r\n            <field fieldname=\"EmailCode\" fieldtype=\"String\" length=\"100\"></field>\r\n            <field fieldname=\"UserType\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"UserRank\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"threelogin\" fieldtype=\"String\" length=\"20\"></field>\r\n            <field fieldname=\"openId\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"accessToken\" fieldtype=\"String\" length=\"500\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"PassCode\">找回密码使用</direction>\r\n            <direction fieldname=\"EmailCode\">信箱激活使用</direction>\r\n            <direction fieldname=\"UserType\">用户类型</direction>\r\n            <direction fieldname=\"UserRank\">用户等级</direction>\r\n            <direction fieldname=\"threelogin\">第三方登录</direction>\r\n            <direction fieldname=\"openId\">第三方登录ID</direction>\r\n            <direction fieldname=\"accessToken\">授权码</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_UserSetup\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"isopenlogincode\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"IsUserType\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"isopenlogincode\">登录验证码</direction>\r\n            <direction fieldname=\"IsUserType\">是否开启多会员类型</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        // WebIIS_DoMain gains IsDoMain with a length of 1.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"WebIIS_DoMain\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"IsDoMain\" fieldtype=\"Int\" length=\"1\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"IsDoMain\">是否主域名目录</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_UserSetup\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"IsOpenLoginCode\" fieldtype=\"Int\" length=\"1\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"IsOpenLoginCode\">是否开启登录验证码</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Content_Model\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"IsOpen\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"IsOpen\">模型是否可用</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                     
// Seed rows in a second XML shape: each table element holds sql elements whose fields become
// column values, Type="Int" marks numeric values, and ParentID values take the form
// Table:All_UserMenu:n. The All_RankJurisdiction rows give rank 1 menu ids 3 to 6, the same
// numbers as the save attributes of the four depth-2 All_UserMenu rows.
SqlTable = @"<?xml version=""1.0"" encoding=""utf-8"" ?>
<database>
  <table tablename=""All_UserRank"" isdel=""1"">
    <sql save=""1"">
      <fields>
        <RankName>普通会员</RankName>
        <RankPic></RankPic>
        <IsDef Type=""Int"">1</IsDef>
      </fields>
    </sql>
  </table>
  <table tablename=""All_UserMenu"" isdel=""1"">
    <sql save=""1"">
      <fields>
        <Title>首页</Title>
        <Depth Type=""Int"">0</Depth>
        <ParentID Type=""Int"">Table:All_UserMenu:0</ParentID>
        <Url></Url>
        <IsFrame Type=""Int"">0</IsFrame>
      </fields>
    </sql>
    <sql save=""2"">
      <fields>
        <Title>个人信息</Title>
        <Depth Type=""Int"">1</Depth>
        <ParentID Type=""Int"">Table:All_UserMenu:1</ParentID>
        <Url></Url>
        <IsFrame Type=""Int"">0</IsFrame>
      </fields>
    </sql>
    <sql save=""3"">
      <fields>
        <Title>用户首页</Title>
        <Depth Type=""Int"">2</Depth>
        <ParentID Type=""Int"">Table:All_UserMenu:2</ParentID>
        <Url>Main.aspx</Url>
        <IsFrame Type=""Int"">1</IsFrame>
      </fields>
    </sql>
    <sql save=""4"">
      <fields>
        <Title>修改帐户信息</Title>
        <Depth Type=""Int"">2</Depth>
        <ParentID Type=""Int"">Table:All_UserMenu:2</ParentID>
        <Url>MyInfo.aspx</Url>
        <IsFrame Type=""Int"">1</IsFrame>
      </fields>
    </sql>
    <sql save=""5"">
      <fields>
        <Title>更换头像</Title>
        <Depth Type=""Int"">2</Depth>
        <ParentID Type=""Int"">Table:All_UserMenu:2</ParentID>
        <Url>MyUserFaceUrl.aspx</Url>
        <IsFrame Type=""Int"">1</IsFrame>
      </fields>
    </sql>
    <sql save=""6"">
      <fields>
        <Title>修改密码</Title>
        <Depth Type=""Int"">2</Depth>
        <ParentID Type=""Int"">Table:All_UserMenu:2</ParentID>
        <Url>MyPassWord.aspx</Url>
        <IsFrame Type=""Int"">1</IsFrame>
      </fields>
    </sql>
  </table>
  <table tablename=""All_RankJurisdiction"" isdel=""1"">
    <sql>
      <fields>
        <UserRankID Type=""Int"">1</UserRankID>
        <MenuID Type=""Int"">3</MenuID>
      </fields>
    </sql>
    <sql>
      <fields>
        <UserRankID Type=""Int"">1</UserRankID>
        <MenuID Type=""Int"">4</MenuID>
      </fields>
    </sql>
    <sql>
      <fields>
        <UserRankID Type=""Int"">1</UserRankID>
        <MenuID Type=""Int"">5</MenuID>
      </fields>
    </sql>
    <sql>
      <fields>
        <UserRankID Type=""Int"">1</UserRankID>
        <MenuID Type=""Int"">6</MenuID>
      </fields>
    </sql>
  </table>
  <table tablename=""All_UserThreeLogin"" isdel=""1"">
    <sql>
      <fields>
        <title>QQ登录</title>
        <code>QQ</code>
        <isopen Type=""Int"">0</isopen>
        <openid></openid>
        <openkey></openkey>
      </fields>
    </sql>
    <sql>
      <fields>
        <title>新浪微博</title>
        <code>Sina</code>
        <isopen Type=""Int"">0</isopen>
        <openid></openid>
        <openkey></openkey>
      </fields>
    </sql>
  </table>
</database>";
 
                        // Unlike XmlToDataBase, the value loader is given "VelbeVio" as its first
                        // argument, the same name used for the connection string in the config
                        // files above.
                        Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", SqlTable);
                        //添加系统菜单

                        Web.BLL.Admin.Manager.MenuClass NManagerMenu = new Web.BLL.Admin.Manager.MenuClass();
                        // The member menus are added only under an existing top-level class named
                        // "会员" with parent "0".
                        string MenuID = NManagerMenu.Select_ID("会员", "0");
                        if (Base.Fun.fun.pnumeric(MenuID))
                        {
                            Web.UI.Admin.Manager.MenuClass MenuClas = new Web.UI.Admin.Manager.MenuClass();
                            Web.Model.Admin.Manager.MenuClass NMenuClas = new Web.Model.Admin.Manager.MenuClass();
                            // The new class is named "会员管理" with DirectoryName "/User/", so its
                            // file URLs below are written relative to that folder.
                            NMenuClas.DirectoryName = "/User/";
                            NMenuClas.Ishow = "1";
                            NMenuClas.Issys = "1";
                            NMenuClas.Name = "会员管理";
                            NMenuClas.OrderId = "0";
                            NMenuClas.Pid = MenuID;
                            MenuClas.Add(ref NMenuClas);

                            // Files are attached only when the class Id read back after Add is
                            // numeric.
                            if (Base.Fun.fun.pnumeric(NMenuClas.Id))
                            {
                                Web.UI.Admin.Manager.MenuFiles ManagerMenu = new Web.UI.Admin.Manager.MenuFiles();
                                Web.Model.Admin.Manager.MenuFiles NManagerFiles = new Web.Model.Admin.Manager.MenuFiles();
                                NManagerFiles.Mcid = NMenuClas.Id;
                                NManagerFiles.Url = "/Lists.aspx?action=view";
                                NManagerFiles.FileName = "会员";
                                NManagerFiles.Ishow = "1";
                                NManagerFiles.Issys = "1";
                                ManagerMenu.Add(ref NManagerFiles);

                                // The same object is reused for the next three entries; only Url
                                // and FileName change, so Mcid, Ishow and Issys set for the first
                                // entry apply to all four.
                                NManagerFiles.Url = "/Menu/Lists.aspx?action=view";
                                NManagerFiles.FileName = "菜单";
                                ManagerMenu.Add(ref NManagerFiles);

                                NManagerFiles.Url = "/Rank/Lists.aspx?action=view";
                                NManagerFiles.FileName = "等级";
                                ManagerMenu.Add(ref NManagerFiles);

                                NManagerFiles.Url = "/Three/Lists.aspx?action=view";
                                NManagerFiles.FileName = "第三方登录";
                                ManagerMenu.Add(ref NManagerFiles);
                            }

                        }

                    }
                    #endregion

                    #region 会员模型(1.949621)
                    // 1.949621 step: adds UserType to All_UserMenu and a member-model menu entry.
                    if (webConfigVer == "" || oc < 1.949621)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"All_UserMenu\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"UserType\" fieldtype=\"String\" length=\"500\"></field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"UserType\">锁定会员模型</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                        //修改会员菜单
                        Web.BLL.Admin.Manager.MenuClass NManagerMenu = new Web.BLL.Admin.Manager.MenuClass();
                        string MenuID = NManagerMenu.Select_ID("会员", "0");
                        if (Base.Fun.fun.pnumeric(MenuID))
                        {
                            // The lookup goes two levels down: first "会员" under parent 0, then
                            // "会员管理" under that id. Both must be numeric before the file is
                            // considered.
                            MenuID = NManagerMenu.Select_ID("会员管理", MenuID);
                            if (Base.Fun.fun.pnumeric(MenuID))
                            {
                                Web.UI.Admin.Manager.MenuFiles ManagerMenu = new Web.UI.Admin.Manager.MenuFiles();
                                Web.Model.Admin.Manager.MenuFiles NManagerFiles = new Web.Model.Admin.Manager.MenuFiles();
                                NManagerFiles.Mcid = MenuID;
                                NManagerFiles.Url = "/Model/Lists.aspx?action=view";
                                NManagerFiles.FileName = "会员模型";
                                NManagerFiles.Ishow = "1";
                                NManagerFiles.Issys = "1";
                                // GetFileNameCount guards the insert, so a class that already has
                                // an entry named "会员模型" is left unchanged.
                                if (ManagerMenu.GetFileNameCount(MenuID, NManagerFiles.FileName) == 0)
                                {
                                    ManagerMenu.Add(ref NManagerFiles);
                                }
                            }
                        }

                    }
                    #endregion

                    #region 模型选项组(1.9497)
                    // The outer gate uses 1.9498 and the inner one 1.9497. Example: oc 1.94975
                    // passes the outer test but fails the inner one, so nothing in this region
                    // runs.
                    if (webConfigVer == "" || oc < 1.9498)
                    {
                        //自定义选项组
                        if (webConfigVer == "" || oc < 1.9497)
                        {
                            string SqlTable = "";
                            // Sys_Custom defines option groups, and Sys_Custom_Item holds their
                            // items with CustomID, parent, depth and order.
                            SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_Custom\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2014/9/4 11:27:09\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"Title\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"IsClose\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"UserroleID\" fieldtype=\"Int\" length=\"9\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                            Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                            SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Sys_Custom_Item\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2014/9/4 11:27:11\">\r\n        <fields>\r\n            <field fieldname=\"ID\" identity=\"1\"></field>\r\n            <field fieldname=\"CustomID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Title\" fieldtype=\"String\" length=\"500\"></field>\r\n            <field fieldname=\"ParentID\" fieldtype=\"Int\" length=\"9\"></field>\r\n            <field fieldname=\"Depth\" fieldtype=\"Int\" length=\"4\"></field>\r\n            <field fieldname=\"OrderID\" fieldtype=\"Int\" length=\"4\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                            Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                            Web.BLL.Admin.Manager.MenuClass NManagerMenu = new Web.BLL.Admin.Manager.MenuClass();
                            string MenuID = NManagerMenu.Select_ID("内容", "0");
                            if (Base.Fun.fun.pnumeric(MenuID))
                            {
                                // The option-group menus go under "内容相关" found beneath the
                                // top-level "内容" class, two lookups deep.
                                MenuID = NManagerMenu.Select_ID("内容相关", MenuID);
                                if (Base.Fun.fun.pnumeric(MenuID))
                                {
                                    Web.UI.Admin.Manager.MenuFiles ManagerMenu = new Web.UI.Admin.Manager.MenuFiles();
                                    Web.Model.Admin.Manager.MenuFiles NManagerFiles = new Web.Model.Admin.Manager.MenuFiles();
                                    NManagerFiles.Mcid = MenuID;
                                    NManagerFiles.Url = "../System/Custom/Lists.aspx?action=view";
                                    NManagerFiles.FileName = "模型选项组";
                                    NManagerFiles.Ishow = "1";
                                    NManagerFiles.Issys = "1";
                                    if (ManagerMenu.GetFileNameCount(MenuID, NManagerFiles.FileName) == 0)
                                    {
                                        ManagerMenu.Add(ref NManagerFiles);
                                    }

                                    // The same object is reused for the item page. Url, FileName
                                    // and Ishow change, while Mcid and Issys stay, and the name
                                    // check runs again for the new name.
                                    NManagerFiles.Url = "../System/Custom/Item/Lists.aspx?action=view";
                                    NManagerFiles.FileName = "模型选项组选项";
                                    NManagerFiles.Ishow = "0";
                                    if (ManagerMenu.GetFileNameCount(MenuID, NManagerFiles.FileName) == 0)
                                    {
                                        ManagerMenu.Add(ref NManagerFiles);
                                    }
                                }

                            }

                        }
                    }
                    #endregion
                    #region 排序与关键词(1.9498)
                    // Gated at 1.94971. Example: oc 1.9497 runs this step, because 1.9497 <
                    // 1.94971, and adds Arti_File.OrderID with a default of 0.
                    if (webConfigVer == "" || oc < 1.94971)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Arti_File\" sqltype=\"SqlServer\" datetime=\"2013/11/7 14:16:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"OrderID\" fieldtype=\"Decimal\" length=\"9\">\r\n                <default name=\"DF_Arti_File_OrderID\">((0))</default>\r\n            </field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"OrderID\">排序</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                    }
                    if (webConfigVer == "" || oc < 1.9498)
                    {
                        string SqlTable = "";
                         // For 1.9498, Manager_MenuClass gains a 50-character Key column, which
                         // the 1.95 step writes for plugin menus.
                         SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Manager_MenuClass\" sqltype=\"SqlServer\" datetime=\"2015/10/19 17:05:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"Key\" fieldtype=\"String\" length=\"50\">\r\n            </field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"Key\">关键词</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);
                    }
                    #endregion

                    #region 模型布局迁移(1.95)
                    // 1.95 step: extends the layout tables, renames plugin menus and folders, and
                    // copies layout files into Content_Model_Layout.
                    if (webConfigVer == "" || oc < 1.95)
                    {
                        string SqlTable = "";
                        // These added columns turn Content_Model_Layout from the three columns of
                        // the 1.945 block into the shape the Model_Layout inserts below fill in.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  <root>\r\n  <database tablename=\"Content_Model_Layout\" sqltype=\"SqlServer\" datetime=\"2013/4/12 15:29:07\">\r\n    <fields type=\"add\">\r\n      <field fieldname=\"ID\" identity=\"1\"></field>\r\n      <field fieldname=\"CateType\" fieldtype=\"Int\" length=\"4\"></field>\r\n      <field fieldname=\"ClassID\" fieldtype=\"Decimal\" length=\"4\"></field>\r\n      <field fieldname=\"WinHeight\" fieldtype=\"Int\" length=\"4\"></field>\r\n      <field fieldname=\"WinWidth\" fieldtype=\"Int\" length=\"4\"></field>\r\n      <field fieldname=\"WinMove\" fieldtype=\"Int\" length=\"4\"></field>\r\n      <field fieldname=\"RoleID\" fieldtype=\"Decimal\" length=\"9\"></field>\r\n    </fields>\r\n  </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  <root>\r\n  <database tablename=\"Manager_MenuFiles\" sqltype=\"SqlServer\" datetime=\"2013/4/12 15:29:07\">\r\n    <fields type=\"add\">\r\n      <field fieldname=\"Key\" fieldtype=\"String\" length=\"50\"></field>\r\n    </fields>\r\n        <directions>\r\n            <direction fieldname=\"Key\">关键词</direction>\r\n        </directions>\r\n  </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  <root>\r\n  <database tablename=\"Content_Model_Field_Class\" sqltype=\"SqlServer\" datetime=\"2013/4/12 15:29:07\">\r\n    <fields type=\"add\">\r\n      <field fieldname=\"LayoutID\" fieldtype=\"Decimal\" length=\"9\"></field>\r\n    </fields>\r\n  </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                        // The model list is read again here instead of reusing ModelList, so
                        // models changed by the audit step above are seen in their current state.
                        List<Web.Model.Admin.Content.Model> SMV = Web.UI.Admin.Content.Model.Content_ModelList();
                        Web.BLL.Admin.Manager.MenuClass NManagerMenu = new Web.BLL.Admin.Manager.MenuClass();
                        foreach (Web.Model.Admin.Content.Model SMVS in SMV)
                        {
                            if (SMVS.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.ArtiRel))
                            {
                                // Each ArtiRel model's plugin menu gets the key VelbeVio_ followed by
                                // its ModelID, and its folders are renamed to VelbeVio_Form_ followed
                                // by its ModelID. Both the admin tree and the site tree are moved.
                                string MenuID = NManagerMenu.Select_Plus(SMVS.TableName.Replace("VelbeVio_", ""));
                                if (Base.Fun.fun.pnumeric(MenuID))
                                {
                                    // The menu class is read, given its new Key, and written back
                                    // with Update. This needs the Key column added in the 1.9498
                                    // step above.
                                    Web.Model.Admin.Manager.MenuClass SNManagerMenu = NManagerMenu.Read(MenuID);
                                    SNManagerMenu.Key="VelbeVio_"+SMVS.ModelID;
                                    NManagerMenu.Update(SNManagerMenu);

                                    // Both moves pass true as the third argument. Example: model 7
                                    // with table VelbeVio_Job moves Plus/Job to
                                    // Plus/VelbeVio_Form_7 in the management tree and then in the
                                    // site tree.
                                    Base.IO.Dir.MoveDir(Base.Fun.Management.RealManagementDirectory() + "/Plus/" + SMVS.TableName.Replace("VelbeVio_", ""), Base.Fun.Management.RealManagementDirectory() + "/Plus/VelbeVio_Form_" + SMVS.ModelID,true);
                                    Base.IO.Dir.MoveDir(Base.Fun.Management.RealDirectory() + "/Plus/" + SMVS.TableName.Replace("VelbeVio_", ""), Base.Fun.Management.RealDirectory() + "/Plus/VelbeVio_Form_" + SMVS.ModelID, true);
                                }
                            }
                        }

                        //分类转移

                        List<Web.Model.Admin.Category> CategoryList = new Web.BLL.Admin.Category().Category_List(Web.UI.Admin.System.SiteInfo.CacheTime);

                        // Layout files are looked up in Template/System/Model/ under the site
                        // root.
                        string ModelDirtemp = Base.Fun.Management.RealDirectory("Template/System/Model/");
                        string FileNametemp = "";
                        Web.BLL.Admin.Content.Model_Layout MLT = new Web.BLL.Admin.Content.Model_Layout();
                        foreach (Web.Model.Admin.Category Cate in CategoryList)
                        {
                            // Only categories with Type "0" are checked for a layout file.
                            if (Cate.Type.Equals("0"))
                            {
                                // Example: ModelId 3 and ClassId 12 give Layout_3_0_12.yq; the 0
                                // in the middle marks a category and matches CateType "0".
                                FileNametemp = ModelDirtemp+ "Layout_"+Cate.ModelId+"_0_"+Cate.ClassId+".yq";
                                if (Base.IO.File.isexist(FileNametemp))
                                {
                                    Web.Model.Admin.Content.Model_Layout ML = new Web.Model.Admin.Content.Model_Layout();
                                    ML.CateType = "0";
                                    ML.ClassID = Cate.ClassId;
                                    // The file's whole text becomes the layout content. The file
                                    // itself is left in place after the copy.
                                    ML.Content = Base.IO.File.ReadFile(FileNametemp);
                                    ML.ModelID = Cate.ModelId;
                                    ML.RoleID = "0";
                                    ML.Type = Web.Model.Admin.Content.Model_Layout.TypeLayout.Print;
                                    ML.WinHeight = "0";
                                    ML.WinMove = "0";
                                    ML.WinWidth = "0";
                                    // There is no check for an existing layout row, so only the
                                    // version gate keeps the same layout from being inserted
                                    // twice.
                                    MLT.Insert(ML);


                                }
                            }
                        }

                        //专题转移
                        List<Web.Model.Admin.Special> SpecialList = new Web.BLL.Admin.Special().ReadAllBasicList();
                        // Specials are handled like categories, with 1 in the file name and
                        // CateType "1".
                        foreach (Web.Model.Admin.Special Spec in SpecialList)
                        {
                            if (Spec.Type.Equals("0"))
                            {
                                // Example: ModelId 3 and SpecialId 5 give Layout_3_1_5.yq.
                                FileNametemp = ModelDirtemp + "Layout_" + Spec.ModelId + "_1_" + Spec.SpecialId + ".yq";
                                if (Base.IO.File.isexist(FileNametemp))
                                {
                                    Web.Model.Admin.Content.Model_Layout ML = new Web.Model.Admin.Content.Model_Layout();
                                    ML.CateType = "1";
                                    ML.ClassID = Spec.SpecialId;
                                    ML.Content = Base.IO.File.ReadFile(FileNametemp);
                                    ML.ModelID = Spec.ModelId;
                                    ML.RoleID = "0";
                                    ML.Type = Web.Model.Admin.Content.Model_Layout.TypeLayout.Print;
                                    ML.WinHeight = "0";
                                    ML.WinMove = "0";
                                    ML.WinWidth = "0";
                                    MLT.Insert(ML);


                                }
                            }
                        }

                    }
                    #endregion
                    #region 菜单组模型字段(2.0)
                    // The literal 2d is the double 2.0, compared with oc like every other version
                    // number here.
                    if (webConfigVer == "" || oc < 2d)
                    {
                        string SqlTable = "";
                        // Manager_MenuClass gains FieldID, a decimal with a default of 0.
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Manager_MenuClass\" sqltype=\"SqlServer\" datetime=\"2017/11/16 11:05:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"FieldID\" fieldtype=\"Decimal\" length=\"9\">\r\n                <default name=\"DF_Arti_File_FieldID\">((0))</default>\r\n            </field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"FieldID\">模型字段ID</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                    }
                    #endregion
                    #region 域名类型(2.8)
                    // 2.8 step: WebIIS_DoMain gains an int Type with a default of 0 and a
                    // 200-character OssName.
                    if (webConfigVer == "" || oc < 2.8)
                    {
                        string SqlTable = "";
                        SqlTable = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"WebIIS_DoMain\" sqltype=\"SqlServer\" datetime=\"2017/11/16 11:05:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"Type\" fieldtype=\"Int\" length=\"4\">\r\n                <default name=\"DF_WebIIS_DoMain_Type\">((0))</default>\r\n            </field>\r\n            <field fieldname=\"OssName\" fieldtype=\"String\" length=\"200\"></field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SqlTable);

                    }
                    #endregion
                    #region 栏目类型(3.0)
                    // 3.0 step: creates the Category_Type table and adds
                    // Content_Model_Field.Position.
                    if (webConfigVer == "" || oc < 3)
                    {
                        //栏目配置表-Category_Type
                        string SM = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Category_Type\" isdel=\"1\" sqltype=\"SqlServer\" datetime=\"2013/4/12 15:29:07\">\r\n        <fields>\r\n            <field fieldname=\"Id\" fieldtype=\"Int\" length=\"4\">\r\n            </field>\r\n            <field fieldname=\"type\" fieldtype=\"Int\" length=\"4\">\r\n            </field>\r\n            <field fieldname=\"IsArti\" fieldtype=\"Int\" length=\"4\">\r\n            </field>\r\n            <field fieldname=\"title\" fieldtype=\"String\" length=\"100\">\r\n            </field>\r\n            <field fieldname=\"KeyName\" fieldtype=\"String\" length=\"100\">\r\n            </field>\r\n            <field fieldname=\"TypeStr\" fieldtype=\"String\" length=\"100\">\r\n            </field>\r\n            <field fieldname=\"ViewContent\" fieldtype=\"Ntext\" length=\"16\">\r\n            </field>\r\n        </fields>\r\n        <directions>\r\n            <direction fieldname=\"Id\">自增Id</direction>\r\n            <direction fieldname=\"type\">1栏目，-1专题，0普通</direction>\r\n            <direction fieldname=\"IsArti\">是否配置模板内容</direction>\r\n            <direction fieldname=\"title\">标题</direction>\r\n            <direction fieldname=\"KeyName\">传值的键名称</direction>\r\n            <direction fieldname=\"TypeStr\">栏目类型设置依,分隔</direction>\r\n            <direction fieldname=\"ViewContent\">展示不显示的相关设置</direction>\r\n        </directions>\r\n    </database>\r\n</root>";
                        // Category_Type lists its columns with direction texts describing each
                        // one.
                        Base.DataBase.DataWordType.XmlToDataBase("", SM);

                        // Position is added with a named default of 0.
                        SM = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<root>\r\n    <database tablename=\"Content_Model_Field\" sqltype=\"SqlServer\" datetime=\"2017/11/16 11:05:09\">\r\n        <fields type=\"add\">\r\n            <field fieldname=\"Position\" fieldtype=\"Int\" length=\"4\">\r\n                <default name=\"DF_Content_Model_Field_Position\">((0))</default>\r\n            </field>\r\n        </fields>\r\n    </database>\r\n</root>";
                        Base.DataBase.DataWordType.XmlToDataBase("", SM);
                    }
                    #endregion

                    //更新中文分词配置文件
                    if (!Base.IO.File.isexist(sitePath + "bin/PanGu.xml"))
                    {
                        // The segmenter settings file is written only when bin/PanGu.xml is
                        // missing, so local edits survive upgrades. The CkFinder view page under
                        // the management folder is then deleted on every run.
                        Base.IO.File.createfile("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PanGuSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.codeplex.com/pangusegment\">\r\n  <DictionaryPath>..\\Release\\Dictionaries</DictionaryPath>\r\n  <MatchOptions>\r\n    <ChineseNameIdentify name=\"中文人名识别\">true</ChineseNameIdentify>\r\n    <FrequencyFirst name=\"词频优先\">false</FrequencyFirst>\r\n    <MultiDimensionality name=\"多元分词\">false</MultiDimensionality>\r\n    <EnglishMultiDimensionality name=\"英文多元分词，这个开关，会将英文中的字母和数字分开\">true</EnglishMultiDimensionality>\r\n    <FilterStopWords name=\"过滤停用词\">true</FilterStopWords>\r\n    <IgnoreSpace name=\"忽略空格、回车、Tab\">true</IgnoreSpace>\r\n    <ForceSingleWord name=\"强制一元分词\">false</ForceSingleWord>\r\n    <TraditionalChineseEnabled name=\"繁体中文开关\">false</TraditionalChineseEnabled>\r\n    <OutputSimplifiedTraditional name=\"同时输出简体和繁体\">false</OutputSimplifiedTraditional>\r\n    <UnknownWordIdentify name=\"未登录词识别\">true</UnknownWordIdentify>\r\n    <FilterEnglish nane=\"过滤英文，这个选项只有在过滤停用词选项生效时才有效\">false</FilterEnglish>\r\n    <FilterNumeric name=\"过滤数字，这个选项只有在过滤停用词选项生效时才有效\">false</FilterNumeric>\r\n    <IgnoreCapital name=\"忽略英文大小写\">false</IgnoreCapital>\r\n    <EnglishSegment name=\"英文分词\">false</EnglishSegment>\r\n    <SynonymOutput name=\"同义词输出 同义词输出功能一般用于对搜索字符串的分词，不建议在索引时使用\">false</SynonymOutput>\r\n    <WildcardOutput name=\"通配符匹配输出 同义词输出功能一般用于对搜索字符串的分词，不建议在索引时使用\">false</WildcardOutput>\r\n    <WildcardSegment name=\"对通配符匹配的结果分词\">false</WildcardSegment>\r\n    <CustomRule name=\"是否进行用户自定义规则匹配\">false</CustomRule>\r\n  </MatchOptions>\r\n  <Parameters>\r\n    <UnknowRank name=\"未登录词权值\">1</UnknowRank>\r\n    <BestRank name=\"最匹配词权值\">5</BestRank>\r\n    <SecRank name=\"次匹配词权值\">3</SecRank>\r\n    <ThirdRank name=\"再次匹配词权值\">2</ThirdRank>\r\n    <SingleRank name=\"强行输出的单字的权值\">1</SingleRank>\r\n    <NumericRank name=\"数字的权值\">1</NumericRank>\r\n    <EnglishRank name=\"英文词汇权值\">5</EnglishRank>\r\n    <EnglishLowerRank>3</EnglishLowerRank>\r\n    <EnglishStemRank>2</EnglishStemRank>\r\n    <SymbolRank name=\"符号的权值\">1</SymbolRank>\r\n    <SimplifiedTraditionalRank name=\"强制同时输出简繁汉字时，非原来文本的汉字输出权值。比如原来文本是简体，这里就是输出的繁体字的权值，反之亦然。\">1</SimplifiedTraditionalRank>\r\n    <SynonymRank name=\"同义词权值\">1</SynonymRank>\r\n    <WildcardRank name=\"通配符匹配结果的权值\">1</WildcardRank>\r\n    <FilterEnglishLength name=\"过滤英文选项生效时，过滤大于这个长度的英文。\">0</FilterEnglishLength>\r\n    <FilterNumericLength name=\"过滤数字选项生效时，过滤大于这个长度的数字。\">0</FilterNumericLength>\r\n    <CustomRuleAssemblyFileName name=\"用户自定义规则的配件文件名\"></CustomRuleAssemblyFileName>\r\n    <CustomRuleFullClassName name=\"用户自定义规则的类的完整名，即带名字空间的名称\"></CustomRuleFullClassName>\r\n    <Redundancy name=\"多元分词冗余度\">0</Redundancy>\r\n  </Parameters>\r\n</PanGuSettings>", sitePath + "bin/PanGu.xml");
                    }

                    //删除view界面
                    Base.IO.File.DelFileNoDir(admin + "CkFinder/ckfinder.html");


                    //更新模板的模块关系
                    DataTable RelTable = new DataTable();
                    // Template-to-module relationships are rebuilt from every template's
                    // Index.html on each upgrade, whatever the version.
                    RelTable = sqlhelper.GetData("select [Id] From [Tem_Tem_List]");
                    // From here on nothing is version-gated: relationships are rebuilt and the
                    // version is stamped on each upgrade run.
                    Web.UI.Admin.Tem.List RelList = new Web.UI.Admin.Tem.List();
                    Web.UI.Admin.Tem.Relationship RS = new Web.UI.Admin.Tem.Relationship();

                    foreach (DataRow RelRow in RelTable.Rows)
                    {
                        // Relationship.Update gets the full text of the template's Index.html and
                        // the template id; the path is built the same way as in the 1.913 varvalue
                        // scan.
                        RS.Update(Base.IO.File.ReadFile(sitePath + "Template/" + RelList.ReadPath(RelRow["ID"].ToString()) + "/Index.html"), RelRow["ID"].ToString());
                    }

                    // Only the table is disposed here. RelList and RS are plain local objects that
                    // are dropped when the method ends.
                    RelTable.Dispose();
                    // The new version comes from the "version" app setting, not from a value in
                    // this file. Leaving that setting out changes what is passed on, not which
                    // blocks ran.
                    string NewVersion = Base.Fun.fun.getapp("version");
                    // UpdateVersion receives the same value for both of its arguments, and it is
                    // reached only if no unguarded step above threw.
                    Web.UI.Admin.System.SiteInfo.UpdateVersion(NewVersion, NewVersion);
                    // sqlhelper is disposed only on this success path.
                    sqlhelper.Dispose();

                    #endregion
                }
            }
            // Every request, whether it upgraded, was refused or was not a post, gets the same
            // body of six spaces.
            Response.Write("      ");
            // Response.End stops the request here, in ASP.NET by raising ThreadAbortException, so
            // nothing after Page_Load adds to the output.
            Response.End();
        }
    }
}
