using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.DirectoryServices;

namespace Base.IIS
{
    /// <summary>
    /// Instances built by the one-argument constructor hold a snapshot of one site's settings in
    /// the public fields. The setiisinfo overloads and the static methods act on IIS directly and
    /// never read or write these fields.
    /// </summary>
    public class getiisinfo
    {
        /// <summary>
        /// Set to the name the constructor matched. Every string field stays null when no site
        /// matches.
        /// </summary>
        public string srvcomment;
        /// <summary>
        /// srvip, srvport and srvurl are the three ':'-separated parts of the first ServerBindings
        /// value, in that order. For example, "ip:80:host" gives the ip, "80" and "host".
        /// </summary>
        public string srvip;
        public string srvport;
        public string srvurl;
        public string srvdirpath;
        /// <summary>
        /// Holds the same host part of the first binding as srvurl.
        /// </summary>
        public string website;
        /// <summary>
        /// The first DefaultDoc value, as stored by IIS.
        /// </summary>
        public string webindex;
        /// <summary>
        /// ServerState as read. The full setiisinfo overload starts the site only when its state
        /// argument is "2".
        /// </summary>
        public string webstate;
        /// <summary>
        /// The URL part of the 404 entry in HttpErrors, read from position 26, which is where
        /// setiisinfo writes it.
        /// </summary>
        public string url404;
        public string url500;
        /// <summary>
        /// Read from the property's Value, so it holds whatever ToString gives for that value.
        /// </summary>
        public string AspScriptTimeout;
        //session超时时间(分钟)
        public string AspSessionTimeout;
        /// <summary>
        /// Result of Convert.ToBoolean on the first AccessRead value.
        /// </summary>
        public bool brow;
        /// <summary>
        /// Set only by the one-argument constructor, to the name passed in.
        /// </summary>
        public string para_webdomain;
        /// <summary>
        /// 初始化一个IIS设置信息
        /// </summary>
        public getiisinfo()
        {

        }
        /// <summary>
        /// 获取IIS信息
        /// </summary>
        /// <param name="webname">备注名称</param>
        public getiisinfo(string webname)
        {
            // Stored before the scan, so it is set even when no site matches.
            para_webdomain = webname;
            // Always looks on the local machine, unlike the static helpers that take a host name.
            DirectoryEntry getEntry = new DirectoryEntry("IIS://localhost/W3SVC");

            System.Collections.IEnumerator findEntries = getEntry.Children.GetEnumerator();

            while (findEntries.MoveNext())
            {
                DirectoryEntry findEntry = (DirectoryEntry)findEntries.Current;
                System.DirectoryServices.PropertyCollection myPropColletion = findEntry.Properties;

                // The schema check comes first, so ServerComment is read only from web server
                // entries. The name comparison is exact and case-sensitive.
                if (findEntry.SchemaClassName == "IIsWebServer" && myPropColletion["ServerComment"][0].ToString().Equals(webname))
                {
                    // A binding "ip:port:host" splits into three parts. The indexes below assume
                    // at least three.
                    string[] srvip = myPropColletion["ServerBindings"][0].ToString().Split(':');
                    string webdefaultdoc = myPropColletion["DefaultDoc"][0].ToString();
                    string webstate = myPropColletion["ServerState"][0].ToString();
                    this.srvcomment = webname;
                    this.srvip = srvip[0].ToString();
                    this.srvport = srvip[1].ToString();
                    this.srvurl = srvip[2].ToString();
                    this.webindex = webdefaultdoc;
                    this.website = srvip[2].ToString();
                    this.webstate = webstate;
                    this.brow = Convert.ToBoolean(findEntry.Properties["AccessRead"][0]);
                    // "404,*,URL," is exactly 10 characters, so Substring(10) leaves only the
                    // target; "404,*,URL,/e404.htm" gives "/e404.htm". Positions 26 and 35 are
                    // where setiisinfo writes the 404 and 500 entries.
                    this.url404 = myPropColletion["HttpErrors"][26].ToString().Substring(10);
                    this.url500 = myPropColletion["HttpErrors"][35].ToString().Substring(10);
                    this.AspScriptTimeout = myPropColletion["AspScriptTimeout"].Value.ToString();
                    this.AspSessionTimeout = myPropColletion["AspSessionTimeout"].Value.ToString();
                    // Stops at the first matching site, so later sites with the same comment are
                    // ignored.
                    break;
                }
                // Entries that do not match are disposed as the scan goes. The pool entry is
                // disposed after the loop.
                findEntry.Dispose();
            }
            getEntry.Dispose();
        }

