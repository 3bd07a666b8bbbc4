<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_WebView" %>
<%=ID%>
<%=content%>
<form method="post">
<input name="ID" />
<input name="action" />
<input type="submit" />
</form>
