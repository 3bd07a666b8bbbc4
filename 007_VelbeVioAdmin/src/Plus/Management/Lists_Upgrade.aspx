<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists_Upgrade" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
