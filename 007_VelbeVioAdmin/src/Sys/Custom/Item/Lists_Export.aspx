<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists_Export" %>
<form method="post">
<input name="GroupID" />
<input type="submit" />
</form>
