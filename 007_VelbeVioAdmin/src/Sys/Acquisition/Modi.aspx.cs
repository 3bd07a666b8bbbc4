/*
 * Loads one acquisition rule by the posted ID through Web.UI.Admin.System.Acquisition.View and,
 * when action is "save", overwrites it with posted fields and calls Update. The checks run in
 * order: record found, Title present, Url present, then a LinkUrl when IsDirectLink is "1". Each
 * failed check shows an alert and ends the response. Without "save" the page renders with AcqModel
 * filled from the stored record.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;
using Web.Language;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Modi : Permissions
    {
        /// <summary>
        /// Starts as an empty model so it is not null before Page_Load replaces it with the loaded
        /// record.
        /// </summary>
        protected Web.Model.Admin.System.Acquisition AcqModel = new Web.Model.Admin.System.Acquisition();

        #region [ Page Load]
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.Acquisition acquisition = new Web.UI.Admin.System.Acquisition();
                AcqModel = acquisition.View(id);

                // A null result and an ID that fun.pnumeric rejects are both treated as not found.
                if (AcqModel != null && fun.pnumeric(AcqModel.ID))
                {
                    if (action.Equals("save"))
                    {
                        // The ID comes from the request rather than the loaded record, so Update
                        // targets the row that was asked for.
                        AcqModel.ID = id;
                        AcqModel.Title = Server.UrlDecode(Fetch.getpost("Title"));
                        AcqModel.DoMainCode = Server.UrlDecode(Fetch.getpost("DoMainCode"));
                        AcqModel.Url = Server.UrlDecode(Fetch.getpost("Url"));
                        AcqModel.IsDirectLink = fun.IsZero(Fetch.getpost("IsDirectLink"));
                        AcqModel.LinkUrl = Fetch.getpost("LinkUrl");
                        AcqModel.OrderBy = fun.IsZero(Fetch.getpost("OrderBy"));

                        if (!string.IsNullOrEmpty(AcqModel.Title))
                        {
                            if (!string.IsNullOrEmpty(AcqModel.Url))
                            {
                                //是采用防盗取技术并且未填写引用地址
                                if (AcqModel.IsDirectLink.Equals("1") && string.IsNullOrEmpty(AcqModel.LinkUrl))
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：防盗链的引用网址必须填写。"));
                                    // Ends here so Update is never reached without the referring
                                    // address.
                                    Response.End();
                                }
                                // Any Type other than "1" rebuilds Content from four posted parts,
                                // each URL-decoded and joined with no separator in the order list,
                                // page, content, content page; with Type "1" Content keeps the
                                // value loaded by View.
                                if (!Fetch.getpost("Type").Equals("1"))
                                {
                                    string list = System.Web.HttpUtility.UrlDecode(Fetch.getpost("Acquisition_List"));
                                    string page = System.Web.HttpUtility.UrlDecode(Fetch.getpost("Acquisition_Page"));
                                    string content = System.Web.HttpUtility.UrlDecode(Fetch.getpost("Acquisition_Content"));
                                    string contentpage = System.Web.HttpUtility.UrlDecode(Fetch.getpost("Acquisition_ContentPage"));
                                    AcqModel.Content = list + page + content + contentpage;
                                }
                                if (acquisition.Update(AcqModel))
                                {
                                   // The reload script for grid flex1 carries the saved id and is
                                   // written before the success alert.
                                   Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：采集地址必须填写。"));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：采集名称必须填写。"));
                        }
                        // Every save outcome stops here, so the form markup is only rendered when
                        // action is not "save".
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }

        #endregion
    }
}
