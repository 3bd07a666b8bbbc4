/*
 * Holds avatar size codes 0, 1 and 2 for small, middle and large, nested in the partial User
 * class.
 */
using System;

namespace WebLogin.UI
{
    public partial class User
    {
        /// <summary>
        /// 头像尺寸，对应UserFaceUrlCut的FaceType
        /// </summary>
        public static class Cut_Model
        {
            public const int Small = 0;
            public const int Middle = 1;
            public const int Large = 2;
        }
    }
}
