<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Order" %>
<form method="post">
<input name="OrderID" />
<input type="submit" />
</form>
