/*
 * Shows and saves the provider and connection string of one named database entry. Page_Load needs
 * a posted mdbname; without one it alerts and ends the response. With action "save" it rejects an
 * empty connection string, passes the name, provider code and string to AddWebConfigDataBase, and
 * alerts with the result. On success it also writes a script that loads
 * System/DataBase/Lists.aspx. Otherwise it fills LikeType and LikeContent for the page markup.
 */
using System;
using Base.Fun;
using Base.Xml;
using Web.Language;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Modi_DataBase : Web.UI.Permissions
    {
        protected string mdbname = "";
        /// <summary>
        /// On display this holds the provider name plus a hidden input; on save it holds the posted
        /// provider code.
        /// </summary>
        protected string LikeType = "0";
        protected string LikeContent = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            mdbname = Fetch.getpost("mdbname");
            if (string.IsNullOrEmpty(mdbname))
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
                return;
            }
            if (action.Equals("save"))
            {
                LikeType = Fetch.getpost("LikeType");
                LikeContent = Fetch.getpost("LikeContent");
                if (string.IsNullOrEmpty(LikeContent))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("数据库连接字符串必须填写。"));
                }
                else if (Web.UI.Admin.System.DataBase.AddWebConfigDataBase(mdbname, LikeType, LikeContent))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                    Response.Write("<script type=\"text/javascript\">AjaxFun(\"System/DataBase/Lists.aspx\",\"\",\"\",\".Rnr\");</script>");
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("测试数据库连接不成功，请检查。"));
                }
                // Ending here stops the form markup from rendering after a save.
                Response.End();
                return;
            }
            else
            {
                LikeType = fun.GetProviderName(mdbname);
                // Oracle maps to code 1 and MySQL to 2. Any other name, even an empty one, maps to
                // 0. The hidden input posts this code back as LikeType.
                switch (LikeType)
                {
                    case "System.Data.OracleClient":
                        LikeType = LikeType + "<input type=\"hidden\" name=\"LikeType\" value=\"1\">";
                        break;
                    case "MySql.Data.MySqlClient":
                        LikeType = LikeType + "<input type=\"hidden\" name=\"LikeType\" value=\"2\">";
                        break;
                    default:
                        LikeType = LikeType + "<input type=\"hidden\" name=\"LikeType\" value=\"0\">";
                        break;
                }
                LikeContent = fun.GetConnectionstrings(mdbname);
            }
        }
    }
}
