<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_SysFile" %>
<form method="post">
<input name="Path" />
<input name="action" />
<input type="submit" />
</form>
