/*
 * Edits the visual-preview parameters stored in a template's Parameter.yq as a query string. A
 * numeric id that maps to an existing record is required; otherwise a localized error alert is
 * shown and the response ends. On action "save" it writes class id, article id and any extra form
 * pairs to the file. Otherwise it reads the file back into the protected fields for the page
 * markup.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Web.Language;
using Base.IO;
using Base.Xml;
using VelbeVio.Window;
using Web.BLL;
using Web.UI;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Tem;


namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_Setup :Web.UI.Permissions
    {
        #region 参数
        protected string action = "";
        protected string id = "";
        protected string path = "";
        protected string Title = "";
        protected string classid = "";
        protected string artiid = "";
        protected string otherform = "";
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            id = Base.Fun.Fetch.getpost("id");
            // Rejects non-numeric ids before any lookup is made.
            if (Base.Fun.fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List ListBll = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List ListModel = ListBll.View(id);
                if (ListModel != null)
                {
                    path = ListBll.ReadPath(id);
                    if (action.Equals("save"))
                    {
                        classid=Base.Fun.Fetch.post("classid");
                        artiid = Base.Fun.Fetch.post("artiid");
                        otherform = Base.Fun.Fetch.post("otherform");
                        // SpecialID repeats classid. A leading "&" is trimmed from otherform to
                        // avoid a doubled separator, e.g. classid 5, artiid 9, otherform "&page=2"
                        // gives "ClassID=5&SpecialID=5&ID=9&page=2".
                        Base.IO.File.createfile("ClassID=" + classid + "&SpecialID=" + classid + "&ID=" + artiid+(otherform.Length>0? "&" + otherform.TrimStart('&'):""), Base.Fun.Management.RealDirectory("Template/" + path + "/Parameter.yq"));
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("设置可视化参数成功。"));
                        Response.End();
                    }
                    else
                    {
                        Title = ListModel.Title;
                        string _parame_content = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + path + "/Parameter.yq"));
                        if (!string.IsNullOrEmpty(_parame_content))
                        {
                            // Reads classid and id back out of the stored query string with
                            // GetRequest.
                            classid = Base.Fun.fun.GetRequest("classid", _parame_content);
                            artiid = Base.Fun.fun.GetRequest("id", _parame_content);
                            // Everything after the first "&" that follows "&ID=" is treated as
                            // extra form data, e.g. "ClassID=5&SpecialID=5&ID=9&page=2" splits
                            // into "...SpecialID=5" and "9&page=2", giving otherform "page=2".
                            string[] _splittemp = System.Text.RegularExpressions.Regex.Split(_parame_content, "&ID=");
                            int _indexof = _splittemp[1].IndexOf("&");
                            if (_indexof != -1)
                            {
                                otherform = _splittemp[1].Substring(_indexof + 1);
                            }
                        }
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
