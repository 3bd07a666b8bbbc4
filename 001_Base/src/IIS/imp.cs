/*
 * Lets code run under another Windows account by logging it on through advapi32 and impersonating
 * the resulting token. The account name, password and domain are fixed by the chosen constructor.
 * beginIMP logs on, starts impersonation and stores the context that endIMP later undoes, so
 * endIMP needs a successful beginIMP first. Failure at any logon step makes beginIMP return false.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Base.IIS
{
    public class imp
    {
        public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_PROVIDER_DEFAULT = 0;
        /// <summary>
        /// Set only by a successful impersonateValidUser. endIMP calls Undo on it.
        /// </summary>
        WindowsImpersonationContext impersonationContext;
        private string uname;
        private string upwd;
        private string domain;

        #region API winform
        [DllImport("advapi32.dll")]
        public static extern int LogonUserA(String lpszUserName,
            String lpszDomain,
            String lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static int DuplicateToken(IntPtr hToken,
            int impersonationLevel,
            ref IntPtr hNewToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool RevertToSelf();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);

        #endregion
        /// <summary>
        /// Initializes a new instance of the imp class.
        /// </summary>
        public imp()
        {
            // Uses a fixed account with the loopback address as domain.
            uname = "wmi";
            upwd = "<password>";
            domain = "127.0.0.1";
        }
        /// <summary>
        /// Initializes a new instance of the imp class.
        /// </summary>
        /// <param name="adminname">用户名</param>
        /// <param name="adminpass">密码</param>
        /// <param name="admindomain">域</param>
        public imp(string adminname, string adminpass, string admindomain)
        {
            this.upwd = adminpass;
            this.uname = adminname;
            this.domain = admindomain;

        }
        /// <summary>
        /// Initializes a new instance of the imp class.
        /// </summary>
        /// <param name="adminname">用户名</param>
        /// <param name="adminpass">密码</param>
        public imp(string adminname, string adminpass)
        {
            this.upwd = adminpass;
            this.uname = adminname;
            // Uses the same fixed domain as the parameterless constructor.
            this.domain = "127.0.0.1";
        }

        /// <summary>
        /// 开始用户模拟登录
        /// </summary>
        public bool beginIMP()
        {
            return impersonateValidUser(uname, domain, upwd);

        }
        /// <summary>
        /// 结束模拟用户登陆
        /// </summary>
        public void endIMP()
        {
            undoImpersonation();
        }
        /// <summary>
        /// 模拟登陆
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="domain">域</param>
        /// <param name="password">密码</param>
        private bool impersonateValidUser(String userName, String domain, String password)
        {

            WindowsIdentity tempWindowsIdentity;
            IntPtr tokenHandle = IntPtr.Zero;
            IntPtr dupeTokenHandle = IntPtr.Zero;
            // Any impersonation already active on the thread is dropped first, so the logon runs
            // under the process identity.
            if (RevertToSelf())
            {
                // Uses interactive logon with the default provider. A zero result means the logon
                // failed.
                if (LogonUserA(userName, domain, password, LOGON32_LOGON_INTERACTIVE,
                    LOGON32_PROVIDER_DEFAULT, ref tokenHandle) != 0)
                {
                    // The WindowsIdentity is built from a duplicated token rather than from the
                    // logon token itself.
                    if (DuplicateToken(tokenHandle, 2, ref dupeTokenHandle) != 0)
                    {
                        tempWindowsIdentity = new WindowsIdentity(dupeTokenHandle);
                        impersonationContext = tempWindowsIdentity.Impersonate();
                        // On success both native handles are closed before true is returned.
                        if (impersonationContext != null)
                        {
                            CloseHandle(tokenHandle);
                            CloseHandle(dupeTokenHandle);
                            return true;
                        }
                    }
                }
            }
            // Failure paths close whichever handles were opened. The IntPtr.Zero checks skip those
            // that never were.
            if (tokenHandle != IntPtr.Zero)
                CloseHandle(tokenHandle);
            if (dupeTokenHandle != IntPtr.Zero)
                CloseHandle(dupeTokenHandle);
            return false;
        }
        /// <summary>
        /// 结束模拟
        /// </summary>
        private void undoImpersonation()
        {
            // Restores the identity the thread had before Impersonate. impersonationContext is
            // null unless beginIMP succeeded.
            impersonationContext.Undo();
        }

    }

}
