<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
