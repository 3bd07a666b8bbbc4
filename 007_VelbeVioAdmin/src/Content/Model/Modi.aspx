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
<input name="action" />
<input name="modelName" value="<%: modelName %>" />
<input name="description" value="<%: description %>" />
<input name="Type" value="<%: Type %>" />
<input name="tableName" value="<%: tableName %>" />
<input name="tableNameOld" value="<%: tableNameOld %>" />
<input name="filename" value="<%: filename %>" />
<input type="submit" />
</form>
