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
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="IsReg" value="<%: IsReg %>" />
<input name="IsOpenLoginCode" value="<%: IsOpenLoginCode %>" />
<input name="StopReg" value="<%: StopReg %>" />
<input name="RegMessage" value="<%: RegMessage %>" />
<input name="IsEmail" value="<%: IsEmail %>" />
<input name="EmailTime" value="<%: EmailTime %>" />
<input name="EmailContent" value="<%: EmailContent %>" />
<input name="PassContent" value="<%: PassContent %>" />
<input name="IpTime" value="<%: IpTime %>" />
<input name="IsUserType" value="<%: IsUserType %>" />
<input type="submit" />
</form>
