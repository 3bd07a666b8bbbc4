/*
 * Calls ContentKeyword.SetIsClose for the posted ID and writes its return value as the whole
 * response; an ID that fun.pnumeric rejects gets an empty response.
 */
using System;
using Web.UI;
using Web.UI.Admin.System;
using Base.Fun;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    public partial class Operate : Permissions
    {
        #region [ PageLoad ]

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
                ContentKeyword contentKeyword = new ContentKeyword();
                Response.Write(contentKeyword.SetIsClose(id));
            }
            Response.End();
        }
        #endregion
    }
}
