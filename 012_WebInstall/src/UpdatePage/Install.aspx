<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Install.UpdatePage.Install" %>
<form method="post">
<input type="submit" />
</form>
