-- VelbeVio first-start rows. Load after schema.sql.
SET NAMES utf8mb4;

-- Role 1 is the super administrator role: a manager whose RoleIDS contains 1 has every right
INSERT INTO `Manager_Roles` (`ID`,`RoleName`,`RoleDescription`) VALUES (1,'超级管理员','拥有全部权限');

-- Administrator admin, password velbevio stored as Base.Fun.Md5.MD5 stores it: lower-case hex MD5
INSERT INTO `Manager_Users` (`UserID`,`groupID`,`UserName`,`UserPass`,`RoleIDS`,`IsLock`,`LoginTimes`,`LoginErrorTimes`,`Email`,`DepartmentID`,`AdminDepartmentID`,`DirMessage`)
VALUES (1,0,'admin','9d2cf9a6106bf9f23e027eca3c82dc9f','1',0,0,0,'',0,'','');

-- Site settings: one row (WaterMark_Pic as the save writes it: "file|position"); Version and Old_Version equal and at the last upgrade step (3.0), so no upgrade runs
INSERT INTO `WebSiteInfo` (`ID`,`WebName`,`CacheName`,`WebUrl`,`IsCreateHtml`,`IsZipHtml`,`HtmlExt`,`WebTitle`,`WebKeywords`,`WebDescription`,`CopyRight`,`ICPRecordNumber`,
  `IsOpenSecondDomain`,`ModelDomainUrl`,`PicDomainUrl`,`JsDomainUrl`,`WebKey`,`AllowAdminIP`,`AdminLoginErrorTimes`,`BadWords`,`CutPicPath`,`UpFilePath`,`UpFileExt`,`UpFileSize`,
  `WaterMark`,`WaterMark_WH`,`WaterMark_Word`,`WaterMark_Pic`,`EmailSmtp`,`EmailFrom`,`EmailName`,`EmailCnName`,`EmailPass`,`Version`,`Old_Version`,
  `IsConsole`,`IsAutoCreate`,`DefaultPageType`,`IsOpenWord`,`PageSize`,`IsAutoDel`,`EditorStyle`)
VALUES (1,'VelbeVio','VelbeVio','/',1,0,'.html','VelbeVio','','','','',
  0,'','','','','',5,'','','/UpLoadFile/','jpg|jpeg|gif|png|bmp|zip|rar|doc|docx|xls|xlsx|pdf|txt','2048',
  0,0,'','|','','','','','','3.0','3.0',
  0,0,0,0,15,0,'v2');

-- Members: registration settings and the default rank
INSERT INTO `All_UserSetup` (`IsReg`,`StopReg`,`RegMessage`,`IsEmail`,`EmailTime`,`EmailContent`,`PassContent`,`IpTime`,`IsOpenLoginCode`,`IsUserType`)
VALUES (1,'','',0,0,'','',0,1,0);
INSERT INTO `All_UserRank` (`ID`,`RankName`,`RankPic`,`IsDef`) VALUES (1,'普通会员','',1);

-- Admin menu: top groups (Pid 0) for the banner, one group per admin folder (DirectoryName, relative
-- to the admin folder) and one file per list page; Url is relative to the group's folder, AllUrl to the admin folder
INSERT INTO `Manager_MenuClass` (`ID`,`Pid`,`Name`,`DirectoryName`,`Key`,`OrderID`,`Ishow`,`IsSys`,`FieldID`) VALUES
(1,0,'管理员','','',1,1,1,0),
(2,0,'系统','','',2,1,1,0),
(3,0,'内容','','',3,1,1,0),
(4,0,'模板','','',4,1,1,0),
(5,0,'会员','','',5,1,1,0),
(6,2,'插件功能','Plus','',6,1,1,0),
(7,3,'栏目管理','Category','',7,1,1,0),
(8,4,'模板管理','Tem','',8,1,1,0),
(9,1,'管理员管理','Manager','',9,1,1,0),
(10,2,'网站配置','System','',10,1,1,0),
(11,2,'文件管理','System','',11,1,1,0),
(12,3,'专题管理','Special','',12,1,1,0),
(13,3,'内容管理','Arti','',13,1,1,0),
(14,3,'内容列表','ArtiList','',14,1,1,0),
(15,3,'内容相关','Content','',15,1,1,0),
(16,3,'内容采集','System','',16,1,1,0),
(17,2,'关键字管理','System','',17,1,1,0),
(18,2,'表单管理','System','',18,1,1,0),
(19,2,'域名管理','WebIIS','',19,1,1,0),
(20,1,'帮助','Help','',20,1,1,0),
(21,3,'选项管理','ArtiInfo','',21,1,1,0),
(22,5,'会员管理','User','',22,1,1,0);

