<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists_Down" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
