<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Model.Lists" %>
<%=page%>
<%=action%>
<%=type%>
<%=modelID%>
<%=FieldIsView%>
<%=LayoutView%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="modelID" />
<input type="submit" />
</form>
