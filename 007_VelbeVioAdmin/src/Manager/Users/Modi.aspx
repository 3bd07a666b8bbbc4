<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Modi" %>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%=id%>" />
<input name="UserName" value="<%=UserName%>" />
<input name="Email" value="<%=Email%>" />
<select name="DepartmentID"><option value="0"></option><%=DepartmentOption%></select>
<select name="RoleIDS" multiple="multiple"><%=RoleOption%></select>
<input name="AdminDepartmentID" value="<%=AdminDepartmentID%>" />
<input type="submit" />
</form>
