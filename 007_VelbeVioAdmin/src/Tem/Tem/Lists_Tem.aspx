<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists_Tem" %>
<form method="post">
<input name="id" />
<input name="action" />
<input name="listid" />
<input name="Label" />
<input type="submit" />
</form>
