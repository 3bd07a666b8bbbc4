<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.File.Modi" %>
<%=FileContent%>
<form method="post">
<input name="FileName" />
<input name="action" />
<input name="FileContent" />
<input type="submit" />
</form>
