/*
 * Stores a new sort order for a category or special, or for one field under it, and then refreshes
 * the admin grid. Page_Load needs a numeric ClassID and Type. It reads the order value from a
 * posted field whose name combines ClassID, Type and FieldID. Type "0" stores the value through
 * Category and "1" through Special. The model's order output, a success alert and a reload script
 * follow, and any other input gets an error alert.
 */
using System;
using Base.Fun;
using Web.Language;
using Web.UI.Admin;
using Web.Model.BasicEnum;
using System.Web.UI;
using VelbeVio.Window;
namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 内容管理类
    /// </summary>
    public partial class Order : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

                string Type = Fetch.getpost("Type");
                string classID = Fetch.getpost("ClassID");
                string FieldID = Fetch.getpost("FieldID");

                if (fun.pnumeric(classID) && fun.IsNumeric(Type))
                {
                    // For example, ClassID 12, Type 0 and FieldID 3 read "OrderID_12_0_3"; with an
                    // empty FieldID the name ends in "_".
                    string OrderID = Fetch.getpost("OrderID_" + classID + "_" + Type + "_" + FieldID);
                    if (Type.Equals("0"))
                    {
                        Web.UI.Admin.Category.SetOrderID(OrderID, classID, FieldID);
                    }
                    else if (Type.Equals("1"))
                    {
                        Web.UI.Admin.Special.SetOrderID(OrderID, classID, FieldID);
                    }
                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID), Type, "order", classID, OrderID, "", FieldID, "", ""));
                    WindowsReturn.WindowsReturnAlert( true, Language.getKeyValue("保存成功"));
                    // The field suffix is added only when FieldID is numeric, giving flex12_0_3
                    // versus flex12_0.
                    Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type + (fun.pnumeric(FieldID) ? "_" + FieldID : ""), false));
                    if (!fun.pnumeric(FieldID))
                    {
                        // Only class-level ordering appends CreateClass output, inside the same
                        // script block before it is closed.
                        Response.Write(CategorySpecial_AssociateCreate.CreateClass(classID, Type, "2", ""));
                    }
                    Response.Write("</script>");
                    Response.End();
                    return;
                }

                
                WindowsReturn.WindowsReturnAlert( Language.getKeyValue("错误：参数传递错误。"));

                Response.End();


        }
    }
}
