<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Operate" %>
<form method="post">
<input name="FileName" />
<input type="submit" />
</form>
