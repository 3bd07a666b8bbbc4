<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_Name" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
