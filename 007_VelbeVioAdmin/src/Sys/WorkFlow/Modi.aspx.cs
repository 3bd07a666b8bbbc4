using System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;
using Web.Language;
using Web.Model.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    public class Modi : Permissions
    {
        protected string id = "";
        protected string Title = "";
        protected string Content = "";
        protected string AuditLevel = "";
        protected string AuditType = "";
        protected string IsOpen = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(id))
            {
                string action = Base.Fun.Fetch.getpost("action");
                if (action == "save")
                {
                    Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.getpost("Title"));
                    Content = Base.Fun.fun.NoSql(Base.Fun.Fetch.getpost("Content"));
                    AuditLevel = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("AuditLevel"));
                    AuditType = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("AuditType"));
                    IsOpen = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("IsOpen"));
                    var model = new Web.Model.Admin.System.Workflow
                                    {
                                        ID = id,
                                        Title = Title,
                                        Content = Content,
                                        AuditLevel = AuditLevel,
                                        AuditType = AuditType,
                                        IsOpen = IsOpen
                                    };
                    var bll = new Web.BLL.Admin.System.Workflow();
                    if (bll.Update(model))
                    {
                        var bwu = new Web.BLL.Admin.System.Workflow_User();
                        var mwu = new Web.Model.Admin.System.Workflow_User { WFID = id, IsAudit = "0" };
                        bwu.Delete(id);
                        for (int i = 1; i <= int.Parse(AuditLevel); i++)
                        {
                            string RoleID = Base.Fun.Fetch.getpost("RoleID_0_" + i);
                            string UserID = Base.Fun.Fetch.getpost("UsersID_0_" + i);
                            if (Base.Fun.fun.pnumeric(RoleID.Replace(",", "")))
                            {
                                mwu.Type = "1";
                                string[] strTmp = RoleID.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in strTmp)
                                {
                                    mwu.UserID = str;
                                    mwu.Step = i.ToString();
                                    bwu.Insert(mwu);
                                }
                            }
                            if (Base.Fun.fun.pnumeric(UserID.Replace(",", "")))
                            {
                                mwu.Type = "0";
                                string[] strTmp = UserID.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in strTmp)
                                {
                                    mwu.UserID = str;
                                    mwu.Step = i.ToString();
                                    bwu.Insert(mwu);
                                }
                            }
                        }
                        //最终
                        string RoleID1 = Base.Fun.Fetch.getpost("RoleID_1");
                        string[] RoleIDStr = RoleID1.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        mwu.IsAudit = "1";
                        mwu.Type = "1";
                        foreach (string str in RoleIDStr)
                        {
                            mwu.UserID = str;
                            mwu.Step = "0";
                            bwu.Insert(mwu);
                        }
                        //最终
                        string UserID1 = Base.Fun.Fetch.getpost("UsersID_1");
                        string[] UserIDStr = UserID1.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        mwu.IsAudit = "1";
                        mwu.Type = "0";
                        foreach (string str in UserIDStr)
                        {
                            mwu.UserID = str;
                            mwu.Step = "0";
                            bwu.Insert(mwu);
                        }
                        Web.UI.Admin.System.Workflow.Dispose();
                        WindowsReturn.WindowsReturnAlert(true, Language.getKeyValue("修改成功！"));
                        Response.Write(GridReload.flexReload("flex1", true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(Language.getKeyValue("修改失败！"));
                    }
                    Response.End();
                    return;
                }
                var bllwf = new Web.BLL.Admin.System.Workflow();
                Web.Model.Admin.System.Workflow modelwf = bllwf.Read(id);
                Title = modelwf.Title;
                Content = modelwf.Content;
                AuditLevel = modelwf.AuditLevel;
                AuditType = modelwf.AuditType;
                IsOpen = modelwf.IsOpen;
            }
            else
            {
                WindowsReturn.WindowsReturnAlert(Language.getKeyValue("错误：参数传递错误。"));
                Response.End();
            }
        }
    }
}
