<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Type" %>
<%=ClassID%>
<%=ClassName%>
<%=Type%>
<%=ModelID%>
<form method="post">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<input type="hidden" name="action" value="save" />
<input name="Type" value="<%: Type %>" />
<input name="ModelID" value="<%: ModelID %>" />
<input type="submit" />
</form>