INSERT INTO `Manager_MenuFiles` (`ID`,`MCID`,`FileName`,`Url`,`AllUrl`,`Key`,`OrderID`,`Ishow`,`IsSys`) VALUES
(1,6,'插件管理','Management/Lists.aspx','/Plus/Management/Lists.aspx','',1,1,1),
(2,7,'栏目管理','Lists.aspx?action=view','/Category/Lists.aspx?action=view','',2,1,1),
(3,7,'栏目类型','../CategoryType_Lists.aspx','/CategoryType_Lists.aspx','',3,1,1),
(4,8,'模板组','Class/Lists.aspx','/Tem/Class/Lists.aspx','',4,1,1),
(5,8,'模板','List/Lists.aspx','/Tem/List/Lists.aspx','',5,1,1),
(6,8,'区块管理','Tem/Lists.aspx','/Tem/Tem/Lists.aspx','',6,1,1),
(7,8,'样式模块','StyleModule/Lists.aspx','/Tem/StyleModule/Lists.aspx','',7,1,1),
(8,8,'扩展样式','Spread/Lists.aspx','/Tem/Spread/Lists.aspx','',8,1,1),
(9,8,'模板参数','Mdb/Lists.aspx','/Tem/Mdb/Lists.aspx','',9,1,1),
(10,9,'管理员','Users/Lists.aspx','/Manager/Users/Lists.aspx','',10,1,1),
(11,9,'角色','Roles/Lists.aspx','/Manager/Roles/Lists.aspx','',11,1,1),
(12,9,'部门管理','Department/Lists.aspx?action=view','/Manager/Department/Lists.aspx?action=view','',12,1,1),
(13,9,'菜单','MenuClass/Lists.aspx','/Manager/MenuClass/Lists.aspx','',13,1,1),
(14,9,'分页','Page/Lists.aspx','/Manager/Page/Lists.aspx','',14,1,1),
(15,9,'修改密码','MyInfo/Modi_Pass.aspx','/Manager/MyInfo/Modi_Pass.aspx','',15,1,1),
(16,10,'网站信息','SiteInfo/Lists.aspx','/System/SiteInfo/Lists.aspx','',16,1,1),
(17,10,'数据库','DataBase/Lists.aspx','/System/DataBase/Lists.aspx','',17,1,1),
(18,10,'计划任务','Task/Lists.aspx','/System/Task/Lists.aspx','',18,1,1),
(19,11,'管理文件','Files/Lists.aspx?action=view','/System/Files/Lists.aspx?action=view','',19,1,1),
(20,11,'网站备份文件','WebFile/Lists.aspx?action=view','/System/WebFile/Lists.aspx?action=view','',20,1,1),
(21,12,'专题管理','Lists.aspx?action=view','/Special/Lists.aspx?action=view','',21,1,1),
(22,13,'内容管理','Lists.aspx?action=view','/Arti/Lists.aspx?action=view','',22,1,1),
(23,14,'全部内容','Lists.aspx','/ArtiList/Lists.aspx','',23,1,1),
(24,15,'内容模型','Model/Lists.aspx','/Content/Model/Lists.aspx','',24,1,1),
(25,15,'模型字段','Model_Field/Lists.aspx','/Content/Model_Field/Lists.aspx','',25,0,1),
(26,15,'模型布局','Model_Layout/Lists.aspx','/Content/Model_Layout/Lists.aspx','',26,0,1),
(27,15,'模型索引','Model_Sort/Lists.aspx','/Content/Model_Sort/Lists.aspx','',27,0,1),
(28,15,'工作流','../System/WorkFlow/Lists.aspx?action=view','/System/WorkFlow/Lists.aspx?action=view','',28,1,1),
(29,15,'模型选项组','../System/Custom/Lists.aspx?action=view','/System/Custom/Lists.aspx?action=view','',29,1,1),
(30,15,'模型选项组选项','../System/Custom/Item/Lists.aspx?action=view','/System/Custom/Item/Lists.aspx?action=view','',30,0,1),
(31,16,'采集管理','Acquisition/Lists.aspx?action=view','/System/Acquisition/Lists.aspx?action=view','',31,1,1),
(32,16,'内容管理','Acquisition/Content/Lists.aspx?action=view','/System/Acquisition/Content/Lists.aspx?action=view','',32,0,1),
(33,16,'关键词管理','Acquisition/KeyWords/Lists.aspx?action=view','/System/Acquisition/KeyWords/Lists.aspx?action=view','',33,1,1),
(34,17,'关键字管理','ContentKeywords/Lists.aspx','/System/ContentKeywords/Lists.aspx','',34,1,1),
(35,18,'表单管理','UniversalFrom/Lists.aspx?action=view','/System/UniversalFrom/Lists.aspx?action=view','',35,1,1),
(36,18,'表单内容','UniversalFrom/FormControl/Lists.aspx','/System/UniversalFrom/FormControl/Lists.aspx','',36,0,1),
(37,19,'域名管理','Lists.aspx','/WebIIS/Lists.aspx','',37,1,1),
(38,19,'FTP日志','FtpLog/Lists.aspx','/WebIIS/FtpLog/Lists.aspx','',38,1,1),
(39,20,'帮助','Lists.aspx','/Help/Lists.aspx','',39,1,1),
(40,21,'选项管理','Lists.aspx','/ArtiInfo/Lists.aspx','',40,1,1),
(41,22,'会员','Lists.aspx?action=view','/User/Lists.aspx?action=view','',41,1,1),
(42,22,'菜单','Menu/Lists.aspx?action=view','/User/Menu/Lists.aspx?action=view','',42,1,1),
(43,22,'等级','Rank/Lists.aspx?action=view','/User/Rank/Lists.aspx?action=view','',43,1,1),
(44,22,'第三方登录','Three/Lists.aspx?action=view','/User/Three/Lists.aspx?action=view','',44,1,1),
(45,22,'会员模型','Model/Lists.aspx?action=view','/User/Model/Lists.aspx?action=view','',45,1,1),
(46,9,'操作日志','Log/Lists.aspx','/Manager/Log/Lists.aspx','',46,1,1);

