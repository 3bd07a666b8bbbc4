<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_ViewOption" %>
<%=id%>
<%=action%>
<%=MdbId%>
<form method="post">
<select name="id"><%=new Web.UI.Admin.Tem.StyleModule().ViewOption(id, MdbId, "")%></select>
<input name="action" />
<input type="submit" />
</form>
