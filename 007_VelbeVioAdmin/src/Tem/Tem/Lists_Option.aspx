<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists_Option" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