        /// <summary>
        ///  设置IIS
        /// </summary>
        /// <param name="_webname">网站备注名</param>
        /// <param name="_defaultdoc">文档</param>
        /// <param name="_notfind">404</param>
        /// <param name="_srverr">500</param>
        /// <param name="_state">2 开 4 关</param>
        /// <param name="_website">域名信息</param>
        /// <param name="_browdir">true false</param>
        public void setiisinfo(string _webname, string _defaultdoc, string _notfind, string _srverr, string _state, string _website, bool _browdir)
        {
            // Finds the site the same way as the constructor, then writes permissions, default
            // document, error pages, state and bindings, commits, and stops and possibly restarts
            // the site.
            DirectoryEntry entrypool = new DirectoryEntry("IIS://localhost/W3SVC");

            System.Collections.IEnumerator childrenpool = entrypool.Children.GetEnumerator();

            while (childrenpool.MoveNext())
            {
                DirectoryEntry entrychild = (DirectoryEntry)childrenpool.Current;
                System.DirectoryServices.PropertyCollection entrychild_property = entrychild.Properties;

                if (entrychild.SchemaClassName == "IIsWebServer" && entrychild_property["ServerComment"][0].ToString().Equals(_webname))
                {
                    //允许浏览目录:                   
                    entrychild.Properties["EnableDirBrowsing"][0] = _browdir;

                    // Read, script and execute access are turned on and write access off whatever
                    // the arguments are. Only directory browsing follows _browdir.
                    entrychild_property["AccessRead"][0] = true;
                    entrychild_property["AccessWrite"][0] = false;
                    entrychild_property["AccessScript"][0] = true;
                    entrychild_property["AccessExecute"][0] = true;
                    entrychild_property["DefaultDoc"][0] = _defaultdoc;
                    // An empty _notfind or _srverr leaves the existing error entry unchanged, so
                    // callers pass "" to keep it.
                    if (_notfind.Length > 0)
                    {
                        entrychild_property["HttpErrors"][26] = "404,*,URL," + _notfind;
                    }
                    if (_srverr.Length > 0)
                    {
                        entrychild_property["HttpErrors"][35] = "500,*,URL," + _srverr;
                    }
                    //_state  2 开 4 关
                    entrychild_property["ServerState"][0] = _state;
                    //如果为空的话，设置IP跟域名
                    if (entrychild_property["ServerBindings"].Count == 0)
                    {
                        String Ip = System.Web.HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"];//获取IP地址
                        entrychild_property["ServerBindings"].Add(Ip + ":80:www." + _webname + ".com");
                    }

                    // Only the first binding is used as the template for the new ones.
                    String[] siteIP = entrychild_property["ServerBindings"][0].ToString().Split(':');
                    //域名
                    string[] _dll = _website.Split(',');
                    string _temp = "";
                    int _sss;
                    // Rebuilds every part except the last, each followed by ':'. For
                    // "ip:80:old.com", _temp becomes "ip:80:", keeping IP and port while the host
                    // is replaced.
                    for (_sss = 0; _sss < siteIP.Length - 1; _sss++)
                    {
                        _temp = _temp + siteIP[_sss] + ":";
                    }
                    // Cleared only after siteIP and _temp have been taken from the old first
                    // binding, since that prefix is reused.
                    entrychild_property["ServerBindings"].Clear();
                    // Each comma-separated entry of _website becomes one binding: "a.com,b.com"
                    // gives "ip:80:a.com" and "ip:80:b.com". Entries are not trimmed, so a space
                    // after a comma stays in the host name.
                    if (_website.Length > 0)
                    {
                        for (int i = 0; i < _dll.Length; i++)
                        {
                            entrychild_property["ServerBindings"].Add(_temp + _dll[i]);
                        }
                    }
                    else
                    {
                        // With no domain given, the site falls back to a single default binding,
                        // built like the one for a site without bindings.
                        String Ip = System.Web.HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"];//获取IP地址
                        entrychild_property["ServerBindings"].Add(Ip + ":80:www." + _webname + ".com");
                    }

                    //设置web 权限
                    AccessFlags mAccessFlags = new AccessFlags();
                    //允许读取
                    mAccessFlags.AccessRead = true;
                    //允许脚本
                    mAccessFlags.AccessScript = true;
                    entrychild_property["AppFriendlyName"][0] = "默认应用程序";
                    entrychild_property["AccessFlags"][0] = mAccessFlags.Value().ToString(); ;
                    entrychild_property["AuthAnonymous"][0] = true;
                    // GetIISVersion returns 0 when the version cannot be read, which also takes
                    // this branch.
                    if (GetIISVersion() < 7)
                    {
                        //IIS7 以下添加通配符映射
                        ArrayList obj = new ArrayList((Array)entrychild.Properties["ScriptMaps"].Value);
                        // This overload appends the entry every time it runs. SetIISDhtml differs:
                        // it first checks whether the same entry is already present.
                        obj.Add("*," + Base.IO.Dir.SysDir() + "\\Microsoft.NET\\Framework\\v2.0.50727\\aspnet_isapi.dll,0,'全部'");
                        entrychild.Properties["ScriptMaps"].Value = obj.ToArray();
                    }
                    //处理提交 
                    entrychild.CommitChanges();
                    //需要重启IIS生效
                    entrychild.Invoke("Stop", new object[0]);
                    // The site is always stopped after the commit. It is started again only for
                    // state "2", so any other value leaves it stopped.
                    if (_state == "2")
                    {
                        entrychild.Invoke("Start", new object[0]);
                    }
                    break;
                }
                entrychild.Dispose();
            }
            entrypool.Dispose();
        }
        /// <summary>
        /// 设置IIS 
        /// </summary>
        /// <param name="_webname">网站备注名</param>
        /// <param name="_notfind">404</param>
        /// <param name="_srverr">500</param>
        public void setiisinfo(string _webname, string _notfind, string _srverr)
        {
            // Writes both error entries unconditionally. An empty argument stores "404,*,URL," or
            // "500,*,URL," with no target, unlike the full overload, which skips empty values.
            DirectoryEntry entrypool = new DirectoryEntry("IIS://localhost/W3SVC");

            System.Collections.IEnumerator childrenpool = entrypool.Children.GetEnumerator();
            while (childrenpool.MoveNext())
            {
                DirectoryEntry entrychild = (DirectoryEntry)childrenpool.Current;
                System.DirectoryServices.PropertyCollection entry_property = entrychild.Properties;
                if (entrychild.SchemaClassName == "IIsWebServer" && entry_property["ServerComment"][0].ToString().Equals(_webname))
                {

                    entry_property["HttpErrors"][26] = "404,*,URL," + _notfind;

                    entry_property["HttpErrors"][35] = "500,*,URL," + _srverr;

                    // Committed without stopping or restarting the site.
                    entrychild.CommitChanges();
                    break;
                }
                entrychild.Dispose();
            }
            entrypool.Dispose();
        }

