<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Install.UpdatePage.Version" %>
<form method="post">
<input name="SyContent" />
<input type="submit" />
</form>
