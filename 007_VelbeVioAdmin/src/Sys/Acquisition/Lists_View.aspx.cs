/*
 * Returns a fetched remote page as the response body for the visual acquisition view. It does so
 * only when fun.IsSelfRefer and Users.CheckLogin both pass. The posted DoMainCode names the
 * character encoding and Url names the list page; with action "content" the posted
 * AcquisitionContentUrl is fetched instead. The fetched text goes through WebContent.Read and then
 * Acquisition_Content.ReadRegexUrlContent, and an empty result becomes a reload link.
 */
using System;
using VelbeVio.Window;
using Web.Language;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.Fun;
using Base.Web;
namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Lists_View : System.Web.UI.Page
    {
        #region [ Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            // 检查登陆及防止交叉站点请求功能
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                Web.Model.Admin.System.Acquisition list = new Web.Model.Admin.System.Acquisition();
                list.DoMainCode = Server.UrlDecode(Fetch.getpost("DoMainCode"));
                list.Url = Server.UrlDecode(Fetch.getpost("Url"));
                list.IsDirectLink = Fetch.getpost("IsDirectLink");
                list.LinkUrl =Fetch.getpost("LinkUrl");
                
                string action = Fetch.getpost("action");
                if (!string.IsNullOrEmpty(list.DoMainCode)&&!string.IsNullOrEmpty(list.Url))
                {
                    string urlcode = list.DoMainCode;
                    string strhtml = "";
                    
                    // Encoding.GetEncoding throws for a name it does not know, so DoMainCode must
                    // be a valid encoding name by the time this line runs.
                    Response.HeaderEncoding = System.Text.Encoding.GetEncoding(urlcode);
                    if (action.Equals("content"))
                    {
                        string acquisitionUrl = Fetch.getpost("AcquisitionContentUrl");
                        if (!string.IsNullOrEmpty(acquisitionUrl))
                        {
                            // urlcode is passed by ref, so WebContent.Read may change it; the
                            // header encoding was already set from the posted value before the
                            // fetch.
                            strhtml = Acquisition_Content.ReadRegexUrlContent(WebContent.Read(acquisitionUrl, list.LinkUrl, ref urlcode), acquisitionUrl);
                        }
                    }

                    else
                    {
                        strhtml = Acquisition_Content.ReadRegexUrlContent(WebContent.Read(list.Url, list.LinkUrl, ref urlcode), list.Url);
                    }
                    // Empty output covers a failed fetch and also a content request whose
                    // AcquisitionContentUrl was blank, since strhtml then keeps its initial empty
                    // value.
                    if (string.IsNullOrEmpty(strhtml))
                    {
                        Response.Write("<div><a href=\"\" onclick=\"location.reload();return fasle;\">" + Language.getKeyValue("单击此处刷新，刷新成功之后，单击上一级，再进入下一步操作。") + "</a></div>");
                    }
                    else
                    {
                        Response.Write(strhtml);
                    }
                }
                else
                {
                    Response.Write(Language.getKeyValue("欢迎使用可视化采集"));
                }
            }
        // Sits outside the login check, so a failed check ends with an empty response.
        Response.End();
        }

        #endregion
    }
}
