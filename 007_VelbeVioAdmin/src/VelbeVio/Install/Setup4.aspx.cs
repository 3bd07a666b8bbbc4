/*
 * Creates the first administrator during installation and answers the post with a text or HTML
 * message.
 */
using System;
using Base.Fun;

namespace VelbeVio.Install
{
    public partial class Setup4 : System.Web.UI.Page
    {
        /// <summary>
        /// 安装管理员：在角色1（Setup3 创建的超级管理员）中添加管理员，之后进入 Setup_End
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first so that an installed site ends the response before any account is made.
            Installed.IsContinue();

            Response.CacheControl = "no-cache";
            // Only a post carrying a "set" field saves; other requests render the page.
            if (Fetch.post("set").Length > 0)
            {
                Web.Model.Admin.Manager.Users model = new Web.Model.Admin.Manager.Users();
                model.UserName = fun.NoSql(Fetch.post("UserName"));
                model.UserPass = Fetch.post("UserPass");
                model.Email = fun.NoSql(Fetch.post("Email"));
                model.DepartmentID = "0";
                // The account gets role 1, department 0 and no admin departments.
                model.RoleIDS = "1";
                model.AdminDepartmentID = "";
                Web.UI.Admin.Manager.Users us = new Web.UI.Admin.Manager.Users();
                string str;
                if (model.UserName.Length == 0)
                {
                    str = "错误：管理员名称没有填写。";
                }
                else if (model.UserPass.Length == 0)
                {
                    str = "错误：管理员密码没有填写。";
                }
                else if (!model.UserPass.Equals(Fetch.post("UserPass2")))
                {
                    str = "错误：两次输入的密码不一致。";
                }
                else if (us.IsUserName(model.UserName))
                {
                    str = "错误：名称已经存在。";
                }
                else if (us.Add(model))
                {
                    // The testdata=true flag is carried over to Setup_End only when this request
                    // had it.
                    str = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup_End.aspx?error=false" + (Fetch.getpost("testdata").Equals("true") ? "&testdata=true" : "") + "\"><span style=\"color:blue\">进行下一步操作</span>";
                }
                else
                {
                    str = "添加失败！";
                }
                Response.Write(str);
                Response.End();
            }
        }
    }
}