        /// <summary>
        /// 设置IIS 
        /// </summary>
        /// <param name="_webname">网站备注名</param>
        /// <param name="_defaultdoc">文档</param>
        public void setiisinfo(string _webname, string _defaultdoc)
        {
            // Changes only the first DefaultDoc value and commits, without restarting the site.
            DirectoryEntry entrypool = new DirectoryEntry("IIS://localhost/W3SVC");
            System.Collections.IEnumerator childrenpool = entrypool.Children.GetEnumerator();
            while (childrenpool.MoveNext())
            {
                DirectoryEntry entrychild = (DirectoryEntry)childrenpool.Current;
                System.DirectoryServices.PropertyCollection entry_property = entrychild.Properties;
                if (entrychild.SchemaClassName == "IIsWebServer" && entry_property["ServerComment"][0].ToString().Equals(_webname))
                {

                    entry_property["DefaultDoc"][0] = _defaultdoc;
                    entrychild.CommitChanges();
                    break;
                }

                entrychild.Dispose();

            }

            entrypool.Dispose();
        }


        /// <summary>
        /// 设置IIS
        /// </summary>
        /// <param name="_webname">网站备注名称</param>
        public void setiisinfo(string _webname)
        {
            // Replaces the site's whole ScriptMaps list with a fixed set of extension mappings,
            // sets AppIsolated and the access flags, then commits without restarting.
            DirectoryEntry entrypool = new DirectoryEntry("IIS://localhost/W3SVC");
            System.Collections.IEnumerator childrenpool = entrypool.Children.GetEnumerator();
            while (childrenpool.MoveNext())
            {
                DirectoryEntry entrychild = (DirectoryEntry)childrenpool.Current;
                System.DirectoryServices.PropertyCollection entry_property = entrychild.Properties;
                if (entrychild.SchemaClassName == "IIsWebServer" && entry_property["ServerComment"][0].ToString().Equals(_webname))
                {
                    // 程序映射
                    string sysdir = Base.IO.Dir.SysDir();
                    // Each line is "extension,executable,number,verbs", with the executable under
                    // the directory returned by Base.IO.Dir.SysDir. Lines are joined by "\r\n",
                    // and the last one has no trailing separator.
                    string _scriptmaps = ".asp," + sysdir + "\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE\r\n" +
                                        ".cer," + sysdir + "\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE\r\n" +
                                        ".cdx," + sysdir + "\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE\r\n" +
                                        ".asa," + sysdir + "\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE\r\n" +
                                        ".idc," + sysdir + "\\system32\\inetsrv\\httpodbc.dll,5,GET,POST\r\n" +
                                        ".shtm," + sysdir + "\\system32\\inetsrv\\ssinc.dll,5,GET,POST\r\n" +
                                        ".shtml," + sysdir + "\\system32\\inetsrv\\ssinc.dll,5,GET,POST\r\n" +
                                        ".stm," + sysdir + "\\system32\\inetsrv\\ssinc.dll,5,GET,POST\r\n" +
                                        ".asax," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".ascx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".ashx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".asmx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".aspx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".axd," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".vsdisco," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".rem," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".soap," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".config," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".cs," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".csproj," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".vb," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".vbproj," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".webinfo," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".licx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".resx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".resources," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".xoml," + sysdir + "\\Microsoft.NET\\Framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".rules," + sysdir + "\\Microsoft.NET\\Framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".master," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".skin," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".compiled," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".browser," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".mdb," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".jsl," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".vjsproj," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".sitemap," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".msgx," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".ad," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".dd," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".ldd," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".sd," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".cd," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".adprototype," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".lddprototype," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".sdm," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".sdmDocument," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".ldb," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".svc," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG\r\n" +
                                        ".mdf," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".ldf," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".java," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".exclude," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG\r\n" +
                                        ".refresh," + sysdir + "\\Microsoft.net\\framework\\v2.0.50727\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG";
                    // Splitting on "\r\n" yields one array element per mapping, and since the last
                    // line has no trailing separator, no empty element is produced. Assigning
                    // Value replaces all existing mappings, including any wildcard map added by
                    // the full overload or SetIISDhtml.
                    string[] untemp = System.Text.RegularExpressions.Regex.Split(_scriptmaps, "\r\n");
                    entry_property["ScriptMaps"].Value = untemp;
                    entry_property["AppIsolated"][0] = "2";//应用程序隔离的方式：池中隔离进程

                    //设置web 权限
                    AccessFlags mAccessFlags = new AccessFlags();
                    //允许读取
                    mAccessFlags.AccessRead = true;
                    //允许脚本
                    mAccessFlags.AccessScript = true;
                    entry_property["AccessFlags"][0] = mAccessFlags.Value().ToString();
                    entrychild.CommitChanges();
                    break;
                }

                entrychild.Dispose();

            }

            entrypool.Dispose();
        }

