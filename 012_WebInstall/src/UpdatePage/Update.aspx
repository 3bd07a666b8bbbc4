<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Install.UpdatePage.Update" %>
<form method="post">
<input name="action" />
<input name="NewVerSion" />
<input name="OldVerSion" />
<input type="submit" />
</form>
