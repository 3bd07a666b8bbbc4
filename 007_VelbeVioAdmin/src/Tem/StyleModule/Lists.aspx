<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists" %>
<%=page%>
<%=action%>
<%=MdbId%>
<%=TableName%>
<%=new Web.UI.Admin.Tem.StyleModule().ViewList(MdbId)%>
<form method="post">
<input name="page" />
<input name="action" />
<input name="MdbId" />
<input type="submit" />
</form>
