<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MyInfo.Modi_Pass" %>
<%=action%>
<%=newPass%>
<form method="post">
<input name="action" />
<input name="newPass" value="<%: newPass %>" />
<input type="submit" />
</form>
