/*
 * Deletes one or more articles of a model, or removes them from the recycle bin. The id must be
 * numeric once its commas are removed, and the caller must pass Roles.GetRolePer. Arti.Del gets
 * false as its fifth argument when action is "recycle" and true otherwise. On success the page
 * writes the script from Model.RunFileName, using "delrecycle" or "del" to match. It also writes
 * any extra script that Del returns through jsstr.
 */
using System;
using Base.Conn;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Base.Log;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.Model.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.UI;

namespace VelbeVio.Admin.ArtiList
{
    /// <summary>
    /// 类名作用：资讯删除文件
    /// </summary>
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            string modelID = fun.IsZero(Fetch.getpost("modelID"));
            string action = Fetch.getpost("action");
            // Stripping commas lets a list through: "12,15" becomes "1215" and passes. Input that
            // fails writes nothing, because the response just ends.
            if (fun.pnumeric(ID.Replace(",", "")))
            {
                string Type = fun.IsZero(Fetch.getpost("Type"));
                if (Web.UI.Admin.Manager.Roles.GetRolePer())
                {
                    string jsstr = "";
                    // jsstr is filled by Del and only written out when it is non-empty.
                    bool Tfun = Web.UI.Admin.Arti.Del(modelID, ID, Type, out jsstr,action.Equals("recycle")?false:true,false,"","",false);
                    if (Tfun)
                    {
                        // The RunFileName output is written before the success alert, using the
                        // same modelID, Type and id list given to Del.
                        Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelID, Type, action.Equals("recycle") ? "delrecycle" : "del", "", ID, "", "", "", ""));
                        if (!string.IsNullOrEmpty(jsstr))
                        {
                            Response.Write("<script type=\"text/javascript\">" + jsstr + "</script>");
                        }
                        WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("删除成功！"));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("删除失败！"));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：您没有此栏目权限。"));
                }
            }
            // Every branch ends here, so the page markup never renders.
            Response.End();
        }
    }
}
