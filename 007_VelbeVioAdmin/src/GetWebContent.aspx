<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_AdminFun_GetWebContent" %>
<form method="post">
<input name="url" />
<input type="submit" />
</form>
