<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Model.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="modelName" />
<input name="description" />
<input name="tableName" />
<input name="filename" />
<input type="submit" />
</form>
