/*
 * Member rank record with id, name, picture and default-rank flag, all strings. A new instance,
 * like the one Model.Login creates by default, has an empty id and isDef "0".
 */
using System;
using System.Web;
namespace WebLogin.Model
{
    /// <summary>
    /// 会员状态实体类
    /// </summary>
    public class UserRank
    {
        /// <summary>
        /// 等级编号
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 等级名称
        /// </summary>
        public string rankName
        {
            get { return _rankName; }
            set { _rankName = value; }
        }
        /// <summary>
        /// 状态头像
        /// </summary>
        public string rankPic
        {
            get { return _rankPic; }
            set { _rankPic = value; }
        }
        /// <summary>
        /// 是否默认会员，0不是，1默认注册
        /// </summary>
        public string isDef
        {
            get { return _isDef; }
            // Marks the rank given to new registrations when set to "1".
            set { _isDef = value; }
        }

        private string _id = "";
        private String _rankName = "";
        private String _rankPic = "";
        private string _isDef = "0";
    }
}
