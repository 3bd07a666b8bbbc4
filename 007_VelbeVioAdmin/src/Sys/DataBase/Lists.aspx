<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists" %>
<%=page%>
<%=action%>
<%=AutoTaskPlay%>
<table><%=Web.UI.Admin.System.DataBase.DataList(IsAdd, IsModi, IsDel)%></table>
<form method="post">
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
