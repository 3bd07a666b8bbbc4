<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists_Read" %>
<form method="post">
<input name="Path" />
<input type="submit" />
</form>
