<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Add" %>
<%=action%>
<%=optionstr%>
<%=Type%>
<%=filename%>
<form method="post">
<input name="action" />
<input name="type" />
<input name="modelName" />
<input name="description" />
<input name="tableName" />
<input name="filename" />
<input type="submit" />
</form>
