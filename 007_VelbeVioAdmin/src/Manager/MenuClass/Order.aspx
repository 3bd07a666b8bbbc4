<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MenuClass.Order" %>
<form method="post">
<input name="OrderID_M" />
<input name="OrderID" />
<input type="submit" />
</form>
