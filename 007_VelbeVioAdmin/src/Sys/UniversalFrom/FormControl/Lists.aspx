<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists" %>
<form method="post">
<input name="action" value="grid" />
<input name="ModelID" />
<input name="IsAdmin" />
<input name="Width" />
<input name="Height" />
<input type="submit" />
</form>
