/*
 * Member-management settings where every value is a string, including counts, intervals and on/off
 * flags. With the defaults set below, registration starts closed ("0") with its stop message
 * filled in, and the login code starts open ("1").
 */
using System;
using System.Web;
namespace WebLogin.Model
{
    /// <summary>
    /// 会员管理设置
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// 是否打开注册功能
        /// </summary>
        public string IsReg
        {
            get { return isreg; }
            set { isreg = value; }
        }
        /// <summary>
        /// 停止注册提示
        /// </summary>
        public string StopReg
        {
            get { return stopreg; }
            set { stopreg = value; }
        }
        /// <summary>
        /// 注册提示
        /// </summary>
        public string RegMessage
        {
            get { return regmessage; }
            set { regmessage = value; }
        }
        /// <summary>
        /// 最大尝试发送邮箱验证邮件
        /// </summary>
        public string IsEmail
        {
            // Holds a string, not a number; callers must parse it before using it as a count.
            get { return isemail; }
            set { isemail = value; }
        }
        /// <summary>
        /// 邮件验证提示内容
        /// </summary>
        public string EmailContent
        {
            get { return emailcontent; }
            set { emailcontent = value; }
        }
        /// <summary>
        /// 邮件验证间隔时间
        /// </summary>
        public string EmailTime
        {
            // Defaults to "10"; no unit is given by this class.
            get { return emailtime; }
            set { emailtime = value; }
        }
        /// <summary>
        /// 密码邮件提示内容
        /// </summary>
        public string PassContent
        {
            get { return passcontent; }
            set { passcontent = value; }
        }
        /// <summary>
        /// 最大尝试发送密码验证
        /// </summary>
        public string IpTime
        {
            // Documented as the maximum number of password-verification sends; defaults to "0".
            get { return iptime; }
            set { iptime = value; }
        }
        /// <summary>
        /// 最大尝试发送手机验证
        /// </summary>
        public string IsMobile
        {
            get { return ismobile; }
            set { ismobile = value; }
        }
        /// <summary>
        /// 是否打开登陆验证码，1开放；0关闭
        /// </summary>
        public String IsOpenLoginCode
        {
            // Uses the "1"/"0" convention described above. It is compared as text, so values such
            // as " 1" or "true" do not equal "1".
            get { return isopenlogincode; }
            set { isopenlogincode = value; }
        }
        /// <summary>
        /// 是否开放自行更改自行用户类型
        /// </summary>
        public String IsUserType
        {
            get { return isusertype; }
            set { isusertype = value; }
        }

        /// <summary>
        /// Among the values that default to "0" or "1", only isopenlogincode starts at "1".
        /// emailtime starts at "10", and stopreg starts with a message rather than a flag.
        /// </summary>
        private String isreg = "0";
        private String stopreg = "本站关闭会员注册";
        private String regmessage = "";
        private String isemail = "0";
        private String emailtime = "10";
        private String emailcontent = "";
        private String passcontent = "";
        private String iptime = "0";
        private String ismobile = "0";
        private String isopenlogincode = "1";
        private String isusertype = "0";
    }
}
