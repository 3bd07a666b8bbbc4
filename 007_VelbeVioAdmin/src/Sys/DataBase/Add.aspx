<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Add" %>
<form method="post">
<input name="Type" />
<input name="mdbname" />
<input type="submit" />
</form>
