<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Layout.Add" %>
<%=action%>
<%=ModelID%>
<%=catetype%>
<%=classid%>
<form method="post">
<input name="action" />
<input name="ModelID" />
<input name="catetype" />
<input name="classid" />
<input name="Type" />
<input name="view" />
<input type="submit" />
</form>
