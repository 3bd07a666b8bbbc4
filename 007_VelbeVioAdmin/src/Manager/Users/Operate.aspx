<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Operate" %>
<form method="post">
<input name="UserID" />
<input type="submit" />
</form>
