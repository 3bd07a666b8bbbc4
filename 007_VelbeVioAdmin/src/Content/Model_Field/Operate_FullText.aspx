<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Operate_FullText" %>
<%=str%>
<form method="post">
<input name="modelID" />
<input name="action" />
<input name="columnsId" />
<input type="submit" />
</form>
