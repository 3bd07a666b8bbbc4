/*
 * Records a directory path under a root directory that a user may work in, built empty or through
 * the three-argument constructor.
 */
using System;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// 用户可操作的文件目录
    /// </summary>
    public class User_CreateDir
    {
        public User_CreateDir()
        {
        }

        /// <summary>
        /// Each argument is stored as given; the two paths are not joined or changed.
        /// </summary>
        public User_CreateDir(string rootDir, string dirPath, string userID)
        {
            RootDir = rootDir;
            DirPath = dirPath;
            UserID = userID;
        }

        public string RootDir { get; set; }
        public string DirPath { get; set; }
        public string UserID { get; set; }
    }
}
