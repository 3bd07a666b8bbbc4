<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Modi" %>
<form method="post">
<input name="id" />
<input name="spid" />
<input name="action" />
<input type="submit" />
</form>
