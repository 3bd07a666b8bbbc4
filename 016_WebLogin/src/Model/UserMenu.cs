/*
 * Menu entry model matching the All_UserMenu columns that DAL.UserMenu reads and writes. Every
 * field is a string, including depth, parent id and the frame flag, which DAL.UserMenu binds as
 * Int32 parameters.
 */
using System;
using System.Web;
namespace WebLogin.Model
{
    /// <summary>
    /// 会员菜单实体类
    /// </summary>
    public class UserMenu
    {
        /// <summary>
        /// 菜单编号
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 菜单标题
        /// </summary>
        public String title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// 菜单深度
        /// </summary>
        public string depth
        {
            get { return _depth; }
            // Defaults to "0" and is used by DAL.UserMenu.ReadList to pick one level of the menu
            // tree.
            set { _depth = value; }
        }
        /// <summary>
        /// 父级编号
        /// </summary>
        public string parentID
        {
            get { return _parentID; }
            // Defaults to "0", the same value DAL.UserMenu.ReadListOnParent uses when its argument
            // is not a number.
            set { _parentID = value; }
        }
        /// <summary>
        /// URL地址
        /// </summary>
        public String url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// 是否面板框架
        /// </summary>
        public String isframe
        {
            // Starts empty, unlike depth and parentID, even though it is written as an Int32
            // column.
            get { return _isframe; }
            set { _isframe = value; }
        }
        /// <summary>
        /// 用户类型(英文','隔开)
        /// </summary>
        public string UserType
        {
            get { return _UserType; }
            // Several types are stored in this one string, separated by commas.
            set { _UserType = value; }
        }

        private string _id = "";
        private String _title = "";
        private string _depth = "0";
        private string _parentID = "0";
        private String _url = "";
        private String _isframe = "";
        private string _UserType = "";
    }
}
