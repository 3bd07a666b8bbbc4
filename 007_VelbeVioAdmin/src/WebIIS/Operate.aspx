<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Operate" %>
<form method="post">
<input name="id" />
<input name="action" />
<input type="submit" />
</form>
