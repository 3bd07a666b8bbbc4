<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.HouTaiRun" %>
<form method="post">
<input name="action" />
<input name="FileName" />
<input type="submit" />
</form>
