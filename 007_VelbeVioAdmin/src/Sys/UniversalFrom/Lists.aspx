<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Lists" %>
<%=page%>
<%=action%>
<%=type%>
<%=modelID%>
<%=new Web.UI.Admin.Content.Model().ShowPageLists(Web.Model.Admin.Content.Model.TypeEnum.Form)%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="modelID" />
<input type="submit" />
</form>
