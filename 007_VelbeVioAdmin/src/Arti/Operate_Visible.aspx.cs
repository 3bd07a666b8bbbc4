/*
 * Stores a user's per-class column settings for the content list grids as Model_View records. The
 * request must be a self-referred POST, and the user needs Display rights on Arti/Lists.aspx for
 * ListType 0 or 2, or on ArtiList/Lists.aspx for ListType 1. The action chooses what is written:
 * "clear" deletes the user's settings and refreshes the list, "orderby" saves the sort, and
 * "view", "width" and "order" save column visibility, width or order for FieldID. Every path ends
 * the response, so the page itself never renders.
 */
using System;
using Base.Fun;
using Web.Language;
using Web.Model;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Content;
using Web.Model.BasicEnum;
using Web.Model.Admin.System;
using System.Web.UI.WebControls;
using System.Web.UI;
using VelbeVio.Window;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 栏目类
    /// </summary>
    public partial class Operate_Visible : System.Web.UI.Page
    {
        /// <summary>
        /// Derives from Page rather than Permissions, so the self-referer, POST and permission
        /// checks are all done here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (fun.IsSelfRefer() && fun.ispost())
            {

                string ListType = fun.IsZero(Fetch.getpost("ListType"));
                // Any other ListType value fails both branches and only ends the response.
                if ((Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", AdminFileType.Display) && (ListType.Equals("0") || ListType.Equals("2"))) ||
                    (Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "ArtiList/Lists.aspx", AdminFileType.Display) && ListType.Equals("1")))
                {

                    string classID = fun.IsZero(Fetch.getpost("classid"));
                    string FieldID = Fetch.getpost("FieldID");
                    string Type = fun.IsZero(Fetch.getpost("Type"));
                    // The action is lower-cased so names match regardless of case.
                    string action = Fetch.getpost("action").ToLower();
                    if (fun.pnumeric(classID))
                    {
                        UserLogin user = Web.UI.Admin.Manager.Users.GetUserInfo();
                        string Value = Fetch.getpost("value");
                        Web.UI.Admin.Content.Model_View view = new Web.UI.Admin.Content.Model_View();
                        // One record template serves all actions; IsType, Field and Width are set
                        // per action before it is passed to view.
                        Web.Model.Admin.Content.Model_View m = new Web.Model.Admin.Content.Model_View();
                        m.Type = Type;
                        m.ClassID = classID;
                        m.UserID = user.UserID;
                        m.Field = FieldID;
                        m.ListType = ListType;
                        if (action.Equals("clear"))
                        {

                            view.UserDel(m);

                            WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("已经还原为默认值。"));


                            // The refresh depends on the list. ListType 0 with Type 0 calls
                            // ArtiViewList, and ListType 0 with another Type reloads
                            // Arti/Lists.aspx with Type=1. ListType 1 reloads ArtiList/Lists.aspx
                            // with the posted Type, and ListType 2 gets no refresh.
                            if (ListType.Equals("0"))
                            {
                                if (Type.Equals("0"))
                                {
                                    Response.Write("<script type=\"text/javascript\">ArtiViewList(" + classID + ");</script>");
                                }
                                else
                                {
                                    Response.Write("<script type=\"text/javascript\">AjaxFun('Arti/Lists.aspx','action=view&Type=1&classid=" + classID + "', ' ', '.Rnr', '.Rnr');</script>");
                                }
                            }
                            else if (!ListType.Equals("2"))
                            {
                                Response.Write("<script type=\"text/javascript\">AjaxFun('ArtiList/Lists.aspx','action=view&Type=" + Type + "', ' ', '.Rnr', '.Rnr');</script>");
                            }

                        }
                        else if (action.Equals("orderby"))
                        {
                            string sortname = Fetch.getpost("sortname");
                            string sortorder = Fetch.getpost("sortorder");
                            if (fun.pnumeric(sortname))
                            {
                                // The sort record reuses Field for the sorted field id and Width
                                // for the sort order. Recycle reads it back in this shape under
                                // IsType "3".
                                m.Field = sortname;
                                m.Width = sortorder;

                                m.IsType = "3";
                                view.Add(m);
                            }

                        }
                        else if (fun.IsNumeric(FieldID.Replace(",", "").Replace("-1", "")))
                        {
                            switch (action)
                            {
                                case "view":

                                    m.IsType = "2";
                                    // Only the exact string "false" adds the record; any other
                                    // value deletes it.
                                    if (Value.Equals("false"))
                                    {
                                        view.Add(m);
                                    }
                                    else
                                    {
                                        view.Del(m);
                                    }
                                    // Each column change is followed by UserCreate on the same
                                    // record.
                                    view.UserCreate(m);
                                    break;
                                case "width":
                                    m.IsType = "1";
                                    m.Width = fun.IsZero(Fetch.getpost("width"));
                                    view.Add(m);
                                    view.UserCreate(m);
                                    break;
                                case "order":
                                    m.IsType = "0";
                                    view.Add(m);
                                    view.UserCreate(m);
                                    break;
                            }
                        }


                    }
                }
            }
            Response.End();
        }
    }
}
