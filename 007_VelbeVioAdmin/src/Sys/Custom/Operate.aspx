<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Operate" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
