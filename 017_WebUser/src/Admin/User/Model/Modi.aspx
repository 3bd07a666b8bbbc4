<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Model.Modi" %>
<%=action%>
<%=modelID%>
<%=modelName%>
<%=description%>
<%=tableName%>
<%=filename%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="ID" value="<%: modelID %>" />
<input name="modelName" value="<%: modelName %>" />
<input name="description" value="<%: description %>" />
<input name="filename" value="<%: filename %>" />
<input type="submit" />
</form>
