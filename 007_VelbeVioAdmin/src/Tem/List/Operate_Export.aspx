<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Operate_Export" %>
<form method="post">
<input name="action" />
<input name="id" />
<input type="submit" />
</form>
