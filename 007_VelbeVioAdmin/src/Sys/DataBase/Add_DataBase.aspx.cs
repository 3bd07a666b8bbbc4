/*
 * Adds a named database connection to web.config on a "save" request. Both the posted LikeName and
 * LikeContent are required. A name already in fun.WebConfigSqlLinkString is rejected, compared
 * case-insensitively. If DataBase.AddWebConfigDataBase returns true, the database list is reloaded
 * into the .Rnr element. If it returns false, the connection-test failure message is shown. Other
 * requests just render the page.
 */
using System;
using Base.Fun;
using Base.IO;
using Web.UI.Admin.System;
using Web.Language;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Add_DataBase : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string LikeName = Fetch.getpost("LikeName");
                // The posted LikeType passes through fun.IsZero before it is stored.
                string LikeType = fun.IsZero(Fetch.getpost("LikeType"));
                string LikeContent = Fetch.getpost("LikeContent");
                if (string.IsNullOrEmpty(LikeName))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库连接名称必须填写。"));
                }
                else if (string.IsNullOrEmpty(LikeContent))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库连接字符串必须填写。"));
                }
                else
                {
                    // Each row is one configured connection, and column 0 holds its name.
                    string[,] _mdb = fun.WebConfigSqlLinkString();
                    // Second stays true only while no existing row matches LikeName.
                    bool Second = true;
                    for (int i = 0; i < _mdb.GetLength(0); i++)
                    {
                        // Both sides are lowercased, so "Main" and "main" count as duplicates.
                        if (_mdb[i, 0].ToLower().Equals(LikeName.ToLower()))
                        {
                            Second = false;
                            break;
                        }
                    }
                    if (Second)
                    {
                        if (Web.UI.Admin.System.DataBase.AddWebConfigDataBase(LikeName, LikeType, LikeContent))
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("添加成功！"));
                            Response.Write("<script type=\"text/javascript\">AjaxFun(\"System/DataBase/Lists.aspx\",\"\",\"\",\".Rnr\");</script>");
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("测试数据库连接不成功，请检查。"));
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库连接名称存在相同项。"));
                    }
                }
                // Every save outcome ends here, so only the alert and script output are sent.
                Response.End();
            }
        }
    }
}
