<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Del" %>
<form method="post">
<input name="id" />
<input name="modelID" />
<input type="submit" />
</form>
