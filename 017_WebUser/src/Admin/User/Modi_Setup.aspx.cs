/*
 * Reads and saves the member registration setup. On save, each posted value goes through
 * fun.IsZero for flags and numbers, or through fun.NoCon for text. The text fields are
 * URL-decoded, and the whole setup is written with WebLogin.DAL.Setup.Update before the response
 * ends. Otherwise the current setup from WebLogin.UI.Setup.Read fills the protected fields for the
 * form, together with IsOpenWord from the site information.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using WebLogin.UI;
using WebLogin.Model;
using WebLogin.DAL;
using Web.UI.Admin.System;
using VelbeVio.Window;
using Web.UI;

namespace WebUser.Admin.User
{
    public partial class Modi_Setup : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// Filled from the site information for display only; the save branch does not write it.
        /// </summary>
        protected string IsOpenWord="0";
        protected string IsReg = "1";
        protected string IsOpenLoginCode = "1";
        protected string StopReg = "0";
        protected string RegMessage = "";
        protected string IsEmail = "";
        protected string EmailTime = "";
        protected string EmailContent = "";
        protected string PassContent = "";
        protected string IpTime = "";
        protected string IsUserType = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                IsReg = fun.IsZero(Fetch.post("IsReg"));
                IsOpenLoginCode = fun.IsZero(Fetch.getpost("IsOpenLoginCode"));
                // The text fields stay encoded in the page fields and are decoded only when copied
                // into the setup model.
                StopReg = fun.NoCon(Fetch.post("StopReg"));
                RegMessage = fun.NoCon(Fetch.post("RegMessage"));
                IsEmail = fun.IsZero(Fetch.post("IsEmail"));
                EmailTime = fun.IsZero(Fetch.post("EmailTime"));
                EmailContent = fun.NoCon(Fetch.post("EmailContent"));
                PassContent = fun.NoCon(Fetch.post("PassContent"));
                IpTime = fun.IsZero(Fetch.post("IpTime"));
                IsUserType = fun.IsZero(Fetch.post("IsUserType"));
                WebLogin.Model.Setup dm=new WebLogin.Model.Setup();
                dm.IsOpenLoginCode = IsOpenLoginCode;
                dm.IsReg =IsReg;
                dm.StopReg = fun .UrlDecode(StopReg);
                dm.RegMessage =fun .UrlDecode(RegMessage);
                dm.IsEmail =IsEmail;
                dm.EmailTime =EmailTime;
                dm.EmailContent =fun .UrlDecode(EmailContent);
                dm.PassContent=fun .UrlDecode(PassContent);
                dm.IpTime =IpTime;
                // IsUserType "1" is the flag that makes the member add page offer model radios.
                dm.IsUserType =IsUserType;
                WebLogin.DAL.Setup d=new WebLogin.DAL.Setup();
                if(d.Update(dm)){
                    WindowsReturn.WindowsReturnAlert(true, "成功：配置修改成功。");
                }else{ WindowsReturn.WindowsReturnAlert("错误：配置修改失败。"); }
                Response.End();
            }
            // Reached only when not saving, because the save branch has already ended the
            // response.
            Web.Model.Admin.System.SiteInfo siteinfomodel = new Web.UI.Admin.System.SiteInfo().GetInfo();
            IsOpenWord = siteinfomodel.IsOpenWord;
            WebLogin.Model.Setup dm1 = WebLogin.UI.Setup.Read();
            IsReg = dm1.IsReg;
            IsOpenLoginCode = dm1.IsOpenLoginCode;
            StopReg = dm1.StopReg;
            RegMessage = dm1.RegMessage;
            IsEmail = dm1.IsEmail;
            EmailTime = dm1.EmailTime;
            EmailContent = dm1.EmailContent;
            PassContent = dm1.PassContent;
            IpTime = dm1.IpTime;
            IsUserType = dm1.IsUserType;
        }
    }
}
