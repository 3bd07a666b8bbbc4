<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.File.Lists_Url" %>
<form method="post">
<input name="Url" />
<input type="submit" />
</form>
