<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Del" %>
<form method="post">
<input name="id" />
<input name="action" />
<input type="submit" />
</form>
