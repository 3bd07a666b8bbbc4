<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Install.UpdatePage.WebInstall" %>
<form method="post">
<input type="hidden" name="action" value="zip" />
<input name="FileUrl" />
<input type="submit" />
</form>
