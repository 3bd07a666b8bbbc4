<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Order" %>
<form method="post">
<input name="OrderID" />
<input name="Specialid" />
<input type="submit" />
</form>
