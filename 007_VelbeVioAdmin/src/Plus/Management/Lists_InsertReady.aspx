<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists_InsertReady" %>
<form method="post">
<input name="PlusString" />
<input type="submit" />
</form>
