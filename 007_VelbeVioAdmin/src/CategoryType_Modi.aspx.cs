/*
 * Edits an existing category type group. The posted id must pass fun.pnumeric and match a stored
 * record, which is kept in ctModel for the page to show. Only action save changes the record.
 * Saving repeats the add page's checks, writes the record, updates the linked menu, logs the
 * change and reloads the flex1 grid. A request without action save falls through to render the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin;
using Web.Model.Admin;
using Base.Fun;
using VelbeVio.Window;
using Web.Language;
using Base.Log;
using Web.UI.Admin;

public partial class Admin_CategoryType_Modi : Web.UI.Permissions
{
    #region 相关方法
    /// <summary>
    /// Replaced by the loaded record; the paths where no record is found end the response.
    /// </summary>
    protected Category_Type ctModel = new Category_Type();
    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Fetch.getpost("id");
        if (fun.pnumeric(id))
        {
            Web.BLL.Admin.CategoryType ctype = new Web.BLL.Admin.CategoryType();

            ctModel = ctype.select(id);

            if (ctModel != null && fun.pnumeric(ctModel.Id))
            {
                string action = Fetch.getpost("action");

                if (action.Equals("save"))
                {
                    string title = Fetch.getpost("title");

                    if (title.Length > 0)
                    {
                        // Parsed the same way as on the add page, so non-numeric type or isArti
                        // values throw FormatException.
                        string Type = fun.IsZero(Fetch.getpost("type"));
                        string IsArti = fun.IsZero(Fetch.getpost("isArti"));
                        string TypeStr = Fetch.getpost("TypeStr");
                        string keyName = Fetch.getpost("keyName");
                        if (keyName.Length == 0)
                        {
                            keyName = "classId";
                        }
                        string ViewContent = Fetch.getpost("ViewContent");
                        // The loaded record is changed in place, so its Id is kept for the update.
                        ctModel.type = int.Parse(Type);
                        ctModel.title = title;
                        ctModel.IsArti = int.Parse(IsArti);
                        ctModel.TypeStr = TypeStr;
                        ctModel.KeyName = keyName;
                        ctModel.ViewContent = ViewContent;
                        // Substring test: when IsArti is 1, TypeStr must contain a 0 character.
                        if (ctModel.IsArti == 1 && !TypeStr.Contains("0"))
                        {
                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("自主模型") + "选择的时候，必须加上" + Language.getKeyValue("存在类型") + ":" + Language.getKeyValue(Web.Model.Admin.Category.TypeList[0]));
                            Response.End();
                        }
                        if (ctModel.type != 0)
                        {
                            Category_Type cType = ctype.select(ctModel.type);
                            // Unlike the add page, the record being edited is excluded here, so a
                            // group can be saved with its own type number.
                            if (cType != null && fun.pnumeric(cType.Id) && cType.Id != ctModel.Id)
                            {
                                WindowsReturn.WindowsReturnAlert("此类型分组已经存在");
                                Response.End();
                            }
                        }
                        // update returns a count; zero or less is reported as a failure, and then
                        // no menu change or log happens.
                        if (ctype.update(ctModel) > 0)
                        {
                            string memuid = fun.IsZero(Fetch.getpost("memuid"));
                            // modiMenu runs on every successful update, with memuid taken through
                            // fun.IsZero whether or not a menu was chosen.
                            Web.UI.Admin.CategoryType.modiMenu(ctModel.Id, ctModel.title, memuid);
                            //日志
                            Log.Add(LogType.Modi, "Category_Type", ctModel.Id);
                            WindowsReturn.WindowsReturnAlert(true, "修改成功");
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", ctModel.Id, true));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("修改失败");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("分组名称没有填写");
                    }
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("未找到相关信息");
                Response.End();
                return;
            }
        }
        else
        {
            WindowsReturn.WindowsReturnAlert("参数传递错误");
            Response.End();
        }
    }
    #endregion
}
