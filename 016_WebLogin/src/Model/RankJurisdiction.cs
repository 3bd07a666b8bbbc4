/*
 * Links a member rank to a menu entry. It carries the URL fragment and the comma-separated user
 * types that Login.UserLogin matches against a request, with all fields starting as empty strings.
 */
using System;

namespace WebLogin.Model
{
    /// <summary>
    /// 会员权限对应菜单实体类
    /// </summary>
    public class RankJurisdiction
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 会员等级编号
        /// </summary>
        public string userRankID
        {
            get { return _userRankID; }
            set { _userRankID = value; }
        }
        /// <summary>
        /// 会员菜单编号
        /// </summary>
        public string menuID
        {
            get { return _menuID; }
            set { _menuID = value; }
        }
        /// <summary>
        /// 企业菜单地址(老版权限)
        /// </summary>
        public String url
        {
            // Matched as a substring of the request path, ignoring case; an empty value matches
            // every path.
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// 用户类型
        /// </summary>
        public String UserType
        {
            // An empty value means any user type. Otherwise it is a comma-separated list whose
            // items are compared whole against the user's type.
            get { return _UserType; }
            set { _UserType = value; }
        }
        
        private String _id = "";
        private String _userRankID = "";
        private String _menuID = "";
        private String _url = "";
        private String _UserType = "";
    }
}
