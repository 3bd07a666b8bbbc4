/*
 * Saves a collection rule from posted fields when action is "save". If ID passes pnumeric, the
 * stored record is loaded first and the posted fields overwrite it. Otherwise a new record is
 * filled. Title and Url are required, and LinkUrl is also required when IsDirectLink is "1". Only
 * a new record takes its Content from four posted rule parts. Both cases are saved through p.Add.
 * Success reloads grid flex1 on page "1" and shows a success alert; every path that reaches the
 * end of the save branch ends the response.
 */
using System;

namespace VelbeVio.Admin.Sys.Acquisition
{
    /// <summary>
    ///添加采集
    /// </summary>
    public class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断修改
            string action = Base.Fun.Fetch.getpost("action");
            if (action.Equals("save"))
            {
                //此对象操作对象
                Web.UI.Admin.System.Acquisition p = new Web.UI.Admin.System.Acquisition();
                Web.Model.Admin.System.Acquisition s = new Web.Model.Admin.System.Acquisition();
                string id = Base.Fun.Fetch.getpost("ID");
                // With a numeric ID, s is replaced by the stored record, so fields not assigned
                // below, such as Content, keep their stored values.
                if (Base.Fun.fun.pnumeric(id))
                {
                    s = p.View(id);
                }
                // Title, DoMainCode and Url are URL-decoded with Server.UrlDecode; LinkUrl is
                // stored as fetched.
                s.Title = Server.UrlDecode(Base.Fun.Fetch.getpost("Title"));
                s.DoMainCode = Server.UrlDecode(Base.Fun.Fetch.getpost("DoMainCode"));
                s.Url = Server.UrlDecode(Base.Fun.Fetch.getpost("Url"));
                // IsDirectLink and OrderBy pass through IsZero. Only the exact string "1" turns on
                // the referrer check below.
                s.IsDirectLink = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsDirectLink"));
                s.LinkUrl = Base.Fun.Fetch.getpost("LinkUrl");
                s.OrderBy = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("OrderBy"));
                if (!string.IsNullOrEmpty(s.Title))
                {
                    //判断采集地址
                    if (!string.IsNullOrEmpty(s.Url))
                    {
                        //防盗链设置
                        if (s.IsDirectLink.Equals("1"))
                        {
                            if (string.IsNullOrEmpty(s.LinkUrl))
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：防盗链的引用网址必须填写。"));
                                // Response.End stops the request here, so p.Add is never reached
                                // without a LinkUrl.
                                Response.End();
                            }
                        }
                        //添加不需要修改
                        if (!Base.Fun.fun.pnumeric(id))
                        {
                            string acquisitionlist = System.Web.HttpUtility.UrlDecode(Base.Fun.Fetch.getpost("Acquisition_List"));
                            string acquisitionpage = System.Web.HttpUtility.UrlDecode(Base.Fun.Fetch.getpost("Acquisition_Page"));
                            string acquisitioncontent = System.Web.HttpUtility.UrlDecode(Base.Fun.Fetch.getpost("Acquisition_Content"));
                            string acquisitioncontentpage = System.Web.HttpUtility.UrlDecode(Base.Fun.Fetch.getpost("Acquisition_ContentPage"));
                            // The parts are joined in the fixed order list, page, content,
                            // content-page, with nothing between them.
                            s.Content = acquisitionlist + acquisitionpage + acquisitioncontent + acquisitioncontentpage;
                        } 
                        // The same Add call handles both a new record and one loaded by ID.
                        if (p.Add(s))
                        {
                            //添加成功
                            //重载
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", s.ID, "1", true));
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Web.Language.Language.getKeyValue("添加成功！"));
                        } 
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("添加失败！"));
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：采集地址必须填写。"));
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：采集名称必须填写。"));
                }
                // Every save path that reaches here ends the response, whether the save succeeded
                // or was rejected.
                Response.End();
            }
        }			 
    }
}
