<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_Option" %>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Temid" />
<input type="submit" />
</form>
