<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Del" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
