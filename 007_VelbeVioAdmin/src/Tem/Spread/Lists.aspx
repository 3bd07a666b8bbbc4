<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Lists" %>
<%=page%>
<%=action%>
<%=listid%>
<%=classid%>
<%=classname%>
<%=listname%>
<%=TableName%>
<%=new Web.UI.Admin.Tem.ListSpread().ViewList(listid)%>
<form method="post">
<input name="id" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
