/*
 * Saves a new category type group when the request carries action save; other requests fall
 * through so the page renders its form. The title is required, a group with IsArti 1 must allow
 * type 0 in TypeStr, and a nonzero type number may exist only once. Each failing check alerts and
 * ends the response. A successful insert optionally creates a menu entry, then logs the add and
 * reloads the flex1 grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Base.Fun;
using Web.Model.Admin;
using Web.BLL.Admin;
using Base.Log;
using Web.Language;
using Web.UI.Admin;

public partial class Admin_CategoryType_Add : Web.UI.Permissions
{
    #region 页面处理
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Fetch.getpost("action");
        if (action.Equals("save"))
        {
            string title = Fetch.getpost("title");
            if (title.Length > 0)
            {
                // type and isArti pass through fun.IsZero and are then parsed with int.Parse,
                // which throws FormatException on non-numeric input.
                string Type = fun.IsZero(Fetch.getpost("type"));
                string IsArti = fun.IsZero(Fetch.getpost("isArti"));
                string TypeStr = Fetch.getpost("TypeStr");
                string keyName = Fetch.getpost("keyName");
                // An empty key name falls back to classId.
                if (keyName.Length == 0)
                {
                    keyName = "classId";
                }
                string ViewContent = Fetch.getpost("ViewContent");
                Category_Type model = new Category_Type();

                model.type = int.Parse(Type);
                model.title = title;
                model.IsArti = int.Parse(IsArti);
                model.TypeStr = TypeStr;
                model.KeyName = keyName;
                model.ViewContent = ViewContent;
                Web.BLL.Admin.CategoryType ctype = new Web.BLL.Admin.CategoryType();
                // Contains is a substring test, so a TypeStr such as 0,2 passes and 1,2 is
                // rejected.
                if (model.IsArti == 1 && !TypeStr.Contains("0"))
                {
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("自主模型") + "选择的时候，必须加上" + Language.getKeyValue("存在类型") + ":" + Language.getKeyValue(Web.Model.Admin.Category.TypeList[0]));
                    Response.End();
                }
                // Type 0 is exempt from the uniqueness check; any other type number may belong to
                // one group only.
                if (model.type != 0)
                {
                    Category_Type cType = ctype.select(model.type);
                    if (cType != null && fun.pnumeric(cType.Id))
                    {
                        WindowsReturn.WindowsReturnAlert("此类型分组已经存在");
                        Response.End();
                    }
                }
                // insert returns the new id, and a value failing fun.pnumeric is treated as a
                // failed insert.
                model.Id = ctype.insert(model);
                if (fun.pnumeric(model.Id))
                {
                    string memuid = fun.IsZero(Fetch.getpost("memuid"));
                    // The menu entry is created only when memuid passes fun.pnumeric.
                    if (fun.pnumeric(memuid))
                    {
                        Web.UI.Admin.CategoryType.CreateMenuSys(memuid, model.Id, model.title);
                    }
                    //日志
                    Log.Add(LogType.Add, "Category_Type", model.Id);
                    WindowsReturn.WindowsReturnAlert(true, "添加成功");
                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", model.Id, true));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("添加失败");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("分组名称没有填写");
            }
            Response.End();
        }
    }
    #endregion
}
