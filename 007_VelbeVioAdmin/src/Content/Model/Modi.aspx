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
<input name="modelName" />
<input name="description" />
<input name="Type" />
<input name="tableName" />
<input name="tableNameOld" />
<input name="filename" />
<input type="submit" />
</form>
