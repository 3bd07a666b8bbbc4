<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Department.Add" %>
<%=action%>
<form runat="server">
<asp:Repeater ID="Repeater1" runat="server" />
</form>
<form method="post">
<input name="action" />
<input name="Title" />
<input name="ObjSelect" />
<input type="submit" />
</form>
