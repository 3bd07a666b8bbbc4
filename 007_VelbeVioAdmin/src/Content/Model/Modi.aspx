<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Modi" %>
<%=action%>
<%=filename%>
<%=modelID%>
<%=modelName%>
<%=description%>
<%=tableName%>
<%=tableNameOld%>
<%=Type%>
<form method="post">
<input type="hidden" name="ID" value="<%: modelID %>" />
<input type="hidden" name="action" value="save" />
<input name="modelName" value="<%: modelName %>" />
<input name="description" value="<%: description %>" />
<input name="Type" value="<%: Type %>" />
<input name="tableName" value="<%: tableName %>" />
<input type="hidden" name="tableNameOld" value="<%: tableName %>" />
<input name="filename" value="<%: filename %>" />
<input type="submit" />
</form>
