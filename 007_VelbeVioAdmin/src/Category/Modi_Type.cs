/*
 * Changes a category's type and bound model, for super admins only. After loading the record,
 * ReadModiyType returns a message, and any non-empty message blocks the change and is shown as an
 * alert. On "save", type "0" requires a numeric ModelID, any other type forces ModelID to "0", and
 * an unchanged type and model is refused. A successful SetModiyType reloads the record and writes
 * a success alert and a tree refresh script. Without "save", the record's name, type and model
 * fill the form fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Web.Model.Admin;
using Web.Language;
using System.Web.UI.WebControls;
using System.Web.UI;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.BasicEnum;
using Base;
using Web.UI.Admin.Tem;
namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 修改栏目类型
    /// </summary>
    public class Modi_Type : Web.UI.Permissions
    {
        //栏目编号
        protected string ClassID = "";
        //栏目名称
        protected string ClassName = "";
        //栏目类型
        protected string Type = "0";
        //模型编号
        protected string ModelID = "0";
        //栏目数据
        protected Web.Model.Admin.Category cate = new Web.Model.Admin.Category();
        //栏目类型模型
        protected Category_Type ctModel = new Category_Type();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only super admins reach the type change; everyone else ends with the permission
            // alert.
            if (SuperAdmin)
            {
                //编号很有效
                ClassID = Fetch.getpost("ClassID");
                // ClassID is read raw, without fun.IsZero, and must pass pnumeric.
                if (fun.pnumeric(ClassID))
                {
                    Web.UI.Admin.Category c = new Web.UI.Admin.Category();
                    // ViewOne fills cate by ref; its stored Type, ClassId, CateType and ModelId
                    // feed the ReadModiyType check.
                    if (c.ViewOne(ref cate, ClassID))
                    {
                        //获取栏目是否存在子栏目
                        string ttle = c.ReadModiyType(cate.Type, cate.ClassId, cate.CateType, cate.ModelId);
                        //验证是否存在子栏目
                        if(string.IsNullOrEmpty(ttle))
                        {
                            //接收程序类型
                            string action = Fetch.getpost("action");
                            //栏目类型模型
                            ctModel = CategoryType.getCateType(cate.CateType.ToString(),0);
                            // Only "save" changes data; any other action just fills the fields for
                            // the form.
                            if (action.Equals("save"))
                            {
                                //栏目类型
                                Type = Fetch.post("Type");
                                //栏目模型
                                ModelID = Fetch.post("ModelID");
                                //验证类型
                                if (Type.Equals("0"))
                                {
                                    //模型必须为数字
                                    if (!fun.pnumeric(ModelID))
                                    {
                                        //模型必须为数字
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：模型必须选择。"));
                                        // A type "0" category needs a numeric model id, e.g. "" or
                                        // "x" stops here.
                                        Response.End();
                                    }
                                }
                                else
                                {
                                    //模型编号
                                    ModelID = "0";
                                }
                                //信息有没有改变
                                if (Type.Equals(cate.Type))
                                {
                                    //栏目栏目
                                    if(cate.Type== "0")
                                    {
                                        // With type "0" kept, the save goes on only when the model
                                        // id differs from the stored one.
                                        if (cate.ModelId.Equals(ModelID))
                                        {
                                            //信息有没有改变
                                            WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目信息没有改变，不需要保存。"));
                                            Response.End();
                                        }
                                    }
                                    else
                                    {
                                        //信息有没有改变
                                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：栏目信息没有改变，不需要保存。"));
                                        // For any other kept type the ModelID was already forced
                                        // to "0", so nothing can differ and the save is always
                                        // refused.
                                        Response.End();
                                    }
                                }
                                //修改栏目类型
                                if (c.SetModiyType(cate.Type,cate.ClassId,Type, ModelID))
                                {
                                    //读取数据
                                    c.ViewOne(ref cate, cate.ClassId);
                                    //操作成功
                                    WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                                    //获取管理员栏目权限
                                    List<Web.Model.Admin.Manager.CatagroyPermissions> classpow = c.ReadDataUser();
                                    //加载配置参数
                                    Web.Model.Admin.System.SiteInfo siModel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    //加载文档同步功能菜单
                                    bool IsArtiLists = false;
                                    // The three Arti permission flags stay false unless the
                                    // reloaded record has a numeric ModelId.
                                    bool IsArtiAdd = false;
                                    bool IsArtiDel = false;
                                    if (fun.pnumeric(cate.ModelId))
                                    {
                                        IsArtiLists = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", Web.Model.AdminFileType.OpenDoc);
                                        IsArtiAdd = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Add.aspx", Web.Model.AdminFileType.Add);
                                        IsArtiDel = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", Web.Model.AdminFileType.Del);
                                    }
                                    // One script redraws the row: it places the CategoryList
                                    // output at node "#node-{Depth}-{ClassId}", using the parent
                                    // id found for the reloaded OrderId.
                                    Response.Write("<script type=\"text/javascript\">TreeGridModi('.treeTable','" + c.GetParentId(cate.OrderId) + "'," + Web.UI.Admin.Category.CategoryList("[" + c.ViewTreeData(cate, SuperAdmin, classpow, siModel.IsCreateHtml) + "]", "", IsAdd, IsModi, IsLayout, IsDel, IsOperate, IsOrder, IsArtiLists, IsArtiAdd, IsArtiDel, "", cate.CateType) + ",'#node-" + cate.Depth + "-" + cate.ClassId + "');");
                                    // CreateClass's output is written inside the same script block
                                    // before it is closed.
                                    Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, "0"));
                                    Response.Write("</script>");
                                }
                                // Reached whether SetModiyType succeeded or not; a failed change
                                // writes no alert before the response ends.
                                Response.End();
                            }
                            else
                            {
                                //栏目名称
                                ClassName = cate.ClassName;
                                //栏目类型编号
                                Type = cate.Type;
                                //模型编号
                                ModelID = cate.ModelId;
                            }
                        }
                        else
                        {
                            //不允许修改类型
                            WindowsReturn.WindowsReturnAlert(ttle);
                            // The message from ReadModiyType explains why the type cannot be
                            // changed and is shown unchanged.
                            Response.End();
                        }
                    }
                    else
                    {
                        //未找到相关信息
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("未找到相关信息。"));
                        Response.End();
                    }
                }
                else
                {
                    //参数
                    WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                    Response.End();
                }
            }
            else
            {
                //权限
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：您没有此操作权限。"));
                Response.End();
            }
        }
    }
}
