<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists_Search" %>
<%=SearchStrAll%>
<%=ModelID%>
<%=Type%>
<form method="post">
<input name="ModelID" />
<input name="Type" />
<input type="submit" />
</form>
