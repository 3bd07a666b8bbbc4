<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_Help" %>
<%=Content%>
<form method="post">
<input name="action" />
<input type="submit" />
</form>
