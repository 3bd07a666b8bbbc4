<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists_Insert" %>
<form method="post">
<input name="namelist" />
<input name="namepass" />
<input name="Path" />
<input type="submit" />
</form>
