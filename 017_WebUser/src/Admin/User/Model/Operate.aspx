<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Model.Operate" %>
<form method="post">
<input name="modelID" />
<input type="submit" />
</form>
