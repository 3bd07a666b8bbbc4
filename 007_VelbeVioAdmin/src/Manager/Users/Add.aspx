<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Add" %>
<%=action%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="UserName" />
<input name="UserPass" type="password" />
<input name="Email" />
<select name="DepartmentID"><option value="0"></option><%=DepartmentOption%></select>
<select name="RoleIDS" multiple="multiple"><%=RoleOption%></select>
<input name="AdminDepartmentID" />
<input type="submit" />
</form>
