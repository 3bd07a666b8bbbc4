/*
 * Creates an IIS website, or reads one site's settings, through WMI while acting as a given
 * Windows account. The eight-argument constructor starts impersonation through imp, builds a
 * ServerBinding with CreateInstance, and asks the W3SVC service object to create the site with
 * CreateNewSite. It then hands default documents and error pages to getiisinfo.setiisinfo. The
 * four-argument constructor impersonates through impersonateValidUser, copies the site's settings
 * from getiisinfo into the public fields, and then calls undoImpersonation. In both, a failed
 * impersonation sets Re to false and skips all IIS work.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Base.IO;

namespace Base.IIS
{
	/// <summary>
	/// addsite 增加站点
	/// </summary>
	public class addsite
	{
		/// <summary>
		/// Logon type and logon provider that impersonateValidUser passes to LogonUserA.
		/// </summary>
		public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_PROVIDER_DEFAULT = 0;

        /// <summary>
        /// Filled only by the four-argument constructor, from getiisinfo; otherwise they keep their
        /// default null or false.
        /// </summary>
        public string webindex;
        public string website;
        public string webstate;
        public string url404;
        public string url500;
        public bool brow;
        /// <summary>
        /// Starts true, and either constructor sets it to false only when impersonation could not
        /// start, so callers check it after construction.
        /// </summary>
        public bool Re = true;
        /// <summary>
        /// Set by impersonateValidUser and undone by undoImpersonation; it stays null until an
        /// impersonation succeeds.
        /// </summary>
        private WindowsImpersonationContext impersonationContext;

        /// <summary>
        /// The ANSI LogonUser entry point. A nonzero return means success, which is what the checks
        /// in impersonateValidUser test for.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "LogonUserA")]
        public static extern int LogonUserA(string lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool RevertToSelf();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle); 
		/// <summary>
		/// 增加站点
		/// </summary>
		/// <param name="virdirpath">物理路径</param>
		/// <param name="virdirname">站点名称</param>
		/// <param name="srvip">服务器IP</param>
		/// <param name="webname">绑定的域名</param> 
		/// <param name="port">绑定的端口</param> 
		/// <param name="uname">服务器登录名</param>
		/// <param name="domain">域</param>
		/// <param name="pwd">密码</param>
		public addsite(string virdirpath,string virdirname,string srvip,string webname,string port,string uname,string domain,string pwd)  
		{

            //定义路径全局变量
            string virdirpath1 = virdirpath.TrimEnd(new char[] { '/' });
            // Trailing '/' and '\' are trimmed so that appending "\404.html" below gives a single
            // separator, turning D:\web\ into D:\web.
            virdirpath1 = virdirpath1.TrimEnd(new char[] { '\\' });
            string PathOfRootVirtualDir = virdirpath1;
            string ServerComment = virdirname;

            //设置权限
            ConnectionOptions oConn = new ConnectionOptions();
            oConn.EnablePrivileges = true;

            //设置验证级别
            oConn.Authentication = AuthenticationLevel.Default;

            //设置impersonate级别
            oConn.Impersonation = ImpersonationLevel.Impersonate; 

            imp Iimp = new imp(uname, pwd, domain);
            // When beginIMP returns false, nothing is sent to IIS and only Re changes.
            if (Iimp.beginIMP())
            {
                // 设置一个WMI节点 
                ManagementPath oPath = new ManagementPath();
                oPath.Server = srvip;
                oPath.NamespacePath = @"root\MicrosoftIISv2";
                // The path names the W3SVC web service object, whose CreateNewSite method is
                // invoked below.
                oPath.RelativePath = "IIsWebService.Name='W3SVC'";
                ManagementScope oMs = new ManagementScope(oPath, oConn);

                //Set this MgntObj instance to the w3svc service 
                ManagementObject nac = new ManagementObject(oMs, oPath, null);
                try
                {
                    // The binding gets only a host name and a port, with no IP property set. Put
                    // writes the instance before it is placed in the one-element bindings array.
                    ManagementObject srvbind = CreateInstance(oConn, srvip);
                    srvbind["Hostname"] = webname;
                    srvbind["Port"] = port;
                    srvbind.Put();
                    ManagementBaseObject[] serverbinds = new ManagementBaseObject[1];
                    serverbinds[0] = srvbind;
                    //增加站点
                    CreateNewSite(nac, PathOfRootVirtualDir, serverbinds, ServerComment);

                    //默认文档
                    getiisinfo getiis = new getiisinfo();
                    // An error page is configured only when 404.html or 500.html already exists in
                    // the site root; otherwise an empty string is passed.
                    string t404 = (Base.IO.File.isexist(PathOfRootVirtualDir + "\\404.html") ? "/404.html" : "");
                    string t500 = (Base.IO.File.isexist(PathOfRootVirtualDir + "\\500.html") ? "/500.html" : "");
                    getiis.setiisinfo(ServerComment, "index.html,default.html,index.aspx,default.aspx,index.dhtml,default.dhtml", t404, t500, "2", webname, false);
                }
                finally
                {
                    // Disposes the service object and ends impersonation even if site creation or
                    // configuration throws; the exception still reaches the caller.
                    if (nac != null)
                    {
                        nac.Dispose();
                    }
                    Iimp.endIMP();
                }
            }
            else
            {
                Re = false;
            }
		}

        public addsite(string webname, string uname, string domain, string pwd)
        {
            // Unlike the other constructor, this one impersonates through the Win32 calls declared
            // above rather than through imp.
            if (this.impersonateValidUser(uname, domain, pwd))
            {
                getiisinfo getiis = new getiisinfo(webname);
                this.webindex = getiis.webindex;
                this.website = getiis.website;
                this.webstate = getiis.webstate;
                this.url404 = getiis.url404;
                this.url500 = getiis.url500;
                this.brow = getiis.brow;
            }
            else
            {
                this.Re = false;
            }
            // Runs even after a failed logon, which is harmless because undoImpersonation does
            // nothing when no context was stored.
            undoImpersonation();
        }
		/// <summary>
		/// Returns a new, unsaved ServerBinding instance from srvip; the caller fills in its
		/// properties and calls Put.
		/// </summary>
		public static ManagementObject CreateInstance(ConnectionOptions oConn, string srvip)
		{ 
			// Create ManagementScope for namespace 
			// 创建名字空间的管理名位 
			ManagementScope oMs = null; 
               
			// Create ManagementPath to name the Namespace 
			// 创建管理路径，以便命名名字空间 
			// Note that namespace must already exist 
			// 注意名字空间必需已经存在 
			ManagementPath oPath = new ManagementPath(); 
			oPath.ClassName = "ServerBinding"; 
			oPath.NamespacePath = @"root\MicrosoftIISv2"; 
               
			// Create Scope and connect 
			// 创建域，并且连接到它 
			oMs = new ManagementScope(oPath, oConn);

            // The server is set on the scope's path after the scope is built, so the class is
            // looked up on srvip instead of the default local machine.
            oMs.Path.Server = srvip;
               
			// Create ManagementClass and set options to default 
			// 创建管理类，并且把Option设为默认值 
			ManagementClass oClass = new ManagementClass(oMs, oPath, null);
                 
			// Create an instance and return it to the user 
			// 产生一个实例，并且回报给用户代理 
			ManagementObject oInstance = oClass.CreateInstance(); 
			return oInstance; 
		}

		//创建一个站点 
		public static string CreateNewSite( ManagementObject nac,string PathOfRootVirtualDir, ManagementBaseObject[] ServerBindings, string ServerComment)
		{ 
			//'创建一个站点 
			ManagementBaseObject inputParameters = null; 
			// The input parameters come from the method's own signature, so the three property
			// names below must match those that CreateNewSite defines in that namespace.
			inputParameters = nac.GetMethodParameters("CreateNewSite"); 
			inputParameters["PathOfRootVirtualDir"] = PathOfRootVirtualDir; 
			inputParameters["ServerBindings"] = ServerBindings; 
			inputParameters["ServerComment"] = ServerComment; 
			ManagementBaseObject outParams = nac.InvokeMethod("CreateNewSite", inputParameters, null); 
			// Convert.ToString turns a null ReturnValue into an empty string rather than throwing.
			return Convert.ToString(outParams.Properties["ReturnValue"].Value); 
		}

        private bool impersonateValidUser(string userName, string domain, string password)
        {
          WindowsIdentity tempWindowsIdentity;
          IntPtr token = IntPtr.Zero;
          IntPtr tokenDuplicate = IntPtr.Zero;
          // Reverting first makes LogonUserA and DuplicateToken run under the process identity,
          // not under any impersonation already active on the thread.
          if (RevertToSelf())
          {
              if (LogonUserA(userName, domain, password, LOGON32_LOGON_INTERACTIVE,
                  LOGON32_PROVIDER_DEFAULT, ref token) != 0)
              {
                  // The logon token is duplicated at impersonation level 2, and the thread
                  // impersonates that duplicate.
                  if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                  {
                      tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                      impersonationContext = tempWindowsIdentity.Impersonate();

                      if (impersonationContext != null)
                      {
                          // Both handles are closed once a context exists. The context is kept in
                          // impersonationContext so undoImpersonation can reverse it later.
                          CloseHandle(token);
                          CloseHandle(tokenDuplicate);
                          return true;
                      }
                  }
              }
          }
          // On any failure path, only the handles that were actually obtained are closed, and
          // false is returned without impersonating.
          if (token != IntPtr.Zero)
              CloseHandle(token);
          if (tokenDuplicate != IntPtr.Zero)
              CloseHandle(tokenDuplicate);
          return false;
        }
         
        private void undoImpersonation()
        {
          // Undo returns the thread to the identity it had before Impersonate; with no stored
          // context, the method does nothing.
          if (impersonationContext != null)
              impersonationContext.Undo();
        }
	}
}
