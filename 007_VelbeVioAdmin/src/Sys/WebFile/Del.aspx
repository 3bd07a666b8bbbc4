<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Del" %>
<form method="post">
<input name="FileName" />
<input type="submit" />
</form>
