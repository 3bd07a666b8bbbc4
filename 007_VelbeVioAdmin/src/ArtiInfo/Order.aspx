<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Order" %>
<form method="post">
<input name="FieldType" />
<input name="view" />
<input name="orderid" />
<input type="submit" />
</form>
