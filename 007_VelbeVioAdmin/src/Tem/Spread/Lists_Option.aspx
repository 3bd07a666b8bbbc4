<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Lists_Option" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
