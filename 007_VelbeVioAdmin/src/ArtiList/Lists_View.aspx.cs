/*
 * Answers a view request for one record of a content model and ends the response after writing.
 * Both modelID and id must pass Fun.fun.pnumeric, or an alert is shown. With action "one", the
 * record's ClassID is looked up in the model's table, and a script calling GridModiy is written
 * that opens this page in a window sized by the "view" entry of Arti.WinSizeMess. Any other action
 * writes the view-layout markup from Arti.GetAddStr.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.BLL;
using Web.Model;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.BasicEnum;
using Fun = Base.Fun;
using Language = Web.Language;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Lists_View : Permissions
    {
        protected string Type = "0";
        protected string modelID = "";
        protected string action = "";
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            Type = Fun.fun.IsZero(Fetch.getpost("Type"));
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (!Fun.fun.pnumeric(modelID))
            {
                WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：参数传递错误。"));
            }
            else
            {
                if (!Fun.fun.pnumeric(id))
                {
                    WindowsReturn.WindowsReturnAlert(Language.Language.getKeyValue("错误：参数传递错误。"));
                }
                else
                {
                    if (action.Equals("one"))
                    {
                        string conWidth = "0";
                        string conHeight = "0";
                        string conDblclick = "0";
                        string readclassid = "";
                        string tableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
                        if (tableName.Length > 0)
                        {
                            // With Type "1" the row is read from the table name plus "_Special",
                            // so a model table "Article" becomes "Article_Special".
                            if (Type.Equals("1"))
                            {
                                tableName = tableName + "_Special";
                            }
                            ModelTable modelmd = new ModelTable();
                            readclassid = modelmd.ReadModelMdbFieldValue(tableName, "ClassID", "ID", id);
                            // If the row's ClassID fails the check, no script is written and the
                            // response stays empty.
                            if (Fun.fun.pnumeric(readclassid))
                            {
                                Dictionary<string, Model_Layout_Size> winuiDic = Web.UI.Admin.Arti.WinSizeMess(Type, readclassid, "", UserRoles);
                                Web.UI.Admin.Content.Model_Setup.getSetup(Type, readclassid, ref conWidth, ref conHeight, ref conDblclick);
                                // The window width and height come from winuiDic["view"]. The
                                // indexer throws KeyNotFoundException if WinSizeMess returns no
                                // such key.
                                Response.Write("<script type=\"text/javascript\">GridModiy('" + id + "', 'ArtiList/Lists_View.aspx?Modelid=" + modelID + "&Type=" + Type + "','" + Language.Language.getKeyValue("查看") + "', null, " + winuiDic["view"].WinWidth + ", " + winuiDic["view"].WinHeight + ");</script>");
                            }
                        }
                    }
                    else
                    {
                        Response.Write(Web.UI.Admin.Arti.GetAddStr(modelID, id, Type, Web.Model.Admin.Content.Model_Layout.TypeLayout.view, UserRoles));
                    }
                }
            }
            // Every path reaches this line, including the alert paths, so the page never renders
            // its own markup.
            Response.End();
        }
    }
}
