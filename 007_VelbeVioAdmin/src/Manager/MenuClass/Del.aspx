<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MenuClass.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
