<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Type" %>
<%=ClassID%>
<%=ClassName%>
<%=Type%>
<%=ModelID%>
<form method="post">
<input name="ClassID" />
<input name="action" />
<input name="Type" />
<input name="ModelID" />
<input type="submit" />
</form>
