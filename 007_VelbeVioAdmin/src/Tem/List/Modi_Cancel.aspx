<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Cancel" %>
<form method="post">
<input name="id" />
<input name="action" />
<input type="submit" />
</form>
