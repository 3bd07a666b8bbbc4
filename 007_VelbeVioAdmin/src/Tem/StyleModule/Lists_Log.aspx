<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_Log" %>
<form method="post">
<input name="id" />
<input name="SpID" />
<input type="submit" />
</form>
