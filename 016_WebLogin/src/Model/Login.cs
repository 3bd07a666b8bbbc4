/*
 * Holds the signed-in user's data that Login.UserLogin stores in session under "UserInfo". This
 * includes the password that is compared against the cookie and the menu entries used for URL
 * checks. All string fields start non-null, with UserType at "0". UserRank and UserMenu start as
 * empty objects, so a fresh instance has an empty UserID and no menu rights.
 */
using System;
using System.Collections.Generic;
namespace WebLogin.Model
{
    /// <summary>
    /// 用户登入信息
    /// </summary>
    public class Login
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPassWord
        {
            // Compared with the UserPass cookie value to decide whether the session copy is still
            // current.
            get { return _UserPassWord; }
            set { _UserPassWord = value; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        /// <summary>
        /// 用户图像
        /// </summary>
        public String UserFaceUrl
        {
            get { return _UserFaceUrl; }
            set { _UserFaceUrl = value; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string UserEmail
        {
            get { return _UserEmail; }
            set { _UserEmail = value; }
        }
        /// <summary>
        /// 用户类型组
        /// </summary>
        public String UserType
        {
            get { return _UserType; }
            set { _UserType = value; }
        }
        /// <summary>
        /// 用户等级
        /// </summary>
        public UserRank UserRank
        {
            get { return _UserRank; }
            set { _UserRank = value; }
        }
        /// <summary>
        /// 是否第三方登入
        /// </summary>
        private Boolean _UserThree;
        public Boolean UserThree
        {
            get { return _UserThree; }
            set { _UserThree = value; }
        }
        /// <summary>
        /// 用户菜单列表
        /// </summary>
        public List<RankJurisdiction> UserMenu
        {
            // The list that Login.UserLogin(Login) searches; while it is empty, every URL check
            // for this user returns false.
            get { return _UserMenu; }
            set { _UserMenu = value; }
        }

        /// <summary>
        /// Empty defaults keep the Equals calls in Login.UserLogin from running on null for a
        /// freshly created model.
        /// </summary>
        private string _UserID = "";
        private string _UserPassWord = "";
        private string _UserName = "";
        private String _UserFaceUrl = "";
        private string _Name = "";
        private string _UserEmail = "";
        private String _UserType = "0";
        private UserRank _UserRank = new UserRank();
        private List<RankJurisdiction> _UserMenu = new List<RankJurisdiction>();
    }
}
