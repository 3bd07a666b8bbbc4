<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MyInfo.Modi_Pass" %>
<%=action%>
<%=newPass%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="newPass" value="<%: newPass %>" />
<input type="submit" />
</form>
