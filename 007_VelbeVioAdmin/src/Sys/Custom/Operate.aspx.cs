/*
 * Flips the isclose flag of one custom group and writes the new value as the response.
 */
using System;
using Base.Fun;
using Web.UI;
using VelbeVio.Window;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.Custom
{
    public partial class Operate : Permissions
    {
        #region [ Page Load]
        
        protected void Page_Load(object sender, EventArgs e)
        {          
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.BLL.Admin.System.Custom custom = new Web.BLL.Admin.System.Custom();
                Web.Model.Admin.System.Custom read = custom.Read(id);
                if (read.id.Equals(id))
                {
                    // Only a stored "1" becomes "0"; any other stored value, such as "0" or an
                    // empty string, becomes "1".
                    string isclose = "1";
                    if (read.isclose.Equals("1"))
                    {
                        isclose = "0";
                    }
                    custom.SetIsClose(id, isclose);
                    // The written value is the one sent to SetIsClose, not a value re-read from
                    // storage.
                    Response.Write(isclose);
                }
            }
            Response.End();
        }
        #endregion
    }

}
