<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Export" %>
<%=listr%>
<%=action%>
<form method="post">
<input name="action" />
<input name="modelID" />
<input name="classID" />
<input name="type" />
<input name="id" />
<input name="ExportType" />
<input name="FormField" />
<input name="page" />
<input name="num" />
<input type="submit" />
</form>