-- Member menus: a new member's pages open only through the menus that the member's rank holds.
INSERT INTO `All_UserMenu` (`ID`,`Title`,`Depth`,`ParentID`,`Url`,`UserType`,`IsFrame`) VALUES
(1,'会员中心',0,0,'','',0),(2,'我的账户',1,1,'','',0),(3,'会员首页',2,2,'/User/main.aspx','',1),
(4,'我的资料',2,2,'/User/MyInfo.aspx','',1),(5,'修改密码',2,2,'/User/MyPassWord.aspx','',1),(6,'我的头像',2,2,'/User/MyUserFaceUrl.aspx','',1);
INSERT INTO `All_RankJurisdiction` (`UserRankID`,`MenuID`) VALUES (1,3),(1,4),(1,5),(1,6);

-- Template labels that the updater writes on a first start (012 UpdatePage/Install.aspx.cs)
INSERT INTO `Tem_Tem_Label` (`ID`,`Title`,`Content`,`Type`,`LabelType`,`UserID`) VALUES
(1 , '调用所有的导航显示为1的一级栏目' , '<velbevio type="List" name="C" at="::C.ParentId:=:0;AND::C.IsNavi:=:1;" order="C.OrderId:Asc;" help="调用一级栏目导航">%3Cli%3E%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassUrl%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassName%22%20%2F%3E%3C%2Fa%3E%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0),
(2 , '调用当前栏目下的所有导航显示为1的二级栏目' , '<velbevio type="List" name="C" at="::C.ParentId:=:%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_Category%22%20genre%3D%220%22%20style%3D%22Depth%3A1%3BType%3ACategory%3B%22%2F%3E;AND::C.IsNavi:=:1;" order="C.OrderId:Asc;" help="调用二级栏目导航">%3Cli%3E%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassUrl%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassName%22%20%2F%3E%3C%2Fa%3E%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0),
(3 , '显示当前栏目中上一篇新闻' , '<velbevio type="List" name="N" at="::N.ClassID:SYS;AND::N.ID:&lt;:%3Csycms%20type%3D%22Get%22%20name%3D%22ID%22%2F%3E;" order="N.ID:Asc;" help="当前栏目中上一篇新闻" scope="End:1;">%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E</velbevio>' , 0 , 'List' , 0),
(4 , '显示当前栏目中下一篇新闻' , '<velbevio type="List" name="N" at="::N.ClassID:SYS;AND::N.ID:&gt;:%3Csycms%20type%3D%22Get%22%20name%3D%22ID%22%2F%3E;" order="N.ID:Desc;" help="当前栏目中下一篇新闻" scope="End:1;">%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E</velbevio>' , 0 , 'List' , 0),
(5 , '判断栏目是否当前栏目（一级，放在标签内）' , '<velbevio type="Factor_If" at="%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassId%22%20%2F%3E">\r\n<item value="%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_Category%22%20genre%3D%220%22%20style%3D%22Depth%3A1%3BType%3ACategory%3B%22%2F%3E" for="%3D">%20class%3D%22%E6%A0%B7%E5%BC%8F%E5%90%8D%22</item></velbevio>' , 0 , 'IF' , 0),
(6 , '判断栏目是否当前栏目（二级，放在标签内）' , '<velbevio type="Factor_If" at="%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassId%22%20%2F%3E">\r\n<item value="%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_Category%22%20genre%3D%220%22%20style%3D%22Depth%3A2%3BType%3ACategory%3B%22%2F%3E" for="%3D">%20class%3D%22%E6%A0%B7%E5%BC%8F%E5%90%8D%22</item></velbevio>' , 0 , 'IF' , 0),
(7 , '调用子栏目的内容（依新闻为例） ' , '<velbevio type="List" name="N" at="::C.ParentId:=:%3Csycms%20type%3D%22Sys%22%20name%3D%22VELBEVIO_ClassID%22%20genre%3D%220%22%2F%3E;" order="N.ID:Desc;">%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E</velbevio>' , 0 , 'List' , 0),
(8 , '栏目有模板大配图，子栏目没有的时候，显示父级栏目的模板大配图' , '<velbevio type="Seo" name="C" view="0" at="::C.ClassId:GET;" rec="C,1;" val="PicUrl;"> </velbevio>' , 0 , 'Seo' , 0),
(9 , '导航显示，最后一个的不输出“|”' , '<velbevio type="Factor_If" at="%3Csycms%20type%3D%22PageList%22%20name%3D%22Index%22%2F%3E">\r\n<item value="%3Csycms%20type%3D%22PageList%22%20name%3D%22MaxCount%22%2F%3E" for="%3C%3E">%7C</item></velbevio>' , 0 , 'IF' , 0),
(10 , '面包屑导航效果' , '<velbevio type="Navigate" name="C" way="0" word="Title:C.ClassName;Url:C.ClassUrl;" at="::C.ClassId:GET;">%20%3E%3E%20</velbevio>' , 0 , 'Navigate' , 0),
(11 , '显示当前栏目的普通新闻列表（带时间）' , '<velbevio type="List" name="N" at="::N.ClassID:SYS;" order="N.AddTime:Desc;N.OrderID:Asc;" date="YY04-MM-DD" page="Style:1;Size:20;RecordName:%E8%AE%B0%E5%BD%95;">%3Cli%3E%3Cspan%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.AddTime%22%20%2F%3E%3C%2Fspan%3E%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22N.Url%22%20%2F%3E%22%3E%3Csycms%20type%3D%22Word%22%20name%3D%22N.Title%22%20%2F%3E%3C%2Fa%3E%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0),
(12 , '作者为空时不显示' , '<velbevio type="Factor_If" at="%3Csycms%20type%3D%22Word%22%20name%3D%22N.ComeFrom%22%20%2F%3E">' , 0 , 'List' , 0),
(13 , '奇偶行判断' , '<velbevio type="Factor_If" at="2">\r\n    <item value="%3Csycms%20type%3D%22PageList%22%20name%3D%22Index%22%2F%3E" for="%25">11</item><default>22</default></velbevio>' , 0 , 'IF' , 0),
(14 , '奇偶行判断' , '<velbevio type="Factor_For" at="1">\r\n    <item>%E5%A5%87%E6%95%B0</item><item>%E5%81%B6%E6%95%B0</item></velbevio>' , 0 , 'FOR' , 0),
(15 , '显示一级栏目，之后循环二级栏目，形成下拉菜单项' , '<velbevio type="List" name="C" at="::C.ParentId:=:0;AND::C.IsNavi:=:1;" order="C.OrderId:Asc;">%3Cli%3E%0A%09%3Ca%20href%3D%22%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassUrl%22%20%2F%3E%22%20%3Csycms%20type%3D%22Factor_If%22%20at%3D%22%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassId%2522%2520%252F%253E%22%3E%0A%09%3Citem%20value%3D%22%253Csycms%2520type%253D%2522Sys%2522%2520name%253D%2522VELBEVIO_Category%2522%2520genre%253D%25220%2522%2520style%253D%2522Depth%253A1%253BType%253ACategory%253B%2522%252F%253E%22%20for%3D%22%253D%22%3E%2520class%253D%2522one%2522%3C%2Fitem%3E%3C%2Fsycms%3E%3E%3Csycms%20type%3D%22Word%22%20name%3D%22C.ClassName%22%20%2F%3E%3C%2Fa%3E%0A%09%3Cul%20class%3D%22two%22%3E%0A%09%09%3Csycms%20type%3D%22List%22%20name%3D%22C%22%20at%3D%22%3A%3AC.ParentId%3A%3D%3A%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassId%2522%2520%252F%253E%3BAND%3A%3AC.IsNavi%3A%3D%3A1%3B%22%20order%3D%22C.OrderId%3AAsc%3B%22%3E%253Cli%253E%253Ca%2520href%253D%2522%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassUrl%2522%2520%252F%253E%2522%253Csycms%2520type%253D%2522Factor_If%2522%2520at%253D%2522%25253Csycms%252520type%25253D%252522Word%252522%252520name%25253D%252522C.ClassId%252522%252520%25252F%25253E%2522%253E%250A%2509%253Citem%2520value%253D%2522%25253Csycms%252520type%25253D%252522Sys%252522%252520name%25253D%252522VELBEVIO_Category%252522%252520genre%25253D%2525220%252522%252520style%25253D%252522Depth%25253A2%25253BType%25253ACategory%25253B%252522%25252F%25253E%2522%2520for%253D%2522%25253D%2522%253E%252520class%25253D%252522twonoe%252522%253C%252Fitem%253E%253C%252Fsycms%253E%253E%253Csycms%2520type%253D%2522Word%2522%2520name%253D%2522C.ClassName%2522%2520%252F%253E%253C%252Fa%253E%253C%252Fli%253E%3C%2Fsycms%3E%0A%09%3C%2Ful%3E%0A%3C%2Fli%3E</velbevio>' , 0 , 'List' , 0),
(16 , '调用栏目的Seo信息，没有时调用系统设置' , '<velbevio type="Seo" name="C" view="0,1,2" at="::C.ClassId:GET;" rec="C,1;" val="PageTitle,PageKeyWord,PageDescription;" sys="true" html="true"> </velbevio>' , 0 , 'Seo' , 0);

-- QQ and Sina sign-in settings that the updater writes (All_UserThreeLogin), switched off
INSERT INTO `All_UserThreeLogin` (`title`,`code`,`isopen`,`openid`,`openkey`) VALUES ('QQ登录','QQ',0,'',''),('新浪微博','Sina',0,'','');
