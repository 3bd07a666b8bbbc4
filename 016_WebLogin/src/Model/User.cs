/*
 * Member profile record covering contact, verification, registration, login and third-party
 * account data. UserID is the only property marked with FieldAttribute(IsIndex = true). String
 * fields start empty, except Status, UserSex, UserRank and UserType, which start at "0". The two
 * verification flags are ints that start at 0.
 */
using System;
using Base.Conn.Attribute;

namespace WebLogin.Model
{
    /// <summary>
    /// 会员基本资料
    /// </summary>
    public class User
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        [Base.Conn.Attribute.FieldAttribute(IsIndex = true)]
        public string UserID
        {
            // The attribute above this property is what sets it apart from the other fields for
            // the Base.Conn attribute reader.
            get { return userid; }
            set { userid = value; }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string UserEmail
        {
            get { return useremail; }
            // Paired with IsUserEmail; the address and its verified flag are stored separately.
            set { useremail = value; }
        }
        /// <summary>
        /// 电子邮箱是否验证0未验证，1验证
        /// </summary>
        private int isUserEmail = 0;
        public int IsUserEmail
        {
            // An int flag, unlike Status and UserType, which hold their codes as strings.
            get { return isUserEmail; }
            set { isUserEmail = value; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }
        /// <summary>
        /// 手机是否验证0未验证，1验证
        /// </summary>
        private int isMobile = 0;
        public int IsMobile
        {
            // The verified flag for Mobile, following the same 0/1 rule as IsUserEmail.
            get { return isMobile; }
            set { isMobile = value; }
        }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPassword
        {
            get { return userpassword; }
            set { userpassword = value; }
        }
        /// <summary>
        /// 用户头像
        /// </summary>
        public string UserFaceUrl
        {
            get { return userfaceurl; }
            set { userfaceurl = value; }
        }
        /// <summary>
        /// 注册IP
        /// </summary>
        public string RegisterIP
        {
            get { return registerip; }
            set { registerip = value; }
        }
        /// <summary>
        /// 注册时间
        /// </summary>
        public string RegisterTime
        {
            get { return registertime; }
            // Times are stored as strings, so any ordering or date arithmetic means parsing them
            // first.
            set { registertime = value; }
        }
        /// <summary>
        /// 登入时间
        /// </summary>
        public string LoginTime
        {
            get { return logintime; }
            set { logintime = value; }
        }
        /// <summary>
        /// 登入IP
        /// </summary>
        public string LoginIP
        {
            get { return loginip; }
            set { loginip = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// 性别，男=1;女=2;保密=0
        /// </summary>
        public string UserSex
        {
            get { return usersex; }
            // The default "0" is the undisclosed value in the listed codes.
            set { usersex = value; }
        }
        /// <summary>
        /// 会员类型，会员=1；客户=2
        /// </summary>
        public string UserType
        {
            get { return usertype; }
            set { usertype = value; }
        }
        /// <summary>
        /// 会员等级编号
        /// </summary>
        public string UserRank
        {
            get { return userrank; }
            // Here the rank is just an id string, whereas Model.Login.UserRank holds a whole
            // UserRank object.
            set { userrank = value; }
        }
        /// <summary>
        /// 邮箱验证码
        /// </summary>
        public string EmailCode
        {
            get { return emailcode; }
            // EmailCode and PassCode hold codes for separate purposes, so setting one does not
            // affect the other.
            set { emailcode = value; }
        }
        /// <summary>
        /// 找回密码验证码
        /// </summary>
        public string PassCode
        {
            get { return passcode; }
            set { passcode = value; }
        }
        /// <summary>
        /// 第三方登陆平台名称
        /// </summary>
        public string ThreeLogin
        {
            get { return threelogin; }
            // Names the provider; together with OpenID, it identifies the linked third-party
            // account.
            set { threelogin = value; }
        }
        /// <summary>
        /// 第三方登陆平台提供的OpenID
        /// </summary>
        public string OpenID
        {
            get { return openId; }
            set { openId = value; }
        }
        /// <summary>
        /// 多平台登录可以获取UnionID来进行用户的账号绑定与数据共享，需要UnionID机制请联系对接的工程师
        /// </summary>
        public string UnionID
        {
            get { return unionId; }
            // Empty unless the provider supplies it; nothing in this class derives it from OpenID.
            set { unionId = value; }
        }
        /// <summary>
        /// 第三方登陆平台AccessToken
        /// </summary>
        public string AccessToken
        {
            get { return accessToken; }
            // Stored as text with no expiry, unlike the token models, which carry expires_in.
            set { accessToken = value; }
        }

        private string userid = "";
        private string username = "";
        private string name = "";
        private string useremail = "";
        private string mobile = "";
        private string userpassword = "";
        private String userfaceurl = "";
        private string registerip = "";
        private string registertime = "";
        private string logintime = "";
        private string loginip = "";
        private string status = "0";
        private string usersex = "0";
        private string userrank = "0";
        private string usertype = "0";
        private string emailcode = "";
        private string passcode = "";
        private string threelogin = "";
        private string openId = "";
        private string unionId = "";
        private string accessToken = "";
    }
}
