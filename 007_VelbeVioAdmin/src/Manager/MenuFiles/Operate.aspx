<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MenuFiles.Operate" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
