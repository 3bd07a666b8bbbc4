/*
 * Sends e-mail over SMTP and returns an empty string on success or an error message. Every
 * sendemail overload except the fourteen-argument one only fills in defaults and forwards to that
 * one. It builds a System.Net.Mail message and reads SSL and port hints from the server string. It
 * then tries System.Net.Mail twice with two credential forms before falling back to TestSendMail,
 * which resends through System.Web.Mail with CDO configuration fields. SendSMTPEMail is a separate
 * minimal path that shares none of this and lets exceptions escape.
 */
using System;
using System.Web.Mail;
using Base.Error;
using Base.Fun;
namespace Base.Mail
{
    public class SendMail
    {
        /// <summary>
        /// 发送邮件_返回错误信息
        /// </summary>
        /// <param name="from">邮件发送者箱</param>
        /// <param name="fromname">邮件发送者名称</param>
        /// <param name="to">接收者</param>
        /// <param name="subject">邮件主题</param>
        /// <param name="content">邮件内容</param>
        /// <param name="c_from">验证用邮箱</param>
        /// <param name="c_fromname">验证用邮箱昵称</param>
        /// <param name="c_username">邮箱登录用户名</param>
        /// <param name="c_password">邮箱登录密码</param>
        /// <param name="server">邮件系统(如smtp.163.com)</param>
        /// <param name="IsBodyHtml">邮件内容格式(true-Html/false-Text)</param>
        /// <returns></returns>
        public static string sendemail(string from, string fromname, string[] to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml)
        {
            // Forwards with no attachments, SSL off and port 0; port 0 keeps the SmtpClient
            // default port, and becomes "25" if the System.Web.Mail fallback runs.
            return SendMail.sendemail(from, fromname, to, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, "", false, 0);
        }
        /// <summary>
        /// 发送邮件_返回错误信息
        /// </summary>
        /// <param name="from">邮件发送者箱</param>
        /// <param name="fromname">邮件发送者名称</param>
        /// <param name="to">接收者</param>
        /// <param name="subject">邮件主题</param>
        /// <param name="content">邮件内容</param>
        /// <param name="c_from">验证用邮箱</param>
        /// <param name="c_fromname">验证用邮箱昵称</param>
        /// <param name="c_username">邮箱登录用户名</param>
        /// <param name="c_password">邮箱登录密码</param>
        /// <param name="server">邮件系统(如smtp.163.com)</param>
        /// <param name="IsBodyHtml">邮件内容格式(true-Html/false-Text)</param>
        /// <param name="isSSL">是否加密</param>
        /// <param name="server_Port">端口号</param>
        public static string sendemail(string from, string fromname, string[] to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml, bool isSSL, int server_Port)
        {
            // Same as the overload above but passes the caller's SSL flag and port; a port of 0
            // still means the client default.
            return SendMail.sendemail(from, fromname, to, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, "", isSSL, server_Port);
        }
        /// <summary>
        /// 发送邮件_返回错误信息
        /// </summary>
        /// <param name="from">邮件发送者箱</param>
        /// <param name="fromname">邮件发送者名称</param>
        /// <param name="to">接收者</param>
        /// <param name="subject">邮件主题</param>
        /// <param name="content">邮件内容</param>
        /// <param name="c_from">验证用邮箱</param>
        /// <param name="c_fromname">验证用邮箱昵称</param>
        /// <param name="c_username">邮箱登录用户名</param>
        /// <param name="c_password">邮箱登录密码</param>
        /// <param name="server">邮件系统(如smtp.163.com)</param>
        /// <param name="IsBodyHtml">邮件内容格式(true-Html/false-Text)</param>
        /// <returns></returns>
        public static string sendemail(string from, string fromname, string to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml)
        {
            // Wraps the single recipient in a one-element array so the array-based main overload
            // can loop over it.
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, "", false, 0);
        }
        /// <summary>
        /// 发送邮件_返回错误信息
        /// </summary>
        /// <param name="from">邮件发送者箱</param>
        /// <param name="fromname">邮件发送者名称</param>
        /// <param name="to">接收者</param>
        /// <param name="subject">邮件主题</param>
        /// <param name="content">邮件内容</param>
        /// <param name="c_from">验证用邮箱</param>
        /// <param name="c_fromname">验证用邮箱昵称</param>
        /// <param name="c_username">邮箱登录用户名</param>
        /// <param name="c_password">邮箱登录密码</param>
        /// <param name="server">邮件系统(如smtp.163.com)</param>
        /// <param name="IsBodyHtml">邮件内容格式(true-Html/false-Text)</param>
        /// <param name="isSSL">是否加密</param>
        /// <param name="server_Port">端口号</param>
        /// <returns></returns>
        public static string sendemail(string from, string fromname, string to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml, bool isSSL, int server_Port)
        {
            // Single-recipient form that keeps the caller's SSL flag and port.
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, "", isSSL, server_Port);
        }
        /// <summary>
        /// Overloads that take "to" first have no separate authenticated sender: from and fromname
        /// fill both the visible sender and the c_from/c_fromname slots, so Sender ends up equal to
        /// From.
        /// </summary>
        public static string sendemail(string to, string subject, string content, string from, string fromname, string username, string password, string server, bool IsBodyHtml, string FileList, bool IsSSL, int server_Port)
        {
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, from, fromname, username, password, server, IsBodyHtml, FileList, IsSSL, server_Port);
        }
        /// <summary>
        /// Array form of the overload above: attachments, SSL and port are passed through
        /// unchanged.
        /// </summary>
        public static string sendemail(string[] to, string subject, string content, string from, string fromname, string username, string password, string server, bool IsBodyHtml, string FileList, bool IsSSL, int server_Port)
        {
            return SendMail.sendemail(from, fromname, to, subject, content, from, fromname, username, password, server, IsBodyHtml, FileList, IsSSL, server_Port);
        }
        /// <summary>
        /// Single recipient with attachments; SSL is off and port 0 leaves the client default.
        /// </summary>
        public static string sendemail(string to, string subject, string content, string from, string fromname, string username, string password, string server, bool IsBodyHtml, string FileList)
        {
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, from, fromname, username, password, server, IsBodyHtml, FileList, false, 0);
        }
        /// <summary>
        /// Recipient array with attachments; SSL is off and port 0 leaves the client default.
        /// </summary>
        public static string sendemail(string[] to, string subject, string content, string from, string fromname, string username, string password, string server, bool IsBodyHtml, string FileList)
        {
            return SendMail.sendemail(from, fromname, to, subject, content, from, fromname, username, password, server, IsBodyHtml, FileList, false, 0);
        }
        /// <summary>
        /// Keeps separate visible and authenticated senders, adds attachments, no SSL, default
        /// port.
        /// </summary>
        public static string sendemail(string from, string fromname, string to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml, string FileList)
        {
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, FileList, false, 0);
        }
        /// <summary>
        /// Array form of the overload above.
        /// </summary>
        public static string sendemail(string from, string fromname, string[] to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml, string FileList)
        {
            return SendMail.sendemail(from, fromname, to, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, FileList, false, 0);
        }
        /// <summary>
        /// Passes port 0, so even with IsSSL set the client default port is used unless the server
        /// string names one.
        /// </summary>
        public static string sendemail(string from, string fromname, string[] to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml, string FileList, bool IsSSL)
        {
            return SendMail.sendemail(from, fromname, to, subject, content, c_from, c_fromname, c_username, c_password, server, IsBodyHtml, FileList, IsSSL, 0);
        }
        /// <summary>
        /// Returns "" when a System.Net.Mail attempt succeeds, or when the fallback sends to every
        /// recipient. Otherwise it returns the message of the exception the fallback caught.
        /// Exceptions raised before the send attempts are not caught and reach the caller, such as
        /// from building a MailAddress, from a null from or fromname, or from int.Parse on the
        /// port.
        /// </summary>
        public static string sendemail(string from, string fromname, string[] to, string subject, string content, string c_from, string c_fromname, string c_username, string c_password, string server, bool IsBodyHtml, string FileList, bool IsSSL, int server_Port)
        {
            // Stays empty unless TestSendMail reports a failure; the System.Net.Mail attempts
            // never write to it.
            string text = "";
            System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
            // With a visible sender, From and Reply-To show from while Sender carries the
            // authenticated c_from address; an empty from leaves only From, set to c_from.
            if (from.Length > 0)
            {
                System.Net.Mail.MailAddress from2;
                // An empty display name falls back to the address itself, so the recipient sees
                // the bare address as the name.
                from2 = new System.Net.Mail.MailAddress(from, fromname.Length > 0 ? fromname : from);//发件人
                mailMessage.From = from2;

                from2 = new System.Net.Mail.MailAddress(c_from, c_fromname.Length > 0 ? c_fromname : c_from);//真正发件人
                mailMessage.Sender = from2;

                var lsstmailuserame = new System.Net.Mail.MailAddress(from, fromname.Length > 0 ? fromname : from);//回复人
                mailMessage.ReplyTo = lsstmailuserame;
            }
            else
            {
                System.Net.Mail.MailAddress from3;
                from3 = new System.Net.Mail.MailAddress(c_from, c_fromname.Length > 0 ? c_fromname : c_from);
                mailMessage.From = from3;
            }
            mailMessage.Subject = subject;
            string[] array = to;
            // Each entry is added as given. With an empty array both System.Net.Mail sends throw
            // for lack of recipients, and the fallback then loops zero times, so the method
            // returns "".
            for (int i = 0; i < array.Length; i++)
            {
                string mailaddress = array[i];
                mailMessage.To.Add(mailaddress);
            }
            mailMessage.Body = content;
            string result;
            // FileList is a comma-separated list of file paths; null or "" means no attachments,
            // and an empty entry such as the middle one in "a.pdf,,b.txt" is skipped, giving two
            // attachments.
            if (FileList != null && FileList.Length > 0)
            {
                string[] array2 = FileList.Split(',');
                for (int j = 0; j < array2.Length; j++)
                {
                    if (array2[j].ToString().Length > 0)
                    {
                        // Every file is attached as application/octet-stream whatever its
                        // extension; the shown name is what Base.IO.File.GetFileName returns for
                        // the path.
                        System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(array2[j], "application/octet-stream");
                        attachment.Name = Base.IO.File.GetFileName(array2[j]);
                        mailMessage.Attachments.Add(attachment);
                    }
                }
            }
            // A server written as "ssl:host" forces SSL on and strips the four-character prefix,
            // overriding the IsSSL argument.
            if (server.StartsWith("ssl:", StringComparison.CurrentCultureIgnoreCase))
            {
                IsSSL = true;
                server = server.Substring(4);
            }
            // A "host:port" form overrides server_Port. For example, "ssl:host:465" becomes host
            // "host", IsSSL true and port 465, after the text after the colon passes through
            // fun.IsZero. Only the first two colon-separated parts are used.
            if (server.Contains(":"))
            {
                string[] array3 = server.Split(':');
                server = array3[0];
                server_Port = int.Parse(Base.Fun.fun.IsZero(array3[1]));
            }
            // UTF-8 body encoding applies only to this System.Net.Mail path; the System.Web.Mail
            // fallback sets no encoding.
            mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            mailMessage.IsBodyHtml = IsBodyHtml;
            // Certificates are accepted only when SslPolicyErrors reports none. The callback is a
            // process-wide ServicePointManager setting, so assigning it here also governs other
            // TLS connections in the application.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
            System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
            // The credentials are set below before each send; Mono refuses default credentials.
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Host = server;
            // The timeout is in milliseconds, so each send attempt gives up after three seconds.
            smtpClient.Timeout = 3000;
            smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            // A port of 0 or below leaves the SmtpClient default in place.
            if (server_Port > 0)
            {
                smtpClient.Port = server_Port;
            }
            // SSL sends to a host containing ".qq.com" skip System.Net.Mail and go straight to the
            // System.Web.Mail path. That path always requests SSL and uses port "25" when none was
            // given.
            if (IsSSL && server.Contains(".qq.com"))
            {
                text = SendMail.TestSendMail(to, from, subject, content, FileList, server, c_username, c_password, (server_Port > 0) ? server_Port.ToString() : "25");
            }
            else
            {
                try
                {
                    // First attempt: plain user name and password credentials.
                    smtpClient.Credentials = new System.Net.NetworkCredential(c_username, c_password);
                    smtpClient.EnableSsl = IsSSL;
                    smtpClient.Send(mailMessage);
                }
                catch (Exception)
                {
                    // Any failure of the first attempt, not only an authentication one, triggers a
                    // retry. The retry uses an empty user name and, as the password, the user name
                    // and password joined by a tab character.
                    smtpClient.Credentials = new System.Net.NetworkCredential("", c_username + "\t" + c_password);
                    smtpClient.EnableSsl = IsSSL;
                    try
                    {
                        smtpClient.Send(mailMessage);
                    }
                    catch (Exception ex2)
                    {
                        // Only the second failure is logged and the first exception is discarded;
                        // the fallback then resends to every recipient through TestSendMail, and
                        // its result becomes the return value.
                        Base.Error.Error.WriteError(ex2);
                        text = SendMail.TestSendMail(to, from, subject, content, FileList, server, c_username, c_password, (server_Port > 0) ? server_Port.ToString() : "25");
                    }
                }
            }
            smtpClient = null;
            // Disposing the message also releases the attachment file streams opened above.
            mailMessage.Dispose();
            mailMessage = null;
            result = text;
            return result;
        }

        private static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Returns true only when the chain and host-name checks found no error.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        public static string sendemail(string to, string subject, string content, string from, string c_username, string c_password, string server, bool IsBodyHtml)
        {
            // Uses from as both the visible and the authenticated sender with empty display names,
            // so the shown name falls back to the address; no attachments, no SSL, default port.
            return SendMail.sendemail(from, "", new string[]
			{
				to
			}, subject, content, from, "", c_username, c_password, server, IsBodyHtml, "", false, 0);
        }
        public static string sendemail(string to, string subject, string content, string from, string c_username, string c_password, string server, bool IsBodyHtml, bool isSSL, int server_Port)
        {
            // Same as the overload above but passes the caller's SSL flag and port.
            return SendMail.sendemail(from, "", new string[]
			{
				to
			}, subject, content, from, "", c_username, c_password, server, IsBodyHtml, "", isSSL, server_Port);
        }
        public static string sendemail(string to, string subject, string content, string from, string fromname, string c_username, string c_password, string server, bool IsBodyHtml)
        {
            // Passes null rather than "" for the file list; the null check in the main overload
            // treats both the same.
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, from, fromname, c_username, c_password, server, IsBodyHtml, null, false, 0);
        }
        public static string sendemail(string to, string subject, string content, string from, string fromname, string c_username, string c_password, string server, bool IsBodyHtml, bool isSSL, int server_Port)
        {
            return SendMail.sendemail(from, fromname, new string[]
			{
				to
			}, subject, content, from, fromname, c_username, c_password, server, IsBodyHtml, "", isSSL, server_Port);
        }
        public static string sendemail(string[] to, string subject, string content, string from, string fromname, string c_username, string c_password, string server, bool IsBodyHtml)
        {
            // Array form with display name; no attachments, no SSL, default port.
            return SendMail.sendemail(from, fromname, to, subject, content, from, fromname, c_username, c_password, server, IsBodyHtml, "", false, 0);
        }
        public static string sendemail(string[] to, string subject, string content, string from, string fromname, string c_username, string c_password, string server, bool IsBodyHtml, bool isSSL, int server_Port)
        {
            return SendMail.sendemail(from, fromname, to, subject, content, from, fromname, c_username, c_password, server, IsBodyHtml, "", isSSL, server_Port);
        }
        /// <summary>
        /// Minimal send with no retry, fallback or error string. strFrom is both the sender address
        /// and the login name, the port is the SmtpClient default, the body is always HTML, and any
        /// exception reaches the caller.
        /// </summary>
        public static void SendSMTPEMail(string strSmtpServer, string strFrom, string strFromPass, string strto, string strSubject, string strBody)
        {
            System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(strSmtpServer);
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = new System.Net.NetworkCredential(strFrom, strFromPass);
            smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage(strFrom, strto, strSubject, strBody);
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.IsBodyHtml = true;
            smtpClient.Send(message);
            smtpClient = null;
        }
        /// <summary>
        /// 安全传输层协议 对企业邮箱来说 TLS=SMTP端口587  SSL=SMTP端口 465  
        /// 对个人邮箱(网易QQ邮箱) TLS=SMTP端口25 SSL=SMTP端口 465
        /// </summary>
        /// <param name="To">接收方地址</param>
        /// <param name="From">发送方地址(实际发送方是UserName)</param>
        /// <param name="Subject">邮件主题</param>
        /// <param name="Body">邮件内容</param>
        /// <param name="ServerName">smtp地址</param>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <param name="Port">端口号</param>
        /// <returns></returns>
        private static string TestSendMail(string[] To, string From, string Subject, string Body, string FileList, string ServerName, string UserName, string Password, string Port)
        {
            // Returns "" when every recipient was sent, otherwise the message of the first
            // exception. The loop stops at that point, so earlier recipients have already been
            // sent and later ones are never tried.
            string result = "";
            System.Web.Mail.MailMessage mailMessage;
            try
            {
                string[] array = To;
                for (int i = 0; i < array.Length; i++)
                {
                    string text = array[i];
                    // A new message is built for each recipient, so each gets a separate e-mail
                    // with only its own address in To, and the attachments are read again for each
                    // one.
                    mailMessage = new System.Web.Mail.MailMessage();
                    mailMessage.To = text;
                    // The sender is the login name UserName, not the display sender used on the
                    // System.Net.Mail path.
                    mailMessage.From = UserName;
                    mailMessage.Subject = Subject;
                    // The body always goes out as HTML here, whatever IsBodyHtml was in the
                    // calling overload.
                    mailMessage.BodyFormat = System.Web.Mail.MailFormat.Html;        //内容格式为html
                    if (FileList != null && FileList.Length > 0)
                    {
                        string[] array2 = FileList.Split(',');
                        for (int j = 0; j < array2.Length; j++)
                        {
                            if (array2[j].ToString().Length > 0)
                            {
                                MailAttachment value = new MailAttachment(array2[j]);
                                mailMessage.Attachments.Add(value);
                            }
                        }
                    }
                    mailMessage.Body = Body;
                    // System.Web.Mail has no properties for these settings, so they travel as CDO
                    // configuration fields: authentication on, login name, password, the port as a
                    // string, and SSL always on.
                    mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");             //身份验证
                    mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", UserName);            //SMTP服务器默认用户名
                    mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", Password);             //SMTP服务器默认用户密码
                    mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", Port);
                    mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl", "true");
                    // SmtpMail.SmtpServer is static, so it is set on each iteration right before
                    // Send.
                    SmtpMail.SmtpServer = ServerName;
                    SmtpMail.Send(mailMessage);   //发送邮件
                    mailMessage = null;
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }
    }
}
