/*
 * Saves or shows the model's system variables through WebSiteInfo. A save reads RowsCount and, for
 * each index from 0 to RowsCount-1, sends the posted Title_i and Word_i pair to WebSiteInfo.Add.
 * These inserts sit between the Add1 and Add2 calls; rows with an empty title are skipped, and the
 * loop stops at the first Add that fails. On success Mdb.CreateJS is called and a success alert
 * ends the response. Without action=save the page writes WebSiteInfo.View() inside a scrolling
 * div.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Web.UI.Admin.Tem;
using Base.Fun;
using Web.Language;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Add_System : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string Name = "";
            if (action.Equals("save"))  //添加模型系统参数
            {
                string rowscount = fun.NoSql(Fetch.post("RowsCount"));
                if (fun.pnumeric(rowscount))
                {
                    // A count of 0 is rejected as incomplete, the same as a count that fails
                    // fun.pnumeric.
                    if (int.Parse(rowscount) > 0)
                    {
                        Web.UI.Admin.Tem.WebSiteInfo _Site = new Web.UI.Admin.Tem.WebSiteInfo();
                        // One model instance is reused for every row; each pass overwrites Title
                        // and WordName before calling Add.
                        Web.Model.Admin.Tem.WebSiteInfo model = new Web.Model.Admin.Tem.WebSiteInfo();
                        // Add1 runs before any row and Add2 runs after the loop even when the loop
                        // breaks early, so the two calls always bracket the row inserts.
                        _Site.Add1();
                        bool yesadd = true;
                        // With RowsCount 3 and Title_1 empty, rows 0 and 2 are sent to Add. Row 1
                        // is passed over and does not change yesadd.
                        for (int i = 0; i < int.Parse(rowscount); i++)
                        {
                            Name = fun.NoSql(Fetch.post("Title_" + i.ToString()));
                            if (Name.Length > 0)
                            {
                                model.Title = fun.NoSql(Fetch.post("Title_" + i.ToString()));
                                model.WordName = fun.NoSql(Fetch.post("Word_" + i.ToString()));
                                if (!_Site.Add(model))
                                {
                                    yesadd = false;
                                    break;
                                }
                            }
                        }
                        _Site.Add2();
                        if (yesadd)
                        {
                            Web.UI.Admin.Tem.Mdb _Mdb = new Web.UI.Admin.Tem.Mdb();
                            _Mdb.CreateJS();

                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置系统变量成功。"));
                            Response.End();
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(Language.getKeyValue("设置系统变量出错。"));
                            Response.End();
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("参数不完整"), rowscount));
                        Response.End();
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(string.Format(Language.getKeyValue("参数不完整"), rowscount));
                    Response.End();
                }
            }
            else  //显示常量
            {
                
                Web.UI.Admin.Tem.WebSiteInfo
                WebSiteInfo = new Web.UI.Admin.Tem.WebSiteInfo();
                // With any action other than save, the current values are written straight into
                // the response inside a fixed-height scrolling div.
                Response.Write("<div style=\"height:470px;overflow-y:auto;padding:10px;\" id=\"TemAdd\">" + WebSiteInfo.View() + "</div>");
            }
        }
    }
}
