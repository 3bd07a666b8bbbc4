<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists_Import" %>
<form method="post">
<input name="action" />
<input name="GroupID" />
<input name="FileUrl" />
<input name="IsCover" />
<input type="submit" />
</form>
