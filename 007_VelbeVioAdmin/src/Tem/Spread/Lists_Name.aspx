<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Lists_Name" %>
<form method="post">
<input name="spid" />
<input type="submit" />
</form>
