<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi" %>
<form method="post">
<input name="MdbName" />
<input type="submit" />
</form>
