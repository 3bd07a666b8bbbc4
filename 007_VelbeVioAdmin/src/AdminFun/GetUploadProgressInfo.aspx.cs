/*
 * Reports the progress of the upload named by UploadID as a JSON-style array, for logged-in users
 * on non-postback requests. With cmd=Cancel, the upload is flagged to abort before the status is
 * written and is disposed after it. Clients poll this page, so caching is turned off first.
 */
using System;
using Web.UI.Admin.Manager;
using Base.Fun;
using HelpSoft;

namespace VelbeVio.Admin.AdminFun
{
    public partial class GetUploadProgressInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            if (!IsPostBack &&  Users.CheckLogin())
            {
                string strUploadID = Fetch.get("UploadID");
                if (strUploadID.Length > 0)
                {
                    // Any exception while looking up the upload or writing its status is
                    // swallowed, so nothing is reported for that call.
                    try
                    {
                        UploadContext Uploader = HelpSoft.UploadContextFactory.GetUploadContext(strUploadID);
                        string strType = Fetch.get("cmd");
                        //中断链接
                        if (strType == "Cancel")
                        {
                            Uploader.Abort = true;
                        }
                        Response.Clear();
                        //赋值参数到客户端
                        Response.Write("[\"" + Uploader.FormatStatus
                            + "\"," + Convert.ToInt32(Uploader.Readedlength * 100.0 / Uploader.TotalLength)
                            + ",\"" + Uploader.CurrentFile + "\",\"" + fun.ByteSize(Uploader.Ratio.ToString()) + "/秒"
                            + "\",\"" + Uploader.LeftTime.ToString() + "秒"
                            + "\",\"" + Uploader.TotalLength.ToString() + "\"]");
                        // Disposal comes after the status is written, so the cancelled state is
                        // still reported on this call.
                        if (strType == "Cancel")
                        {
                            Uploader.Dispose(true);
                        }
                        Response.End();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
    }
}