        /// <summary>
        /// 修改WEB站点的绑定信息
        /// </summary>
        /// <param name="HostName">服务器</param>
        /// <param name="para_webdomain">网站备注名</param>
        /// <param name="new_webdomain">新备注名</param>
        /// <param name="DoMainName">域名</param>
        /// <param name="postvalue">端口</param>
        public static void webdomain(string HostName, string para_webdomain, string new_webdomain, string DoMainName, string postvalue)
        {
            // Static, and works on HostName rather than localhost. The site is still found by its
            // current ServerComment.
            DirectoryEntry getEntry = new DirectoryEntry(string.Format("IIS://{0}/W3SVC", HostName));
            System.Collections.IEnumerator findEntries = getEntry.Children.GetEnumerator();
            while (findEntries.MoveNext())
            {
                DirectoryEntry findEntry = (DirectoryEntry)findEntries.Current;
                System.DirectoryServices.PropertyCollection myPropColletion = findEntry.Properties;
                if (findEntry.SchemaClassName == "IIsWebServer" && myPropColletion["ServerComment"][0].ToString().Equals(para_webdomain))
                {
                    // An empty new_webdomain keeps the current comment.
                    if (new_webdomain.Length > 0)
                    {
                        //备注
                        myPropColletion["ServerComment"][0] = new_webdomain;
                    }
                    // All bindings are replaced by exactly one binding, built from the IP of the
                    // first existing binding (LOCAL_ADDR when there is none), postvalue and DoMainName.
                    String Ip = myPropColletion["ServerBindings"].Count > 0 ? myPropColletion["ServerBindings"][0].ToString().Split(':')[0] : System.Web.HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"];//获取IP地址
                    myPropColletion["ServerBindings"].Clear();
                    myPropColletion["ServerBindings"].Add(Ip + ":" + postvalue + ":" + DoMainName);
                    // Committed without restarting the site.
                    findEntry.CommitChanges();
                    break;
                }
                findEntry.Dispose();

            }

            getEntry.Dispose();
        }

