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
<input name="action" />
<input name="IsReg" />
<input name="IsOpenLoginCode" />
<input name="StopReg" />
<input name="RegMessage" />
<input name="IsEmail" />
<input name="EmailTime" />
<input name="EmailContent" />
<input name="PassContent" />
<input name="IpTime" />
<input name="IsUserType" />
<input type="submit" />
</form>
