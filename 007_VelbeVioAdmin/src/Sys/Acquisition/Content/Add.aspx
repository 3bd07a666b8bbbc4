<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Add" %>
<%=modelid%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="modelid" />
<input name="ClassID" />
<input type="submit" />
</form>
