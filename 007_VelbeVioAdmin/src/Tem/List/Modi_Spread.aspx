<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Spread" %>
<form method="post">
<input name="action" />
<input name="CssContent" />
<input name="yid" />
<input type="submit" />
</form>
