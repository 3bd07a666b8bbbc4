/*
 * Read returns the front-end member settings from DAL.Setup.View, called with 6000.
 */
using System;

namespace WebLogin.UI
{
    public class Setup
    {
        /// <summary>
        /// 读取前台会员设置
        /// </summary>
        public static WebLogin.Model.Setup Read()
        {
            DAL.Setup SetupDAL = new DAL.Setup();
            return SetupDAL.View(6000);
        }
    }
}
