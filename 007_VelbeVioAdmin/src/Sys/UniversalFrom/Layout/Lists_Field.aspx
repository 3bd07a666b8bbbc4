<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_Field" %>
<%=modelID%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input name="layoutId" />
<input name="content" />
<input name="width" />
<input type="submit" />
</form>
