<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.HouTaiRun" %>
<%=str%>
<form method="post">
<input name="action" />
<input name="FileName" />
<input type="submit" />
</form>
