<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Label.Lists_Load" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
