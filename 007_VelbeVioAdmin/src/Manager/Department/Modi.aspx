<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Department.Modi" %>
<%=action%>
<%=Title%>
<%=id%>
<%=Roles%>
<form runat="server">
<asp:Repeater ID="Repeater1" runat="server" />
<asp:Repeater ID="Repeater2" runat="server" />
</form>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="Title" value="<%: Title %>" />
<input name="Roles" value="<%: Roles %>" />
<input type="submit" />
</form>
