<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_CreateCss" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
