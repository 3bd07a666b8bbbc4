<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Modi" %>
<%=FieldList%>
<%=FieldList2%>
<%=ID%>
<%=action%>
<%=name%>
<%=Field1%>
<%=Field2%>
<form method="post">
<input type="hidden" name="id" value="<%: ID %>" />
<input type="hidden" name="action" value="save" />
<input name="Name" value="<%: name %>" />
<input name="Field1" value="<%: System.Text.RegularExpressions.Regex.Replace(Field1, " [^,]*", "") %>" />
<input name="Field2" value="<%: Field2 %>" />
<% foreach (string c in Field1.Split(',')) { %><input name="Order_<%: c.Split(' ')[0] %>" value="<%: c.Contains(" ") ? c.Substring(c.IndexOf(' ') + 1) : "" %>" />
<% } %>
<input type="submit" />
</form>
