<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MenuClass.Operate" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
