<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.WordToHtml" %>
<form method="post">
<input name="WordFileUrl" />
<input type="submit" />
</form>
