<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Del_DataBase" %>
<form method="post">
<input name="mdbname" />
<input type="submit" />
</form>
