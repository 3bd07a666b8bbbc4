<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Lists_Tem" %>
<form method="post">
<input name="id" />
<input name="spid" />
<input name="Listid" />
<input name="Cssname" />
<input name="Css" />
<input type="submit" />
</form>
