/*
 * Restores recycled content items. The id list must pass pnumeric once commas are removed, and the
 * user needs content-add permission on classID for Type. Either Arti.AddUserRole must pass or
 * FieldID must be numeric. Arti.Restore does the work and may return script in strBack; when
 * FieldID is not numeric, the model's "restore" hook output and that script are written before the
 * success alert.
 */
using System;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.BasicEnum;
using System.Web.UI;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;
namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 栏目类
    /// </summary>
    public partial class Restore : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

                string id = "", Type = "0", FieldID = "", strclassID = "";
                id = Fetch.getpost("id");
                strclassID = Fetch.getpost("classID");
                FieldID = Fetch.getpost("FieldID");
                // Commas are removed, so "5,6" is tested as "56". A failing id writes nothing
                // before the response ends.
                if (fun.pnumeric(id.Replace(",", "")))
                {
                    Type = fun.IsZero(Fetch.getpost("Type"));
                    if (CatagroyPermissions.AddContent(strclassID, Type, true))
                    {
                        // AddUserRole is evaluated before FieldID, so it is called even when
                        // FieldID is numeric.
                        if (Web.UI.Admin.Arti.AddUserRole(Type, strclassID, id) || fun.pnumeric(FieldID))
                        {
                            string strBack = "";
                            bool str = Web.UI.Admin.Arti.Restore(strclassID, id, Type, FieldID, ref strBack);
                            if (str)
                            {
                                // With a numeric FieldID, only the alert is written.
                                if (!fun.pnumeric(FieldID))
                                {
                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, strclassID, FieldID), Type, "restore", strclassID, id, "", FieldID, "", ""));
                                    if(strBack.Length>0)
                                    {
                                   Response.Write( "<script type=\"text/javascript\">" + strBack + "</script>");
                                    } 
                                }


                            WindowsReturn.WindowsReturnAlert( true, Language.getKeyValue("还原成功！"));
                            }
                            else
                            {
                               WindowsReturn.WindowsReturnAlert( Language.getKeyValue("还原失败！"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：您没有此操作权限。"));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：您没有此栏目权限。"));
                    }
                }
            
            // Every outcome ends the response here.
            Response.End();
        }
    }
}
