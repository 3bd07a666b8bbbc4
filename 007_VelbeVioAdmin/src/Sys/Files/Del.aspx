<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Del" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
