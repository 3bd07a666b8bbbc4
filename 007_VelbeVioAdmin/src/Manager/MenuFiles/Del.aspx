<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.MenuFiles.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
