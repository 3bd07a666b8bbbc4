<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.Read_Mdb" %>
<form method="post">
<input name="SqlLink" />
<input name="MdbName" />
<input type="submit" />
</form>
