<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CategoryType_Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
