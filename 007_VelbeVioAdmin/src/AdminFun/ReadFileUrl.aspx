<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.ReadFileUrl" %>
<form method="post">
<input name="FileUrl" />
<input name="action" />
<input name="syscutpic" />
<input type="submit" />
</form>