        /// <summary>
        /// 得到IIS服务器对象
        /// </summary>
        /// <param name="entPath">如：IIS://localhost/w3svc/1</param>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        public static DirectoryEntry GetDirectoryEntry(string entPath, string UserName, string Password)
        {
            // A null UserName opens the entry with the current process credentials. Any other
            // value, including an empty string, uses the given name and password with secure
            // authentication. The entry is returned undisposed, so the caller owns it.
            DirectoryEntry DEntry;
            if (UserName == null)
                DEntry = new DirectoryEntry(entPath);
            else
                DEntry = new DirectoryEntry(entPath, UserName, Password, AuthenticationTypes.Secure);
            return DEntry;
        }
        /// <summary>
        /// 删除WEB站点
        /// </summary>
        /// <param name="siteName">网站名或者IP*:83端口,或物理路径</param>
        /// <param name="HostName">服务器IP</param>
        public void DeleteWebSiteByName(string siteName, string HostName)
        {
            // Resolves siteName by physical path, binding or comment. An empty result means no
            // site matched, and the method returns without changes.
            string SiteID = GetWebSiteNum(siteName, HostName);
            if (SiteID == string.Empty) return;
            string path = string.Format("IIS://{0}/w3svc/{1}", HostName, SiteID);
            DirectoryEntry site = new DirectoryEntry(path);

            string _enetrypath = string.Format("IIS://{0}/w3svc", HostName);
            DirectoryEntry W3SVC = new DirectoryEntry(_enetrypath);
            // The site is removed as a child of W3SVC, and the removal takes effect with the W3SVC
            // commit.
            W3SVC.Children.Remove(site);
            W3SVC.CommitChanges();
            site.Dispose();
            W3SVC.Dispose();
        }
        /// <summary>
        /// 永久重定向URL
        /// </summary>
        /// <param name="siteName">网站名或者IP*:83端口,或物理路径</param>
        /// <param name="HostName">服务器IP</param>
        /// <param name="Path">/admin</param>
        /// <param name="WebPath">http://www.baidu.com</param>
        public void HttpRedirect(string siteName, string HostName, string Path, string WebPath)
        {
            string SiteID = GetWebSiteNum(siteName, HostName);
            if (SiteID == string.Empty) return;
            // The leading '/' is trimmed and the rest is appended under the site's ROOT.
            // For example, site 3 and "/admin" give ".../w3svc/3/ROOT/admin".
            DirectoryEntry site = new DirectoryEntry(string.Format("IIS://{0}/w3svc/{1}/ROOT/{2}", HostName, SiteID, Path.TrimStart(new char[] { '/' })));
            // A non-empty WebPath sets a redirect and an empty one clears it. Either write happens
            // only when the entry is an IIsWebVirtualDir.
            if (WebPath.Length > 0)
            {
                if (site.SchemaClassName == "IIsWebVirtualDir")
                {
                    site.Properties["HttpRedirect"][0] = WebPath + ",EXACT_DESTINATION";
                }
            }
            else
            {
                if (site.SchemaClassName == "IIsWebVirtualDir")
                {
                    site.Properties["HttpRedirect"].Clear();
                }
            }
            // Committed in every case, even when the schema check skipped both writes.
            site.CommitChanges();
            site.Dispose();
        }
        /// <summary>
        /// 获取web站点路径（网站Name）
        /// </summary>
        /// <param name="rootEntry">站点对象</param>
        public static string GetWebsitePhysicalPath(DirectoryEntry rootEntry)
        {
            // Scans the direct children of the given site entry. When several are
            // IIsWebVirtualDir, the last one decides, so a later one with an unset Path resets the
            // result to "". A site with none gives "".
            string returnValue = "";
            foreach (DirectoryEntry e in rootEntry.Children)
            {
                if (e.SchemaClassName == "IIsWebVirtualDir")
                {
                    if (e.Properties["Path"].Value != null)
                    {
                        returnValue = e.Properties["Path"].Value.ToString();
                    }
                    else
                    {
                        returnValue = "";
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// WEB站点状态（启用或停止）
        /// </summary>
        /// <param name="siteName">网站名或者IP*:83端口,或物理路径</param>
        /// <param name="HostName">服务器IP</param>
        /// <param name="Status">Stop或者Start</param>
        public bool WebSiteStatus(string siteName, string HostName, string Status)
        {
            // Returns false only when the site cannot be found. When it is found, the result is
            // true after Invoke returns.
            bool SetStatus = true;
            string SiteID = GetWebSiteNum(siteName, HostName);
            if (SiteID == string.Empty)
            {
                SetStatus = false;
            }
            else
            {
                string path = string.Format("IIS://{0}/w3svc/{1}", HostName, SiteID);
                DirectoryEntry site = new DirectoryEntry(path);
                // Status is passed as the ADSI method name, such as "Start" or "Stop".
                site.Invoke(Status, new object[] { });
                site.Dispose();
            }
            return SetStatus;
        }
        /// <summary>
        /// 获取WEB站点ID
        /// </summary>
        /// <param name="siteName">网站名或者IP*:83端口,或物理路径</param>
        /// <param name="HostName">服务器IP</param>
        public static string GetWebSiteNum(string siteName, string HostName)
        {
            // Returns the Name of the first matching IIsWebServer child, or string.Empty when none
            // matches.
            string getSiteName;
            string returnValue = string.Empty;
            string _path = string.Format("IIS://{0}/w3svc", HostName);
            DirectoryEntry rootEntry = new DirectoryEntry(_path);
            foreach (DirectoryEntry e in rootEntry.Children)
            {
                if (e.SchemaClassName == "IIsWebServer")
                {
                    // A siteName containing ":\" is taken as a physical path, such as "D:\web". It
                    // is compared only against GetWebsitePhysicalPath: sites that do not match are
                    // skipped with continue, never checked by binding or comment.
                    if (siteName.IndexOf(":\\") != -1)
                    {
                        string temp = GetWebsitePhysicalPath(e);
                        if (!temp.Equals(siteName))
                        {
                            continue;
                        }
                        returnValue = e.Name;
                        break;
                    }
                    if (e.Properties["ServerBindings"].Value != null)
                    {
                        getSiteName = e.Properties["ServerBindings"].Value.ToString();
                        // A multi-valued ServerBindings returns an object[] whose ToString is
                        // "System.Object[]", and that is how the two cases are told apart. A
                        // single binding comes back as a plain string.
                        if (getSiteName.Equals("System.Object[]"))
                        {
                            object[] SiteNames = (object[])e.Properties["ServerBindings"].Value;
                            bool isHave = false;
                            foreach (object _siteName in SiteNames)
                            {
                                if (_siteName.ToString().ToLower().Contains(":" + siteName.ToLower()))
                                {
                                    returnValue = e.Name;
                                    isHave = true;
                                    break;
                                }
                            }
                            if (isHave)
                            {
                                break;
                            }
                        }
                        else if (getSiteName.ToLower().Contains(":" + siteName.ToLower()))
                        {
                            returnValue = e.Name;
                            break;
                        }
                    }
                    // Reached only when no binding matched. The comment must equal the trimmed
                    // siteName exactly, with case counting.
                    if (e.Properties["ServerComment"].Value != null)
                    {
                        getSiteName = e.Properties["ServerComment"].Value.ToString();
                        if (getSiteName.Equals(siteName.Trim()))
                        {
                            returnValue = e.Name;
                            break;
                        }
                    }
                }
            }
            rootEntry.Dispose();
            return returnValue;
        }
        /// <summary>
        /// 设置网站防盗链
        /// </summary>
        /// <param name="siteName">网站名或者IP*:83端口,或物理路径</param>
        /// <param name="HostName">服务器IP</param>
        public static void SetWebSiteDhtml(string siteName, string HostName)
        {
            // Uses the same matching order as GetWebSiteNum, but applies SetIISDhtml to the
            // matched site instead of returning its name.
            string getSiteName;
            string _path = string.Format("IIS://{0}/w3svc", HostName);
            DirectoryEntry rootEntry = new DirectoryEntry(_path);
            foreach (DirectoryEntry e in rootEntry.Children)
            {
                if (e.SchemaClassName == "IIsWebServer")
                {
                    if (siteName.IndexOf(":\\") != -1)
                    {
                        string temp = GetWebsitePhysicalPath(e);
                        if (!temp.Equals(siteName))
                        {
                            continue;
                        }
                        // A physical-path match applies the script map at once. Any site whose
                        // path differs is skipped entirely.
                        SetIISDhtml(e);
                        break;
                    }
                    if (e.Properties["ServerBindings"].Value != null)
                    {
                        getSiteName = e.Properties["ServerBindings"].Value.ToString();
                        if (getSiteName.Equals("System.Object[]"))
                        {
                            object[] SiteNames = (object[])e.Properties["ServerBindings"].Value;
                            bool isHave = false;
                            foreach (object _siteName in SiteNames)
                            {
                                if (_siteName.ToString().ToLower().Contains(":" + siteName.ToLower()))
                                {
                                    SetIISDhtml(e);
                                    isHave = true;
                                    break;
                                }
                            }
                            if (isHave)
                            {
                                break;
                            }
                        }
                        else if (getSiteName.ToLower().Contains(":" + siteName.ToLower()))
                        {
                            SetIISDhtml(e);
                            break;
                        }
                    }
                    if (e.Properties["ServerComment"].Value != null)
                    {
                        getSiteName = e.Properties["ServerComment"].Value.ToString();
                        if (getSiteName.Equals(siteName.Trim()))
                        {
                            SetIISDhtml(e);
                            break;
                        }
                    }
                }
            }
            rootEntry.Dispose();
        }

        /// <summary>
        /// 获取Iis 版本号
        /// </summary>
        public static int GetIISVersion()
        {
            int ver = 0;
            // Expects text like "Microsoft-IIS/6.0". Only the part before the first '.' is parsed,
            // and text that is not an integer leaves ver at 0.
            string result = Base.Fun.fun.IISVersion();
            // A null or empty version string leaves the result at 0, which callers treat as below
            // 7.
            if (!string.IsNullOrEmpty(result))
            {
                // For "Microsoft-IIS/6.0", Split('/')[1] is "6.0" and Split('.')[0] is "6".
                result = result.Split('/')[1].Split('.')[0];
                int.TryParse(result, out ver);
            }
            return ver;
        }

        /// <summary>
        /// 防盗链
        /// </summary>
        /// <param name="entrypool"></param>
        private static void SetIISDhtml(DirectoryEntry entrypool)
        {
            // Applies only below version 7, including the 0 returned when the version is unknown.
            int ver = GetIISVersion();
            //IIS 7.0  无需设置
            if (ver < 7)
            {
                // Copies the current ScriptMaps into a list so the wildcard entry can be appended.
                ArrayList obj = new ArrayList((Array)entrypool.Properties["ScriptMaps"].Value);
                string dhtmlsetval = "*," + Base.IO.Dir.SysDir() + "\\Microsoft.NET\\Framework\\v2.0.50727\\aspnet_isapi.dll,0,'全部'";
                // The check compares whole strings, so the entry is added at most once, and the
                // commit happens only when it was added. Running this again on the same site
                // changes nothing.
                if (!obj.Contains(dhtmlsetval))//判断是否包含指定对象
                {
                    obj.Add(dhtmlsetval);
                    entrypool.Properties["ScriptMaps"].Value = obj.ToArray();
                    entrypool.CommitChanges();
                }
            }
        }

    }
}
