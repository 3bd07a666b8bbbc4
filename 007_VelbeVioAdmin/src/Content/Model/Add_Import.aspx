<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Add_Import" %>
<%=type%>
<%=action%>
<form method="post">
<input name="type" />
<input name="ModelFile" />
<input name="tableName" />
<input name="action" />
<input name="memuid" />
<input type="submit" />
</form>
