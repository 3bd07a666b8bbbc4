<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Order" %>
<form method="post">
<input name="Type" />
<input name="ClassID" />
<input name="FieldID" />
<input name="OrderID_" />
<input type="submit" />
</form>
