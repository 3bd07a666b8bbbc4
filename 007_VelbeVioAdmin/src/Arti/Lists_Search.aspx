<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_Search" %>
<%=SearchStrAll%>
<form method="post">
<input name="ModelID" />
<input name="Type" />
<input type="submit" />
</form>
