<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_File" %>
<%=FileContent%>
<form method="post">
<input name="FileName" />
<input name="action" />
<input name="ListID" />
<input name="FileContent" value="<%: FileContent %>" />
<input type="submit" />
</form>
