/*
 * Saves a new row order for one FieldType. It passes the posted orderid string as info.Orders to
 * op.SetOrders, along with the view value cast to InfoView.InfoViewSelect. A failure writes an
 * alert. A success writes a Classflex1 grid reload and sets the VelbeVioArtiInfo session flag.
 */
using System;
using VelbeVio.Window;
using Base.Log;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Web.Model.Admin.ArtiFun;
using Web.UI.Admin.ArtiFun;
using Web.UI;

namespace VelbeVio.Admin.ArtiInfo
{
    /// <summary>
    /// 类名作用：资讯文件块排序
    /// </summary>
    public partial class Order : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string FieldType = Fetch.getpost("FieldType");
            // A missing view value goes through fun.IsZero before Int32.Parse uses it below.
            string View = fun.IsZero(Fetch.getpost("view"));
            if (FieldType.Length > 0)
            {
                string orderid = Fetch.getpost("orderid");
                // With an empty FieldType or orderid nothing is called and the response ends
                // empty.
                if (orderid.Length > 0)
                {
                    Web.Model.Admin.ArtiFun.Info info = new Web.Model.Admin.ArtiFun.Info();
                    info.FieldType = FieldType;
                    info.Orders = orderid;
                    Web.UI.Admin.ArtiFun.Info op = new Web.UI.Admin.ArtiFun.Info();
                    if (!op.SetOrders(info,(InfoView.InfoViewSelect)Int32.Parse(View)))
                    {
                        WindowsReturn.WindowsReturnAlert(Web.Language.Language.getKeyValue("错误：排序失败。"));
                    }
                    else
                    {
                        Response.Write(GridReload.flexReload("Classflex1",true));
                        Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
                    }
                }
            }
            // Every request ends here, so the page never renders markup.
            Response.End();
        }
    }
}
