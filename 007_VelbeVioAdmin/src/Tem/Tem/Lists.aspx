<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists" %>
<%=page%>
<%=action%>
<%=listid%>
<%=classid%>
<%=classname%>
<%=listname%>
<%=TableName%>
<%=new Web.UI.Admin.Tem.Tem().ViewList(listid)%>
<form method="post">
<input name="id" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
