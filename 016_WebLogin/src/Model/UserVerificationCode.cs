using System;
using Base.Conn.Attribute;
namespace WebLogin.Model
{
    /// <summary>
    /// 会员验证码实体类
    /// </summary>
    public class UserVerificationCode
    {
        /// <summary>
        /// 验证码编号
        /// </summary>
        [Base.Conn.Attribute.FieldAttribute(IsIndex = true)]
        public string id { get; set; }
        /// <summary>
        /// 目标(邮箱或者是手机号)
        /// </summary>
        public string target { get; set; }
        /// <summary>
        /// 类型1邮箱验证码；2短信验证码；3其他语音、邮件
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 验证码内容
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 是否登陆信息(对应的是，1是登陆信息；0注册/或者其它的信息)
        /// </summary>
        public int isLogin { get; set; }
        /// <summary>
        /// 信息创建时间
        /// </summary>
        public DateTime createTime { get; set; }
        /// <summary>
        /// 信息改变时间
        /// </summary>
        public DateTime lastTime { get; set; }
    }
}
