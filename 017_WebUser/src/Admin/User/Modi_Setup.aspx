<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Modi_Setup" %>
<%=action%>
<%=IsOpenWord%>
<%=IsReg%>
<%=IsOpenLoginCode%>
<%=StopReg%>
<%=RegMessage%>
<%=IsEmail%>
<%=EmailTime%>
<%=EmailContent%>
<%=PassContent%>
<%=IpTime%>
<%=IsUserType%>
<form method="post" onsubmit="var f=this;['StopReg','RegMessage','EmailContent','PassContent'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="action" value="save" />
<input name="IsReg" value="<%: IsReg %>" />
<input name="IsOpenLoginCode" value="<%: IsOpenLoginCode %>" />
<textarea name="StopReg"><%: StopReg.Replace("&#39;", "'") %></textarea>
<textarea name="RegMessage"><%: RegMessage.Replace("&#39;", "'") %></textarea>
<input name="IsEmail" value="<%: IsEmail %>" />
<input name="EmailTime" value="<%: EmailTime %>" />
<textarea name="EmailContent"><%: EmailContent.Replace("&#39;", "'") %></textarea>
<textarea name="PassContent"><%: PassContent.Replace("&#39;", "'") %></textarea>
<input name="IpTime" value="<%: IpTime %>" />
<input name="IsUserType" value="<%: IsUserType %>" />
<input type="submit" />
</form>
