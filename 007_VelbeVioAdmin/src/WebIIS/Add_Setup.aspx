<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add_Setup" %>
<%=action%>
<%=username%>
<%=domain%>
<%=userpass%>
<%=IsCreate%>
<%=PostValue%>
<form method="post">
<input name="action" />
<input name="UserName" />
<input name="domain" />
<input name="UserPassWord" />
<input name="IsCreate" />
<input name="PostValue" />
<input type="submit" />
</form>
