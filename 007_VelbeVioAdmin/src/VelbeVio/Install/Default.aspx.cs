/*
 * Sets up the install start page: it reads the SetupVelbeVio setting and, until that setting is
 * "1", puts the SQLite library that matches the process bitness in place as
 * Bin/System.Data.SQLite.dll.
 */
using System;
using Base.Fun;
using Base.IO;

namespace VelbeVio.Install
{
    public partial class Default : System.Web.UI.Page
    {
        protected string SetupVelbeVio = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
            SetupVelbeVio = fun.getapp("SetupVelbeVio");

            //进行判断是否64位的windows系统
            bool Dll86 = true;
            // IntPtr.Size is 8 only in a 64-bit process, so the 64-bit library is chosen there.
            if (IntPtr.Size == 8)
            {
                Dll86 = false;
            }

            string masterpage = Server.MapPath("~/");
            //处理SQLITE。
            if (!SetupVelbeVio.Equals("1"))
            {
                string SqlLiteDLL = "Bin/System.Data.SQLite.64dll";
                if (Dll86)
                    SqlLiteDLL = "Bin/System.Data.SQLite.32dll";

                // An existing System.Data.SQLite.dll is never replaced, and nothing happens when
                // the chosen source file is absent.
                if (File.isexist(masterpage + SqlLiteDLL) && !File.isexist(masterpage + "Bin/System.Data.SQLite.dll"))
                {
                    File.MdFileName(masterpage + SqlLiteDLL, masterpage + "Bin/System.Data.SQLite.dll");
                }
            }
        }
    }
}
